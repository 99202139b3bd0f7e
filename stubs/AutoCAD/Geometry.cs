// Stand-in for AutoCAD's Autodesk.AutoCAD.Geometry namespace: the points, vectors and lines the plug-in uses.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
        public double GetDistanceTo(Point2d p) => Math.Sqrt((p.X - X) * (p.X - X) + (p.Y - Y) * (p.Y - Y));
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
        public static Vector3d operator *(Vector3d v, double d) => new Vector3d(v.X * d, v.Y * d, v.Z * d);
        public double DotProduct(Vector3d v) => X * v.X + Y * v.Y + Z * v.Z;
        public Vector3d CrossProduct(Vector3d v) => new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        public Vector3d GetNormal() { double l = Length; return l == 0 ? this : this * (1 / l); }
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static Point3d Origin => new Point3d(0, 0, 0);
        public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public double DistanceTo(Point3d p) => (p - this).Length;
        /// <summary>
        /// TransformBy ignores its matrix and returns the point as it is; AutoCAD's TransformBy
        /// applies the transformation.
        /// </summary>
        public Point3d TransformBy(Matrix3d m) => this;
    }

    /// <summary>A transformation; nothing in the stand-in makes one, so it is the identity.</summary>
    public struct Matrix3d { }

    public class LineSegment3d
    {
        public LineSegment3d(Point3d startPoint, Point3d endPoint) { StartPoint = startPoint; EndPoint = endPoint; }
        public Point3d StartPoint { get; }
        public Point3d EndPoint { get; }
    }

    public class Plane
    {
        /// <summary>
        /// The origin is dropped here and only the unit normal is kept, unlike AutoCAD's Plane,
        /// which keeps the point it was given.
        /// </summary>
        public Plane(Point3d origin, Vector3d normal) { Normal = normal.GetNormal(); }
        public Vector3d Normal { get; }
    }

    public class Point3dCollection
    {
        private readonly List<Point3d> points = new List<Point3d>();
        public Point3dCollection(Point3d[] points) { this.points.AddRange(points); }
    }
}
