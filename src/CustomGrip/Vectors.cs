/*
 * Replaces the grips of polylines that CsMath.IsPolylineRoundedEdge accepts with one triangular
 * grip per corner where consecutive straight segments meet, and rebuilds the polyline through
 * CsMath when they are dragged. GetGripPoints hands the grips to AutoCAD and also stores the same
 * grip objects per entity in the static EntsHandled map. MoveGripPointsAt finds that collection by
 * the grip's Key, shifts the dragged grips from their original points and passes the whole
 * collection to CsMath.RebuildPolyline. Aborting a drag restores original points, and an empty
 * implied selection clears the map.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Collections.Generic;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

namespace TorvaNex.CustomGrip
{
    /// <summary>
    /// Grip that keeps its owning entity, its position in that entity's stored collection, the
    /// fillet radius at its corner and its starting point, so a drag is measured from a fixed
    /// origin.
    /// </summary>
    public class MyGripData : GripData
    {
        public ObjectId Key { get; set; } = ObjectId.Null;
        public int Index { get; set; } = 0;
        public double Radius { get; set; } = 0;
        public Point3d OriginalPoint { get; set; } = Point3d.Origin;

        /// <summary>
        /// On GripAbort the stored grips go back to their original points, so a cancelled drag
        /// leaves no moved positions behind.
        /// </summary>
        public override void OnGripStatusChanged(ObjectId entityId, Status newStatus)
        {
            if (newStatus == Status.GripAbort)
            {
                GripVectorOverrule.ResetGrips(entityId);
            }
        }

        public override bool ViewportDraw(
            ViewportDraw worldDraw, ObjectId entityId, DrawType type,
            Point3d? imageGripPoint, int gripSizeInPixels
        )
        {
            // Converts the grip size from pixels to drawing units: a 10-pixel grip at 5 pixels per
            // unit vertically gives an offset of 2 units.
            Point2d px = worldDraw.Viewport.GetNumPixelsInUnitSquare(GripPoint);
            double offset = gripSizeInPixels / px.Y;
            Matrix3d dcsToWcs = worldDraw.Viewport.EyeToWorldTransform;
            Point3d displayPT = GripPoint.TransformBy(dcsToWcs);
            // Three corners of a downward-pointing triangle around the transformed grip point; the
            // fourth vertex repeats the first to close the outline.
            Point3dCollection vertices = new Point3dCollection( new Point3d[] {
                new Point3d( displayPT.X - offset, displayPT.Y + offset, displayPT.Z ),
                new Point3d( displayPT.X, displayPT.Y - offset, displayPT.Z ),
                new Point3d( displayPT.X + offset, displayPT.Y + offset, displayPT.Z ),
                new Point3d( displayPT.X - offset, displayPT.Y + offset, displayPT.Z )
            });

            worldDraw.Geometry.PolygonDc(vertices);

            return false;
        }
    }

    public class GripVectorOverrule : GripOverrule
    {
        private static bool _overruling = false;

        public static GripVectorOverrule TheOverrule { get; } = new GripVectorOverrule();

        private static readonly Dictionary<ObjectId, GripDataCollection> EntsHandled =
            new Dictionary<ObjectId, GripDataCollection>();

        public GripVectorOverrule()
        {
            // Subscribe to the DocumentManager.DocumentCreated/ToBeDestroyed events
            DocumentCollection docMgr = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
            // Documents opened later get the selection handler through DocumentCreated and closing
            // ones drop it, while the loop below covers documents already open.
            docMgr.DocumentCreated += new DocumentCollectionEventHandler(Dm_DocumentCreated);
            docMgr.DocumentToBeDestroyed += new DocumentCollectionEventHandler(Dm_DocumentToBeDestroyed);

            // Subscribe to the ImpliedSelectionChanged event for all the existing Documents
            foreach (Document doc in docMgr)
            {
                doc.ImpliedSelectionChanged += new EventHandler(Doc_ImpliedSelectionChanged);
            }
        }

        void Dm_DocumentCreated(object sender, DocumentCollectionEventArgs e)
        {
            e.Document.ImpliedSelectionChanged += new EventHandler(Doc_ImpliedSelectionChanged);
        }

        void Dm_DocumentToBeDestroyed(object sender, DocumentCollectionEventArgs e)
        {
            e.Document.ImpliedSelectionChanged -= new EventHandler(Doc_ImpliedSelectionChanged);
        }

        void Doc_ImpliedSelectionChanged(object sender, EventArgs e)
        {
            // Reads the active document rather than the sender; when SelectImplied yields no
            // selection set, every stored collection is discarded.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            PromptSelectionResult psr = doc.Editor.SelectImplied();
            if (psr != null)
            {
                if (psr.Value == null)
                {
                    ResetAllGrips();
                }
            }
        }

        public override void GetGripPoints(Entity entity, GripDataCollection grips,
            double curViewUnitSize, int gripSize, Vector3d curViewDir, GetGripPointsFlags bitFlags)
        {
            bool bImplemented = false;
            Polyline pLN = entity as Polyline;
            if (pLN != null)
            {
                bImplemented = CsMath.IsPolylineRoundedEdge(pLN);
                if (bImplemented)
                {
                    // Only straight segments are kept, in order, and arcs between them are
                    // skipped; the arrays are sized by the vertex count, which bounds the number
                    // of segments.
                    LineSegment3d[] accLN = new LineSegment3d[pLN.NumberOfVertices];
                    int qty = 0;
                    for (int i = 0; i < pLN.NumberOfVertices; i++)
                    {
                        if (pLN.GetSegmentType(i) == SegmentType.Line)
                        {
                            accLN[qty++] = pLN.GetLineSegmentAt(i);
                        }
                    }

                    Point3d[] pnts = new Point3d[pLN.NumberOfVertices];
                    double[] radii = new double[pLN.NumberOfVertices];
                    int index = 0;

                    // With qty lines an open polyline gets qty + 1 grips (start, each corner, end)
                    // and a closed one gets qty, the corner between last and first line coming
                    // first; three lines joined by two arcs in an open polyline give four grips,
                    // the end grips keeping radius 0.
                    if (qty > 1)
                    {
                        Plane plane = pLN.GetPlane();
                        Point3d ptIntersec = Point3d.Origin;
                        if (pLN.Closed)
                        {
                            if (CsMath.CheckIntersect(accLN[0], accLN[qty - 1], plane, ref ptIntersec))
                            {
                                pnts[index] = ptIntersec;
                                radii[index] = CsMath.GetFilletRadius(accLN[qty - 1], accLN[0], plane);
                                index++;
                            }
                            else
                            {
                                bImplemented = false;
                            }
                        }
                        else
                        {
                            pnts[index++] = accLN[0].StartPoint;
                        }

                        for (int i = 0; i < qty - 1; i++)
                        {
                            // If CheckIntersect returns false for any pair, bImplemented becomes
                            // false and the default grips are used; the loop still runs but index
                            // does not advance for that pair.
                            if (CsMath.CheckIntersect(accLN[i], accLN[i + 1], plane, ref ptIntersec))
                            {
                                pnts[index] = ptIntersec;
                                radii[index] = CsMath.GetFilletRadius(accLN[i], accLN[i + 1], plane);
                                index++;
                            }
                            else
                            {
                                bImplemented = false;
                            }
                        }

                        if (pLN.Closed == false)
                            pnts[index++] = accLN[qty - 1].EndPoint;

                        if (bImplemented == true)
                        {
                            // The same grip objects go into grips and gripCollection, so points
                            // changed through the stored collection are the ones AutoCAD holds.
                            GripDataCollection gripCollection = new GripDataCollection();

                            for (int i = 0; i < index; i++)
                            {
                                MyGripData gp = new MyGripData
                                {
                                    Index = i,
                                    Key = entity.ObjectId,
                                    GripPoint = pnts[i],
                                    OriginalPoint = pnts[i],
                                    Radius = radii[i],
                                    GizmosEnabled = true
                                };

                                grips.Add(gp);
                                gripCollection.Add(gp);
                            }

                            // Remove before Add replaces an earlier collection for this entity;
                            // Add alone would throw on a duplicate key.
                            EntsHandled.Remove(entity.ObjectId);
                            EntsHandled.Add(entity.ObjectId, gripCollection);
                        }
                    }
                    else { bImplemented = false; }
                }
            }

            if (!bImplemented)
            {
                base.GetGripPoints(
                    entity, grips, curViewUnitSize, gripSize, curViewDir, bitFlags
                );
            }
        }

        public override void MoveGripPointsAt(Entity entity, GripDataCollection grips, Vector3d offset, MoveGripPointsFlags bitFlags)
        {
            if (grips.Count == 0) return;
            // Only the first grip is checked for type and a stored collection; each grip's Index
            // then picks its counterpart in that collection.
            MyGripData mgrip = grips[0] as MyGripData;
            if (mgrip != null && EntsHandled.ContainsKey(mgrip.Key))
            {
                GripDataCollection gDataCollection = EntsHandled[mgrip.Key];

                foreach (MyGripData grip in grips)
                {
                    MyGripData gMyData = gDataCollection[grip.Index] as MyGripData;
                    if (gMyData != null)
                    {
                        // The offset applies to OriginalPoint, not the current point, so calls
                        // during one drag do not add up: from (10,0,0), offset (2,3,0) gives
                        // (12,3,0), then offset (4,3,0) gives (14,3,0).
                        gMyData.GripPoint = gMyData.OriginalPoint + offset;
                    }
                }

                // Moved and unmoved grips alike are passed, so the polyline is rebuilt from every
                // corner.
                CsMath.RebuildPolyline(entity as Polyline, gDataCollection);
            }
            else base.MoveGripPointsAt(entity, grips, offset, bitFlags);
        }

        /// <summary>
        /// Restores each stored grip to its original point but keeps the entry in EntsHandled.
        /// </summary>
        public static void ResetGrips(ObjectId entityId)
        {
            if (EntsHandled.ContainsKey(entityId))
            {
                GripDataCollection lst = EntsHandled[entityId];
                foreach (MyGripData gp in lst)
                {
                    gp.GripPoint = gp.OriginalPoint;
                }
            }
        }

        public static void ResetAllGrips()
        {
            EntsHandled.Clear();
        }

        [CommandMethod("GOO")]
        public static void GripOverruleOnOff()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            // _overruling starts false, so the first GOO adds the overrule for Polyline and the
            // next removes it; the static Overruling property then follows the flag.
            if (_overruling)
            {
                Overrule.RemoveOverrule(RXObject.GetClass(typeof(Polyline)), TheOverrule);
            }
            else
            {
                Overrule.AddOverrule(RXObject.GetClass(typeof(Polyline)), TheOverrule, true);
            }

            _overruling = !_overruling;
            Overrule.Overruling = _overruling;

            ed.WriteMessage("\nGrip overruling turned " + (_overruling ? "on" : "off") + ".");
        }
    }
}
