// Stand-in for AutoCAD's Autodesk.AutoCAD.DatabaseServices namespace: a drawing database in memory,
// with the objects, transactions and result buffers that the plug-in uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public struct TypedValue
    {
        public TypedValue(int typeCode) : this(typeCode, null) { }
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public short TypeCode { get; }
        public object Value { get; }
    }

    public class ResultBuffer : IEnumerable, IDisposable
    {
        private readonly List<TypedValue> values = new List<TypedValue>();
        public ResultBuffer(params TypedValue[] values) { this.values.AddRange(values); }
        public TypedValue[] AsArray() => values.ToArray();
        public IEnumerator GetEnumerator() => values.GetEnumerator();
        public void Dispose() { }
    }

    public struct ObjectId : IEquatable<ObjectId>
    {
        internal ObjectId(Database database, long handle) { Database = database; Handle = handle; }
        public static ObjectId Null => default(ObjectId);
        public Database Database { get; }
        internal long Handle { get; }
        public bool IsNull => Database == null;
        public bool Equals(ObjectId other) => Database == other.Database && Handle == other.Handle;
        public override bool Equals(object obj) => obj is ObjectId id && Equals(id);
        public override int GetHashCode() => Handle.GetHashCode();
        public static bool operator ==(ObjectId a, ObjectId b) => a.Equals(b);
        public static bool operator !=(ObjectId a, ObjectId b) => !a.Equals(b);
        public override string ToString() => Handle.ToString("X");
    }

    public enum OpenMode { ForRead, ForWrite }

    public enum DxfCode { Text = 1, ExtendedDataRegAppName = 1001 }

    public class DBObject : IDisposable
    {
        public ObjectId ObjectId { get; internal set; }
        /// <summary>XData groups, each starting with a 1001 application name.</summary>
        internal List<TypedValue> XData { get; } = new List<TypedValue>();

        public ResultBuffer GetXDataForApplication(string applicationName)
        {
            List<TypedValue> group = XData.SkipWhile(v => !(v.TypeCode == 1001 && (string)v.Value == applicationName))
                .TakeWhile((v, i) => i == 0 || v.TypeCode != 1001).ToList();
            return group.Count == 0 ? null : new ResultBuffer(group.ToArray());
        }

        public void Dispose() { }
    }

    public class Entity : DBObject { }

    public class Curve : Entity { }

    public class Region : Entity
    {
        /// <summary>
        /// Nothing sets Area in this stub, so it is always 0; AutoCAD computes a region's enclosed
        /// area.
        /// </summary>
        public double Area { get; }
    }

    public class Xrecord : DBObject
    {
        public ResultBuffer Data { get; set; }
    }

    public class DBDictionary : DBObject
    {
        private readonly Dictionary<string, ObjectId> entries = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// A missing key throws a KeyNotFoundException here, whereas AutoCAD throws its own
        /// Runtime.Exception with eKeyNotFound.
        /// </summary>
        public ObjectId GetAt(string key) => entries[key];

        /// <summary>Adds the object to the dictionary's database and files it under key, replacing any entry there.</summary>
        public ObjectId SetAt(string key, DBObject value)
        {
            if (value.ObjectId.IsNull) ObjectId.Database.Add(value);
            if (entries.TryGetValue(key, out ObjectId old) && old != value.ObjectId) ObjectId.Database.Erase(old);
            entries[key] = value.ObjectId;
            return value.ObjectId;
        }
    }

    public enum SegmentType { Line, Arc, Coincident, Point, Empty }

    /// <summary>A lightweight polyline: 2D vertices, each with the bulge of the segment that starts at it.</summary>
    public class Polyline : Curve
    {
        private readonly List<Point2d> points = new List<Point2d>();
        private readonly List<double> bulges = new List<double>();

        public bool Closed { get; set; }
        public int NumberOfVertices => points.Count;

        /// <summary>
        /// The start and end widths are ignored and not stored, unlike AutoCAD, which keeps a width
        /// for each segment.
        /// </summary>
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            points.Insert(index, pt);
            bulges.Insert(index, bulge);
        }

        public void RemoveVertexAt(int index)
        {
            points.RemoveAt(index);
            bulges.RemoveAt(index);
        }

        public Point2d GetPoint2dAt(int index) => points[index];
        public void SetPointAt(int index, Point2d pt) => points[index] = pt;
        public double GetBulgeAt(int index) => bulges[index];
        public void SetBulgeAt(int index, double bulge) => bulges[index] = bulge;

        private int Next(int index) => (index + 1) % points.Count;
        private bool HasSegment(int index) => index < points.Count - 1 || (Closed && points.Count > 1);

        public SegmentType GetSegmentType(int index)
        {
            if (!HasSegment(index)) return points.Count == 1 ? SegmentType.Point : SegmentType.Empty;
            if (points[index].GetDistanceTo(points[Next(index)]) < 1e-10) return SegmentType.Coincident;
            return bulges[index] == 0 ? SegmentType.Line : SegmentType.Arc;
        }

        public LineSegment3d GetLineSegmentAt(int index)
        {
            if (GetSegmentType(index) != SegmentType.Line) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput, "eInvalidInput");
            Point2d a = points[index], b = points[Next(index)];
            return new LineSegment3d(new Point3d(a.X, a.Y, 0), new Point3d(b.X, b.Y, 0));
        }

        /// <summary>
        /// This is always the world XY plane through the origin, whereas AutoCAD builds the plane
        /// from the polyline's normal and elevation.
        /// </summary>
        public Plane GetPlane() => new Plane(Point3d.Origin, Vector3d.ZAxis);

        /// <summary>The enclosed area, closing an open polyline with a line; arc segments add or cut
        /// their circular segment.</summary>
        public double Area
        {
            get
            {
                double twice = 0;
                for (int i = 0; i < points.Count; i++)
                {
                    Point2d a = points[i], b = points[Next(i)];
                    twice += a.X * b.Y - b.X * a.Y;
                    if (HasSegment(i) && bulges[i] != 0)
                    {
                        double angle = 4 * Math.Atan(bulges[i]);
                        double radius = a.GetDistanceTo(b) / (2 * Math.Sin(angle / 2));
                        twice += radius * radius * (angle - Math.Sin(angle));
                    }
                }
                return Math.Abs(twice / 2);
            }
        }
    }

    public class GripData
    {
        public enum Status { GripStart, GripEnd, GripAbort }
        public enum DrawType { }

        public Point3d GripPoint { get; set; }
        public bool GizmosEnabled { get; set; }
        public virtual void OnGripStatusChanged(ObjectId entityId, Status newStatus) { }

        public virtual bool ViewportDraw(GraphicsInterface.ViewportDraw worldDraw, ObjectId entityId, DrawType type, Point3d? imageGripPoint, int gripSizeInPixels) => false;
    }

    public class GripDataCollection : IEnumerable<GripData>
    {
        private readonly List<GripData> grips = new List<GripData>();
        public int Count => grips.Count;
        public GripData this[int index] => grips[index];
        public void Add(GripData grip) => grips.Add(grip);
        public IEnumerator<GripData> GetEnumerator() => grips.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>No flag is read in the stand-in.</summary>
    [Flags]
    public enum GetGripPointsFlags { }

    /// <summary>No flag is read in the stand-in.</summary>
    [Flags]
    public enum MoveGripPointsFlags { }

    /// <summary>AutoCAD's own grips, as the host uses them without an overrule: one per polyline vertex;
    /// a move shifts the vertices at the moved grips' points.</summary>
    public class GripOverrule : Runtime.Overrule
    {
        /// <summary>
        /// Any entity other than a Polyline gets no grips here, while in AutoCAD every entity
        /// supplies its own.
        /// </summary>
        public virtual void GetGripPoints(Entity entity, GripDataCollection grips, double curViewUnitSize, int gripSize, Vector3d curViewDir, GetGripPointsFlags bitFlags)
        {
            if (!(entity is Polyline pl)) return;
            for (int i = 0; i < pl.NumberOfVertices; i++)
                grips.Add(new GripData { GripPoint = new Point3d(pl.GetPoint2dAt(i).X, pl.GetPoint2dAt(i).Y, 0) });
        }

        public virtual void MoveGripPointsAt(Entity entity, GripDataCollection grips, Vector3d offset, MoveGripPointsFlags bitFlags)
        {
            if (!(entity is Polyline pl)) return;
            for (int i = 0; i < pl.NumberOfVertices; i++)
            {
                Point2d p = pl.GetPoint2dAt(i);
                if (grips.Any(g => g.GripPoint.X == p.X && g.GripPoint.Y == p.Y)) pl.SetPointAt(i, new Point2d(p.X + offset.X, p.Y + offset.Y));
            }
        }
    }

    public class Database
    {
        private readonly Dictionary<long, DBObject> objects = new Dictionary<long, DBObject>();
        private long nextHandle = 0x100;

        public Database()
        {
            NamedObjectsDictionaryId = Add(new DBDictionary());
            TransactionManager = new TransactionManager(this);
        }

        public ObjectId NamedObjectsDictionaryId { get; }
        public TransactionManager TransactionManager { get; }

        /// <summary>Model space entities in drawing order.</summary>
        internal List<ObjectId> Entities { get; } = new List<ObjectId>();

        internal ObjectId Add(DBObject obj, long handle = 0)
        {
            if (handle == 0) handle = nextHandle;
            nextHandle = Math.Max(nextHandle, handle + 1);
            obj.ObjectId = new ObjectId(this, handle);
            objects[handle] = obj;
            if (obj is Entity) Entities.Add(obj.ObjectId);
            return obj.ObjectId;
        }

        internal void Erase(ObjectId id)
        {
            objects.Remove(id.Handle);
            Entities.Remove(id);
        }

        internal DBObject GetObject(ObjectId id) =>
            id.Database == this && objects.TryGetValue(id.Handle, out DBObject obj) ? obj : throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput, "eInvalidObjectId");

        internal ObjectId? FindHandle(string hex) =>
            long.TryParse(hex, System.Globalization.NumberStyles.HexNumber, null, out long handle) && objects.ContainsKey(handle)
                ? new ObjectId(this, handle) : (ObjectId?)null;
    }

    public class TransactionManager
    {
        private readonly Database database;
        internal TransactionManager(Database database) { this.database = database; }
        public Transaction StartTransaction() => new Transaction(database);
    }

    /// <summary>Objects are changed in place; Commit and Dispose only end the transaction.</summary>
    public class Transaction : IDisposable
    {
        private readonly Database database;
        internal Transaction(Database database) { this.database = database; }
        /// <summary>
        /// The open mode is ignored, so an object opened ForRead can be changed here, whereas
        /// AutoCAD throws eNotOpenForWrite when such an object is written.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode) => database.GetObject(id);
        /// <summary>
        /// This does nothing here: an object enters the database only through Database.Add, for
        /// example via DBDictionary.SetAt.
        /// </summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { }
        public void Commit() { }
        /// <summary>
        /// Disposing without Commit rolls nothing back here, unlike AutoCAD, which aborts the
        /// transaction and undoes its changes.
        /// </summary>
        public void Dispose() { }
    }
}
