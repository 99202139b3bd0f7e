/*
 * Reads, writes and deletes registry values, turning enumerable values into list text on write and
 * parsing that text back into nested lists on read. SetReg writes through ToListText, which
 * recurses into nested enumerables; GetReg hands any string starting with "(" to ParseList, which
 * walks the text with a shared position index. Text that does not parse comes back as the plain
 * string. Each call opens and disposes its own key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Win32;

namespace TorvaNex.AuxPlgs
{
    /// <summary>
    /// Registry values under the current user (isHKCU) or the local machine. Lists are stored as
    /// text in the list text form, e.g. ((1 "Doors") (2 "Windows")), and come back as
    /// List&lt;object&gt;. Failures give null or do nothing; nothing is thrown.
    /// </summary>
    public static class RegistryUtil
    {
        private static RegistryKey Hive(bool isHKCU) => isHKCU ? Registry.CurrentUser : Registry.LocalMachine;

        public static object GetReg(string path, string name, bool isHKCU = true)
        {
            try {
                using (RegistryKey key = Hive(isHKCU).OpenSubKey(path)) {
                    // A missing key or a missing name both give null.
                    object value = key?.GetValue(name);
                    if (value is string text && text.TrimStart().StartsWith("(")) {
                        int pos = 0;
                        // Only the first list is read, so "(1 2) x" gives [1, 2] and the trailing
                        // text is dropped.
                        return ParseList(text, ref pos) ?? value;
                    }
                    return value;
                }
            } catch (Exception) {
                return null;
            }
        }

        public static void SetReg(string path, string name, object value, bool isHKCU = true)
        {
            // A null value leaves any stored value in place; DelReg is the way to remove one.
            if (value == null) {
                return;
            }
            try {
                using (RegistryKey key = Hive(isHKCU).CreateSubKey(path)) {
                    // Strings are enumerable too, so they are excluded here and stored as plain
                    // text rather than as a quoted list atom.
                    key.SetValue(name, value is IEnumerable && !(value is string) ? ToListText(value) : value);
                }
            } catch (Exception) {
            }
        }

        public static void DelReg(string path, string name, bool isHKCU = true)
        {
            try {
                using (RegistryKey key = Hive(isHKCU).OpenSubKey(path, true)) {
                    // Passing false makes a missing value a no-op instead of an exception.
                    key?.DeleteValue(name, false);
                }
            } catch (Exception) {
            }
        }

        private static string ToListText(object value)
        {
            if (value is string text) {
                // Example: a"b is written as "a\"b", which ParseList reads back as a"b.
                return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
            }
            if (value is IEnumerable items) {
                // Example: a list holding 1 and "Doors" becomes (1 "Doors").
                return "(" + string.Join(" ", items.Cast<object>().Select(ToListText)) + ")";
            }
            // Invariant culture writes 2.5 as "2.5", which ParseList's invariant parse reads back
            // as a double.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the list that opens at text[pos]: ints, reals, strings and nested lists. Null
        /// when the text is not a well-formed list.
        /// </summary>
        private static List<object> ParseList(string text, ref int pos)
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
            if (pos >= text.Length || text[pos] != '(') return null;
            pos++;
            List<object> list = new List<object>();
            while (true) {
                while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
                // Text ending before the closing parenthesis means an unclosed list, so the whole
                // parse fails.
                if (pos >= text.Length) return null;
                char c = text[pos];
                if (c == ')') {
                    pos++;
                    return list;
                }
                if (c == '(') {
                    // The recursive call leaves pos just past the inner list's closing
                    // parenthesis.
                    List<object> inner = ParseList(text, ref pos);
                    if (inner == null) return null;
                    list.Add(inner);
                } else if (c == '"') {
                    StringBuilder sb = new StringBuilder();
                    for (pos++; pos < text.Length && text[pos] != '"'; pos++) {
                        // A backslash takes the next character literally, undoing the escapes
                        // ToListText adds.
                        sb.Append(text[pos] == '\\' && pos + 1 < text.Length ? text[++pos] : text[pos]);
                    }
                    // No closing quote fails the parse; otherwise pos steps past the quote.
                    if (pos++ >= text.Length) return null;
                    list.Add(sb.ToString());
                } else {
                    int start = pos;
                    while (pos < text.Length && !char.IsWhiteSpace(text[pos]) && text[pos] != '(' && text[pos] != ')') pos++;
                    string atom = text.Substring(start, pos - start);
                    // Int is tried first, so "3" is an int, "3.5" a double, and an unquoted word
                    // such as Doors stays a string.
                    if (int.TryParse(atom, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) {
                        list.Add(i);
                    } else if (double.TryParse(atom, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) {
                        list.Add(d);
                    } else {
                        list.Add(atom);
                    }
                }
            }
        }
    }
}
