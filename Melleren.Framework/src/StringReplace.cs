/*
 * Scans the template left to right for pairs of token characters and rebuilds it in a
 * StringBuilder, putting each enclosed name's value in place of the pair.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Melleren.Framework
{
    /// <summary>
    /// Fills a template: with token '@', "@Name@" becomes the value of "Name" in the dictionary.
    /// Names not in the dictionary stay as they are.
    /// </summary>
    public class StringReplace
    {
        private readonly char _token;

        public StringReplace(char token)
        {
            _token = token;
        }

        public string Substitute(string template, IDictionary<string, string> values)
        {
            if (string.IsNullOrEmpty(template))
                return template;
            StringBuilder sb = new StringBuilder();
            int pos = 0;
            while (pos < template.Length)
            {
                int start = template.IndexOf(_token, pos);
                // With no token left, or one without a partner, the rest of the template is copied
                // as it is, any lone token included.
                int end = start < 0 ? -1 : template.IndexOf(_token, start + 1);
                if (end < 0)
                {
                    sb.Append(template, pos, template.Length - pos);
                    break;
                }
                sb.Append(template, pos, start - pos);
                // Adjacent tokens give an empty name, so "@@" looks up "" and stays "@@" when that
                // key is absent.
                string name = template.Substring(start + 1, end - start - 1);
                string value;
                if (values.TryGetValue(name, out value))
                    sb.Append(value);
                else
                    sb.Append(_token).Append(name).Append(_token);
                // The scan resumes after the closing token, so inserted values are never searched
                // again: "a@x@b" with x=1 gives "a1b".
                pos = end + 1;
            }
            return sb.ToString();
        }
    }
}
