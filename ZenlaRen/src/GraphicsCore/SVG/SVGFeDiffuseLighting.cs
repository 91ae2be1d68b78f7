using System.Drawing;
using System.ComponentModel;
using ZenlaRen.Utility;

namespace ZenlaRen.GraphicsCore.SVG
{
    [EditorBrowsable( EditorBrowsableState.Never )]
    public class SVGFeDiffuseLighting : SVGFilter
	{
        public SVGFeDiffuseLighting()
		{
		}

		/// <summary> Opens a &lt;feDiffuseLighting&gt; element.</summary>
		public static void OpenTag( ref string sSVG )
		{
			// Leaves the start tag open; a light source child and CloseTag follow after the tag is
			// closed.
			sSVG += "<feDiffuseLighting ";
		}

		/// <summary> Closes a &lt;feDiffuseLighting&gt; element.</summary>
		public static void CloseTag( ref string sSVG )
		{
			sSVG += "</feDiffuseLighting>\r\n";
		}

		/// <summary> Adds a surfaceScale attribute.</summary>
		public static void AddSurfaceScaleAttribute( ref string sSVG, float fSurfaceScale )
		{
			sSVG += "surfaceScale = '" + fSurfaceScale.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' ";
		}
     
		/// <summary> Formats and adds a lighting-color attribute.</summary>
		public static void AddLightingColorAttribute( ref string sSVG, Color lightingColor )
		{
			// The alpha channel is dropped, since the color is formatted without it.
			sSVG += "lighting-color = '" + ZenlaRen.Utility.NSystem.SVGFormatColorNoAlpha( lightingColor ) + "' ";
		}
	}
}
