// Stand-in for AutoCAD's Autodesk.AutoCAD.GraphicsInterface namespace: what the plug-in's grip drawing compiles against; nothing renders.
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.GraphicsInterface
{
    public abstract class ViewportDraw
    {
        public abstract Viewport Viewport { get; }
        public abstract ViewportGeometry Geometry { get; }
    }

    public abstract class Viewport
    {
        public abstract Matrix3d EyeToWorldTransform { get; }
        public abstract Point2d GetNumPixelsInUnitSquare(Point3d point);
    }

    public abstract class ViewportGeometry
    {
        public abstract bool PolygonDc(Point3dCollection points);
    }
}
