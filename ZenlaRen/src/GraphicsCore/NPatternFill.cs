/*
 * Turns a hatch style plus foreground and background colors into either an SVG pattern definition
 * or a GDI+ bitmap. The constructor stores the three values, and both output paths read them
 * without changing them. GetSVGDefinition builds the markup into one string: an 8 by 8 background
 * rectangle, then shapes drawn in the foreground color for the chosen style. GetBitmap leaves the
 * drawing to GDI+'s own HatchBrush, so the SVG shapes here only approximate what the bitmap shows.
 * GetBestSize reports a fixed preferred size, and GetTextureBrush defers to the base fill type.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using ZenlaRen.GraphicsCore.SVG;
using ZenlaRen.Utility;

namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Establishes a pattern fill.
	/// </summary>
	[
		EditorBrowsable(EditorBrowsableState.Never),	
	]
	public class NPatternFill : NFillType
	{
		// Members
		protected HatchStyle			m_HatchStyle;
		/// <summary>
		/// Sets both the stroke and the fill of every hatch shape in the SVG output, and is the
		/// hatch color passed to HatchBrush in the bitmap output.
		/// </summary>
		protected Color					m_ForeColor;
		/// <summary>
		/// Fills the full 8 by 8 background rectangle in SVG and is the HatchBrush background color
		/// in the bitmap.
		/// </summary>
		protected Color					m_BackColor;
	
		// Constructor	
		public NPatternFill( HatchStyle hatchStyle, Color foreColor, Color backColor )
		{
			// No values are checked here, and nothing shown changes the fields after construction,
			// so each instance always renders the same pattern.
			m_HatchStyle = hatchStyle;
			m_ForeColor = foreColor;
			m_BackColor = backColor;
		}

		// Methods
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string GetSVGDefinition( string sId, NSVGRenderSettings svgRenderSetttings )
		{
			// Every helper below appends to this string through a ref argument, so the call order
			// is the order of the markup.
			string sDefinition = "";

			// Attributes can only be added after the tag is opened and before CloseOpenTag, which
			// is why the id and pattern settings come first.
			SVGPatternElement.OpenTag( ref sDefinition );

			// Callers refer to this pattern by sId, so the id must be unique within the SVG
			// document that receives the definition.
			SVGElement.AddIdAttribute( ref sDefinition, sId );
			// The crispEdges hint asks SVG renderers not to antialias, which keeps the one-unit
			// hatch lines sharp.
			SVGElement.AddShapeRenderingAttribute( ref sDefinition, SVGShapeRendering.crispEdges );
			SVGElement.AddStrokeLineCapAttribute( ref sDefinition, SVGStrokeLinecap.butt );
			// The tile is 8 by 8 at the origin, so a shape drawn at x = 8 lines up with x = 0 of
			// the next tile.
			SVGElement.AddDimensionsAttributes( ref sDefinition, 0, 0, 8, 8 );
			// The viewBox starts at 0,0 and spans 8 units like the tile, so pattern content maps
			// one to one onto the 0..8 drawing coordinates; changing either value shifts every
			// hatch style at once.
			SVGPatternElement.AddViewBoxAttribute( ref sDefinition, "0, 0, 8, 8" );
			// With userSpaceOnUse, the 8-unit tile is measured in the user coordinates of the
			// filled shape rather than as a fraction of its bounding box, so hatch spacing does
			// not stretch with the shape.
			SVGPatternElement.AddPatternUnitsAttribute( ref sDefinition, SVGPatternUnits.userSpaceOnUse );
			// Content coordinates use the same space, so the 0 to 8 numbers in the switch below
			// are the units the lines are drawn in.
			SVGPatternElement.AddPatternContentUnitsAttribute( ref sDefinition, SVGPatternContentUnits.userSpaceOnUse );

			// Closes only the opening tag; the rectangle and hatch shapes that follow become
			// children of the pattern element.
			SVGElement.CloseOpenTag( ref sDefinition );

			// SVG paints children in document order, so this background rectangle has to come
			// before the hatch shapes or it would cover them.
			SVGRectElement.OpenTag( ref sDefinition );
			SVGElement.AddDimensionsAttributes( ref sDefinition, 0, 0, 8, 8 );
			SVGElement.AddFillAttribute( ref sDefinition, NSystem.SVGFormatColorNoAlpha( m_BackColor ) );
			
			// CloseEndTag makes the rectangle a self-closed element, so it takes no children.
			SVGElement.CloseEndTag( ref sDefinition );

			// Formatted once and reused for every shape, so lines, rectangles, the polygon and the
			// ellipse all get the same foreground color.
			string sForeColor = NSystem.SVGFormatColorNoAlpha( m_ForeColor );
			// The same attribute string is passed by reference to every element helper; filled
			// shapes need the fill part and lines need the stroke part.
			string sLineAttributes = "stroke ='" + sForeColor + "' fill = '" + sForeColor + "' ";
			// Hatch styles with no case below add no shapes, so their pattern shows only the
			// background rectangle.
			switch( m_HatchStyle )
			{
				// A vertical and a horizontal line through the center at 4; repeated tiles give a
				// grid with an 8-unit pitch.
				case ( HatchStyle.Cross ):
				SVGLineElement.AddLineElement( ref sDefinition, 4, 0, 4, 8, ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 4, 8, 4, ref sLineAttributes );
				break;

				// Runs from the top-right to the bottom-left corner, so the ends meet at the
				// corners of neighboring tiles and form unbroken diagonals.
				case ( HatchStyle.BackwardDiagonal ):
				SVGLineElement.AddLineElement( ref sDefinition, 8, 0, 0, 8, ref sLineAttributes );
				break;

				
				// Dark and light variants share one geometry in SVG and differ only in the bitmap
				// path. The two half segments lie on x − y = 4 and x − y = −4, which are the same
				// line one tile apart. With the main diagonal x = y, the lines are 4 units apart.
				case ( HatchStyle.DarkDownwardDiagonal ):
				case ( HatchStyle.LightDownwardDiagonal ):
				SVGLineElement.AddLineElement( ref sDefinition, 4, 0, 8, 4,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 4, 4, 8, ref sLineAttributes );
												
				SVGLineElement.AddLineElement( ref sDefinition, 0, 0, 8, 8, ref sLineAttributes );
				break;

				case ( HatchStyle.DarkHorizontal ):
				// The lines sit at y = 2 and y = 6, which gives a spacing of 4 that carries across
				// tile edges (6 + 4 = 10, which is 2 in the next tile).
				case ( HatchStyle.LightHorizontal ):
				SVGLineElement.AddLineElement( ref sDefinition, 0, 2, 8, 2,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 2, 8, 2, ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 6, 8, 6, ref sLineAttributes );
				break;

				case ( HatchStyle.DarkUpwardDiagonal ):
				// Upward version of the downward case: segments on x + y = 4 and x + y = 12,
				// together with x + y = 8, give diagonals 4 units apart.
				case ( HatchStyle.LightUpwardDiagonal ):
				SVGLineElement.AddLineElement( ref sDefinition, 0, 4, 4, 0,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 4, 8, 8, 4, ref sLineAttributes );
								
				SVGLineElement.AddLineElement( ref sDefinition, 0, 8, 8, 0, ref sLineAttributes );
				break;

				case ( HatchStyle.DarkVertical ): 
				// Lines at x = 2 and x = 6 give an even 4-unit spacing across tiles.
				case ( HatchStyle.LightVertical ):
				SVGLineElement.AddLineElement( ref sDefinition, 2, 0, 2, 8,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 6, 0, 6, 8, ref sLineAttributes );
				break;

				// Each segment covers only half of its diagonal, which leaves the gaps that make
				// the dashes.
				case ( HatchStyle.DashedDownwardDiagonal ):
				SVGLineElement.AddLineElement( ref sDefinition, 0, 0, 4, 4,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 4, 0, 8, 4, ref sLineAttributes );
				break;

				case ( HatchStyle.DashedHorizontal ):
				// The dash at y = 2 covers the left half and the dash at y = 6 the right half, so
				// dashes on alternate rows are staggered.
				SVGLineElement.AddLineElement( ref sDefinition, 0, 2, 4, 2,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 4, 6, 8, 6, ref sLineAttributes );
				break;

				case ( HatchStyle.DashedUpwardDiagonal ):
				SVGLineElement.AddLineElement( ref sDefinition, 4, 0, 0, 4,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 8, 0, 4, 4, ref sLineAttributes );
				break;

				case ( HatchStyle.DashedVertical ):
				// The vertical counterpart of the dashed horizontal case: the top half at x = 2
				// and the bottom half at x = 6.
				SVGLineElement.AddLineElement( ref sDefinition, 2, 0, 2, 4,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 6, 4, 6, 8, ref sLineAttributes );
				break;

				case ( HatchStyle.DiagonalBrick ):				
				SVGLineElement.AddLineElement( ref sDefinition, 0, 8, 8, 0,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 0, 4, 4,ref sLineAttributes );
				
				break;

				case ( HatchStyle.DiagonalCross ):
				
				// Both full diagonals cross at the center (4, 4), and their ends meet those of
				// neighboring tiles at the corners.
				SVGLineElement.AddLineElement( ref sDefinition, 0, 0, 8, 8,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 8, 0, 0, 8, ref sLineAttributes );

				break;

				case ( HatchStyle.Divot ):
				// Two short segments that meet at (4, 4) form one chevron in each tile.
				SVGLineElement.AddLineElement( ref sDefinition, 2, 2, 4, 4,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 4, 4, 2, 6, ref sLineAttributes );
				break;

				case ( HatchStyle.DottedDiamond ):
				SVGLineElement.AddLineElement( ref sDefinition, 0, 0, 8, 8 ,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 8, 8, 0, ref sLineAttributes );
				break;

				
				case ( HatchStyle.DottedGrid ):
				SVGLineElement.AddLineElement( ref sDefinition, 4, 0, 4, 8,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 4, 8, 4, ref sLineAttributes );
				
				break;

				case ( HatchStyle.ForwardDiagonal ):
				SVGLineElement.AddLineElement( ref sDefinition, 0, 0, 8, 8, ref sLineAttributes );
				break;

				case ( HatchStyle.Horizontal ):
				SVGLineElement.AddLineElement( ref sDefinition, 0, 4, 8, 4, ref sLineAttributes );
				break;

				case ( HatchStyle.HorizontalBrick ):				
				// The horizontal rows at y = 3 and y = 7 together with short verticals draw the
				// mortar lines of the brick pattern.
				SVGLineElement.AddLineElement( ref sDefinition, 0, 3, 8, 3,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 3, 0, 3, 3,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 3, 0, 7,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 7, 7, 7,ref sLineAttributes );

				break;

				case ( HatchStyle.LargeCheckerBoard ):
				
				// Rectangles use the same fore-color attribute string, so they are filled as well
				// as outlined, unlike the line cases, where only the stroke shows.
				SVGRectElement.AddRectElement ( ref sDefinition, 0, 0, 3, 3,ref sLineAttributes );
				SVGRectElement.AddRectElement ( ref sDefinition, 4, 4, 4, 4,ref sLineAttributes );

				break;

				case ( HatchStyle.LargeConfetti ):
				// Four small filled squares at scattered offsets, so the repeat of the 8-unit tile
				// is harder to see.
				SVGRectElement.AddRectElement ( ref sDefinition, 0, 0, 1, 1,ref sLineAttributes );
				SVGRectElement.AddRectElement ( ref sDefinition, 2, 3, 1, 1,ref sLineAttributes );
				SVGRectElement.AddRectElement ( ref sDefinition, 5, 2, 1, 1,ref sLineAttributes );
				SVGRectElement.AddRectElement ( ref sDefinition, 6, 6, 1, 1,ref sLineAttributes );
				break;

				case ( HatchStyle.NarrowHorizontal ):
				// Four lines at odd y values give a line every 2 units, and 7 + 2 = 9 lands on y =
				// 1 of the next tile.
				SVGLineElement.AddLineElement( ref sDefinition, 0, 1, 8, 1,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 3, 8, 3, ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 5, 8, 5, ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 7, 8, 7, ref sLineAttributes );
				break;

				case ( HatchStyle.NarrowVertical ):
				// The vertical counterpart: lines at x = 1, 3, 5 and 7, 2 units apart.
				SVGLineElement.AddLineElement( ref sDefinition, 1, 0, 1, 8,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 3, 0, 3, 8, ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 5, 0, 5, 8, ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 7, 0, 7, 8, ref sLineAttributes );
				break;

				case ( HatchStyle.OutlinedDiamond ):
				SVGLineElement.AddLineElement( ref sDefinition, 0, 0, 8, 8 ,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 8, 0, 0, 8, ref sLineAttributes );
				break;

				

				case ( HatchStyle.Plaid ):
				
				SVGLineElement.AddLineElement( ref sDefinition, 0, 0, 8, 0 ,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 3, 8, 3, ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 4, 3, 3, ref sLineAttributes );

				break;

				case ( HatchStyle.Shingle ):
				SVGLineElement.AddLineElement( ref sDefinition, 0, 2, 2, 0, ref sLineAttributes );	
				SVGLineElement.AddLineElement( ref sDefinition, 2, 0, 7, 5, ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 3, 3, 7, ref sLineAttributes );					
				break;

				case ( HatchStyle.SmallCheckerBoard ):
				// Four small squares at (0,0), (4,0), (0,4) and (4,4) repeat every 4 units in both
				// directions.
				SVGRectElement.AddRectElement ( ref sDefinition, 0, 0, 1, 1,ref sLineAttributes );
				SVGRectElement.AddRectElement ( ref sDefinition, 4, 4, 1, 1,ref sLineAttributes );
				SVGRectElement.AddRectElement ( ref sDefinition, 4, 0, 1, 1,ref sLineAttributes );
				SVGRectElement.AddRectElement ( ref sDefinition, 0, 4, 1, 1,ref sLineAttributes );
				break;

				case ( HatchStyle.SmallConfetti ):
				SVGLineElement.AddLineElement( ref sDefinition, 0, 0, 2, 2, ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 7, 3, 5, 5,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 2, 6, 4, 4,ref sLineAttributes );
				
				break;

				case ( HatchStyle.SmallGrid ):

				SVGLineElement.AddLineElement( ref sDefinition, 0, 2, 8, 2 ,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 6, 8, 6, ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 2, 0, 2, 8, ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 6, 0, 6, 8, ref sLineAttributes );
				break;

				case ( HatchStyle.SolidDiamond ):
				// The points string is read as x y pairs, which gives a diamond with vertices
				// (3,0), (6,3), (3,6) and (0,3), filled with the fore color.
				SVGPolygonElement.AddPolygonElement( ref sDefinition, "3 0 6 3 3 6 0 3",ref sLineAttributes );
				break;

				case ( HatchStyle.Sphere ):
				// The ellipse gets the fore-color fill and stroke like the other filled shapes.
				SVGEllipseElement.AddEllipseElement( ref sDefinition, 3, 3, 2, 2,ref sLineAttributes );
				break;

				case ( HatchStyle.Trellis ):
				
				// Same layout as NarrowHorizontal: lines at y = 1, 3, 5 and 7.
				SVGLineElement.AddLineElement( ref sDefinition, 0, 1, 8, 1 ,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 3, 8, 3, ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 5, 8, 5, ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 7, 8, 7, ref sLineAttributes );				
				break;

				case ( HatchStyle.Vertical ):
				
				SVGLineElement.AddLineElement( ref sDefinition, 0, 0, 0, 8 ,ref sLineAttributes );
			
				break;

				case ( HatchStyle.Wave ):
				
				// Two joined segments, peaking at (3, 2), start and end at y = 4, so the wave
				// continues across tile edges.
				SVGLineElement.AddLineElement( ref sDefinition, 0, 4, 3, 2,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 3, 2, 8, 4,ref sLineAttributes );
				break;

				case ( HatchStyle.Weave ):
				
				SVGLineElement.AddLineElement( ref sDefinition, 0, 4, 4, 0 ,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 8, 4, 4, 8, ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 0, 0, 4, ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 4, 4, 8, ref sLineAttributes );
				
				break;

				case ( HatchStyle.WideDownwardDiagonal ):
				SVGLineElement.AddLineElement( ref sDefinition, 0, 0, 8, 8 ,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 1, 8, 9, ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 7, 0, 8, 1, ref sLineAttributes );
				break;
				case ( HatchStyle.WideUpwardDiagonal ):
				SVGLineElement.AddLineElement( ref sDefinition, 8, 0, 0, 8 ,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 8, 1, 0, 9, ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 0, 1, -1, 0, ref sLineAttributes );
				break;

				case ( HatchStyle.ZigZag ):
				// The segments rise to (4, 0) and fall back to y = 4 at x = 8, matching the start
				// of the next tile.
				SVGLineElement.AddLineElement( ref sDefinition, 0, 4, 4, 0,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 4, 0, 8, 4, ref sLineAttributes );
				break;
							
				// The percent styles approximate density: low percentages use short one- or
				// two-unit segments, and higher ones use larger filled rectangles.
				case ( HatchStyle.Percent05 ):
				SVGLineElement.AddLineElement( ref sDefinition, 0, 0, 1,0,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 4, 4, 5,4,ref sLineAttributes );
				break;

				case ( HatchStyle.Percent10 ):
				SVGLineElement.AddLineElement( ref sDefinition, 0, 0, 1,0,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition,4,2,5,2,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition,2,4,3,4,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition,6,6,7,6,ref sLineAttributes );
				break;

				case ( HatchStyle.Percent20 ):
				SVGLineElement.AddLineElement( ref sDefinition, 0, 0, 2,0,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 4, 2, 6,2,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition, 2, 4, 4,4,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition,5, 6, 7,6,ref sLineAttributes );
				break;

				case ( HatchStyle.Percent25 ):
				SVGLineElement.AddLineElement( ref sDefinition, 0, 0, 3,0,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition,4,2,6,2,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition,2,4,5,4,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition,5,6,7,6,ref sLineAttributes );
				break;

				case ( HatchStyle.Percent30 ):
				SVGRectElement.AddRectElement ( ref sDefinition, 0, 0, 3, 1,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition,4,2,6,2,ref sLineAttributes );
				SVGRectElement.AddRectElement ( ref sDefinition, 2, 4, 3, 1,ref sLineAttributes );
				SVGLineElement.AddLineElement( ref sDefinition,5,6,7,6,ref sLineAttributes );
				break;

				case ( HatchStyle.Percent40 ):
				SVGRectElement.AddRectElement ( ref sDefinition, 0, 0, 3, 1,ref sLineAttributes );
				SVGRectElement.AddRectElement ( ref sDefinition, 4, 2, 3, 1,ref sLineAttributes );
				SVGRectElement.AddRectElement ( ref sDefinition, 2, 4, 3, 1,ref sLineAttributes );
				SVGRectElement.AddRectElement ( ref sDefinition, 5, 6, 3, 1,ref sLineAttributes );
				break;

				case ( HatchStyle.Percent50 ):
				SVGRectElement.AddRectElement ( ref sDefinition, 0, 0, 3, 3,ref sLineAttributes );
				SVGRectElement.AddRectElement ( ref sDefinition, 4, 4, 4, 4,ref sLineAttributes );
				break;

				case ( HatchStyle.Percent60 ):
				SVGRectElement.AddRectElement ( ref sDefinition, 0, 0, 4, 3,ref sLineAttributes );
				SVGRectElement.AddRectElement ( ref sDefinition, 4, 4, 4, 4,ref sLineAttributes );
				break;

				case ( HatchStyle.Percent70 ):
				SVGRectElement.AddRectElement ( ref sDefinition, 0, 0, 4, 5,ref sLineAttributes );
				SVGRectElement.AddRectElement ( ref sDefinition, 4, 4, 4, 4 ,ref sLineAttributes );
				break;

				case ( HatchStyle.Percent75 ):
				SVGRectElement.AddRectElement ( ref sDefinition, 0, 0, 7, 3,ref sLineAttributes );
				SVGRectElement.AddRectElement ( ref sDefinition, 0, 2, 3, 7 ,ref sLineAttributes );
				break;
				case ( HatchStyle.Percent80 ):
				SVGRectElement.AddRectElement ( ref sDefinition, 0, 0, 7, 4,ref sLineAttributes );
				SVGRectElement.AddRectElement ( ref sDefinition, 0, 2, 4, 7 ,ref sLineAttributes );
				break;

				case ( HatchStyle.Percent90 ):
				SVGRectElement.AddRectElement ( ref sDefinition, 0, 0, 7, 5,ref sLineAttributes );
				SVGRectElement.AddRectElement ( ref sDefinition, 0, 2, 5, 7 ,ref sLineAttributes );
				break;

			}

			// Closes the pattern element opened at the top, so the returned string is one complete
			// definition.
			SVGPatternElement.CloseTag( ref sDefinition );

			return sDefinition;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Bitmap GetBitmap( Size size, PixelFormat pixelFormat )
		{
			// The caller owns the returned bitmap and must dispose of it.
			Bitmap bitmap = new Bitmap( size.Width, size.Height, pixelFormat );
			
			// GDI+ cannot create a Graphics for an indexed pixel format, so such a pixelFormat
			// makes this call throw.
			Graphics graphics = Graphics.FromImage( bitmap );
			
			// Unlike the SVG path, GDI+ draws every HatchStyle value here, including styles that
			// the switch above does not handle.
			HatchBrush hatchBrush = new HatchBrush( m_HatchStyle, m_ForeColor, m_BackColor );
	
			// Covers the whole bitmap, so no pixel keeps the initial contents from construction.
			graphics.FillRectangle( hatchBrush, 0, 0, size.Width, size.Height );
			
			// The brush and graphics are released before returning; only the bitmap outlives this
			// call.
			hatchBrush.Dispose();
			graphics.Dispose();			
			
			return bitmap;
		}

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public override Brush GetTextureBrush( Size size )
		{
			// Adds nothing of its own; the base fill type decides what texture brush to return.
			return base.GetTextureBrush( size );
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Size GetBestSize()
		{
			// A fixed 32 by 32 whatever the style or colors, so every pattern fill reports the
			// same preferred size.
			return new Size( 32, 32 );
		}	

	}
}
