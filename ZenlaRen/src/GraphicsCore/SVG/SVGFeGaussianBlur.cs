using System.ComponentModel;

namespace ZenlaRen.GraphicsCore.SVG
{
    [EditorBrowsable( EditorBrowsableState.Never )]
    public class SVGFeGaussianBlur : SVGFilter
	{
        public SVGFeGaussianBlur()
		{
		}

		/// <summary> Opens a &lt;feGaussianBlur&gt; element.</summary>
		public static void OpenTag( ref string sSVG )
		{
			// Leaves the tag open; the caller adds stdDeviation and closes it.
			sSVG += "<feGaussianBlur ";
		}

		/// <summary>  Closes a &lt;feGaussianBlur&gt; element.</summary>
		public static void CloseTag( ref string sSVG )
		{
			sSVG += "</feGaussianBlur>\r\n";
		}

		/// <summary> Adds a stdDeviation attribute.</summary>
		public static void AddStdDeviationAttribute( ref string sSVG, float fDeviation )
		{
			// A single value gives the same blur on both axes.
			sSVG += "stdDeviation = '" + fDeviation.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' ";
		}
	}
}
