/*
 * Base for the link-creation operations. It keeps the current pointer position and the dirty
 * rectangle around the rubber band, and it paints the preview. Paint draws a black line from the
 * press point to the current point, with a filled dot at the start and a filled arrowhead at the
 * end. GetCurBounds gives the area that subclasses invalidate before and after each move.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

using ZenlaRen.Utility;
using ZenlaRen.UIControls;
using ZenlaRen.Geometry;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.Diagram.Format;
using ZenlaRen.Diagram.Commands;
using ZenlaRen.Diagram.Trackers;

namespace ZenlaRen.Diagram.Interactivity
{
	internal class NCreateLinkInteractivityOperation : NInteractivityOperation
	{
		/// <summary>
		/// View-space tip of the preview, refreshed from m_CurHit in each subclass's Start and
		/// Drag.
		/// </summary>
		[NonSerialized]
		internal PointF m_CurPoint;

		/// <summary>
		/// Last preview area, kept so the old value can be invalidated before it is recomputed.
		/// </summary>
		[NonSerialized]
		internal NGRectangle m_CurBounds;

		public NCreateLinkInteractivityOperation()
		{

		}

		public override void Paint(RenderPass pass, Graphics g)
		{
			if (!m_bActive)
				return;

			try
			{
				Pen pen = new Pen(Color.Black, 1);
				Brush brush = new SolidBrush(Color.Black);

				g.DrawLine(pen, m_StartHit.m_ptMouse, m_CurPoint);

				// A 4-by-4 box centred on the press point, which gives the start dot a radius of
				// 2.
				RectangleF Rect = new RectangleF(m_StartHit.m_ptMouse.X-2, m_StartHit.m_ptMouse.Y-2, 4, 4);
			
				g.DrawEllipse(pen, Rect);
				g.FillEllipse(brush, Rect);

				// Direction of the line in radians. The two barbs sit at ±135° from it, 4 units
				// from the tip. Example: a line pointing right (angle 0) puts the barbs at (−2.83,
				// +2.83) and (−2.83, −2.83) from the tip, behind it.
				float angle = (float)Math.Atan2 (m_CurPoint.Y - m_StartHit.m_ptMouse.Y, m_CurPoint.X - m_StartHit.m_ptMouse.X);
				float arrowLength = 4;
				float arrowSlope = (float)(Math.PI * 3 / 4);
			
				PointF[] arrows = new PointF[3];
				GraphicsPath path = new GraphicsPath();

				arrows[0] = new PointF((float)(m_CurPoint.X + Math.Cos(angle + arrowSlope) * arrowLength),
					(float)(m_CurPoint.Y + Math.Sin (angle + arrowSlope) * arrowLength));
				arrows[1] = m_CurPoint;
				arrows[2] = new PointF((float)(m_CurPoint.X + Math.Cos (angle - arrowSlope)*arrowLength),
					(float)(m_CurPoint.Y + Math.Sin (angle - arrowSlope) * arrowLength));
			
				path.AddLine (arrows[0], arrows[1]);
				path.AddLine (arrows[1], arrows[2]);
				path.AddLine (arrows[2], arrows[0]);
			
				g.DrawPath(pen, path);
				g.FillPath (brush, path);

				pen.Dispose();
				brush.Dispose();
			}
			catch (System.Exception)
			{
			}
		}

		internal PointF GetCurPoint()
		{
			return m_CurHit.m_ptMouse;
		}

		internal NGRectangle GetCurBounds()
		{
			NGRectangle Bounds = new NGRectangle(m_StartHit.m_ptMouse, m_CurHit.m_ptMouse);
			// Clipped to the client area, then grown by 3 on each side so the radius-2 dot and the
			// barbs, which reach at most 2.83 per axis, fall inside the invalidated area.
			Bounds.RectF = System.Drawing.RectangleF.Intersect(m_InnerControl.ClientRectangle, Bounds.RectF);
			Bounds.Inflate (3, 3);

			return Bounds;
		}
	}
}
