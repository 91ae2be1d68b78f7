using System;
using System.ComponentModel;
using System.Xml;

namespace ZenlaRen.Utility
{
	/// <remarks>
	/// This class shall be used by ZenlaRen applications implementing versioning.
	/// </remarks>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class NXmlSupport
	{
        /// <remarks>
        /// This method is used to set XML parameter values.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetTimeSpanAttribute (string sName, TimeSpan timeSpan, XmlAttributeCollection xmlAttributes, XmlDocument document)
        {
            // The attribute is created with no namespace. Append replaces any attribute of the
            // same name already in the collection, so setting a name twice keeps only the last
            // value.
            XmlAttribute xmlAttribute = (XmlAttribute) document.CreateNode (XmlNodeType.Attribute, sName, "");
            // TimeSpan.ToString gives the constant form, e.g. 1 day 2 h 3 min 4 s is "1.02:03:04",
            // which TimeSpan.Parse in GetTimeSpanAttribute reads back.
            xmlAttribute.Value = timeSpan.ToString ();
            xmlAttributes.Append (xmlAttribute);
        }


        /// <remarks>
        /// This method is used to set XML parameter values.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetStringAttribute (string sName, string sValue, XmlAttributeCollection xmlAttributes, XmlDocument document)
        {
            XmlAttribute xmlAttribute = (XmlAttribute) document.CreateNode (XmlNodeType.Attribute, sName, "");
            xmlAttribute.Value = sValue;
            xmlAttributes.Append (xmlAttribute);
        }

        /// <remarks>
        /// This method is used to set XML parameter values.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetIntAttribute (string sName, int nValue, XmlAttributeCollection xmlAttributes, XmlDocument document)
        {
            XmlAttribute xmlAttribute = (XmlAttribute) document.CreateNode (XmlNodeType.Attribute, sName, "");
            xmlAttribute.Value = Convert.ToString (nValue);
            xmlAttributes.Append (xmlAttribute);
        }

        /// <remarks>
        /// This method is used to set XML parameter values.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetDoubleAttribute (string sName, double fValue, XmlAttributeCollection xmlAttributes, XmlDocument document)
        {
            XmlAttribute xmlAttribute = (XmlAttribute) document.CreateNode (XmlNodeType.Attribute, sName, "");
            // Formatted with the current culture; GetDoubleAttribute also parses with the current
            // culture, so a value round-trips when both run under the same culture.
            xmlAttribute.Value = Convert.ToString (fValue);
            xmlAttributes.Append (xmlAttribute);
        }

        /// <remarks>
        /// This method is used to set XML parameter values.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetBoolAttribute (string sName, bool bValue, XmlAttributeCollection xmlAttributes, XmlDocument document)
        {
            XmlAttribute xmlAttribute = (XmlAttribute) document.CreateNode (XmlNodeType.Attribute, sName, "");
            // Writes "True" or "False"; GetBoolAttribute accepts either case but not "1" or "0",
            // which fall back to the default.
            xmlAttribute.Value = Convert.ToString (bValue);
            xmlAttributes.Append (xmlAttribute);
        }

        /// <remarks>
        /// This method is used to get XML parameter values.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static TimeSpan GetTimeSpanAttribute (string sName, TimeSpan defaultValue, XmlAttributeCollection xmlAttributes)
        {
            try
            {
                // A missing attribute makes GetNamedItem return null, and the resulting exception,
                // like any parse failure, is caught so the default is returned.
                return TimeSpan.Parse (xmlAttributes.GetNamedItem (sName).Value);
            } 
            catch
            {
                return defaultValue;
            }
        }

        /// <remarks>
        /// This method is used to get XML parameter values.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string GetStringAttribute (string sName, string defaultValue, XmlAttributeCollection xmlAttributes)
        {
            try
            {
                // Only a missing attribute yields the default; a present but empty attribute
                // returns the empty string.
                return xmlAttributes.GetNamedItem (sName).Value;
            } 
            catch
            {
                return defaultValue;
            }
        }

        /// <remarks>
        /// This method is used to get XML parameter values.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static double GetDoubleAttribute (string sName, double defaultValue, XmlAttributeCollection xmlAttributes)
        {
            try
            {
                return Convert.ToDouble (xmlAttributes.GetNamedItem (sName).Value);
            } 
            catch
            {
                return defaultValue;
            }
        }

        /// <remarks>
        /// This method is used to get XML parameter values.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static int GetIntAttribute (string sName, int defaultValue, XmlAttributeCollection xmlAttributes)
        {
            try
            {
                // Overflow or non-integer text, e.g. "3000000000" or "1.5", throws and returns the
                // default.
                return Convert.ToInt32 (xmlAttributes.GetNamedItem (sName).Value);
            } 
            catch
            {
                return defaultValue;
            }
        }

        /// <remarks>
        /// This method is used to get XML parameter values.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool GetBoolAttribute (string sName, bool defaultValue, XmlAttributeCollection xmlAttributes)
        {
            try
            {
                return Convert.ToBoolean (xmlAttributes.GetNamedItem (sName).Value);
            } 
            catch
            {
                return defaultValue;
            }
        }
	}
}
