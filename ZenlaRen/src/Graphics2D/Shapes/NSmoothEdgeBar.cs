/*
 * Draws a bar whose top and/or bottom corners are rounded, with the radius taken as a percentage
 * of the bar width. Edge settings come from the NCutEdgeBar base. When the percentage is zero or
 * neither edge is enabled, every output falls back to a plain rectangle. Otherwise GetPath builds
 * one closed figure of four corner arcs or straight sides. That figure is used for GDI+ fill and
 * outline, SVG and GeneratePaths alike.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D.Shapes
{
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class NSmoothEdgeBar : NCutEdgeBar
	{
		public NSmoothEdgeBar( NGraphicsDeviceGDI device ) : base( device )
		{}

		#region Overriden functions from NBasePrimitive

		protected internal override void RenderFilling( ref NPaintInfo pi )
		{
			// The same fallback test appears in each render method and in GeneratePaths, so all
			// outputs agree on when the shape is a plain rectangle.
			if( m_fEdgePercent == 0 || ( !m_bHasTopEdge && !m_bHasBottomEdge ) )
			{
				m_pDevice.m_Graphics.FillRectangle( pi.PaintBrush, m_Rect );
				return;
			}
			
			using( GraphicsPath path = new GraphicsPath() )
			{
				GetPath( path, m_Rect );
				m_pDevice.m_Graphics.FillPath( pi.PaintBrush, path );
			}
		}

		protected internal override void RenderLines()
		{
			if( m_fEdgePercent == 0 || ( !m_bHasTopEdge && !m_bHasBottomEdge ) )
			{
				m_pDevice.m_Graphics.DrawRectangle( m_pDevice.m_ActivePen.PrimaryPen, m_Rect.X, m_Rect.Y, m_Rect.Width, m_Rect.Height );
				return;
			}

			using( GraphicsPath path = new GraphicsPath() )
			{
				GetPath( path, m_Rect );
				m_pDevice.m_Graphics.DrawPath( m_pDevice.m_ActivePen.PrimaryPen, path );
			}
		}


		protected internal override void RenderFillingSVG( ref NPaintInfo pi )
		{	
			if( m_fEdgePercent == 0 || ( !m_bHasTopEdge && !m_bHasBottomEdge ) )
			{
				m_pDevice.m_GraphicsSVG.DrawRectangle( m_Rect );
				return;
			}
			
			using( GraphicsPath path = new GraphicsPath() )
			{
				GetPath( path, m_Rect );
				m_pDevice.m_GraphicsSVG.DrawPath( path );  
			}
		}

		#endregion

		#region Overriden functions from NShapeBase

		public override void GeneratePaths( NPathArray arrPaths, RectangleF rect )
		{
			// Prepare runs before the zero-size check, so the array is set up for one path even
			// when nothing is added to it.
			arrPaths.Prepare( 1 );

			if( rect.Width == 0 || rect.Height == 0 )
				return;

			if( m_fEdgePercent == 0 || ( !m_bHasTopEdge && !m_bHasBottomEdge ) )
				arrPaths[0].AddRectangle( rect );
			else
				GetPath( arrPaths[0], rect );
		}

		#endregion

		private void GetPath( GraphicsPath path, RectangleF rect )
		{
			float l = rect.Left;
			float r = rect.Right;
			float t = rect.Top;
			float b = rect.Bottom;

			// The percentage is capped at 50, so a corner radius is never more than half the
			// width. For example, width 80 at 25 percent gives a radius of 20.
			float edgeWidth = rect.Width * Math.Min( m_fEdgePercent, 50 ) / 100;

			// Calc top edge height
			float topEdge = m_bHasTopEdge ? edgeWidth : 0;
			// Calc bottom edge height
			float bottomEdge = m_bHasBottomEdge ? edgeWidth : 0;


			// If the rounded corners together are taller than the bar, they are clamped: a single
			// edge takes the full height, and two edges take half each. For example, height 30
			// with two radii of 20 gives 15 each.
			if( topEdge + bottomEdge > rect.Height )
			{
				if( topEdge == 0 )
					bottomEdge = rect.Height;
				else if( bottomEdge == 0 )
					topEdge = rect.Height;
				else 
					bottomEdge = topEdge = rect.Height /2;
			}

			// Calc edge circle diameter
			edgeWidth = edgeWidth * 2;
			// AddArc takes the bounding box of the ellipse, so radii are doubled to diameters. In
			// the example above, the corners become 40 wide and 30 tall.
			topEdge = topEdge * 2;
			bottomEdge = bottomEdge * 2;

			// The figure runs from the bottom-right corner to the bottom-left, then top-left to
			// top-right. Consecutive parts of a figure are joined by straight lines, and
			// CloseAllFigures draws the right-hand side.
			if( m_bHasBottomEdge )
			{
				// Draw Bottom Side Corners
				path.AddArc( r - edgeWidth, b - bottomEdge, edgeWidth, bottomEdge, 0, 90 );
				path.AddArc( l, b - bottomEdge, edgeWidth, bottomEdge, 90, 90 );
			}
			else
			{
				// Without a bottom edge, a straight bottom line keeps the same right-to-left
				// direction, so the later parts still join in order.
				path.AddLine( r, b, l, b );
			}

			if( m_bHasTopEdge )
			{
				// Draw Top Side Corners
				path.AddArc( l, t, edgeWidth, topEdge, 180, 90 );
				path.AddArc( r - edgeWidth, t, edgeWidth, topEdge, 270, 90 );
			}
			else
			{
				path.AddLine( l, t, r, t );
			}

			path.CloseAllFigures();
		}
	}
}
