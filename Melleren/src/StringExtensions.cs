using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Melleren
{
	/// <summary>
	/// Conversions of number texts between the stored (invariant) form and the user's number
	/// format, and wildcard matching for the search boxes.
	/// </summary>
	internal static class StringExtensions
	{
		/// <summary>
		/// A stored invariant number text ("1234.5") in the current culture ("1234,5"). Text that is
		/// no number is returned as it is.
		/// </summary>
		public static string ToLocalNumber(this string value)
		{
			return ConvertNumber(value, CultureInfo.InvariantCulture, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// A number typed in the current culture ("1234,5") as invariant text ("1234.5"). Text that
		/// is no number is returned as it is, so the validators can report it.
		/// </summary>
		public static string ToInvariantNumber(this string value)
		{
			return ConvertNumber(value, CultureInfo.CurrentCulture, CultureInfo.InvariantCulture);
		}

		private static string ConvertNumber(string value, IFormatProvider from, IFormatProvider to)
		{
			if (string.IsNullOrEmpty(value))
				return value;
			double d;
			if (double.TryParse(value.Trim(), NumberStyles.Float, from, out d))
				return d.ToString("R", to);
			return value;
		}

		/// <summary>
		/// Matches the whole text against a pattern where * stands for any characters and ? for
		/// one character. A null text never matches.
		/// </summary>
		public static bool CompareWildcard(this string text, string pattern, bool ignoreCase)
		{
			if (text == null || pattern == null)
				return false;
			StringBuilder regex = new StringBuilder("^");
			foreach (char c in pattern)
			{
				if (c == '*')
					regex.Append(".*");
				else if (c == '?')
					regex.Append('.');
				else
					regex.Append(Regex.Escape(c.ToString()));
			}
			regex.Append('$');
			RegexOptions options = RegexOptions.Singleline | RegexOptions.CultureInvariant;
			if (ignoreCase)
				options |= RegexOptions.IgnoreCase;
			return Regex.IsMatch(text, regex.ToString(), options);
		}
	}
}
