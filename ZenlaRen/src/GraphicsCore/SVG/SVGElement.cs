using System.Collections;
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore.SVG
{
	/// <summary> 
	/// <para>A class to represent an SVG element.</para>
	/// <para>To make things easy, each class will inherit from this to have the same behavior for attributes and
	///  children.</para>
	/// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    public class SVGElement
	{
		/// <summary> Our internal store for children presented as an arraylist - ordered storage that we can enumerate easily.</summary>
        protected ArrayList m_Children = new ArrayList();
		/// <summary> Our internal store for attributes presented as a hashtable to support fast lookup and retrieval.</summary>
        protected Hashtable m_Attributes = new Hashtable();

		/// <summary> The children property lets us access our collection of children elements.</summary>
        public ArrayList Children
		{
			get{ return m_Children; }
		}

		/// <summary> The attributes property lets us access our collection of attributes.</summary>
        public Hashtable Attributes
		{
			get{ return m_Attributes; }
		}

		/// <summary> Provides an indexer for accessing the attributes using its hashtable form.
		/// This lets you do svgElement[ "x" ] or element[ key ] = value.</summary>
        public object this[string attname]
		{
			get{ return m_Attributes[attname]; }
			set{ m_Attributes[attname] = value; }
		}

		/// <summary> Allows us to specify an id for the element, since this is basically just a common attribute <see cref="ZenlaRen.GraphicsCore.SVG.SVGElement.Attributes"/>.</summary>
        public string Id
		{
			get{ return (string)m_Attributes["id"]; }
			set{ m_Attributes["id"] = value; }
		}

		/// <summary> Closes and opening tag with actually using a closing tag.</summary>
		public static void CloseOpenTag( ref string sSVG )
		{
			sSVG += ">\r\n";
		}

		/// <summary> Closes an end tag.</summary>
		public static void CloseEndTag( ref string sSVG )
		{
			sSVG += "/>\r\n";
		}

		/// <summary> Adds an id attribute.</summary>
		public static void AddIdAttribute( ref string sSVG, string sID )
		{
			// These helpers append raw text with no escaping, so a value containing a single quote
			// ends the attribute early.
			sSVG += "id = '" + sID + "' ";
		}

		/// <summary> Adds a fill attribute.</summary>
		public static void AddFillAttribute( ref string sSVG, string sFill )
		{
			sSVG += "fill = '" + sFill + "' ";
		}
     
		/// <summary>  Adds a shapeRendering attribute.</summary>
      public static void AddShapeRenderingAttribute( ref string sSVG, SVGShapeRendering shapeRendering )
		{
			sSVG += "shape-rendering = '";
			// Any value outside the listed cases leaves the opening quote unclosed.
			switch( shapeRendering )
			{
				case SVGShapeRendering.auto:
					sSVG += "auto' ";
					break;
				case SVGShapeRendering.optimizeSpeed:
					sSVG += "optimizeSpeed' ";
					break;
				case SVGShapeRendering.crispEdges:
					sSVG += "crispEdges' ";
					break;
				case SVGShapeRendering.geometricPrecision:
					sSVG += "geometricPrecision' ";
					break;
			}
		}
	
		/// <summary> Adds a strokeLinecap attribute.</summary>
		public static void AddStrokeLineCapAttribute( ref string sSVG, SVGStrokeLinecap strokeLinecap )
		{
			sSVG += "stroke-linecap = '";
			// Any value outside the listed cases leaves the opening quote unclosed.
			switch( strokeLinecap )
			{
				case SVGStrokeLinecap.butt:
					sSVG += "butt' ";
					break;
				case SVGStrokeLinecap.round:
					sSVG += "round' ";
					break;
				case SVGStrokeLinecap.square:
					sSVG += "square' ";
					break;
				case SVGStrokeLinecap.inherit:
					sSVG += "inherit' ";
					break;
			}
		}
     
		/// <summary> Adds a width and height.</summary>
		public static void AddWidthAndHeightAttributes( ref string sSVG, float fWidth, float fHeight )
		{
			// The floats use invariant-culture formatting.
			sSVG += "width = '" + fWidth.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' height = '" + fHeight.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' ";
		}

		/// <summary> Adds x,y,width,and height attributes.</summary>
		public static void AddDimensionsAttributes( ref string sSVG, float fX, float fY, float fWidth, float fHeight )
		{
			sSVG += "x = '" + fX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' y = '" + fY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' width = '" + 
			       fWidth.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' height = '" + fHeight.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' ";
		}
     
		/// <summary> Adds x,y,width,and height attributes that take the form 'x%' instead of 'x.'
		/// These are meant to deal strictly with the rendersurface dimensions which could be zero.</summary>
		public static void AddPercentDimensionsAttributes( ref string sSVG, float fX, float fY, float fWidth, float fHeight )
		{
			sSVG += "x = '" + fX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "%' y = '" + fY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "%' width = '" + 
			       fWidth.ToString(System.Globalization.CultureInfo.InvariantCulture) + "%' height = '" + fHeight.ToString(System.Globalization.CultureInfo.InvariantCulture) + "%' ";
		}

		/// <summary> Returns the tag name of the element.</summary>
		/// <returns> The element's tag name.</returns>
        public virtual string GetName()
		{
			// The base element has no tag name; subclasses override this to produce a valid tag.
			return "";
		}
      
		/// <summary> Formats our element, its children, and its attributes for viewing.</summary>
		public string Format()
		{
			// Attribute order follows Hashtable enumeration, which is not insertion order. A null
			// attribute value throws on ToString.
			string sRet = "<" + GetName() + " ";

			foreach( string key in m_Attributes.Keys )
				sRet += key + " = '" + m_Attributes[key].ToString() + "' ";

			// A childless element is self-closed; otherwise children are formatted recursively
			// between open and close tags.
			if( m_Children.Count == 0 )
				sRet += "/>\r\n";
			else
			{
				sRet += ">\r\n";
				foreach( SVGElement child in m_Children )
					sRet += child.Format();

				sRet += "</" + GetName() + ">\r\n";
			}

			return sRet;
		}

		/// <summary> Adds an svgElement to our collection of children.</summary>
		public void AddChild( SVGElement ch )
		{
			m_Children.Add( ch );
		}

		/// <summary> Adds a params array of SVGElements.
		///  This lets someone make one call like AddChildren( e1, e2, e3, e4 ); instead of 
		///  four calls to AddChild.</summary>
		public void AddChildren( params SVGElement[] ch )
		{
			foreach( SVGElement child in ch )
				AddChild( child );
		}
     
		/// <summary> Adds an sKey, sValue pair to our attributes.</summary>
		public void AddAttribute( string sKey, string sValue )
		{
			// Add throws on a duplicate key, unlike the indexer, which overwrites.
			m_Attributes.Add( sKey, sValue );
		}
	}
}
