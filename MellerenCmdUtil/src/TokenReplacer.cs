using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Melleren.Cmd.Util
{
    /// <summary>
    /// Replaces the tokens %name% of a text (e.g. the export file name) by their values; the names
    /// are matched without regard to case, in the order the dictionary gives them. A %name% that is
    /// no token stays as it is.
    /// </summary>
    internal class TokenReplacer
    {
        private readonly Dictionary<string, string> m_Tokens;

        public TokenReplacer(Dictionary<string, string> tokens)
        {
            m_Tokens = tokens;
        }

        public string Replace(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;
            string result = input;
            foreach (KeyValuePair<string, string> token in m_Tokens)
            {
                string value = token.Value ?? string.Empty;
                result = Regex.Replace(result, "%" + Regex.Escape(token.Key) + "%", m => value, RegexOptions.IgnoreCase);
            }
            return result;
        }
    }
}
