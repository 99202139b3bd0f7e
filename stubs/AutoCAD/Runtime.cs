// Stand-in for AutoCAD's Autodesk.AutoCAD.Runtime namespace: the attributes and types the plug-in uses.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Runtime
{
    [Flags]
    public enum CommandFlags { Redraw = 4, UsePickSet = 8 }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        /// <summary>
        /// The flags are dropped here, while AutoCAD's attribute keeps them in its Flags property.
        /// </summary>
        public CommandMethodAttribute(string globalName, CommandFlags flags) : this(globalName) { }
        public string GlobalName { get; }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class LispFunctionAttribute : Attribute
    {
        public LispFunctionAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; }
    }

    public enum LispDataType
    {
        Double = 5001, Int16 = 5003, Text = 5005, SelectionSet = 5007, Int32 = 5010, Nil = 5019, T_atom = 5021
    }

    public enum ErrorStatus { Ok = 0, InvalidInput = 3, DuplicateKey = 4 }

    public class Exception : System.Exception
    {
        public Exception(ErrorStatus errorStatus, string message) : base(message) { ErrorStatus = errorStatus; }
        public ErrorStatus ErrorStatus { get; }
    }

    public class RXClass
    {
        internal RXClass() { }
    }

    public class RXObject
    {
        private static readonly Dictionary<Type, RXClass> classes = new Dictionary<Type, RXClass>();
        public static RXClass GetClass(Type type) => classes.TryGetValue(type, out RXClass c) ? c : classes[type] = new RXClass();
    }

    /// <summary>Overrules registered per class; the host asks them only while Overruling is on.</summary>
    public class Overrule : RXObject
    {
        internal static readonly Dictionary<RXClass, Overrule> Registered = new Dictionary<RXClass, Overrule>();
        public static bool Overruling { get; set; }
        /// <summary>
        /// addAtHead is ignored, and a second overrule for a class replaces the first; AutoCAD
        /// keeps several overrules per class in a chain.
        /// </summary>
        public static void AddOverrule(RXClass targetClass, Overrule overrule, bool addAtHead) => Registered[targetClass] = overrule;

        public static void RemoveOverrule(RXClass targetClass, Overrule overrule)
        {
            if (Registered.TryGetValue(targetClass, out Overrule o) && o == overrule) Registered.Remove(targetClass);
        }
    }
}
