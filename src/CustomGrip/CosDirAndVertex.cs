using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using System;

namespace TorvaNex.CustomGrip
{
    /// <summary>
    /// Direction cosines from p1 to p2, e.g. (0,0) to (3,4) gives distance 5, Cx 0.6 and Cy 0.8.
    /// </summary>
    public class CsCosDir
    {
        public double Cx { get; set; }
        public double Cy { get; set; }
        public double Cz { get; set; }

        public CsCosDir()
        {
            Cx = Cy = Cz = 0;
        }
        /// <summary>
        /// Creates a new CsCosDir Object.  
        /// * A CsCosDir object is a list of cosine direction.
        /// </summary>
        /// <param name="p1">Start Point2d</param>
        /// <param name="p2">End Point2d</param>
        public CsCosDir(Point2d p1, Point2d p2)
        {
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;
            double dist = Math.Sqrt(dx * dx + dy * dy);

            // Points 0.001 or less apart leave all cosines at 0 rather than dividing by a
            // near-zero length.
            if (dist > 0.001)
            {
                Cx = dx / dist;
                Cy = dy / dist;
            }
        }
        /// <summary>
        /// Creates a new CsCosDir Object.  
        /// * A CsCosDir object is a list of cosine direction.
        /// </summary>
        /// <param name="p1">Start Point3d</param>
        /// <param name="p2">End Point3d</param>
        public CsCosDir(Point3d p1, Point3d p2)
        {
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;
            double dz = p2.Z - p1.Z;
            double dist = Math.Sqrt(dx * dx + dy * dy + dz * dz);

            if (dist > 0.001)
            {
                Cx = dx / dist;
                Cy = dy / dist;
                Cz = dz / dist;
            }
        }
    }
    /// <summary>
    /// Both constructors set every point to one value and Radius and Bulge to 0.
    /// </summary>
    public class MyVertex
    {
        public double Radius { get; set; }
        public Point3d Origin { get; set; }
        public Point3d P1 { get; set; }
        public Point3d P2 { get; set; }
        public Point3d Pc { get; set; }
        public double Bulge { get; set; }
        public MyVertex()
        {
            Pc = P2 = P1 = Origin = Point3d.Origin;
            Radius = Bulge = 0;
        }

        public MyVertex(Point3d pInit)
        {
            Pc = P2 = P1 = Origin = pInit;
            Radius = Bulge = 0;
        }
    }
}
