/*
 * The tests check the grip overrule for rounded polylines in two ways. Most tests type GOO, GRIPS,
 * GRIPMOVE and LIST into the host on a drawing and read the grip and vertex coordinates back from
 * the printed text with regexes. One test writes its own DXF for the host to read. Another calls
 * GripVectorOverrule directly inside a session to check the cached grips on abort and on an empty
 * pick-first set.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using TorvaNex.CustomGrip;
using Xunit;

namespace TorvaNex.Tests
{
    /// <summary>The grip overrule for rounded polylines: GOO, GRIPS and GRIPMOVE on the sample drawing, and its rules.</summary>
    public class GripTests
    {
        /// <summary>Open, x, y and bulge per vertex: a sharp corner at (10,0) and a quarter-circle fillet of
        /// radius 2 at the virtual corner (10,10).</summary>
        private static readonly double[] SharpAndRound = { 0, 0, 0, 10, 0, 0, 10, 8, 0.414213562373095, 8, 10, 0, 0, 10, 0 };

        /// <summary>
        /// The "x,y" text of every grip line is taken in printed order, across all the GRIPS
        /// commands of the session.
        /// </summary>
        private static string[] Grips(string output) => Regex.Matches(output, @"grip \d+: (\S+)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();

        /// <summary>x, y and bulge of each vertex that LIST prints for the entity.</summary>
        private static double[][] Vertices(string output, string handle) =>
            Regex.Matches(Regex.Match(output, handle + @" LWPOLYLINE.*\n((  vertex.*\n)+)").Groups[1].Value, @": (\S+),(\S+) bulge (\S+)").Cast<Match>()
                .Select(m => new[] { 1, 2, 3 }.Select(g => double.Parse(m.Groups[g].Value, CultureInfo.InvariantCulture)).ToArray()).ToArray();

        [Fact]
        public void GooGivesCornerGripsAndAMovedCornerKeepsEveryRadius()
        {
            // GOO turns overruling on, and grip 1 of 1C is moved by 1,1. Then 1C and 1A are listed
            // and gripped again, and after the second GOO, 1C's default grips are printed last.
            string output = Session.Run("GOO\nGRIPS 1C\nGRIPMOVE 1C 1 1,1\nLIST\nGRIPS 1C\nGRIPS 1A\nGOO\nGRIPS 1C\n");
            Assert.Contains("Grip overruling turned on.", output);
            Assert.Contains("Grip overruling turned off.", output);
            string[] grips = Grips(output);
            // These are 1C's corner grips, then the same grips after grip 1 moved from 30,0 to
            // 31,1, then 1A's four corners.
            Assert.Equal("20,0 30,0 30,8 20,8 20,0 31,1 30,8 20,8 0,0 10,0 10,5 0,5", string.Join(" ", grips.Take(12)));
            double[][] v = Vertices(output, "1C");
            // With overruling off, the host asks a plain GripOverrule, and its grips are expected
            // to be 1C's vertices exactly as LIST printed them.
            Assert.Equal(v.Select(p => FormattableString.Invariant($"{p[0]},{p[1]}")), grips.Skip(12));
            // An arc's radius from its chord c and bulge b: c (1 + b^2) / 4b.
            double[] radii = v.Select((p, i) => (p, q: v[(i + 1) % v.Length])).Where(s => s.p[2] != 0)
                .Select(s => Math.Round(Math.Sqrt(Math.Pow(s.q[0] - s.p[0], 2) + Math.Pow(s.q[1] - s.p[1], 2)) * (1 + s.p[2] * s.p[2]) / (4 * s.p[2]), 2)).ToArray();
            // These are the radii of 1C's four arcs in vertex order; the moved corner must not
            // change any of them.
            Assert.Equal(new[] { 1, 2, 1, 0.5 }, radii);
        }

        [Fact]
        public void ParallelLinesKeepTheVertexGripsAndASharpCornerStaysSharp()
        {
            string drawing = Path.Combine(Session.NewHome(), "grips.dxf");
            // The code and value lines are ones Host.ReadDxf reads: 5 is the hex handle, 70 = 0
            // leaves the polyline open, and each vertex gives 10, 20 and 42 (x, y and bulge).
            string Entity(string handle, double[] v) => $"0\nLWPOLYLINE\n5\n{handle}\n70\n0\n" + string.Concat(Enumerable.Range(0, v.Length / 3)
                .Select(i => FormattableString.Invariant($"10\n{v[3 * i]}\n20\n{v[3 * i + 1]}\n42\n{v[3 * i + 2]}\n")));
            // A: a half circle between two parallel lines.
            File.WriteAllText(drawing, "0\nSECTION\n2\nENTITIES\n" + Entity("A", new double[] { 0, 0, 0, 10, 0, 1, 10, 2, 0, 0, 2, 0 }) + Entity("B", SharpAndRound) + "0\nENDSEC\n0\nEOF\n");
            string output = Session.Run("GOO\nGRIPS A\nGRIPS B\nGRIPMOVE B 1 0,1\nLIST\n", drawing: drawing);
            // For A, the half circle keeps the grips on its four vertices. For B, the five
            // vertices give four grips, and the fillet's two vertices are replaced by its virtual
            // corner 10,10.
            Assert.Equal("0,0 10,0 10,2 0,2 0,0 10,0 10,10 0,10", string.Join(" ", Grips(output)));
            // Moving grip 1 (the sharp corner 10,0) by 0,1 only moves that vertex to 10,1 with
            // bulge 0; the fillet vertices keep their positions and bulge 0.4142.
            Assert.Contains("vertex 0: 0,0 bulge 0\n  vertex 1: 10,1 bulge 0\n  vertex 2: 10,8 bulge 0.4142\n  vertex 3: 8,10 bulge 0\n  vertex 4: 0,10 bulge 0\n", output);
        }

        /// <summary>
        /// This runs as a session setup: it builds the polyline in a new document and calls the
        /// overrule directly. Grip 2 is the virtual corner 10,10.
        /// </summary>
        private static void DragAbortAndDeselect()
        {
            Database db = new Database();
            Document doc = new Document(db);
            Application.DocumentManager.Open(doc);
            Polyline pl = new Polyline();
            for (int i = 0; i < SharpAndRound.Length; i += 3)
                pl.AddVertexAt(i / 3, new Point2d(SharpAndRound[i], SharpAndRound[i + 1]), SharpAndRound[i + 2], 0, 0);
            db.Add(pl);
            GripVectorOverrule overrule = GripVectorOverrule.TheOverrule;
            GripDataCollection grips = new GripDataCollection();
            overrule.GetGripPoints(pl, grips, 0, 0, Vector3d.ZAxis, 0);
            GripDataCollection moved = new GripDataCollection { grips[2] };
            overrule.MoveGripPointsAt(pl, moved, new Vector3d(1, 1, 0), 0);
            // The expected 11 shows that MoveGripPointsAt updates the grip object it was given in
            // place.
            Console.Write("moved " + grips[2].GripPoint.X);
            grips[2].OnGripStatusChanged(pl.ObjectId, GripData.Status.GripAbort);
            Console.Write(", aborted " + grips[2].GripPoint.X);
            // With the cache gone the move falls back to the default grips, which leave these alone.
            doc.Editor.SetImpliedSelection(new ObjectId[0]);
            overrule.MoveGripPointsAt(pl, moved, new Vector3d(1, 1, 0), 0);
            Console.WriteLine(", deselected " + grips[2].GripPoint.X);
        }

        [Fact]
        public void AbortResetsTheCachedGripsAndAnEmptyPickFirstDropsThem()
        {
            // The session gets no typed input; only the setup's printed line is checked.
            Assert.Contains("moved 11, aborted 10, deselected 10", Session.Run("", DragAbortAndDeselect));
        }
    }
}
