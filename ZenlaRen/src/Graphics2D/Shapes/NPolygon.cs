/*
 * Draws a polygon from the point array m_arrPoints for GDI fill and outline, SVG output, path
 * generation and the image map. SetRectFromPoints derives m_Rect from the points; m_Rect matches
 * the points only after that method has run.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Geometry;
using System.ComponentModel;

namespace ZenlaRen.Graphics2D.Shapes
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NPolygon : NShapeBase
	{
		public PointF[] m_arrPoints;
		public NPolygon(NGraphicsDeviceGDI device) : base(device)
		{
			m_arrPoints = null;
		}

		
		internal override void AddImageMapShape(NImageMap imageMap)
		{
			// The image map receives a copy of the array, so later edits to m_arrPoints do not
			// alter the shape already added.
			imageMap.AddShape(new NGPolygon((PointF[])m_arrPoints.Clone()));
		}

		protected internal override void RenderFilling(ref NPaintInfo pi)
		{
			m_pDevice.m_Graphics.FillPolygon(pi.PaintBrush, m_arrPoints);
		}

		protected internal override void RenderFillingSVG(ref NPaintInfo pi)
		{
			m_pDevice.m_GraphicsSVG.DrawPolygon(m_arrPoints);
		}

		protected internal override void RenderLines()
		{
			m_pDevice.m_Graphics.DrawPolygon(m_pDevice.m_ActivePen.PrimaryPen, m_arrPoints);
		}
        
		public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
		{
			arrPaths.Prepare(1);
			arrPaths[0].AddPolygon(m_arrPoints);
		}

		public void SetRectFromPoints()
		{
			//determin cel mai mic dreptunghi care contine punctele poligonului
			int nCount = m_arrPoints.GetLength(0);
			if(nCount <= 0)
			{
				m_Rect = new RectangleF(0f, 0f, 0f, 0f);
				return;
			}

			float xMin, xMax;
			xMin = xMax = m_arrPoints[0].X;
			float yMin, yMax;
			yMin = yMax = m_arrPoints[0].Y;

			// Each point widens the running extremes. For example, the points (2, 5), (8, 1) and
			// (4, 9) give a rect at (2, 1) sized 6 x 8.
			for(int i=1; i<nCount; i++)
			{
				PointF ptN = m_arrPoints[i];
				if(ptN.X < xMin)
					xMin = ptN.X;
				else if(ptN.X > xMax)
					xMax = ptN.X;
				if(ptN.Y < yMin)
					yMin = ptN.Y;
				else if(ptN.Y > yMax)
					yMax = ptN.Y;
			}
			m_Rect = new RectangleF(xMin, yMin, xMax-xMin, yMax-yMin);
		}
	}
}
