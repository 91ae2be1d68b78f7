using System.Drawing;
using System.ComponentModel;
using ZenlaRen.Utility;

namespace ZenlaRen.GraphicsCore.SVG
{
    [EditorBrowsable( EditorBrowsableState.Never )]
    public class SVGFeSpecularLighting : SVGFilter
	{
        public SVGFeSpecularLighting()
		{
		}

		/// <summary> Opens a &lt;feSpecularLighting&gt; element.</summary>
		public static void OpenTag( ref string sSVG )
		{
			// Leaves the start tag open; a light source child and CloseTag follow after the tag is
			// closed.
			sSVG += "<feSpecularLighting ";
		}

		/// <summary> Closes a &lt;feSpecularLighting&gt; element.</summary>
		public static void CloseTag( ref string sSVG )
		{
			sSVG += "</feSpecularLighting>\r\n";
		}

		/// <summary> Adds a surfaceScale attribute.</summary>
		public static void AddSurfaceScaleAttribute( ref string sSVG, float fSurfaceScale )
		{
			// Scales the alpha-derived surface height used for lighting.
			sSVG += "surfaceScale = '" + fSurfaceScale.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' ";
		}
     
		/// <summary> Adds a specular constant attribute.</summary>
		public static void AddSpecularConstantAttribute( ref string sSVG, float fSpecularConstant )
		{
			// Formatted with the invariant culture, like the other numeric helpers.
			sSVG += "specularConstant = '" + fSpecularConstant.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' ";
		}

		/// <summary> Adds a specularExponent attribute.</summary>
		public static void AddSpecularExponentAttribute( ref string sSVG, float fSpecularExponent )
		{
			// Higher values make the highlight tighter.
			sSVG += "specularExponent = '" + fSpecularExponent.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' ";
		}
     
		/// <summary> Adds a lighting-color attribute.</summary>
		public static void AddLightingColorAttribute( ref string sSVG, Color lightingColor )
		{
			// The alpha channel is dropped, since the color is formatted without it.
			sSVG += "lighting-color = '" + NSystem.SVGFormatColorNoAlpha( lightingColor ) + "' ";
		}
	}
}
