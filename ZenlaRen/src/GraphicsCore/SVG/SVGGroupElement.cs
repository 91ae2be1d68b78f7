/*
 * Represents the SVG g element. As an object, its GetName supplies "g" to SVGElement.Format for
 * nested output. As static helpers, OpenTag and CloseTag bracket children written directly into a
 * string.
 */
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore.SVG
{
    [EditorBrowsable( EditorBrowsableState.Never )]
    public class SVGGroupElement : SVGStyledTransformedElement
	{
        public SVGGroupElement()
		{
		}

        public override string GetName()
		{
			return "g";
		}

		/// <summary> Opens a &lt;g&gt; element.</summary>
		public static void OpenTag( ref string sSVG )
		{
			// The start tag is left open, so attributes are added next and the tag must be ended,
			// for example with SVGElement.CloseOpenTag, before any child markup.
			sSVG += "<g ";
		}

		/// <summary> Closes a &lt;g&gt; element.</summary>
		public static void CloseTag( ref string sSVG )
		{
			sSVG += "</g>\r\n";
		}
	}
}
