/*
 * Registers the CustomArea command, which keeps a running area total inside a prompt loop until
 * the user leaves it. Each pass asks for a point or a keyword. A keyword picks one of three
 * actions: read the area of a selected closed polyline or region, add a picked polygon's area, or
 * subtract a picked polygon's area. A point starts a polygon that is added to the total. Every
 * path hands the current total to a helper and takes back the new total, and the total is printed
 * after each step. Polygon areas come from one shared routine that uses only the X and Y of the
 * picked points.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using DocApp = Autodesk.AutoCAD.ApplicationServices.Application;
using acdbApplication = Autodesk.AutoCAD.ApplicationServices.Application;

namespace TorvaNex.LispFunctions
{
    public class LispFunctions
    {
        public class AreaCommands
        {
            [CommandMethod("CustomArea")]
            public void CustomArea()
            {
                Document acDoc = DocApp.DocumentManager.MdiActiveDocument;
                Database acCurDb = acDoc.Database;
                Editor ed = acDoc.Editor;
                // Holds the running sum across every pass of the loop. It is never clamped, so
                // repeated subtraction can push it below zero.
                double totalArea = 0.0;
                double area;

                bool continueLoop = true;
                while (continueLoop)
                {
                    PromptPointOptions ppo = new PromptPointOptions("\nSpecify first corner point or [Object/Add area/Subtract area] <Object>: ");
                    // AllowNone lets Enter end the prompt without a point, so the Object default
                    // keyword can apply.
                    ppo.AllowNone = true;
                    ppo.Keywords.Add("Object");
                    ppo.Keywords.Add("Add");
                    ppo.Keywords.Add("Subtract");
                    ppo.Keywords.Default = "Object";

                    PromptPointResult ppr = ed.GetPoint(ppo);

                    // Keyword path: each helper receives the total and returns the updated total
                    // rather than a separate area.
                    if (ppr.Status == PromptStatus.Keyword)
                    {
                        switch (ppr.StringResult)
                        {
                            case "Object":
                                totalArea = CalculateObjectArea(ed, totalArea);
                                break;
                            case "Add":
                                totalArea = AddArea(ed, totalArea);
                                break;
                            case "Subtract":
                                totalArea = SubtractArea(ed, totalArea);
                                break;
                        }
                        ed.WriteMessage($"\nCurrent total area: {totalArea}");
                    }
                    else if (ppr.Status == PromptStatus.OK)
                    {
                        // User provided first point for manual area calculation
                        area = GetAreaFromPoints(ed, ppr.Value);
                        totalArea += area;
                        ed.WriteMessage($"\nCurrent total area: {totalArea}");
                    }
                    else
                    {
                        // Any other status, such as a cancel, ends the command and leaves the
                        // total unreported beyond its last printed value.
                        continueLoop = false;
                    }
                }
            }

            private double CalculateObjectArea(Editor ed, double currentArea)
            {
                double area = 0.0;
                PromptEntityOptions peo = new PromptEntityOptions("\nSelect a closed polyline or region: ");
                // SetRejectMessage is called before AddAllowedClass, which the editor API
                // requires. Passing true to AddAllowedClass accepts only those exact classes, not
                // types derived from them.
                peo.SetRejectMessage("\nSelected entity must be a closed polyline or region.");
                peo.AddAllowedClass(typeof(Polyline), true);
                peo.AddAllowedClass(typeof(Region), true);

                PromptEntityResult per = ed.GetEntity(peo);
                if (per.Status == PromptStatus.OK)
                {
                    // The transaction only opens the entity for reading. It is committed to end it
                    // normally.
                    using (Transaction tr = ed.Document.TransactionManager.StartTransaction())
                    {
                        Entity entity = tr.GetObject(per.ObjectId, OpenMode.ForRead) as Entity;
                        if (entity is Polyline polyline)
                        {
                            // An open polyline contributes nothing. Its area is left at zero after
                            // the message.
                            if (polyline.Closed)
                            {
                                area = polyline.Area;
                            }
                            else
                            {
                                ed.WriteMessage("\nThe selected polyline is not closed.");
                            }
                        }
                        else if (entity is Region region)
                        {
                            area = region.Area;
                        }
                        else
                        {
                            ed.WriteMessage("\nSelected entity is not a valid type.");
                        }
                        tr.Commit();
                    }
                }
                // When nothing is selected, or the selection yields no area, the total comes back
                // unchanged because area stays zero.
                return currentArea + area;
            }

            private double AddArea(Editor ed, double currentArea)
            {
                ed.WriteMessage("\nAdding area...");
                return currentArea + GetAreaFromUser(ed);
            }

            private double SubtractArea(Editor ed, double currentArea)
            {
                ed.WriteMessage("\nSubtracting area...");
                // A polygon with fewer than three points returns zero, so a cancelled pick leaves
                // the total as it was.
                return currentArea - GetAreaFromUser(ed);
            }

            private double GetAreaFromUser(Editor ed)
            {
                double area = 0.0;
                PromptPointOptions ppo = new PromptPointOptions("\nSpecify first point: ");
                PromptPointResult ppr = ed.GetPoint(ppo);

                // If the first point is not given, the method returns zero without prompting
                // further.
                if (ppr.Status == PromptStatus.OK)
                {
                    List<Point3d> points = new List<Point3d> { ppr.Value };
                    bool continueLoop = true;
                    // The same options object is reused on every pass, so "Undo" is added once,
                    // before the loop.
                    ppo.Keywords.Add("Undo");
                    while (continueLoop)
                    {
                        // Message and AllowNone are reassigned on every pass. Only the keyword
                        // needs to be added once.
                        ppo.Message = "\nSpecify next point or [Undo]: ";
                        ppo.AllowNone = true;
                        ppr = ed.GetPoint(ppo);

                        if (ppr.Status == PromptStatus.OK)
                        {
                            points.Add(ppr.Value);
                        }
                        else if (ppr.Status == PromptStatus.Keyword && ppr.StringResult == "Undo" && points.Count > 1)
                        {
                            points.RemoveAt(points.Count - 1);
                        }
                        else
                        {
                            // Enter, cancel, or an Undo with one point all stop collecting, and
                            // whatever points remain are used.
                            continueLoop = false;
                        }
                    }

                    if (points.Count > 2)
                    {
                        area = CalculatePolygonArea(points);
                    }
                }
                return area;
            }

            /// <summary>
            /// Works the same way as GetAreaFromUser, but its first point was already picked in the
            /// main loop. It also builds fresh prompt options on each pass.
            /// </summary>
            private double GetAreaFromPoints(Editor ed, Point3d firstPoint)
            {
                double area = 0.0;
                List<Point3d> points = new List<Point3d> { firstPoint };
                bool continueLoop = true;
                while (continueLoop)
                {
                    PromptPointOptions ppo = new PromptPointOptions("\nSpecify next point or [Undo]: ");
                    ppo.Keywords.Add("Undo");
                    ppo.AllowNone = true;
                    PromptPointResult ppr = ed.GetPoint(ppo);

                    if (ppr.Status == PromptStatus.OK)
                    {
                        points.Add(ppr.Value);
                    }
                    else if (ppr.Status == PromptStatus.Keyword && ppr.StringResult == "Undo" && points.Count > 1)
                    {
                        points.RemoveAt(points.Count - 1);
                    }
                    else
                    {
                        continueLoop = false;
                    }
                }

                // Two points or fewer enclose no area, so zero is returned.
                if (points.Count > 2)
                {
                    area = CalculatePolygonArea(points);
                }
                return area;
            }

            /// <summary>
            /// Shoelace-style sum over consecutive vertex pairs. The closing edge from the last
            /// point back to the first is included because j starts at the last index. Example: the
            /// square (0,0),(2,0),(2,2),(0,2) gives terms 0, 0, -8 and 0. The sum is -8, and
            /// halving and taking the absolute value gives 4.
            /// </summary>
            private double CalculatePolygonArea(List<Point3d> points)
            {
                // Assume the points form a closed polygon
                double area = 0.0;
                int j = points.Count - 1;
                for (int i = 0; i < points.Count; i++)
                {
                    area += (points[j].X + points[i].X) * (points[j].Y - points[i].Y);
                    j = i;
                }
                // The absolute value makes the result independent of whether the points were
                // picked clockwise or counterclockwise.
                return Math.Abs(area / 2);
            }
        }
    }
}
