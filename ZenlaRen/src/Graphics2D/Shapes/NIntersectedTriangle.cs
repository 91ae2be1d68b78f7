/*
 * Draws a horizontal slice of an isosceles triangle inscribed in m_Rect, with the apex at the top
 * centre, or at the bottom centre when m_bInverted is set. GeneratePolygonPoints turns the two
 * intersect coordinates into four trapezoid points, and every render and path method uses those
 * points.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Geometry;
using System.ComponentModel;

namespace ZenlaRen.Graphics2D.Shapes
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NIntersectedTriangle : NAsymmetricShape
	{
		struct IntersectInfo
		{
			internal float fHiY;
			internal float fLoY;
			internal float fRadiusH;
			internal float fRadiusL;
		};

		public float m_fIntersectCoord1;
		public float m_fIntersectCoord2;
		public bool m_bInverted;
		
		public NIntersectedTriangle(NGraphicsDeviceGDI device) : base(device)
		{
		}

		protected internal override void RenderFilling(ref NPaintInfo pi)
		{
			PointF[] arrPoints = GeneratePolygonPoints();
			m_pDevice.m_Graphics.FillPolygon(pi.PaintBrush, arrPoints);
		}

		protected internal override void RenderLines()
		{
			PointF[] arrPoints = GeneratePolygonPoints();
			m_pDevice.m_Graphics.DrawPolygon(m_pDevice.m_ActivePen.PrimaryPen, arrPoints);
		}

		protected internal override void RenderFillingSVG(ref NPaintInfo pi)
		{
			PointF[] arrPoints = GeneratePolygonPoints();
			m_pDevice.m_GraphicsSVG.DrawPolygon(arrPoints);
		}
        
		public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
		{
			arrPaths.Prepare(1);
			PointF[] arrPoints = GeneratePolygonPoints();
			arrPaths[0].AddPolygon(arrPoints);
		}
		
		private PointF[] GeneratePolygonPoints()
		{
			IntersectInfo info = new IntersectInfo();

			float y1 = m_Rect.Top,
				y2 = m_Rect.Bottom;

			//get y coords
			float y2rel = Math.Max(m_fIntersectCoord1, m_fIntersectCoord2);
			// The two coordinates may arrive in either order; the smaller one becomes the upper
			// edge of the slice.
			float y1rel = Math.Min(m_fIntersectCoord1, m_fIntersectCoord2);
               
			//adjust coords to rectangle boundaries.
			if(y2rel < y1)
				y2rel = y1;
			if(y1rel > y2)
				y1rel = y2;

			// These limits keep the band inside the rectangle. A slice lying wholly above the
			// rectangle collapses to a zero-height band on its top edge.
			info.fHiY = Math.Max(y1rel, y1);
			info.fLoY = Math.Min(y2rel, y2);
               
			//determine proportionality constant			
			// if the shape's height is zero, then calculate by setting the radii
			// to the looks of a stright line.
			float c;
			if(m_Rect.Height == 0.0f)
			{
				if(m_bInverted)
				{
					info.fRadiusH = m_Rect.Width;
					info.fRadiusL = 0.0f;
				}
				else
				{
					info.fRadiusH = 0.0f;
					info.fRadiusL = m_Rect.Width;
				}
			}
			else
			{
				// c is the half-width gained per unit of height. For example, take a 100 x 200
				// rectangle at the origin with coordinates 50 and 150: c is 0.25, the radii are
				// 12.5 and 37.5, and the points are (37.5, 50), (62.5, 50), (87.5, 150) and (12.5,
				// 150). When inverted, the radii become 37.5 and 12.5.
				c = m_Rect.Width / 2.0f / m_Rect.Height;
				//calculate radii
				if(m_bInverted)
				{
					info.fRadiusH = c * (y2 - info.fHiY);
					info.fRadiusL = c * (y2 - info.fLoY);
				}
				else
				{
					info.fRadiusH = c * (info.fHiY - y1);
					info.fRadiusL = c * (info.fLoY - y1);
				}
			}
			//center point abscissa
			float xc = m_Rect.X + m_Rect.Width / 2.0f;

			//initialize points
			PointF[] arrPoints = new PointF[4];
			arrPoints[0].X = xc - info.fRadiusH;
			arrPoints[0].Y = info.fHiY;
			arrPoints[1].X = xc + info.fRadiusH;
			arrPoints[1].Y = info.fHiY;
			arrPoints[2].X = xc + info.fRadiusL;
			arrPoints[2].Y = info.fLoY;
			arrPoints[3].X = xc - info.fRadiusL;
			arrPoints[3].Y = info.fLoY;
			return arrPoints;
		}
	}
}
