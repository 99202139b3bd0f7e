// The stand-in AutoCAD host program: loads the plug-in as NETLOAD does, opens a drawing (a DXF subset)
// and runs what is typed on standard input: (name args...) calls a LISP function, a word runs a
// command or one of the host's own: LIST, SELECT, GRIPS, GRIPMOVE.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using CoreApplication = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Autodesk.AutoCAD
{
    public static class Host
    {
        private static readonly Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, MethodInfo> functions = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();
        internal static readonly Queue<string> Pending = new Queue<string>();

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: acad.exe <plug-in.dll> [drawing.dxf]");
                return 2;
            }
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // The plug-in's own dependencies are found beside it, whatever version a reference names.
            string folder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string path = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(path) ? Assembly.LoadFrom(path) : null;
            };
            Load(Assembly.LoadFrom(args[0]));
            Document document = new Document(new Database());
            if (args.Length > 1) ReadDxf(document.Database, args[1]);
            CoreApplication.DocumentManager.Open(document);
            string line;
            while ((line = ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                try
                {
                    if (line.StartsWith("(")) Console.Out.WriteLine("\n" + Format(CallLisp(ParseCall(line))));
                    else RunCommand(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                }
                catch (System.Exception ex)
                {
                    Console.Out.WriteLine("; error: " + ex.Message);
                }
            }
            return 0;
        }

        /// <summary>The next queued line (SendStringToExecute), else the next line of standard input.</summary>
        internal static string ReadLine() => Pending.Count > 0 ? Pending.Dequeue() : Console.In.ReadLine();

        private static void Load(Assembly plugin)
        {
            foreach (Type type in plugin.GetTypes())
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
                {
                    foreach (CommandMethodAttribute a in method.GetCustomAttributes<CommandMethodAttribute>()) commands[a.GlobalName] = method;
                    foreach (LispFunctionAttribute a in method.GetCustomAttributes<LispFunctionAttribute>()) functions[a.GlobalName] = method;
                }
            }
        }

        /// <summary>Calls the method on the one instance of its declaring type (or statically); a
        /// returned task is not waited for, as AutoCAD does not wait for it.</summary>
        private static object Call(MethodInfo method, params object[] args)
        {
            object target = null;
            if (!method.IsStatic && !instances.TryGetValue(method.DeclaringType, out target))
                instances[method.DeclaringType] = target = Activator.CreateInstance(method.DeclaringType);
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        internal static ResultBuffer CallLisp(TypedValue[] call)
        {
            string name = call[0].Value as string;
            if (name != null && functions.TryGetValue(name, out MethodInfo method))
                return Call(method, call.Length > 1 ? new ResultBuffer(call.Skip(1).ToArray()) : null) as ResultBuffer;
            if (name == "vlacaddefun") return new ResultBuffer(new TypedValue((int)LispDataType.T_atom));
            // If the file exists, this returns nil without reading the file, whereas AutoLISP's
            // load evaluates the file and returns the value of its last expression.
            if (name == "load" && call.Length > 1)
                return File.Exists(call[1].Value as string) ? new ResultBuffer(new TypedValue((int)LispDataType.Nil))
                    : call.Length > 2 ? new ResultBuffer(call[2]) : throw new Runtime.Exception(ErrorStatus.InvalidInput, "LOAD failed: " + call[1].Value);
            throw new Runtime.Exception(ErrorStatus.InvalidInput, "no function definition: " + name);
        }

        private static void RunCommand(string[] words)
        {
            Document document = CoreApplication.DocumentManager.MdiActiveDocument;
            Database db = document.Database;
            switch (words[0].ToUpperInvariant())
            {
                case "LIST":
                    foreach (ObjectId id in db.Entities) List(db.GetObject(id));
                    return;
                case "SELECT":
                    document.Editor.SetImpliedSelection(words.Skip(1).Select(h => db.FindHandle(h) ?? throw new ArgumentException("unknown handle " + h)).ToArray());
                    return;
                case "GRIPS":
                case "GRIPMOVE":
                    Grips(db, words);
                    return;
            }
            if (!commands.TryGetValue(words[0], out MethodInfo method))
            {
                Console.Out.WriteLine("Unknown command \"" + words[0].ToUpperInvariant() + "\".");
                return;
            }
            Call(method);
            Console.Out.WriteLine();
        }

        /// <summary>GRIPS h prints the entity's grips; GRIPMOVE h i dx,dy moves grip i by that offset. The grips
        /// come from the overrule registered for the entity's class while overruling is on, else from AutoCAD's own.</summary>
        private static void Grips(Database db, string[] words)
        {
            Entity entity = (Entity)db.GetObject(db.FindHandle(words[1]) ?? throw new ArgumentException("unknown handle " + words[1]));
            GripOverrule overrule = Overrule.Overruling && Overrule.Registered.TryGetValue(RXObject.GetClass(entity.GetType()), out Overrule o)
                ? (GripOverrule)o : new GripOverrule();
            GripDataCollection grips = new GripDataCollection();
            overrule.GetGripPoints(entity, grips, 0, 0, Vector3d.ZAxis, 0);
            if (words[0].Equals("GRIPS", StringComparison.OrdinalIgnoreCase))
            {
                for (int i = 0; i < grips.Count; i++) Console.Out.WriteLine($"grip {i}: {Number(grips[i].GripPoint.X)},{Number(grips[i].GripPoint.Y)}");
                return;
            }
            double[] offset = words[3].Split(',').Select(Real).ToArray();
            overrule.MoveGripPointsAt(entity, new GripDataCollection { grips[int.Parse(words[2])] }, new Vector3d(offset[0], offset[1], 0), 0);
        }

        private static string Number(double d) => (Math.Round(d, 4) + 0.0).ToString("0.####", CultureInfo.InvariantCulture);

        private static void List(DBObject obj)
        {
            if (!(obj is Polyline pl)) return;
            Console.Out.WriteLine($"{obj.ObjectId} LWPOLYLINE {(pl.Closed ? "closed" : "open")} area {Number(pl.Area)}");
            for (int i = 0; i < pl.NumberOfVertices; i++)
                Console.Out.WriteLine($"  vertex {i}: {Number(pl.GetPoint2dAt(i).X)},{Number(pl.GetPoint2dAt(i).Y)} bulge {Number(pl.GetBulgeAt(i))}");
            if (obj.XData.Count > 0) Console.Out.WriteLine("  xdata " + string.Join(" ", obj.XData.Select(v => v.Value)));
        }

        /// <summary>Prints a result as the AutoCAD command line echoes it.</summary>
        private static string Format(ResultBuffer result)
        {
            TypedValue[] values = result?.AsArray() ?? new TypedValue[0];
            if (values.Length == 0) return "nil";
            if (values.Length > 1) return "(" + string.Join(" ", values.Select(Format)) + ")";
            return Format(values[0]);
        }

        private static string Format(TypedValue v)
        {
            switch ((LispDataType)v.TypeCode)
            {
                case LispDataType.Nil: return "nil";
                case LispDataType.T_atom: return "T";
                case LispDataType.Text: return "\"" + ((string)v.Value).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
                case LispDataType.Double: return Convert.ToDouble(v.Value).ToString("0.0#####", CultureInfo.InvariantCulture);
                case LispDataType.SelectionSet: return "<Selection set: " + ((SelectionSet)v.Value).Number + ">";
                default: return Convert.ToString(v.Value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Parses (name "text" 12 3.5 nil T) into the function name and its arguments.</summary>
        private static TypedValue[] ParseCall(string line)
        {
            List<TypedValue> values = new List<TypedValue>();
            int i = 1;
            while (true)
            {
                while (i < line.Length && char.IsWhiteSpace(line[i])) i++;
                if (i >= line.Length) throw new ArgumentException("malformed list");
                if (line[i] == ')') return values.ToArray();
                if (line[i] == '"')
                {
                    StringBuilder text = new StringBuilder();
                    for (i++; i < line.Length && line[i] != '"'; i++) text.Append(line[i] == '\\' && i + 1 < line.Length ? line[++i] : line[i]);
                    if (i++ >= line.Length) throw new ArgumentException("malformed string");
                    values.Add(new TypedValue((int)LispDataType.Text, text.ToString()));
                    continue;
                }
                int start = i;
                while (i < line.Length && !char.IsWhiteSpace(line[i]) && line[i] != ')') i++;
                string atom = line.Substring(start, i - start);
                if (values.Count == 0) values.Add(new TypedValue((int)LispDataType.Text, atom));
                else if (atom.Equals("nil", StringComparison.OrdinalIgnoreCase)) values.Add(new TypedValue((int)LispDataType.Nil));
                else if (atom.Equals("T", StringComparison.OrdinalIgnoreCase)) values.Add(new TypedValue((int)LispDataType.T_atom));
                else if (int.TryParse(atom, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n))
                    values.Add(n >= short.MinValue && n <= short.MaxValue ? new TypedValue((int)LispDataType.Int16, (short)n) : new TypedValue((int)LispDataType.Int32, n));
                else if (double.TryParse(atom, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) values.Add(new TypedValue((int)LispDataType.Double, d));
                else throw new ArgumentException("bad argument: " + atom);
            }
        }

        /// <summary>Reads the LWPOLYLINE entities of a DXF file's ENTITIES section: handle, closed flag,
        /// vertices with bulges and XData; everything else is skipped.</summary>
        private static void ReadDxf(Database db, string path)
        {
            string[] lines = File.ReadAllLines(path);
            bool inEntities = false;
            Polyline pl = null;
            long handle = 0;
            double x = 0;
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                string code = lines[i].Trim(), value = lines[i + 1].Trim();
                if (code == "0")
                {
                    if (pl != null) db.Add(pl, handle);
                    pl = null;
                    handle = 0;
                    if (value == "ENDSEC") inEntities = false;
                    else if (value == "LWPOLYLINE" && inEntities) pl = new Polyline();
                }
                else if (code == "2" && value == "ENTITIES") inEntities = true;
                else if (pl == null) continue;
                else if (code == "5") handle = long.Parse(value, NumberStyles.HexNumber);
                else if (code == "70") pl.Closed = (int.Parse(value) & 1) != 0;
                else if (code == "10") x = Real(value);
                else if (code == "20") pl.AddVertexAt(pl.NumberOfVertices, new Point2d(x, Real(value)), 0, 0, 0);
                else if (code == "42") pl.SetBulgeAt(pl.NumberOfVertices - 1, Real(value));
                else if (code == "1001") pl.XData.Add(new TypedValue(1001, value));
                else if (code == "1071") pl.XData.Add(new TypedValue(1071, int.Parse(value)));
            }
        }

        private static double Real(string s) => double.Parse(s, CultureInfo.InvariantCulture);
    }
}
