/*
 * Builds a ring segment as one closed GDI+ path and hands it to the device for filling, outlining
 * or SVG output. The path runs along the outer arc of the bounding rectangle, then back along an
 * inner arc whose ellipse is inset by twice the inner values on each side. If that inset leaves no
 * inner area, the shape becomes a wedge ending at the centre. SetAngles and the two public inner
 * fields must be set before rendering, because every render call rebuilds the path from them.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Geometry;

namespace ZenlaRen.Graphics2D.Shapes
{
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class NRingSegment : NAsymmetricShape
	{
		/// <summary>
		/// The constructor sets all four values to zero. Until SetAngles is called, the sweep is
		/// zero, and with zero insets the inner ellipse is the same as the outer one.
		/// </summary>
		public NRingSegment( NGraphicsDeviceGDI device ) : base( device )
		{
			m_fStartAngle = 0;
			m_fSweepAngle = 0;
			m_fInnerRadiusX = 0;
			m_fInnerRadiusY = 0;
		}

		#region Overriden functions from NBasePrimitive

		/// <summary>
		/// Each render call builds a new path from m_Rect and disposes of it afterwards. The brush
		/// comes from pi, which the caller calibrates first.
		/// </summary>
		protected internal override void RenderFilling( ref NPaintInfo pi )
		{
			using( GraphicsPath path = new GraphicsPath() )
			{
				GetPath( path, m_Rect );
				m_pDevice.m_Graphics.FillPath( pi.PaintBrush, path );
			}
		}

		protected internal override void RenderLines()
		{
			using( GraphicsPath path = new GraphicsPath() )
			{
				GetPath( path, m_Rect );
				m_pDevice.m_Graphics.DrawPath( m_pDevice.m_ActivePen.PrimaryPen, path );
			}
		}

		protected internal override void RenderFillingSVG( ref NPaintInfo pi )
		{
			using( GraphicsPath path = new GraphicsPath() )
			{
				GetPath( path, m_Rect );
				// The SVG writer receives only the geometry. Fill and stroke come from the style
				// the caller applied before this call.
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
			GetPath( arrPaths[0], rect );
		}

		#endregion

		private void GetPath( GraphicsPath path, RectangleF rect )
		{

			// The inset is applied on both sides. For example, a width of 100 with m_fInnerRadiusX
			// 10 gives an inner width of 100 - 40 = 60, starting at rect.X + 20.
			float fInnerWidth = rect.Width - m_fInnerRadiusX * 4;
			float fInnerHeight = rect.Height - m_fInnerRadiusY * 4;

			path.AddArc( rect.X, rect.Y, rect.Width, rect.Height, m_fStartAngle, m_fSweepAngle );
			// When the inset consumes the whole width or height, no inner arc can be drawn, so the
			// shape falls back to a pie wedge.
			if( fInnerWidth <= 0 || fInnerHeight <= 0 )
			{
				PointF ptCenter = new PointF( rect.X + rect.Width / 2, rect.Y + rect.Height / 2 );
				// A zero-length line at the centre joins the end of the arc to the centre. Closing
				// the figure then leads back to the start of the arc.
				path.AddLine( ptCenter, ptCenter );
				path.CloseAllFigures();
				return;
			}

			float fInnerX = rect.X + m_fInnerRadiusX * 2;
			float fInnerY = rect.Y + m_fInnerRadiusY * 2;
			float fEnd = m_fStartAngle + m_fSweepAngle;
			// The inner arc starts where the outer arc ended and sweeps the opposite way, so the
			// two arcs join into a single band before CloseAllFigures.
			float fInnerSweep = -m_fSweepAngle;

			path.AddArc( fInnerX, fInnerY, fInnerWidth, fInnerHeight, fEnd, fInnerSweep );
			path.CloseAllFigures();
		}

		public void SetAngles( float fBegin, float fEnd )
		{
			m_fStartAngle = fBegin;
			// The sweep is the difference of the two angles. For example, SetAngles(30, 120)
			// stores a start of 30 and a sweep of 90 degrees.
			m_fSweepAngle = fEnd - fBegin;
		}

		#region Fields

		private float m_fStartAngle;
		private float m_fSweepAngle;

		public float m_fInnerRadiusX;
		public float m_fInnerRadiusY;

		#endregion
	}
}
