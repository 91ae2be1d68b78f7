/*
 * Holds the original state of a recorded value and packs it into one string of three fields
 * separated by the control character U+0003: the original value, a two-character status, and the
 * original text. The status is the first letter of the source name followed by '1' or '0' for the
 * modified flag. The string constructor reverses this packing, and Parse accepts any object.
 */
using System;
using Melleren.Facade.Properties;

namespace Melleren.Facade {
    public class RecValueInfo {
        private static char[] FieldSeperator = new char[] { '\x0003' };

        public string OrgValue;
        public RecValueSource OrgSource;
        public bool Modified;
        public string OrgTextValue;

        public RecValueInfo() {
        }

        public RecValueInfo(string orgValue, RecValueSource orgSource, bool modified, string orgTextValue) {
            OrgValue = orgValue;
            OrgSource = orgSource;
            Modified = modified;
            OrgTextValue = orgTextValue;
        }

        public RecValueInfo(string sValue) {
            if (String.IsNullOrEmpty(sValue)) return;
            // At most three parts are split off, so a separator inside the text field stays part
            // of the text. Example: "12", separator, "M1", separator, "12 kg" gives OrgValue "12",
            // source Manual, Modified true and text "12 kg".
            string[] fields = sValue.Split(FieldSeperator, 3);
            if (fields.Length > 0) OrgValue = fields[0];
            if (fields.Length > 1) {
                ParseStatus(fields[1].Trim());
            }
            else {
                // Without a status field the value is treated as imported and unmodified.
                OrgSource = RecValueSource.Imported;
                Modified = false;
            }
            if (fields.Length > 2) OrgTextValue = fields[2].Trim();
            else OrgTextValue = OrgValue;
        }

        private void ParseStatus(string s) {
            OrgSource = RecValueSource.Imported;
            if (s.Length > 0) {
                char ch = s[0];
                if (ch == 'I') OrgSource = RecValueSource.Imported;
                else if (ch == 'M') OrgSource = RecValueSource.Manual;
                else OrgSource = RecValueSource.Unknown;
            }
            Modified = false;
            if ((s.Length > 1) && (s[1] == '1')) Modified = true;
        }

        public bool IsEmpty() {
            return (Modified == false) && String.IsNullOrEmpty(OrgValue) && String.IsNullOrEmpty(OrgTextValue);
        }

        public override string ToString() {
            // An empty info serializes to an empty string, which the string constructor reads back
            // as an empty info.
            if (IsEmpty()) return String.Empty;
            return (String.IsNullOrEmpty(OrgValue) ? String.Empty : OrgValue) + FieldSeperator[0] +
                OrgSource.ToString()[0] + (Modified ? '1' : '0') + FieldSeperator[0] +
                (String.IsNullOrEmpty(OrgTextValue) ? String.Empty : OrgTextValue);
        }

        public static RecValueInfo Parse(object o) {
            // Anything that is not a string, such as null, yields an empty info.
            if (o is string) return new RecValueInfo((string)o);
            return new RecValueInfo();
        }

    }
}
