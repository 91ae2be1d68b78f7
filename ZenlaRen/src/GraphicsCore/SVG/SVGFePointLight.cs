/*
 * Writes an fePointLight element whose x, y and z copy the vector components directly, unlike
 * SVGFeDistantLight, which converts its vector to angles. This class does not derive from
 * SVGFilter.
 */
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore.SVG
{
    [EditorBrowsable( EditorBrowsableState.Never )]
    public class SVGFePointLight
	{
        public SVGFePointLight()
		{
		}

		/// <summary> Adds a "point light" element.</summary>
		public static void AddPointLightElement( ref string sSVG, NVector vecPosition )
		{
			// The element is self-closed, and no line break follows it.
			sSVG += "<fePointLight x = '" + vecPosition.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' y = '" + vecPosition.y.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' z = '" + vecPosition.z.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' />";
		}
	}
}
