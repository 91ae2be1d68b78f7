/*
 * Builds feColorMatrix markup by appending to a string passed by ref. OpenTag leaves the start tag
 * open, so AddMatrixAttribute and any other attributes must follow before the tag is closed.
 */
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore.SVG
{
    [EditorBrowsable( EditorBrowsableState.Never )]
    public class SVGFeColorMatrix : SVGFilter
	{
        public SVGFeColorMatrix()
		{
		}

		/// <summary> Opens a &lt;feColorMatrix&gt; element.</summary>
		public static void OpenTag( ref string sSVG )
		{
			sSVG += "<feColorMatrix ";
		}

		/// <summary> Adds a matrix attribute.</summary>
		public static void AddMatrixAttribute( ref string sSVG, string sValues )
		{
			// The type is fixed to 'matrix', and sValues is copied in unchanged, so the caller
			// supplies the full space-separated value list.
			sSVG += "type = 'matrix' values = '" + sValues + "' ";
		}
	}
}
