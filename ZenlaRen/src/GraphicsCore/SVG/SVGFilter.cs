using System.ComponentModel;

namespace ZenlaRen.GraphicsCore.SVG
{
    [EditorBrowsable( EditorBrowsableState.Never )]
    public class SVGFilter : SVGStyledTransformedElement
	{
        public SVGFilter()
		{
		}

		/// <summary> Opens a &lt;filter&gt; element.</summary>
		public static void OpenTag( ref string sSVG )
		{
			// Leaves the tag open; the caller adds id and unit attributes and then closes it.
			sSVG += "<filter ";
		}

		/// <summary> Closes a &lt;filter&gt; element.</summary>
		public static void CloseTag( ref string sSVG )
		{
			sSVG += "</filter>\r\n";
		}

		/// <summary> Adds a filterUnits attribute.</summary>
		public static void AddFilterUnitAttribute( ref string sSVG, SVGFilterUnits filterUnits )
		{
			// Any value other than userSpaceOnUse is written as objectBoundingBox.
			if( filterUnits == SVGFilterUnits.userSpaceOnUse )
				sSVG += "filterUnits = 'userSpaceOnUse' ";
			else
				sSVG += "filterUnits = 'objectBoundingBox' ";
		}

		/// <summary> Adds an in attribute.</summary>
		public static void AddInAttribute( ref string sSVG, string sIn )
		{
			sSVG += "in = '" + sIn + "' ";
		}

		/// <summary> Adds a result attribute.</summary>
		public static void AddResultAttribute( ref string sSVG, string sIn )
		{
			// The parameter holds the result name, which later primitives reference through in or
			// in2.
			sSVG += "result = '" + sIn + "' ";
		}
     
	}
}
