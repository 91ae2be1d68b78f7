/*
 * Builds feOffset markup on a ref string. OpenTag leaves the start tag open so AddOffsetAttribute
 * and inherited helpers such as in or result can be appended before the caller closes it.
 */
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore.SVG
{
    [EditorBrowsable( EditorBrowsableState.Never )]
    public class SVGFeOffset : SVGFilter
	{
        public SVGFeOffset()
		{
		}

		/// <summary> Opens a &lt;feOffset&gt; element.</summary>
		public static void OpenTag( ref string sSVG )
		{
			sSVG += "<feOffset ";
		}
     
		/// <summary> Adds a dx, dy attribute.</summary>
		public static void AddOffsetAttribute( ref string sSVG, float fDX, float fDY )
		{
			// dx and dy use invariant-culture formatting, so -1.5 is written as "-1.5" and not
			// with a locale comma.
			sSVG += "dx = '" + fDX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' dy = '" + fDY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' ";
		}
	}
}
