/*
 * Small string helpers: null-tolerant Left and Right slicing, a literal case-insensitive replace,
 * and a dictionary lookup that falls back to a default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SELBERO.DTM.General.ExtensionMethods
{
    public static class DatatypeStringExtension
    {
        public static string Left(this string str, int length)
        {
            // A null string acts as empty, and a length beyond the string returns it whole, e.g.
            // "abc".Left(5) is "abc".
            str = (str == null) ? string.Empty : str;
            return str.Substring(0, Math.Min(length, str.Length));
        }

        public static string Right(this string str, int length)
        {
            str = (str == null) ? string.Empty : str;

            // Shorter strings come back whole; otherwise the last length characters are taken,
            // e.g. "abcdef".Right(2) is "ef".
            if (str.Length < length)
            {
                return str;
            }

            return str.Substring(str.Length - length, length);
        }

        public static string ReplaceInsensitive(this string str, string oldvalue, string newvalue)
        {
            // Escaping makes oldvalue match literally, and doubling $ keeps replacement text such
            // as "$1" from being read as a group reference, so it is inserted as written.
            return Regex.Replace(str, Regex.Escape(oldvalue), newvalue.Replace("$", "$$"), RegexOptions.IgnoreCase);
        }

        public static string GetValue(this Dictionary<string, string> dict, string key, string defvalue = "")
        {
            if (dict.ContainsKey(key))
                return dict[key];
            return defvalue;
        }
    }
}
