/*
 * Makes SVG rect markup: constructors store x, y, width and height as formatted strings in the
 * inherited attribute table, and AddRectElement writes a whole self-closing tag straight into a
 * caller string.
 */
namespace ZenlaRen.GraphicsCore.SVG
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SVGRectElement : SVGStyledTransformedElement
	{
		#region Fiedls

		#endregion
		#region Properties

		#endregion
		#region Methods

		/// <summary>
		/// One unit applies to all four values, so Px with w = 10 stores width as 10px.
		/// </summary>
		public SVGRectElement(SVGLengthType lengthType, float x, float y, float w, float h)
		{
			m_Attributes["width"] = SVGLength.Format(lengthType, w);
			m_Attributes["height"] = SVGLength.Format(lengthType, h);
			m_Attributes["x"] = SVGLength.Format(lengthType, x);
			m_Attributes["y"] = SVGLength.Format(lengthType, y);
		}

		/// <summary>
		/// Uses Unknown, so the four numbers carry no unit suffix.
		/// </summary>
		public SVGRectElement(float x, float y, float w, float h)
		{
			m_Attributes["width"] = SVGLength.Format(SVGLengthType.Unknown, w);
			m_Attributes["height"] = SVGLength.Format(SVGLengthType.Unknown, h);
			m_Attributes["x"] = SVGLength.Format(SVGLengthType.Unknown, x);
			m_Attributes["y"] = SVGLength.Format(SVGLengthType.Unknown, y);
		}

        public override string GetName()
        {
            return "rect";
        }

		public static void OpenTag(ref string sSVG)
		{
			sSVG += "<rect ";
		}
		
		public static void AddRectElement(ref string sSVG, float fX, float fY, float fWidth, float fHeight, ref string sAttributes)
		{
			// sAttributes follows the geometry verbatim, and the tag ends with CRLF.
			sSVG += "<rect x = '" + fX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' y = '" + fY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' width = '" + fWidth.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' height = '" +
				fHeight.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' " + sAttributes + " />\r\n";
		}

		#endregion

	}
}
