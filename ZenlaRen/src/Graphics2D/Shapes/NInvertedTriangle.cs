/*
 * Draws a triangle whose base runs along the top edge of m_Rect and whose apex sits at the bottom
 * centre. The three render methods each build the same three points (right-top, left-top,
 * bottom-centre) for GDI fill, GDI outline and SVG output. GeneratePaths traces the same triangle
 * from the rect it is given, starting at the left-top corner.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.GraphicsCore;
using System.ComponentModel;

namespace ZenlaRen.Graphics2D.Shapes
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NInvertedTriangle : NAsymmetricShape
	{
		public NInvertedTriangle(NGraphicsDeviceGDI device) : base(device) 
		{

		}

		protected internal override void RenderFilling(ref NPaintInfo pi)
		{
			PointF[] points = new PointF[3];
			points[0].X = m_Rect.Right;
			points[0].Y = m_Rect.Top;
			points[1].X = m_Rect.Left;
			points[1].Y = m_Rect.Top;
			// For a rectangle at (0, 0) sized 80 x 60, the apex is at (40, 60).
			points[2].X = m_Rect.Left + m_Rect.Width / 2.0f;
			points[2].Y = m_Rect.Bottom;

			m_pDevice.m_Graphics.FillPolygon(pi.PaintBrush, points);
		}

		protected internal override void RenderLines()
		{
			PointF[] points = new PointF[3];
			points[0].X = m_Rect.Right;
			points[0].Y = m_Rect.Top;
			points[1].X = m_Rect.Left;
			points[1].Y = m_Rect.Top;
			points[2].X = m_Rect.Left + m_Rect.Width / 2.0f;
			points[2].Y = m_Rect.Bottom;

			m_pDevice.m_Graphics.DrawPolygon(m_pDevice.m_ActivePen.PrimaryPen, points);
		}

		protected internal override void RenderFillingSVG(ref NPaintInfo pi)
		{
			PointF[] arrPoints = new PointF[3];
			arrPoints[0].X = m_Rect.Right;
			arrPoints[0].Y = m_Rect.Top;
			arrPoints[1].X = m_Rect.Left;
			arrPoints[1].Y = m_Rect.Top;
			arrPoints[2].X = m_Rect.Left + m_Rect.Width / 2.0f;
			arrPoints[2].Y = m_Rect.Bottom;

			m_pDevice.m_GraphicsSVG.DrawPolygon(arrPoints);
		}
        
		public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
		{
			arrPaths.Prepare(1);
			GraphicsPath path = arrPaths[0];
			path.AddLine(rect.Left, rect.Top, rect.Right, rect.Top);
			path.AddLine(rect.Right, rect.Top, rect.X + rect.Width / 2.0f, rect.Bottom);
			// Closing the figure adds the edge from the apex back to the left-top corner.
			path.CloseAllFigures();
		}
	}
}
