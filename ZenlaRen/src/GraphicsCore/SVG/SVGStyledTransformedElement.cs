/*
 * Base for SVG elements that carry a style and a transform, both kept in the inherited attribute
 * table.
 */
namespace ZenlaRen.GraphicsCore.SVG
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SVGStyledTransformedElement : SVGElement
	{
		#region Fiedls

		#endregion
		#region Properties

		public SVGStyle Style
		{
			get
			{
				// Created lazily: the first read stores a new SVGStyle, so later Set calls through
				// Style accumulate in that same object.
				SVGStyle style = (SVGStyle)m_Attributes["style"];
				if(style != null)
					return style;
				else
				{
					style = new SVGStyle();
					m_Attributes["style"] = style;
					return style;
				}			
			}
			set { m_Attributes["style"] = value; }
		}

		public SVGTransformList Transform
		{
			set { m_Attributes["transform"] = value; }
		}
		
		#endregion
		#region Methods

		public SVGStyledTransformedElement()
		{

		}
		
		#endregion

	}
}
