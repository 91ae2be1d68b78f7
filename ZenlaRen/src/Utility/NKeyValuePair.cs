/*
 * Holds a string key and value that XmlSerializer writes as attributes rather than elements.
 */
using System;
using System.Xml.Serialization;

namespace ZenlaRen.Utility
{
	/// <summary>
	/// Summary description for NKeyValuePair.
	/// </summary>
	[Serializable]
	public struct NKeyValuePair
	{
		[XmlAttribute]
		public string Key;
		[XmlAttribute]
		public string Value;

		public NKeyValuePair(string key,string value)
		{
			Key = key;
			Value = value;
		}
	}
}
