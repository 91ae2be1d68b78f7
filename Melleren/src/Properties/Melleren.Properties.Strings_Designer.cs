/*
 * Looks up localized strings through the inherited resource manager and culture, returning a
 * caller-supplied default and logging a warning when a key has no entry.
 */
using System;
using System.Resources;
using System.Globalization;
using Melleren.Framework;

namespace Melleren.Properties
{
    internal class Strings : StringResources
    {
        public static string Find(string key, string defString)
        {
            string ret = StringResources.ResourceManager.GetString(key, StringResources.Culture);

            if (ret == null)
            {
                // When no explicit culture is set, the warning names the current UI culture
                // instead.
                FWTrace.TraceWarning(String.Format("String-Resource not found (Culture:{0}, key:{1})",
                    StringResources.Culture != null ? StringResources.Culture : CultureInfo.CurrentUICulture, key));
                return defString;
            }
            else
            {
                return ret;
            }
        }

        public static string Find(string key)
        {
            // A missing key "Title" comes back as "[Title]", so gaps show up in the UI.
            return Find(key, "[" + key + "]");
        }
    }
}
