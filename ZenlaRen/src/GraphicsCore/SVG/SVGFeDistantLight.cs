/*
 * Turns a light position vector into the azimuth and elevation angles of an SVG feDistantLight
 * element and appends that self-closed element to the caller's string.
 */
using System;
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore.SVG
{
    [EditorBrowsable( EditorBrowsableState.Never )]
    public class SVGFeDistantLight : SVGFilter
	{
        public SVGFeDistantLight()
		{
		}

		/// <summary> Adds a "distant light" element.</summary>
		public static void AddDistantLightElement( ref string sSVG, NVector vecPosition )
		{
			// Atan2(x, y) measures azimuth from the y axis toward x, and elevation is the angle of
			// z over the length in the xy-plane. For (1, 0, 1): azimuth = 90°, length = 1,
			// elevation = 45°. A zero vector yields 0 for both angles.
			float fAzimuth = (float)Math.Atan2( vecPosition.x, vecPosition.y );
			float fLength = (float)Math.Sqrt( vecPosition.x * vecPosition.x + vecPosition.y * vecPosition.y );
			float fElevation = (float)Math.Atan2( vecPosition.z, fLength );
			sSVG += "<feDistantLight azimuth = '" + ((float)(fAzimuth * 180.0 / Math.PI)).ToString(System.Globalization.CultureInfo.InvariantCulture) + "' elevation = '" + ((float)(fElevation * 180.0 / Math.PI)).ToString(System.Globalization.CultureInfo.InvariantCulture) + "' />";
		}
	}
}
