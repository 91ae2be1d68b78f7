/*
 * A spline link is drawn as a GDI+ cardinal curve through all view points. RecreatePath does not
 * rebuild bridges, so Paint renders the path directly. It accepts conversion to Polyline beyond
 * whatever the parent class allows.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using ZenlaRen.Geometry;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Diagram.Links
{
	internal class NLinkSpline : NLinkPolyline
	{
		public NLinkSpline() : base()
		{
		}

		public override Boolean CanConvertTo(LineLinkStyle style)
		{
			if(base.CanConvertTo(style))
				return true;
			if(style == LineLinkStyle.Polyline)
				return true;
			return false;
		}

		public override void RecreatePath()
		{
			m_Link.m_Path.Reset();
			m_Link.m_Path.AddCurve((PointF[])((ArrayList)m_Link.m_Points.m_ViewPoints).ToArray(typeof(PointF)));
		}
		
		public override void Paint(RenderPass pass, ZenlaRenGraphicsDeviceGDI device)
    {
      switch (pass)
      {
        case RenderPass.Appearance:
          device.PathLine.Render(m_Link.m_Path);
          break;
        case RenderPass.Shadow:
          device.PathLine.RenderShadow(m_Link.m_Path, m_Link.m_LineProps);
          break;
      }
    }
	}
}
