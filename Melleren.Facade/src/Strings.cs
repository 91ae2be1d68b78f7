/*
 * Looks up localized texts in the assembly's resources, using the resource culture when one is
 * set. A key with no resource entry is traced as a warning and replaced by a default; the
 * one-argument overloads use the key in brackets. The overloads for result codes and message
 * levels build the key from a fixed prefix and the enum member name. For example,
 * ValidatinResultCode.ReportKeyNull looks up ResultCode_ReportKeyNull and yields
 * [ResultCode_ReportKeyNull] when that entry is missing.
 */
using System;

namespace Melleren.Facade
{
    internal class Strings : Properties.Resources
    {
        public static string Find(string key, string defString)
        {
            string s = Melleren.Facade.Properties.Resources.ResourceManager.GetString(key, Melleren.Facade.Properties.Resources.Culture);

            if (s == null)
            {
                // The trace names the culture in use: Resources.Culture, or the current UI culture
                // when that is null.
                Melleren.Framework.FWTrace.TraceWarning(string.Format("Facade: String-Resource nicht gefunden (Culture:{0}, key:{1})", Melleren.Facade.Properties.Resources.Culture != null ? Melleren.Facade.Properties.Resources.Culture : System.Globalization.CultureInfo.CurrentUICulture, key));
                return defString;
            }
            else
            {
                return s;
            }
        }

        public static string Find(string key)
        {
            return Find(key, "[" + key + "]");
        }

        public static string Find(ValidatinResultCode code) 
        {
            return Find("ResultCode_" + code.ToString());
        }

        public static string Find(MessageLevel level)
        {
            return Find("MessageLevel_" + level.ToString());
        }
    }
}
