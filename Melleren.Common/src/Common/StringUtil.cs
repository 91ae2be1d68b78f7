using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Melleren.Common
{
    public static class StringUtil
    {
        /// <summary>
        /// A date as a literal for DataTable.Select and DataColumn expressions, e.g.
        /// "#05/31/2008 00:00:00#" (month first, invariant).
        /// </summary>
        public static string AdoDateExpression(DateTime date)
        {
            return date.ToString("'#'MM'/'dd'/'yyyy HH':'mm':'ss'#'", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Cuts a text to at most <paramref name="maxLength"/> characters. A cut text ends in
        /// <paramref name="suffix"/>, which counts towards the length, e.g. ("Kläranlage", 8,
        /// "~~~") gives "Klära~~~". Null stays null.
        /// </summary>
        public static string LimitLength(this string s, int maxLength, string suffix)
        {
            if (s == null || s.Length <= maxLength)
                return s;
            if (maxLength <= 0)
                return string.Empty;
            if (string.IsNullOrEmpty(suffix) || suffix.Length >= maxLength)
                return s.Substring(0, maxLength);
            return s.Substring(0, maxLength - suffix.Length) + suffix;
        }

        /// <summary>
        /// True when the length of the text (null counts as empty) lies within minLength and
        /// maxLength, both included.
        /// </summary>
        public static bool CheckLength(string s, int minLength, int maxLength)
        {
            int length = s == null ? 0 : s.Length;
            return length >= minLength && length <= maxLength;
        }

        /// <summary>
        /// True when the text is a number. Stored limits are written invariant, so
        /// <paramref name="invariantCulture"/> true reads "1.5", false reads in the current
        /// culture.
        /// </summary>
        public static bool IsNumeric(string s, bool invariantCulture)
        {
            double d;
            return double.TryParse(s, NumberStyles.Any,
                invariantCulture ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture, out d);
        }

        /// <summary>
        /// True for a non-empty text of the digits 0-9 only.
        /// </summary>
        public static bool IsUnsignedInt(string s)
        {
            if (string.IsNullOrEmpty(s))
                return false;
            foreach (char c in s)
            {
                if (c < '0' || c > '9')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Splits an argument list at the commas that are outside parentheses, e.g.
        /// "A, (0,00)" gives "A" and " (0,00)". The parts are not trimmed. An empty text gives no
        /// argument.
        /// </summary>
        public static string[] SplitArguments(string s)
        {
            List<string> args = new List<string>();
            if (string.IsNullOrEmpty(s))
                return args.ToArray();

            StringBuilder current = new StringBuilder();
            int depth = 0;
            foreach (char c in s)
            {
                if (c == '(')
                    depth++;
                else if (c == ')' && depth > 0)
                    depth--;
                else if (c == ',' && depth == 0)
                {
                    args.Add(current.ToString());
                    current.Length = 0;
                    continue;
                }
                current.Append(c);
            }
            args.Add(current.ToString());
            return args.ToArray();
        }
    }
}
