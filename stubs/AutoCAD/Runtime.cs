// Stand-in for AutoCAD's Autodesk.AutoCAD.Runtime namespace: the attributes and types the plug-in uses.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    [Flags]
    public enum CommandFlags { Modal = 0, Redraw = 4, UsePickSet = 8 }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) : this(globalName, CommandFlags.Modal) { }
        public CommandMethodAttribute(string globalName, CommandFlags flags) { GlobalName = globalName; Flags = flags; }
        public string GlobalName { get; }
        public CommandFlags Flags { get; }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class LispFunctionAttribute : Attribute
    {
        public LispFunctionAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; }
    }

    public enum LispDataType
    {
        Double = 5001, Int16 = 5003, Text = 5005, SelectionSet = 5007, Int32 = 5010,
        ListBegin = 5016, ListEnd = 5017, Nil = 5019, T_atom = 5021
    }

    public enum ErrorStatus { Ok = 0, InvalidInput = 3 }

    public class Exception : System.Exception
    {
        public Exception(ErrorStatus errorStatus, string message) : base(message) { ErrorStatus = errorStatus; }
        public ErrorStatus ErrorStatus { get; }
    }
}
