/*
 * Draws an elliptical pie slice bounded by m_Rect for GDI fill, GDI outline, SVG output and path
 * generation. All four use the start and sweep angles stored by SetAngles.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.GraphicsCore;
using System.ComponentModel;

namespace ZenlaRen.Graphics2D.Shapes
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NPie : NAsymmetricShape
	{
		private float m_fStartAngle;
		private float m_fSweepAngle;

		public NPie(NGraphicsDeviceGDI device) : base(device)
		{
			m_fStartAngle = 0.0f;
			m_fSweepAngle = 0.0f;
		}

		protected internal override void RenderFilling(ref NPaintInfo pi)
		{
			m_pDevice.m_Graphics.FillPie(pi.PaintBrush, m_Rect.X, m_Rect.Y, m_Rect.Width, m_Rect.Height, m_fStartAngle, m_fSweepAngle);
		}

		protected internal override void RenderLines()
		{
			m_pDevice.m_Graphics.DrawPie(m_pDevice.m_ActivePen.PrimaryPen, m_Rect, m_fStartAngle, m_fSweepAngle);
		}

		protected internal override void RenderFillingSVG(ref NPaintInfo pi)
		{
			m_pDevice.m_GraphicsSVG.DrawPie(m_Rect, m_fStartAngle, m_fSweepAngle);
		}
        
		public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
		{
			arrPaths.Prepare(1);
			arrPaths[0].AddPie(rect.X, rect.Y, rect.Width, rect.Height, m_fStartAngle, m_fSweepAngle);
		}

		public void SetAngles(float fBegin, float fEnd)
		{
			m_fStartAngle = fBegin;
			// The sweep is the difference between the two angles, so SetAngles(30, 120) gives a
			// start of 30 and a sweep of 90. Passing the end angle first yields a negative sweep.
			m_fSweepAngle = fEnd - fBegin;
		}
	}
}
