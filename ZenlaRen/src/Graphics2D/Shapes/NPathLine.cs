/*
 * Strokes a GraphicsPath or an open polyline with the device's active pen, and draws their shadows
 * with the active shadow pen. When that pen needs no gradient brush, the shadow is drawn in one
 * call. Otherwise each straight segment is drawn separately, after the pen is calibrated to that
 * segment's endpoints.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.GraphicsCore;
using System.ComponentModel;

namespace ZenlaRen.Graphics2D.Shapes
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NPathLine : NBasePrimitive
	{
		public NPathLine(NGraphicsDeviceGDI device) : base(device) {}

		public void Render(GraphicsPath path)
		{
			if(m_pDevice.m_ActivePen.IsValid(0) == false)
				return;
			m_pDevice.m_Graphics.DrawPath(m_pDevice.m_ActivePen.PrimaryPen, path);
		}

		public void RenderShadow(GraphicsPath pathOriginal, NLinePropertiesBase lp)
		{
			if(lp.m_nWidth == 0 || lp.m_nPattern == 0 || pathOriginal.PointCount == 0)
				return;

			Graphics g = m_pDevice.m_Graphics;
			NActiveShadowPen p = m_pDevice.m_ActiveShadowPen;

			if(p.m_bNeedGradientBrush == false)
			{
				p.Calibrate(new PointF(0f, 0f), new PointF(0f, 0f), lp);
				g.DrawPath(p.m_Pen, pathOriginal);
				return;
			}

			//linia are nevoie de narare multi-color -> flattening obligatoriu
			GraphicsPath pathFlattened = (GraphicsPath)pathOriginal.Clone();
			pathFlattened.Flatten();
			PointF[] arrPts = pathFlattened.PathPoints;
			int nCount = pathFlattened.PointCount;

			PointF ptN1 = arrPts[0];
			for(int i=1; i<nCount; i++)
			{
				PointF ptN = arrPts[i];
				p.Calibrate(ptN1, ptN, lp);
				g.DrawLine(p.m_Pen, ptN1, ptN);
				ptN1 = ptN;
			}
			pathFlattened.Dispose();
		}

		public void Render(PointF[] points)
		{
			if(m_pDevice.m_ActivePen.IsValid(0) == false)
				return;
			
			// Round joins are set on the active pen itself, so they stay on it after this call
			// returns.
			m_pDevice.m_ActivePen.PrimaryPen.LineJoin=LineJoin.Round;

			m_pDevice.m_Graphics.DrawLines(m_pDevice.m_ActivePen.PrimaryPen, points);
		}

		public void RenderShadow(PointF[] points, NLinePropertiesBase lp)
		{
			// The empty-array check guards the points[0] read in the segment loop; a single point
			// draws no segment.
			if(lp.m_nWidth == 0 || lp.m_nPattern == 0 || points.Length == 0)
				return;

			Graphics g = m_pDevice.m_Graphics;
			NActiveShadowPen p = m_pDevice.m_ActiveShadowPen;
			
			if(p.m_bNeedGradientBrush == false)
			{
				p.Calibrate(new PointF(0f, 0f), new PointF(0f, 0f), lp);
				p.m_Pen.LineJoin = LineJoin.Round;
				g.DrawLines(p.m_Pen, points);
				return;
			}

			int nValuesCount = points.GetLength(0);
			PointF ptN1 = points[0];
			for(int i=1; i<nValuesCount; i++)
			{
				PointF ptN = points[i];
				p.Calibrate(ptN1, ptN, lp);
				g.DrawLine(p.m_Pen, ptN1, ptN);
				ptN1 = ptN;
			}
		}
	}
}
