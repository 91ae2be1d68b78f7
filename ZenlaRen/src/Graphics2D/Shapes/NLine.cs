/*
 * Draws a straight line segment in GDI or SVG mode; in DRM_IMAPGDI mode, the parameterless Render
 * adds it to the image map instead. That Render and RenderShadow use the endpoints v1 and v2. The
 * two overloads take explicit coordinates and do nothing outside GDI and SVG modes.
 */
using System.Drawing;
using System.Windows.Forms;
using ZenlaRen.GraphicsCore;
using System.ComponentModel;

namespace ZenlaRen.Graphics2D.Shapes
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NLine : NBasePrimitive
	{
		public PointF v1;
		public PointF v2;

		public NLine(NGraphicsDeviceGDI device) : base(device) {}

		public override void Render()
		{	
			switch(m_pDevice.m_nRenderMode)
			{
			case DeviceRenderMode.DRM_GDI:
				// Nothing is drawn when the active pen's first entry is invalid. The SVG case
				// checks stroke style slot 0 instead and applies the active style collection
				// before drawing.
				if(m_pDevice.m_ActivePen.IsValid(0) == false)
					return;
				m_pDevice.m_Graphics.DrawLine(m_pDevice.m_ActivePen.PrimaryPen, v1, v2);
				return;
			case DeviceRenderMode.DRM_SVG:
				if(m_pDevice.m_ActiveStrokeStyleSVG.m_arrStrokeStyleValid[0] == false)
					return;
				m_pDevice.m_ActiveStyleCollection.ApplyStyle();
				m_pDevice.m_GraphicsSVG.DrawLine(v1, v2);
				return;
			case DeviceRenderMode.DRM_IMAPGDI:
				m_pDevice.m_ImageMapGDI.AddShape(new ZenlaRen.Geometry.NGLine(v1, v2));
				break;
			}
		}

		public void Render(float x1, float y1, float x2, float y2)
		{
			switch(m_pDevice.m_nRenderMode)
			{
			case DeviceRenderMode.DRM_GDI:
				if(m_pDevice.m_ActivePen.IsValid(0) == false)
					return;
				m_pDevice.m_Graphics.DrawLine(m_pDevice.m_ActivePen.PrimaryPen, x1, y1, x2, y2);
				return;
			case DeviceRenderMode.DRM_SVG:
				if(m_pDevice.m_ActiveStrokeStyleSVG.m_arrStrokeStyleValid[0] == false)
					return;
				m_pDevice.m_ActiveStyleCollection.ApplyStyle();
				m_pDevice.m_GraphicsSVG.DrawLine(x1, y1, x2, y2);
				return;
			}
		}

		public void Render(PointF pt1, PointF pt2)
		{
			switch(m_pDevice.m_nRenderMode)
			{
			case DeviceRenderMode.DRM_GDI:
				if(m_pDevice.m_ActivePen.IsValid(0) == false)
					return;
				m_pDevice.m_Graphics.DrawLine(m_pDevice.m_ActivePen.PrimaryPen, pt1, pt2);
				return;
			case DeviceRenderMode.DRM_SVG:
				if(m_pDevice.m_ActiveStrokeStyleSVG.m_arrStrokeStyleValid[0] == false)
					return;
				m_pDevice.m_ActiveStyleCollection.ApplyStyle();
				m_pDevice.m_GraphicsSVG.DrawLine(pt1, pt2);
				return;
			}
		}

		public void RenderShadow(NLinePropertiesBase lp) 
		{ 
			// Lines with a zero pattern or zero width get no shadow in either mode.
			if(lp.m_nPattern == 0 || lp.m_nWidth == 0)
				return;

			if(m_pDevice.m_nRenderMode == DeviceRenderMode.DRM_GDI)
			{
				// The shadow pen is calibrated against the two endpoints before drawing.
				m_pDevice.m_ActiveShadowPen.Calibrate(v1, v2, lp);
				m_pDevice.m_Graphics.DrawLine(m_pDevice.m_ActiveShadowPen.m_Pen, v1, v2);
				return;
			}
			else
			{
				NShadowBase shd = m_pDevice.m_ActiveFillStyleSVG.m_Shadow;
				// Any non-GDI mode builds line properties from the line width and the shadow
				// colour. It writes them into stroke style slot 0, replacing that slot's contents,
				// then applies the style and draws.
				NLinePropertiesBase nlp = new NLinePropertiesBase(lp.m_nWidth, shd.m_Color, 65535, 1);
				m_pDevice.m_ActiveStrokeStyleSVG.SetLineProperties(nlp, 0);
				m_pDevice.m_ActiveStyleCollection.ApplyStyle();
				m_pDevice.m_GraphicsSVG.DrawLine(v1, v2);
			}
		}

	}
}
