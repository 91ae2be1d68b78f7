/*
 * Packs a selection list and three parameter key aliases into one string separated by NUL
 * characters, and splits such text back into the four fields. Save writes to a caller's stream
 * without closing it. SaveAsString and Create(string) route through a UTF-8 memory buffer.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace Melleren.Common.Data
{
    public class ParamInfoData
    {
        public const int MaxParamKeyAliasLenght = 200;

        public string SelectionList;
        public string ParamKeyAlias1;
        public string ParamKeyAlias2;
        public string ParamKeyAlias3;

        public bool IsEmpty()
        {
            // Null and empty count the same here. This matters because a save and load round trip
            // turns null fields into empty strings.
            return string.IsNullOrEmpty(SelectionList) &&
                string.IsNullOrEmpty(ParamKeyAlias1) &&
                string.IsNullOrEmpty(ParamKeyAlias2) &&
                string.IsNullOrEmpty(ParamKeyAlias3);
        }

        public void Save(Stream stream)
        {
            // The writer is not disposed, so the caller's stream stays open, and Flush pushes its
            // buffered text out. A null field writes nothing, so its slot stays empty between
            // separators.
            StreamWriter sw = new StreamWriter(stream);

            sw.Write(SelectionList); sw.Write('\0');
            sw.Write(ParamKeyAlias1); sw.Write('\0');
            sw.Write(ParamKeyAlias2); sw.Write('\0');
            sw.Write(ParamKeyAlias3);

            sw.Flush();
        }
        public string SaveAsString()
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                this.Save(memStream);
                return Encoding.UTF8.GetString(memStream.ToArray());
            }
        }

        public static ParamInfoData Create(Stream stream)
        {
            ParamInfoData cData = new ParamInfoData();

            StreamReader sr = new StreamReader(stream);
            string streamSrc = sr.ReadToEnd();
            if (string.IsNullOrEmpty(streamSrc))
            {
                // Empty input returns an instance with all four fields null.
                return cData;
            }
            // Example: the text "a;b", NUL, NUL, "x", NUL splits into four parts. That gives
            // SelectionList "a;b", ParamKeyAlias1 "", ParamKeyAlias2 "x" and ParamKeyAlias3 "".
            // Parts beyond the fourth are ignored, and missing ones leave their field null.
            string[] parts = streamSrc.Split('\0');
            if (parts != null && parts.Length >= 1)
                cData.SelectionList = parts[0];
            if (parts != null && parts.Length >= 2)
                cData.ParamKeyAlias1 = parts[1];
            if (parts != null && parts.Length >= 3)
                cData.ParamKeyAlias2 = parts[2];
            if (parts != null && parts.Length >= 4)
                cData.ParamKeyAlias3 = parts[3];

            return cData;
        }

        public static ParamInfoData Create(string xmlString)
        {
            using (MemoryStream memStream = new MemoryStream(Encoding.UTF8.GetBytes(xmlString)))
            {
                return Create(memStream);
            }
        }
    }
}
