/*
 * Models an SVG ellipse in two ways. One is an element object whose cx, cy, rx and ry values sit
 * in the inherited attribute table, and SVGElement.Format writes them under the tag name
 * "ellipse". The other is the static AddEllipseElement, which appends a finished self-closed tag
 * straight onto a caller's string.
 */
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore.SVG
{
    [EditorBrowsable( EditorBrowsableState.Never )]
    public class SVGEllipseElement : SVGStyledTransformedElement
	{
		/// <summary> A convenience constructor that takes svg element parameters.</summary>
        public SVGEllipseElement( SVGLengthType lenghtType, float cx, float cy, float rx, float ry )
		{
			// Each value goes through SVGLength.Format with the supplied length type, so one unit
			// choice applies to all four coordinates.
			m_Attributes["cx"] = SVGLength.Format( lenghtType, cx );
			m_Attributes["cy"] = SVGLength.Format( lenghtType, cy );
			m_Attributes["rx"] = SVGLength.Format( lenghtType, rx );
			m_Attributes["ry"] = SVGLength.Format( lenghtType, ry );
		}
     
		/// <summary> A convenience constructor that does not take a <see cref="ZenlaRen.GraphicsCore.SVG.SVGLengthType"/> parameter.</summary>
		public SVGEllipseElement( float cx, float cy, float rx, float ry )
		{
			// This is the same attribute set, but every coordinate uses SVGLengthType.Unknown.
			m_Attributes["cx"] = SVGLength.Format( SVGLengthType.Unknown, cx );
			m_Attributes["cy"] = SVGLength.Format( SVGLengthType.Unknown, cy );
			m_Attributes["rx"] = SVGLength.Format( SVGLengthType.Unknown, rx );
			m_Attributes["ry"] = SVGLength.Format( SVGLengthType.Unknown, ry );
		}

        public override string GetName()
		{
			return "ellipse";
		}

		/// <summary> Adds an &lt;ellipse&gt; element.</summary>
		public static void AddEllipseElement( ref string sSVG, float fCx, float fCy, float fRx, float fRy, ref string sAttributes )
		{
			// The numbers use the invariant culture, so 2.5 stays "2.5" in any locale. sAttributes
			// is inserted verbatim before "/>", so it must already be well-formed attribute text;
			// it is only read, despite being passed by ref.
			sSVG += "<ellipse cx = '" + fCx.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' cy = '" + fCy.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' rx = '" + 
				fRx.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' ry = '" + fRy.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' " + sAttributes + " />\r\n";
		}
	}
}
