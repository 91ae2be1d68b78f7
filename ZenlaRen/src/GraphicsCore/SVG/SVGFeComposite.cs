using System.ComponentModel;

namespace ZenlaRen.GraphicsCore.SVG
{
    [EditorBrowsable( EditorBrowsableState.Never )]
    public class SVGFeComposite : SVGFilter
	{
        public SVGFeComposite()
		{
		}

		/// <summary> Opens a &lt;feComposite&gt; element.</summary>
		public static void OpenTag( ref string sSVG )
		{
			// Leaves the tag open for attribute helpers; the caller must close it.
			sSVG += "<feComposite ";
		}
     
		/// <summary> Adds an in2 attribute.</summary>
		public static void AddIn2Attribute( ref string sSVG, string sIn )
		{
			// The second input; the first comes from SVGFilter.AddInAttribute.
			sSVG += "in2 = '" + sIn + "' ";
		}

		/// <summary> Adds an operator attribute.</summary>
		public static void AddOperatorAttribute( ref string sSVG, string sOperator )
		{
			sSVG += "operator = '" + sOperator + "' ";
		}
	}
}
