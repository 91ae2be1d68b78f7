/*
 * Draws an axis-aligned rectangle from m_Rect in GDI and SVG mode and supplies its path and
 * intersection point. It also builds a raised-edge bump map for the shape.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Geometry;
using System.ComponentModel;

namespace ZenlaRen.Graphics2D.Shapes
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NRectangle : NRotatableShape
	{
		public NRectangle(NGraphicsDeviceGDI device) : base(device)
		{
		}

		protected internal override void RenderFilling(ref NPaintInfo pi)
		{
			m_pDevice.m_Graphics.FillRectangle(pi.PaintBrush, m_Rect.X, m_Rect.Y, m_Rect.Width, m_Rect.Height);
		}

		protected internal override void RenderLines()
		{
			m_pDevice.m_Graphics.DrawRectangle(m_pDevice.m_ActivePen.PrimaryPen, m_Rect.X, m_Rect.Y, m_Rect.Width, m_Rect.Height);
		}

		public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
		{
			arrPaths.Prepare(1);
			arrPaths[0].AddRectangle(rect);
		}

		protected internal override void RenderFillingSVG(ref NPaintInfo pi)
		{
			m_pDevice.m_GraphicsSVG.DrawRectangle(m_Rect.X, m_Rect.Y, m_Rect.Width, m_Rect.Height);
		}

		internal override NBumpMap GetBumpMap(ref NShapeRenderInfo info)
		{
			// Width and height are rounded to the nearest whole pixel, so 99.6 becomes 100.
			int iWidth = (int)(info.w + 0.5f);
			int iHeight = (int)(info.h + 0.5f);
			NBumpMap bumpMap = new NBumpMap(iWidth, iHeight);
			float rClip = m_fElevation;
			// The edge size starts at the elevation and is capped by info.hd2 when the shape is
			// wider than tall, otherwise by info.wd2. The uncapped elevation is still passed as
			// the last argument.
			if(info.w > info.h)
			{
				if(rClip > info.hd2)
					rClip = info.hd2;
			}
			else 
			{
				if(rClip > info.wd2)
					rClip = info.wd2;
			}
			bumpMap.FillRaisedEdgeRectangle(new Rectangle(0, 0, iWidth, iHeight), 
				(int)(rClip+0.5), m_fElevation);
			return bumpMap;
		}

		public override PointF GetIntersectPoint(PointF pt, GraphicsPath path, NGRectangle rect)
		{
			return RectangleIntersect(pt, rect);
		}
	}
}
