using System.ComponentModel;

namespace ZenlaRen.GraphicsCore.SVG
{
    [EditorBrowsable( EditorBrowsableState.Never )]
    public class SVGFeMerge : SVGFilter
	{
        public SVGFeMerge()
		{
		}

		/// <summary> Open a &lt;feMerge&gt; element.</summary>
		public static void OpenTag( ref string sSVG )
		{
			// Unlike the other OpenTag helpers this one closes the start tag itself, because
			// feMerge takes only child nodes.
			sSVG += "<feMerge>\r\n";
		}

		/// <summary> Closes a &lt;femerge&gt; element.</summary>
		public static void CloseTag( ref string sSVG )
		{
			sSVG += "</feMerge>\r\n";
		}
     
		/// <summary> Adds a feMergeNode element.</summary>
		public static void AddMergeNode( ref string sSVG, string sInAttribute )
		{
			// Nodes are stacked in the order they are added, later ones on top.
			sSVG += "<feMergeNode in='" + sInAttribute + "'/>\r\n";
		}
	}
}
