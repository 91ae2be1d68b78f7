/*
 * Emits SVG image markup by string append. OpenTag starts a tag that is built attribute by
 * attribute, while AddImageElement writes a complete self-closed element in one call.
 */
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore.SVG
{
    [EditorBrowsable( EditorBrowsableState.Never )]
    public class SVGImageElement : SVGStyledTransformedElement
	{
        public SVGImageElement()
		{
		}

		/// <summary> Opens a &lt;image&gt; element.</summary>
		public static void OpenTag( ref string sSVG )
		{
			sSVG += "<image ";
		}

		/// <summary> Adds an &lt;image&gt; element.</summary>
		public static void AddImageElement( ref string sSVG, float fX, float fY, float fWidth, float fHeight, ref string sImagePath )
		{
			// Position and size use invariant-culture numbers. sImagePath is placed in xlink:href
			// unescaped between single quotes, so it must not contain a single quote. It is only
			// read, though passed by ref.
			sSVG += "<image x = '" + fX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' y = '" + fY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' width = '" + 
				fWidth.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' height = '" + fHeight.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' xlink:href='" +
				sImagePath + "' />\r\n";
		}
	}
}
