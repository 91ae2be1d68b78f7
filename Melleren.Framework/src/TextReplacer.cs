using System;
using System.Text;

namespace Melleren.Framework
{
    /// <summary>
    /// Replaces each text between a pair of tokens, tokens included, by what the callback gives
    /// for the text between them, e.g. with token '#': "a #1+1# b" becomes "a " + callback("1+1")
    /// + " b". A token without a partner stays as it is, and the results are not searched again.
    /// </summary>
    public class TextReplacer
    {
        private readonly char _token;
        private readonly Func<string, string> _replace;

        public TextReplacer(char token, Func<string, string> replace)
        {
            _token = token;
            _replace = replace;
        }

        public string Replace(string source)
        {
            if (string.IsNullOrEmpty(source))
                return source;
            StringBuilder sb = new StringBuilder();
            int pos = 0;
            while (pos < source.Length)
            {
                int start = source.IndexOf(_token, pos);
                int end = start < 0 ? -1 : source.IndexOf(_token, start + 1);
                if (end < 0)
                {
                    sb.Append(source, pos, source.Length - pos);
                    break;
                }
                sb.Append(source, pos, start - pos);
                sb.Append(_replace(source.Substring(start + 1, end - start - 1)));
                pos = end + 1;
            }
            return sb.ToString();
        }
    }
}
