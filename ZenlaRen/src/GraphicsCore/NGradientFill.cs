/*
 * Turns a gradient description (one of six geometric styles, one of four variants and two colours)
 * into GDI+ brushes and bitmaps, or into SVG definition markup. GetNativeBrush is the centre of
 * the GDI+ path: it switches on the style to a Draw* builder, and GetBitmap and GetTextureBrush
 * each paint one rectangle with that brush. The four linear styles share a ColorBlend that
 * GetCommonColorBlend picks by variant. The corner and centre styles build PathGradientBrush
 * shapes whose colour placement depends on the variant. GetSVGDefinition follows the same split:
 * it writes a linearGradient with stops for the linear styles, and an objectBoundingBox pattern of
 * gradient-filled triangles for the other two, all appended to one string in tag order.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;
using ZenlaRen.GraphicsCore.SVG;

namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Within this class the four fields are set only by the constructor, and every output method
	/// reads them afresh, so one instance yields matching brushes, bitmaps and SVG for any
	/// requested size. EditorBrowsable Never hides the type from IntelliSense listings.
	/// </summary>
	[EditorBrowsable (EditorBrowsableState.Never)]
	public class NGradientFill : NFillType
	{
		#region Member Variables
		/// <summary>
		/// Chooses the geometry: which Draw* brush builder GetNativeBrush calls and which branch
		/// GetSVGDefinition takes.
		/// </summary>
		protected GradientStyle 
			m_GradientStyle;
		
		/// <summary>
		/// Chooses the colour order for the linear styles (start-end, end-start, start-end-start,
		/// end-start-end), the starting corner for FromCorner, and which colour sits in the middle
		/// for FromCenter.
		/// </summary>
		protected GradientVariant 
			m_GradientVariant;

		/// <summary>
		/// The two colours every style blends between; FromCorner also averages them channel by
		/// channel for its centre colour.
		/// </summary>
		protected Color 
			m_StartColor, 
			m_EndColor;
		#endregion
		
		#region Constructors
		public NGradientFill(GradientStyle gradientStyle, 
			GradientVariant gradientVariant,
			Color startColor, 
			Color endColor)
		{
			m_GradientStyle = gradientStyle;
			m_GradientVariant = gradientVariant;
			m_StartColor = startColor;
			m_EndColor = endColor;
		}
		#endregion

		#region Overriden Public Methods
		/// <summary>
		/// Returns a new bitmap that the caller owns; the brush and Graphics are disposed here.
		/// size needs a positive width and height for the Bitmap constructor, and pixelFormat must
		/// be one Graphics.FromImage can draw into, which excludes indexed formats.
		/// </summary>
		public override Bitmap GetBitmap(Size size, PixelFormat pixelFormat)
		{
			Bitmap a_SourceBitmap = new Bitmap(size.Width, size.Height, pixelFormat);
			Graphics a_Graphics = Graphics.FromImage (a_SourceBitmap);
			
			// Starts from fully transparent white, so gradient colours with partial alpha are
			// blended onto a defined transparent background.
			a_Graphics.Clear (Color.FromArgb (0, 255, 255, 255));
			
			Brush a_Brush = GetNativeBrush (size);
			a_Graphics.FillRectangle (a_Brush, 0, 0, size.Width, size.Height);
			a_Brush.Dispose ();
			
			a_Graphics.Dispose ();
			
			return a_SourceBitmap;
		}
		/// <summary>
		/// Renders one gradient tile of the given size and wraps it in a TextureBrush, whose
		/// default tile wrap mode repeats that tile every size.Width by size.Height pixels when it
		/// fills a larger area. The bitmap is handed to the brush and is not disposed here.
		/// </summary>
		public override Brush GetTextureBrush (Size size)
		{
			// A fixed 32bpp ARGB format keeps the gradient's alpha in the tile, whatever format
			// GetBitmap callers would choose.
			Bitmap a_Bitmap = new Bitmap (size.Width, size.Height, PixelFormat.Format32bppArgb);
			Graphics a_Graphics = Graphics.FromImage (a_Bitmap);

			Brush a_Brush = GetNativeBrush (size);
			
			a_Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
			a_Graphics.FillRectangle (a_Brush, 0, 0, size.Width, size.Height);
			a_Brush.Dispose ();

			a_Graphics.Dispose ();

			return new TextureBrush (a_Bitmap);		
		}
		/// <summary>
		/// Returns a new brush laid out for the given area, which the caller must dispose;
		/// GetBitmap and GetTextureBrush do so after their single FillRectangle.
		/// </summary>
		public override Brush GetNativeBrush(Size size)
		{
			// Stays null, and is returned as null, when m_GradientStyle matches none of the six
			// cases.
			Brush a_Brush = null;
			switch (m_GradientStyle)
			{
				case GradientStyle.Horizontal:
					a_Brush = DrawHorizontal (size);
					break;
				
				case GradientStyle.Vertical:
					a_Brush = DrawVertical (size);
					break;
				
				case GradientStyle.DiagonalUp:
					a_Brush = DrawDiagonalUp (size);
					break;
				
				case GradientStyle.DiagonalDown:
					a_Brush = DrawDiagonalDown (size);
					break;
				
				case GradientStyle.FromCorner:
					a_Brush = DrawFromCorner (size);
					break;
				
				case GradientStyle.FromCenter:
					a_Brush = DrawFromCenter (size);
					break;
			}
			
			return a_Brush;
		}	

		/// <summary>
		/// Returns one SVG element whose id is sId: a pattern for FromCorner and FromCenter, and a
		/// linearGradient for the other styles. The pattern forms also define gradients with ids
		/// sId plus "A" to "D" inside them, so no other definition in the same document may reuse
		/// those ids.
		/// </summary>
		public override string GetSVGDefinition (string sId, NSVGRenderSettings svgRenderSetttings)
		{
			// FromCorner and FromCenter need more than one gradient direction, so they return a
			// pattern of triangles instead of a single linearGradient.
			if (m_GradientStyle == GradientStyle.FromCorner)
			{
				return DrawFromCornerSVG (sId);
			}
			else if (m_GradientStyle == GradientStyle.FromCenter)
			{
				return DrawFromCenterSVG (sId);
			}
			else
			{
				string 
					a_SVG = "";

				// Markup is appended in strict order: open tag, id, then (inside each Draw*SVG)
				// the direction attributes, CloseOpenTag and the stops, then the closing tag.
				// Attributes must come before CloseOpenTag and the stops after it.
				SVGLinearGradient.OpenTag (ref a_SVG);
				
				SVGElement.AddIdAttribute (ref a_SVG, sId);		

				switch (m_GradientStyle)
				{
					case GradientStyle.Horizontal:
						DrawHorizontalSVG (ref a_SVG);
						break;
			
					case GradientStyle.Vertical:
						DrawVerticalSVG(ref a_SVG);
						break;
			
					case GradientStyle.DiagonalUp:
						DrawDiagonalUpSVG (ref a_SVG);
						break;
			
					case GradientStyle.DiagonalDown:
						DrawDiagonalDownSVG (ref a_SVG);
						break;
				}
			
				SVGLinearGradient.CloseTag(ref a_SVG);

				return (a_SVG);
			}
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// The four values passed to AddPercentDimensions are the only difference between the four
		/// linear SVG writers. The stops come from AppendCommonColorBlendSVG, just as the native
		/// Draw* brushes share GetCommonColorBlend.
		/// </summary>
		protected void DrawHorizontalSVG (ref string sSVG)
		{
			SVGLinearGradient.AddPercentDimensions(ref sSVG, 0F, 0F, 0F, 100F);
			SVGElement.CloseOpenTag(ref sSVG);
			AppendCommonColorBlendSVG (ref sSVG);
		}

		protected void DrawVerticalSVG (ref string sSVG)
		{
			SVGLinearGradient.AddPercentDimensions(ref sSVG, 0F, 0F, 100F, 0F);
			SVGElement.CloseOpenTag(ref sSVG);
			AppendCommonColorBlendSVG (ref sSVG);
		}

		protected void DrawDiagonalUpSVG (ref string sSVG)
		{
			SVGLinearGradient.AddPercentDimensions(ref sSVG, 0F, 0F, 100F, 100F);
			SVGElement.CloseOpenTag(ref sSVG);
			AppendCommonColorBlendSVG (ref sSVG);
		}

		protected void DrawDiagonalDownSVG (ref string sSVG)
		{
			SVGLinearGradient.AddPercentDimensions(ref sSVG, 100F, 0F, 0F, 100F);
			SVGElement.CloseOpenTag(ref sSVG);
			AppendCommonColorBlendSVG (ref sSVG);
		}

		/// <summary>
		/// SVG counterpart of GetCommonColorBlend: the same variant picks the same colour sequence,
		/// with stop offsets 0, 50 and 100 standing for ColorBlend positions 0, 0.5 and 1. A
		/// variant outside the four appends no stops.
		/// </summary>
		protected void AppendCommonColorBlendSVG (ref string sSVG)
		{
			switch (m_GradientVariant)
			{
				case GradientVariant.Variant1:
					AppendSEColorBlendSVG (ref sSVG);
					break;
				
				case GradientVariant.Variant2:
					AppendESColorBlendSVG (ref sSVG);
					break;
				
				case GradientVariant.Variant3:
					AppendSESColorBlendSVG (ref sSVG);
					break;
				
				case GradientVariant.Variant4:
					AppendESEColorBlendSVG (ref sSVG);
					break;
			}
		}
		
		protected void AppendSEColorBlendSVG (ref string sSVG)
		{
			SVGStopElement.AddStopElement (ref sSVG, m_StartColor, 0);
			SVGStopElement.AddStopElement (ref sSVG, m_EndColor, 100);
		}
		
		protected void AppendESColorBlendSVG (ref string sSVG)
		{
			SVGStopElement.AddStopElement (ref sSVG, m_EndColor, 0);
			SVGStopElement.AddStopElement (ref sSVG, m_StartColor, 100);
		}
		
		/// <summary>
		/// Example: a red start and a blue end give red at 0, blue at 50 and red again at 100, so
		/// the colour runs out and back across the element.
		/// </summary>
		protected void AppendSESColorBlendSVG (ref string sSVG)
		{
			SVGStopElement.AddStopElement (ref sSVG, m_StartColor, 0);
			SVGStopElement.AddStopElement (ref sSVG, m_EndColor, 50);
			SVGStopElement.AddStopElement (ref sSVG, m_StartColor, 100);
		}
		
		protected void AppendESEColorBlendSVG (ref string sSVG)
		{
			SVGStopElement.AddStopElement (ref sSVG, m_EndColor, 0);
			SVGStopElement.AddStopElement (ref sSVG, m_StartColor, 50);
			SVGStopElement.AddStopElement (ref sSVG, m_EndColor, 100);
		}

		/// <summary>
		/// Builds a 1-by-1 pattern in objectBoundingBox units, so one tile spans the filled shape's
		/// bounding box, and cuts it along a diagonal into two triangles, each with its own
		/// two-stop gradient. For each variant that diagonal runs through the same corner
		/// DrawFromCorner starts from natively: top-left, top-right, bottom-left, bottom-right for
		/// Variant1 to Variant4. crispEdges asks renderers not to antialias the triangle edges.
		/// </summary>
		protected string DrawFromCornerSVG (string sPatternId)
		{
			string 
				a_SVG = "";

			SVGPatternElement.OpenTag(ref a_SVG);
			SVGElement.AddIdAttribute (ref a_SVG, sPatternId);		
			SVGPatternElement.AddPatternContentUnitsAttribute (ref a_SVG, SVGPatternContentUnits.objectBoundingBox);
			SVGElement.AddWidthAndHeightAttributes(ref a_SVG, 1, 1);
			SVGElement.AddShapeRenderingAttribute (ref a_SVG, SVGShapeRendering.crispEdges);
			SVGElement.CloseOpenTag(ref a_SVG);
			
			switch (m_GradientVariant)
			{
				case GradientVariant.Variant1:
					SVGLinearGradient.OpenTag(ref a_SVG);
					// Nested gradient ids are the pattern id plus "A" or "B". A pattern id of "g1"
					// defines "g1A" and "g1B", and the polygons below reference them as url(#g1A)
					// and url(#g1B).
					SVGElement.AddIdAttribute (ref a_SVG, sPatternId + "A");		
					SVGLinearGradient.AddPercentDimensions(ref a_SVG, 0F, 0F, 0F, 100F);
					SVGElement.CloseOpenTag(ref a_SVG);
					SVGStopElement.AddStopElement (ref a_SVG, m_StartColor, 0);
					SVGStopElement.AddStopElement (ref a_SVG, m_EndColor, 100);
					SVGLinearGradient.CloseTag(ref a_SVG);
					
					SVGLinearGradient.OpenTag(ref a_SVG);
					SVGElement.AddIdAttribute (ref a_SVG, sPatternId + "B");		
					SVGLinearGradient.AddPercentDimensions(ref a_SVG, 0F, 0F, 100F, 0F);
					SVGElement.CloseOpenTag(ref a_SVG);
					SVGStopElement.AddStopElement (ref a_SVG, m_StartColor, 0);
					SVGStopElement.AddStopElement (ref a_SVG, m_EndColor, 100);
					SVGLinearGradient.CloseTag(ref a_SVG);

					SVGPolygonElement.OpenTag(ref a_SVG);
					// Points are in 0..1 tile space with y growing downward: this triangle is the
					// bottom-left half under the (0,0)-(1,1) diagonal, and the next one is the
					// top-right half.
					SVGPolygonElement.AddPointsAttribute (ref a_SVG, "0, 0 0, 1 1, 1");
					SVGElement.AddFillAttribute (ref a_SVG, "url(#" + sPatternId + "A)");
					SVGElement.CloseEndTag (ref a_SVG);

					SVGPolygonElement.OpenTag(ref a_SVG);
					SVGPolygonElement.AddPointsAttribute (ref a_SVG, "0, 0 1, 1 1, 0");
					SVGElement.AddFillAttribute (ref a_SVG, "url(#" + sPatternId + "B)");
					SVGElement.CloseEndTag (ref a_SVG);
					break;
				
				case GradientVariant.Variant2:
					SVGLinearGradient.OpenTag(ref a_SVG);
					SVGElement.AddIdAttribute (ref a_SVG, sPatternId + "A");		
					SVGLinearGradient.AddPercentDimensions(ref a_SVG, 100F, 0F, 0F, 0F);
					SVGElement.CloseOpenTag(ref a_SVG);
					SVGStopElement.AddStopElement (ref a_SVG, m_StartColor, 0);
					SVGStopElement.AddStopElement (ref a_SVG, m_EndColor, 100);
					SVGLinearGradient.CloseTag(ref a_SVG);
					
					SVGLinearGradient.OpenTag(ref a_SVG);
					SVGElement.AddIdAttribute (ref a_SVG, sPatternId + "B");		
					SVGLinearGradient.AddPercentDimensions(ref a_SVG, 100F, 0F, 100F, 100F);
					SVGElement.CloseOpenTag(ref a_SVG);
					SVGStopElement.AddStopElement (ref a_SVG, m_StartColor, 0);
					SVGStopElement.AddStopElement (ref a_SVG, m_EndColor, 100);
					SVGLinearGradient.CloseTag(ref a_SVG);

					SVGPolygonElement.OpenTag(ref a_SVG);
					SVGPolygonElement.AddPointsAttribute (ref a_SVG, "1, 0 0, 0 0, 1");
					SVGElement.AddFillAttribute (ref a_SVG, "url(#" + sPatternId + "A)");
					SVGElement.CloseEndTag (ref a_SVG);

					SVGPolygonElement.OpenTag(ref a_SVG);
					// This triangle reaches 0.01 past the tile at two corners, so it overlaps the
					// first triangle along their shared diagonal and the two fills meet with no
					// gap between them; Variant3 and Variant4 extend their second triangle the
					// same way.
					SVGPolygonElement.AddPointsAttribute (ref a_SVG, "1, -0.01 -0.01, 1 1, 1");
					SVGElement.AddFillAttribute (ref a_SVG, "url(#" + sPatternId + "B)");
					SVGElement.CloseEndTag (ref a_SVG);
					break;

				case GradientVariant.Variant3:
					SVGLinearGradient.OpenTag(ref a_SVG);
					SVGElement.AddIdAttribute (ref a_SVG, sPatternId + "A");		
					SVGLinearGradient.AddPercentDimensions(ref a_SVG, 0F, 100F, 0F, 0F);
					SVGElement.CloseOpenTag(ref a_SVG);
					SVGStopElement.AddStopElement (ref a_SVG, m_StartColor, 0);
					SVGStopElement.AddStopElement (ref a_SVG, m_EndColor, 100);
					SVGLinearGradient.CloseTag(ref a_SVG);
					
					SVGLinearGradient.OpenTag(ref a_SVG);
					SVGElement.AddIdAttribute (ref a_SVG, sPatternId + "B");		
					SVGLinearGradient.AddPercentDimensions(ref a_SVG, 0F, 100F, 100F, 100F);
					SVGElement.CloseOpenTag(ref a_SVG);
					SVGStopElement.AddStopElement (ref a_SVG, m_StartColor, 0);
					SVGStopElement.AddStopElement (ref a_SVG, m_EndColor, 100);
					SVGLinearGradient.CloseTag(ref a_SVG);

					SVGPolygonElement.OpenTag(ref a_SVG);
					SVGPolygonElement.AddPointsAttribute (ref a_SVG, "0, 1 1, 0 0, 0");
					SVGElement.AddFillAttribute (ref a_SVG, "url(#" + sPatternId + "A)");
					SVGElement.CloseEndTag (ref a_SVG);

					SVGPolygonElement.OpenTag(ref a_SVG);
					SVGPolygonElement.AddPointsAttribute (ref a_SVG, "-0.01, 1 1, 1 1, -0.01");
					SVGElement.AddFillAttribute (ref a_SVG, "url(#" + sPatternId + "B)");
					SVGElement.CloseEndTag (ref a_SVG);
					break;
				
				case GradientVariant.Variant4:
					SVGLinearGradient.OpenTag(ref a_SVG);
					SVGElement.AddIdAttribute (ref a_SVG, sPatternId + "A");		
					SVGLinearGradient.AddPercentDimensions(ref a_SVG, 100F, 100F, 100F, 0F);
					SVGElement.CloseOpenTag(ref a_SVG);
					SVGStopElement.AddStopElement (ref a_SVG, m_StartColor, 0);
					SVGStopElement.AddStopElement (ref a_SVG, m_EndColor, 100);
					SVGLinearGradient.CloseTag(ref a_SVG);
					
					SVGLinearGradient.OpenTag(ref a_SVG);
					SVGElement.AddIdAttribute (ref a_SVG, sPatternId + "B");		
					SVGLinearGradient.AddPercentDimensions(ref a_SVG, 100F, 100F, 0F, 100F);
					SVGElement.CloseOpenTag(ref a_SVG);
					SVGStopElement.AddStopElement (ref a_SVG, m_StartColor, 0);
					SVGStopElement.AddStopElement (ref a_SVG, m_EndColor, 100);
					SVGLinearGradient.CloseTag(ref a_SVG);

					SVGPolygonElement.OpenTag(ref a_SVG);
					SVGPolygonElement.AddPointsAttribute (ref a_SVG, "1, 1 1, 0 0, 0");
					SVGElement.AddFillAttribute (ref a_SVG, "url(#" + sPatternId + "A)");
					SVGElement.CloseEndTag (ref a_SVG);

					SVGPolygonElement.OpenTag(ref a_SVG);
					SVGPolygonElement.AddPointsAttribute (ref a_SVG, "1.01, 1 0, -0.01 0, 1");
					SVGElement.AddFillAttribute (ref a_SVG, "url(#" + sPatternId + "B)");
					SVGElement.CloseEndTag (ref a_SVG);
					break;
			}

			SVGPatternElement.CloseTag(ref a_SVG);
			
			return (a_SVG);
		}

		/// <summary>
		/// Uses the same pattern setup as DrawFromCornerSVG, but cuts the tile into four triangles
		/// that meet at its centre (0.5, 0.5), one per edge. Each triangle has a gradient from the
		/// centre colour at stop 0 to the edge colour at stop 100, as the SVG counterpart of the
		/// rectangle PathGradientBrush built by DrawFromCenter.
		/// </summary>
		protected string DrawFromCenterSVG (string sPatternId)
		{
			string 
				a_SVG = "";

			SVGPatternElement.OpenTag(ref a_SVG);
			SVGElement.AddIdAttribute (ref a_SVG, sPatternId);		
			SVGElement.AddWidthAndHeightAttributes(ref a_SVG, 1, 1);
			SVGElement.AddShapeRenderingAttribute (ref a_SVG, SVGShapeRendering.crispEdges);
			SVGPatternElement.AddPatternContentUnitsAttribute (ref a_SVG, SVGPatternContentUnits.objectBoundingBox);
			SVGElement.CloseOpenTag(ref a_SVG);

			// Matches DrawFromCenter: Variant1 and Variant3 put m_StartColor at the centre, every
			// other variant puts m_EndColor there.
			Color 
				a_CenterColor = m_StartColor,
				a_EdgeColor = m_EndColor;
			if (m_GradientVariant != GradientVariant.Variant1 && m_GradientVariant != GradientVariant.Variant3)
			{
				a_CenterColor = m_EndColor;
				a_EdgeColor = m_StartColor;
			}
			
			// The direction values of A and B reverse each other, as do those of C and D, matching
			// the mirrored right/left and bottom/top triangles they fill.
			SVGLinearGradient.OpenTag(ref a_SVG);
			SVGElement.AddIdAttribute (ref a_SVG, sPatternId + "A");		
			SVGLinearGradient.AddPercentDimensions(ref a_SVG, 0F, 0F, 100F, 0F);
			SVGElement.CloseOpenTag(ref a_SVG);
			SVGStopElement.AddStopElement (ref a_SVG, a_CenterColor, 0);
			SVGStopElement.AddStopElement (ref a_SVG, a_EdgeColor, 100);
			SVGLinearGradient.CloseTag(ref a_SVG);
			
			SVGLinearGradient.OpenTag(ref a_SVG);
			SVGElement.AddIdAttribute (ref a_SVG, sPatternId + "B");		
			SVGLinearGradient.AddPercentDimensions(ref a_SVG, 100F, 0F, 0F, 0F);
			SVGElement.CloseOpenTag(ref a_SVG);
			SVGStopElement.AddStopElement (ref a_SVG, a_CenterColor, 0);
			SVGStopElement.AddStopElement (ref a_SVG, a_EdgeColor, 100);
			SVGLinearGradient.CloseTag(ref a_SVG);

			SVGLinearGradient.OpenTag(ref a_SVG);
			SVGElement.AddIdAttribute (ref a_SVG, sPatternId + "C");		
			SVGLinearGradient.AddPercentDimensions(ref a_SVG, 0F, 0F, 0F, 100F);
			SVGElement.CloseOpenTag(ref a_SVG);
			SVGStopElement.AddStopElement (ref a_SVG, a_CenterColor, 0);
			SVGStopElement.AddStopElement (ref a_SVG, a_EdgeColor, 100);
			SVGLinearGradient.CloseTag(ref a_SVG);

			SVGLinearGradient.OpenTag(ref a_SVG);
			SVGElement.AddIdAttribute (ref a_SVG, sPatternId + "D");		
			SVGLinearGradient.AddPercentDimensions(ref a_SVG, 0F, 100F, 0F, 0F);
			SVGElement.CloseOpenTag(ref a_SVG);
			SVGStopElement.AddStopElement (ref a_SVG, a_CenterColor, 0);
			SVGStopElement.AddStopElement (ref a_SVG, a_EdgeColor, 100);
			SVGLinearGradient.CloseTag(ref a_SVG);
			
			SVGPolygonElement.OpenTag(ref a_SVG);
			// Triangle A spans the centre and the right edge (1,1)-(1,0); the next three take the
			// left, bottom and top edges, filled by B, C and D.
			SVGPolygonElement.AddPointsAttribute (ref a_SVG, "0.5, 0.5 1, 1 1, 0");
			SVGElement.AddFillAttribute (ref a_SVG, "url(#" + sPatternId + "A)");
			SVGElement.CloseEndTag (ref a_SVG);
			
			SVGPolygonElement.OpenTag(ref a_SVG);
			SVGPolygonElement.AddPointsAttribute (ref a_SVG, "0.5, 0.5 0, 0 0, 1");
			SVGElement.AddFillAttribute (ref a_SVG, "url(#" + sPatternId + "B)");
			SVGElement.CloseEndTag (ref a_SVG);
			
			SVGPolygonElement.OpenTag(ref a_SVG);
			SVGPolygonElement.AddPointsAttribute (ref a_SVG, "0.5, 0.5 0, 1 1, 1");
			SVGElement.AddFillAttribute (ref a_SVG, "url(#" + sPatternId + "C)");
			SVGElement.CloseEndTag (ref a_SVG);

			SVGPolygonElement.OpenTag(ref a_SVG);
			SVGPolygonElement.AddPointsAttribute (ref a_SVG, "0.5, 0.5 1, 0 0, 0");
			SVGElement.AddFillAttribute (ref a_SVG, "url(#" + sPatternId + "D)");
			SVGElement.CloseEndTag (ref a_SVG);

			SVGPatternElement.CloseTag(ref a_SVG);
			
			return (a_SVG);
		}

		/// <summary>
		/// Two-stop blend: m_StartColor at position 0 and m_EndColor at 1, the same as the brush's
		/// own constructor colours.
		/// </summary>
		protected ColorBlend GetSEColorBlend ()
		{
			ColorBlend 
				a_ColorBlend = new ColorBlend (2);
			a_ColorBlend.Positions[0] = 0F;
			a_ColorBlend.Positions[1] = 1F;
			a_ColorBlend.Colors[0] = m_StartColor;
			a_ColorBlend.Colors[1] = m_EndColor;
			return a_ColorBlend;
		}

		protected ColorBlend GetESColorBlend ()
		{
			ColorBlend 
				a_ColorBlend = new ColorBlend (2);
			a_ColorBlend.Positions[0] = 0F;
			a_ColorBlend.Positions[1] = 1F;
			a_ColorBlend.Colors[0] = m_EndColor;
			a_ColorBlend.Colors[1] = m_StartColor;
			return a_ColorBlend;
		}

		/// <summary>
		/// Three stops with m_EndColor at the midpoint; position 0.25, for example, comes out as
		/// the halfway mix of the two colours.
		/// </summary>
		protected ColorBlend GetSESColorBlend ()
		{
			ColorBlend 
				a_ColorBlend = new ColorBlend (3);
			a_ColorBlend.Positions[0] = 0F;
			a_ColorBlend.Positions[1] = 0.5F;
			a_ColorBlend.Positions[2] = 1F;
			a_ColorBlend.Colors[0] = m_StartColor;
			a_ColorBlend.Colors[1] = m_EndColor;
			a_ColorBlend.Colors[2] = m_StartColor;
			return a_ColorBlend;
		}

		protected ColorBlend GetESEColorBlend ()
		{
			ColorBlend 
				a_ColorBlend = new ColorBlend (3);
			a_ColorBlend.Positions[0] = 0F;
			a_ColorBlend.Positions[1] = 0.5F;
			a_ColorBlend.Positions[2] = 1F;
			a_ColorBlend.Colors[0] = m_EndColor;
			a_ColorBlend.Colors[1] = m_StartColor;
			a_ColorBlend.Colors[2] = m_EndColor;
			return a_ColorBlend;
		}

		/// <summary>
		/// Used by all four linear brush builders through InterpolationColors, which replaces the
		/// two colours passed to the LinearGradientBrush constructor. Returns null for a variant
		/// outside the four cases.
		/// </summary>
		protected ColorBlend GetCommonColorBlend ()
		{
			ColorBlend 
				a_ColorBlend = null;

			switch (m_GradientVariant)
			{
				case GradientVariant.Variant1:
					a_ColorBlend = GetSEColorBlend ();
					break;
				
				case GradientVariant.Variant2:
					a_ColorBlend = GetESColorBlend ();
					break;
				
				case GradientVariant.Variant3:
					a_ColorBlend = GetSESColorBlend ();
					break;
				
				case GradientVariant.Variant4:
					a_ColorBlend = GetESEColorBlend ();
					break;
			}

			return a_ColorBlend;
		}

		/// <summary>
		/// The gradient line runs from (0,0) to (0,Height), so the colour changes from top to
		/// bottom and is constant along each row; DrawVertical below runs along x instead. Height
		/// must be positive, since a zero height makes both points the same.
		/// </summary>
		protected Brush DrawHorizontal (Size size)
		{
			return new LinearGradientBrush (new PointF(0F, 0F), new PointF(0F, (float)size.Height), 
				m_StartColor, m_EndColor) {InterpolationColors = GetCommonColorBlend ()} ;
		}
		
		protected Brush DrawVertical (Size size)
		{
			return new LinearGradientBrush (new PointF(0F, 0F), new PointF((float)size.Width, 0F), 
				m_StartColor, m_EndColor) {InterpolationColors = GetCommonColorBlend ()} ;
		}
		
		/// <summary>
		/// Runs corner to corner from top-left (0,0) to bottom-right (Width,Height). For a 200x100
		/// size the colour is constant along lines perpendicular to that diagonal, not along the
		/// other diagonal.
		/// </summary>
		protected Brush DrawDiagonalUp (Size size)
		{
			return new LinearGradientBrush (new PointF(0F, 0F), new PointF((float)size.Width, (float)size.Height), 
				m_StartColor, m_EndColor) {InterpolationColors = GetCommonColorBlend ()} ;
		}
		
		/// <summary>
		/// Starts at top-right (Width,0) and ends at bottom-left (0,Height), the mirror image of
		/// DrawDiagonalUp.
		/// </summary>
		protected Brush DrawDiagonalDown (Size size)
		{
			return new LinearGradientBrush (new PointF((float)size.Width, 0F), new PointF(0F, (float)size.Height), 
				m_StartColor, m_EndColor) {InterpolationColors = GetCommonColorBlend ()} ;
		}
		
		/// <summary>
		/// Traces the rectangle as two triangles that share a diagonal and both start at the
		/// variant's chosen corner. The six surround colours therefore give that corner
		/// m_StartColor and the other corners m_EndColor.
		/// </summary>
		protected Brush DrawFromCorner (Size size)
		{
			Color[]		
				a_Colors = new Color[6];
			PointF[]	
				a_Points = new PointF[6];
			
			// Indexes 0 and 3 are the first vertex of each triangle, and in every variant below
			// both hold the same corner; the other four entries are the remaining corners.
			a_Colors[0] = m_StartColor;
			a_Colors[1] = m_EndColor;
			a_Colors[2] = m_EndColor;
			a_Colors[3] = m_StartColor;
			a_Colors[4] = m_EndColor;
			a_Colors[5] = m_EndColor;
			
			switch (m_GradientVariant)
			{
				case GradientVariant.Variant1:
					// Variant1 starts at top-left (0,0); Variant2, Variant3 and Variant4 start at
					// top-right, bottom-left and bottom-right.
					a_Points[0] = new PointF(0F, 0F);
					a_Points[1] = new PointF(0F, (float)size.Height);
					a_Points[2] = new PointF((float)size.Width, (float)size.Height);
					
					a_Points[3] = new PointF(0F, 0F);
					a_Points[4] = new PointF((float)size.Width, 0F);
					a_Points[5] = new PointF((float)size.Width, (float)size.Height);
					break;
				
				case GradientVariant.Variant2:
					a_Points[0] = new PointF((float)size.Width, 0F);
					a_Points[1] = new PointF((float)size.Width, (float)size.Height);
					a_Points[2] = new PointF(0F, (float)size.Height);
					
					a_Points[3] = new PointF((float)size.Width, 0F);
					a_Points[4] = new PointF(0F, 0F);
					a_Points[5] = new PointF(0F, (float)size.Height);
					break;
				
				case GradientVariant.Variant3:
					a_Points[0] = new PointF(0F, (float)size.Height);
					a_Points[1] = new PointF((float)size.Width, (float)size.Height);
					a_Points[2] = new PointF((float)size.Width, 0F);
					
					a_Points[3] = new PointF(0F, (float)size.Height);
					a_Points[4] = new PointF(0F, 0F);
					a_Points[5] = new PointF((float)size.Width, 0F);
					break;
				
				case GradientVariant.Variant4:
					a_Points[0] = new PointF((float)size.Width, (float)size.Height);
					a_Points[1] = new PointF(0F, (float)size.Height);
					a_Points[2] = new PointF(0F, 0F);
					
					a_Points[3] = new PointF((float)size.Width, (float)size.Height);
					a_Points[4] = new PointF((float)size.Width, 0F);
					a_Points[5] = new PointF(0F, 0F);
					break;
			}

			// CenterColor is the per-channel integer average of the two colours, with the fraction
			// dropped: opaque red (255,255,0,0) and opaque blue (255,0,0,255) give
			// (255,127,0,127).
			return new PathGradientBrush (a_Points) 
			{
				SurroundColors = a_Colors,
				CenterColor = Color.FromArgb ( (m_StartColor.A + m_EndColor.A) / 2, 
					(m_StartColor.R + m_EndColor.R) / 2, 
					(m_StartColor.G + m_EndColor.G) / 2, 
					(m_StartColor.B + m_EndColor.B) / 2) 
			};
		}
		
		/// <summary>
		/// Builds a rectangle path with one colour on all four corners and the other at the brush
		/// centre, so the colour changes outward from the middle toward every edge.
		/// </summary>
		protected Brush DrawFromCenter (Size size)
		{
			Color[] 
				a_NativeColors = new Color[4];
			
			PathGradientBrush 
				a_PathGradientBrush = new PathGradientBrush (new PointF[] 
			{	new PointF (0F, 0F),
				new PointF ((float)size.Width, 0F),
				new PointF ((float)size.Width, (float)size.Height),
				new PointF (0F, (float)size.Height) } );

			switch (m_GradientVariant)
			{
				// Variant1 and Variant3 put m_StartColor in the centre and m_EndColor on the
				// corners; Variant2, Variant4 and any other value reverse that.
				case GradientVariant.Variant1:
				case GradientVariant.Variant3:
					a_NativeColors[0] = m_EndColor;
					a_NativeColors[1] = m_EndColor;
					a_NativeColors[2] = m_EndColor;
					a_NativeColors[3] = m_EndColor;
					a_PathGradientBrush.CenterColor = m_StartColor;
					break;
				
				default:
					a_NativeColors[0] = m_StartColor;
					a_NativeColors[1] = m_StartColor;
					a_NativeColors[2] = m_StartColor;
					a_NativeColors[3] = m_StartColor;
					a_PathGradientBrush.CenterColor = m_EndColor;
					break;
			}
			
			// Four surround colours, one for each path point in the order top-left, top-right,
			// bottom-right, bottom-left.
			a_PathGradientBrush.SurroundColors = a_NativeColors;
			
			return a_PathGradientBrush;
		}
		#endregion
	}
}
