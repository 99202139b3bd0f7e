using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace TorvaNex.AuxPlgs
{
    /// <summary>
    /// Conversions between .NET values and LISP typed values, and version comparison.
    /// </summary>
    public static class ToolKit
    {
        /// <summary>
        /// string, short, int and double map to their LISP types, true to T; false, null and any
        /// other value to nil.
        /// </summary>
        public static TypedValue ObjectToTypedValue(object value)
        {
            switch (value) {
                case string text:
                    return new TypedValue((int)LispDataType.Text, text);
                case short number:
                    return new TypedValue((int)LispDataType.Int16, number);
                case int number:
                    return new TypedValue((int)LispDataType.Int32, number);
                case double real:
                    return new TypedValue((int)LispDataType.Double, real);
                case bool flag when flag:
                    return new TypedValue((int)LispDataType.T_atom);
                default:
                    return new TypedValue((int)LispDataType.Nil);
            }
        }

        /// <summary>
        /// nil gives false, T gives true, any other typed value its value.
        /// </summary>
        public static object TypedValueToObject(TypedValue value)
        {
            switch ((LispDataType)value.TypeCode) {
                case LispDataType.Nil:
                    return false;
                case LispDataType.T_atom:
                    return true;
                default:
                    return value.Value;
            }
        }

        /// <summary>
        /// Compares dotted version numbers part by part, so "1.10" is after "1.9". A null or empty
        /// version comes before any other. Returns -1, 0 or 1.
        /// </summary>
        public static int CompareVersions(string version1, string version2)
        {
            if (string.IsNullOrEmpty(version1) || string.IsNullOrEmpty(version2)) {
                return (string.IsNullOrEmpty(version1) ? 0 : 1) - (string.IsNullOrEmpty(version2) ? 0 : 1);
            }
            string[] parts1 = version1.Split('.');
            string[] parts2 = version2.Split('.');
            for (int i = 0; i < Math.Max(parts1.Length, parts2.Length); i++) {
                int part1 = i < parts1.Length && int.TryParse(parts1[i], out int p1) ? p1 : 0;
                int part2 = i < parts2.Length && int.TryParse(parts2[i], out int p2) ? p2 : 0;
                if (part1 != part2) {
                    return part1 < part2 ? -1 : 1;
                }
            }
            return 0;
        }
    }
}
