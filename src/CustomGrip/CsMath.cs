using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System;

namespace TorvaNex.CustomGrip
{
    /// <summary>
    /// Geometry of rounded polylines: the virtual corner where the lines on either side of a fillet
    /// meet, the fillet's radius, and the polyline rebuilt around moved corners.
    /// </summary>
    public static class CsMath
    {
        private const double Tolerance = 1e-9;

        /// <summary>
        /// True when the polyline has an arc segment and no two arc segments in a row; on a closed
        /// polyline the closing segment is followed by the first.
        /// </summary>
        public static bool IsPolylineRoundedEdge(Polyline pl)
        {
            int count = pl.Closed ? pl.NumberOfVertices : pl.NumberOfVertices - 1;
            bool hasArc = false;
            for (int i = 0; i < count; i++)
            {
                if (pl.GetSegmentType(i) != SegmentType.Arc) continue;
                if ((i > 0 || pl.Closed) && pl.GetSegmentType((i + count - 1) % count) == SegmentType.Arc)
                    return false;
                hasArc = true;
            }
            return hasArc;
        }

        /// <summary>
        /// Intersection of the two lines, extended, in the plane; false when they are parallel.
        /// </summary>
        public static bool CheckIntersect(LineSegment3d l1, LineSegment3d l2, Plane plane, ref Point3d pt)
        {
            Vector3d d1 = (l1.EndPoint - l1.StartPoint).GetNormal();
            Vector3d d2 = (l2.EndPoint - l2.StartPoint).GetNormal();
            // Sine of the angle from l1 to l2 about the plane's normal.
            double sin = d1.CrossProduct(d2).DotProduct(plane.Normal);
            if (Math.Abs(sin) < Tolerance) return false;

            double t = (l2.StartPoint - l1.StartPoint).CrossProduct(d2).DotProduct(plane.Normal) / sin;
            pt = l1.StartPoint + d1 * t;
            return true;
        }

        /// <summary>
        /// Radius of the arc tangent to both lines at the end of l1 and the start of l2: d * tan(alpha / 2),
        /// with d the distance from their intersection C to the end of l1 and alpha the angle at C
        /// between the lines. 0 when they meet at the corner or do not intersect.
        /// </summary>
        public static double GetFilletRadius(LineSegment3d l1, LineSegment3d l2, Plane plane)
        {
            Point3d corner = Point3d.Origin;
            if (!CheckIntersect(l1, l2, plane, ref corner)) return 0;

            double d = corner.DistanceTo(l1.EndPoint);
            if (d < Tolerance) return 0;

            double alpha = Angle(new CsCosDir(corner, l1.StartPoint), new CsCosDir(corner, l2.EndPoint));
            return d * Math.Tan(alpha / 2);
        }

        /// <summary>
        /// Rewrites the polyline's vertices from the grips (MyGripData: corner point and radius, in
        /// order). Closed: every grip is a corner, grip 0 the one between the last and first line.
        /// Open: the first and last grips are the ends. A corner with a radius becomes two tangent
        /// points joined by the fillet arc; the others are plain vertices.
        /// </summary>
        public static void RebuildPolyline(Polyline pl, GripDataCollection grips)
        {
            int n = grips.Count;
            int old = pl.NumberOfVertices;

            for (int i = 0; i < n; i++)
            {
                MyGripData grip = (MyGripData)grips[i];
                MyVertex v = new MyVertex(grip.GripPoint);
                bool end = !pl.Closed && (i == 0 || i == n - 1);

                if (!end && grip.Radius > 0)
                {
                    CsCosDir toPrev = new CsCosDir(v.Origin, grips[(i + n - 1) % n].GripPoint);
                    CsCosDir toNext = new CsCosDir(v.Origin, grips[(i + 1) % n].GripPoint);
                    double alpha = Angle(toPrev, toNext);
                    // The tangent points lie r / tan(alpha / 2) from the corner along each edge.
                    double t = grip.Radius / Math.Tan(alpha / 2);
                    v.Radius = grip.Radius;
                    v.P1 = v.Origin + new Vector3d(toPrev.Cx, toPrev.Cy, toPrev.Cz) * t;
                    v.P2 = v.Origin + new Vector3d(toNext.Cx, toNext.Cy, toNext.Cz) * t;
                    // The arc turns by pi - alpha; a left (counter-clockwise) turn has a positive bulge.
                    double left = toNext.Cx * toPrev.Cy - toNext.Cy * toPrev.Cx;
                    v.Bulge = Math.Sign(left) * Math.Tan((Math.PI - alpha) / 4);
                }

                if (v.Radius > 0)
                {
                    pl.AddVertexAt(pl.NumberOfVertices, new Point2d(v.P1.X, v.P1.Y), v.Bulge, 0, 0);
                    pl.AddVertexAt(pl.NumberOfVertices, new Point2d(v.P2.X, v.P2.Y), 0, 0, 0);
                }
                else
                {
                    pl.AddVertexAt(pl.NumberOfVertices, new Point2d(v.Origin.X, v.Origin.Y), 0, 0, 0);
                }
            }

            // The new vertices follow the old ones, which go last, so the polyline is never empty.
            for (int i = 0; i < old; i++)
            {
                pl.RemoveVertexAt(0);
            }
        }

        /// <summary>
        /// Angle between two directions, 0 to pi.
        /// </summary>
        private static double Angle(CsCosDir a, CsCosDir b)
        {
            double cos = a.Cx * b.Cx + a.Cy * b.Cy + a.Cz * b.Cz;
            return Math.Acos(Math.Max(-1, Math.Min(1, cos)));
        }
    }
}
