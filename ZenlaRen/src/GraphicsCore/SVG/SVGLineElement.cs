/*
 * Produces SVG line elements two ways: constructors fill the inherited attribute table with x1,
 * y1, x2 and y2 strings for later serialization, while static helpers append markup directly to a
 * string the caller builds. GetName supplies the tag name.
 */
namespace ZenlaRen.GraphicsCore.SVG
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SVGLineElement : SVGStyledTransformedElement
	{
		#region Fiedls

		#endregion
		#region Properties

		#endregion
		#region Methods

		public SVGLineElement(SVGLengthType lengthType, float x1, float y1, float x2, float y2)
		{
			m_Attributes["x1"] = SVGLength.Format(lengthType, x1);
			m_Attributes["y1"] = SVGLength.Format(lengthType, y1);
			m_Attributes["x2"] = SVGLength.Format(lengthType, x2);
			m_Attributes["y2"] = SVGLength.Format(lengthType, y2);
		}

		public SVGLineElement(float x1, float y1, float x2, float y2)
		{
			// With Unknown the coordinates carry no unit suffix, so x1 = 3 is stored as 3.
			m_Attributes["x1"] = SVGLength.Format(SVGLengthType.Unknown, x1);
			m_Attributes["y1"] = SVGLength.Format(SVGLengthType.Unknown, y1);
			m_Attributes["x2"] = SVGLength.Format(SVGLengthType.Unknown, x2);
			m_Attributes["y2"] = SVGLength.Format(SVGLengthType.Unknown, y2);
		}

        public override string GetName()
        {
            return "line";
        }

		public static void AddLineElement(ref string sSVG, float x1, float y1, float x2, float y2, ref string sAttributes)
		{
			// Writes a whole self-closing tag ending in CRLF; sAttributes is copied in verbatim
			// after the coordinates, so it must already be valid attribute text.
			sSVG += "<line x1 = '" + x1.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' y1 = '" + y1.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' x2 = '"
				+ x2.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' y2 = '" + y2.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' " + sAttributes + " />\r\n";
		}

		public static void OpenTag(ref string sSVG)
		{
			// Only opens the tag; the caller appends attributes and closes it.
			sSVG += "<line ";
		}

		#endregion

	}
}
