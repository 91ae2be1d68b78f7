using System.Collections;
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore.SVG
{
	/// <summary> The value of a style attribute: name and value pairs written as "name:value;" in the order they were first set.</summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class SVGStyle
	{
		/// <summary> The property names in the order they were first set.</summary>
		protected ArrayList m_Names = new ArrayList();
		/// <summary> The values by property name.</summary>
		protected Hashtable m_Values = new Hashtable();

		public SVGStyle()
		{
		}

		/// <summary> Sets a style property; setting a name again replaces its value.</summary>
		public void Set( string sName, string sValue )
		{
			if( !m_Values.ContainsKey( sName ) )
				m_Names.Add( sName );

			m_Values[sName] = sValue;
		}

		/// <summary> Formats the properties as the text of a style attribute.</summary>
		public override string ToString()
		{
			string sRet = "";

			foreach( string sName in m_Names )
				sRet += sName + ":" + m_Values[sName] + ";";

			return sRet;
		}
	}
}
