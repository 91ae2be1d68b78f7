/*
 * Draws an isosceles triangle inscribed in a rectangle, with its base on the bottom edge and its
 * apex at the middle of the top edge. Filling, outlining and SVG export each build the same three
 * points from m_Rect: bottom-right, bottom-left, then top-middle. GeneratePaths builds the
 * matching closed path for the rect it is given. Intersection uses the convex-shape routine.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Geometry;

namespace ZenlaRen.Graphics2D.Shapes
{
	/// <summary>
	/// Represents a triangle
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class NTriangle:NAsymmetricShape
	{
		public NTriangle(NGraphicsDeviceGDI device):base(device)
		{}
		protected internal override void RenderFilling(ref NPaintInfo pi)
		{
			PointF[] points=new PointF[3];
			
			points[0].X=m_Rect.Right;
			points[0].Y=m_Rect.Bottom;

			points[1].X=m_Rect.Left;
			points[1].Y=m_Rect.Bottom;

			// The apex sits at the horizontal center. For example, Left = 10 and Width = 30 give X
			// = 25.
			points[2].X=m_Rect.Left+m_Rect.Width/2;
			points[2].Y=m_Rect.Top;

			m_pDevice.m_Graphics.FillPolygon(pi.PaintBrush,points);			
		}

		protected internal override void RenderLines()
		{
			PointF[] points=new PointF[3];
			
			points[0].X=m_Rect.Right;
			points[0].Y=m_Rect.Bottom;

			points[1].X=m_Rect.Left;
			points[1].Y=m_Rect.Bottom;

			points[2].X=m_Rect.Left+m_Rect.Width/2;
			points[2].Y=m_Rect.Top;

			m_pDevice.m_Graphics.DrawPolygon(m_pDevice.m_ActivePen.PrimaryPen,points);			
		}
		protected internal override void RenderFillingSVG(ref NPaintInfo pi)
		{
			PointF[] points=new PointF[3];
			
			points[0].X=m_Rect.Right;
			points[0].Y=m_Rect.Bottom;

			points[1].X=m_Rect.Left;
			points[1].Y=m_Rect.Bottom;

			points[2].X=m_Rect.Left+m_Rect.Width/2;
			points[2].Y=m_Rect.Top;

			m_pDevice.m_GraphicsSVG.DrawPolygon(points);			
		}

		public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
		{
			arrPaths.Prepare(1);
			GraphicsPath path=arrPaths[0];
			// Only two edges are added here. Closing the figure adds the third, from the apex back
			// to the bottom-right point.
			path.AddLine(rect.Right,rect.Bottom,rect.Left,rect.Bottom);
			path.AddLine(rect.Left,rect.Bottom,rect.X+rect.Width/2,rect.Top);
			path.CloseAllFigures();
		}

		public override PointF GetIntersectPoint(PointF pt, GraphicsPath path, NGRectangle rect)
		{
			// A triangle is convex, so the convex intersection routine applies to it.
			return ConvexIntersect(pt,path,rect,false);
		}
	}
}
