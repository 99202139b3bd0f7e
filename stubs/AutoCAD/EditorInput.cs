// Stand-in for AutoCAD's Autodesk.AutoCAD.EditorInput namespace: prompts answered from the host's
// input lines, the pick-first selection and selection sets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { OK, Cancel, None, Keyword, Error }

    public class KeywordCollection
    {
        private readonly List<string> keywords = new List<string>();
        public string Default { get; set; }
        /// <summary>A keyword already in the collection is refused, as AutoCAD refuses it.</summary>
        public void Add(string globalName)
        {
            if (Match(globalName) != null) throw new Runtime.Exception(Runtime.ErrorStatus.DuplicateKey, "eDuplicateKey");
            keywords.Add(globalName);
        }
        /// <summary>
        /// Only the whole keyword matches here, in any case; AutoCAD also accepts the short form
        /// marked by the keyword's capital letters.
        /// </summary>
        internal string Match(string input) => keywords.FirstOrDefault(k => string.Equals(k, input, StringComparison.OrdinalIgnoreCase));
    }

    public abstract class PromptOptions
    {
        protected PromptOptions(string message) { Message = message; }
        public string Message { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
    }

    public class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message) { }
        public bool AllowNone { get; set; }
    }

    public class PromptEntityOptions : PromptOptions
    {
        internal readonly List<Type> AllowedClasses = new List<Type>();
        internal string RejectMessage;
        public PromptEntityOptions(string message) : base(message) { }
        public void SetRejectMessage(string message) => RejectMessage = message;
        /// <summary>
        /// The match argument is ignored, so subclasses of the type are always accepted; in
        /// AutoCAD, passing true admits only that exact class.
        /// </summary>
        public void AddAllowedClass(Type type, bool match) => AllowedClasses.Add(type);
    }

    public delegate void SelectionTextInputEventHandler(object sender, SelectionTextInputEventArgs e);

    public class SelectionTextInputEventArgs : EventArgs
    {
        internal SelectionTextInputEventArgs(string input) { Input = input; }
        public string Input { get; }
    }

    public class PromptSelectionOptions
    {
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        public string MessageForAdding { get; set; }
        public event SelectionTextInputEventHandler KeywordInput;
        internal void OnKeywordInput(string keyword) => KeywordInput?.Invoke(this, new SelectionTextInputEventArgs(keyword));
    }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string stringResult = null) { Status = status; StringResult = stringResult; }
        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, string stringResult = null, Point3d value = default(Point3d)) : base(status, stringResult) { Value = value; }
        public Point3d Value { get; }
    }

    public class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus status, ObjectId objectId = default(ObjectId)) : base(status) { ObjectId = objectId; }
        public ObjectId ObjectId { get; }
    }

    public class PromptSelectionResult
    {
        internal PromptSelectionResult(SelectionSet value) { Value = value; Status = value == null ? PromptStatus.Error : PromptStatus.OK; }
        internal PromptSelectionResult(PromptStatus status) { Status = status; }
        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    public class SelectionSet
    {
        private static int created;
        private readonly ObjectId[] ids;
        internal SelectionSet(IEnumerable<ObjectId> ids) { this.ids = ids.ToArray(); Number = ++created; }
        internal int Number { get; }
        public ObjectId[] GetObjectIds() => (ObjectId[])ids.Clone();
    }

    public class SelectionFilter
    {
        public SelectionFilter(TypedValue[] value) { Value = value; }
        internal TypedValue[] Value { get; }
    }

    public class Editor
    {
        private ObjectId[] implied = new ObjectId[0];
        internal Editor(Document document) { Document = document; }
        public Document Document { get; }

        public void WriteMessage(string message) => Console.Out.Write(message);
        public void Regen() { }

        /// <summary>Reads the next line, or null for *Cancel* and the end of input.</summary>
        private static string Read(string message)
        {
            Console.Out.Write(message);
            string line = Host.ReadLine();
            return line == null || line.Trim() == "*Cancel*" ? null : line.Trim();
        }

        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            while (true)
            {
                string line = Read(options.Message);
                if (line == null) return new PromptPointResult(PromptStatus.Cancel);
                // AllowNone is not read: empty input gives None even when it is false, whereas
                // AutoCAD prompts again in that case.
                if (line.Length == 0)
                    return options.Keywords.Default != null ? new PromptPointResult(PromptStatus.Keyword, options.Keywords.Default) : new PromptPointResult(PromptStatus.None);
                string keyword = options.Keywords.Match(line);
                if (keyword != null) return new PromptPointResult(PromptStatus.Keyword, keyword);
                double[] xyz = line.Split(',').Select(s => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.NaN).ToArray();
                if ((xyz.Length == 2 || xyz.Length == 3) && !xyz.Any(double.IsNaN))
                    return new PromptPointResult(PromptStatus.OK, null, new Point3d(xyz[0], xyz[1], xyz.Length == 3 ? xyz[2] : 0));
                WriteMessage("\nInvalid point.");
            }
        }

        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            while (true)
            {
                string line = Read(options.Message);
                if (line == null) return new PromptEntityResult(PromptStatus.Cancel);
                if (line.Length == 0) return new PromptEntityResult(PromptStatus.None);
                ObjectId? id = Document.Database.FindHandle(line);
                DBObject obj = id.HasValue ? Document.Database.GetObject(id.Value) : null;
                if (!(obj is Entity)) WriteMessage("\n*Invalid selection*");
                else if (options.AllowedClasses.Count > 0 && !options.AllowedClasses.Any(t => t.IsInstanceOfType(obj))) WriteMessage(options.RejectMessage);
                else return new PromptEntityResult(PromptStatus.OK, id.Value);
            }
        }

        public PromptResult GetString(string message)
        {
            string line = Read(message);
            return line == null ? new PromptResult(PromptStatus.Cancel) : new PromptResult(PromptStatus.OK, line);
        }

        /// <summary>Reads handles separated by spaces, or ALL; a typed keyword raises KeywordInput.</summary>
        public PromptSelectionResult GetSelection(PromptSelectionOptions options)
        {
            string line = Read(options.MessageForAdding);
            if (line == null) return new PromptSelectionResult(PromptStatus.Cancel);
            string keyword = options.Keywords.Match(line);
            if (keyword != null)
            {
                options.OnKeywordInput(keyword);
                return new PromptSelectionResult(PromptStatus.Keyword);
            }
            IEnumerable<ObjectId> ids = line.Equals("ALL", StringComparison.OrdinalIgnoreCase)
                ? Document.Database.Entities
                : line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(Document.Database.FindHandle).Where(i => i.HasValue).Select(i => i.Value);
            return Result(ids);
        }

        private static PromptSelectionResult Result(IEnumerable<ObjectId> ids) =>
            new PromptSelectionResult(ids.Any() ? new SelectionSet(ids.Distinct()) : null);

        public PromptSelectionResult SelectImplied() => Result(implied);

        public void SetImpliedSelection(ObjectId[] selectedObjects)
        {
            implied = (ObjectId[])selectedObjects.Clone();
            Document.OnImpliedSelectionChanged();
        }

        /// <summary>Every entity whose XData names the application in the filter's 1001 value.</summary>
        public PromptSelectionResult SelectAll(SelectionFilter filter)
        {
            Database db = Document.Database;
            IEnumerable<ObjectId> ids = db.Entities;
            // Only the filter's 1001 items are used here; any other group code, such as an entity
            // type, which AutoCAD would also test, is ignored.
            foreach (TypedValue condition in filter.Value.Where(v => v.TypeCode == 1001))
                ids = ids.Where(id => db.GetObject(id).GetXDataForApplication((string)condition.Value) != null);
            return Result(ids.ToList());
        }
    }
}
