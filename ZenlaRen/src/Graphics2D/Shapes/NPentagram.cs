/*
 * Draws a five-pointed star inscribed in m_Rect by passing star parameters to the base class's
 * CreateNGramPath. Each render method builds a fresh GraphicsPath that its using block disposes,
 * so nothing is cached between calls. GeneratePaths computes the same parameters from the rect it
 * receives, and intersection finding is handed to ConcaveIntersect.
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
	public class NPentagram : NBaseNGram
	{
		public NPentagram(NGraphicsDeviceGDI device) : base(device)
		{
		}

		protected internal override void RenderFilling(ref NPaintInfo pi)
		{
			NGramInfo gi = GetNGramInfo(m_Rect.Width, m_Rect.Height);
			using(GraphicsPath path = new GraphicsPath())
			{
				CreateNGramPath(path, ref m_Rect, ref gi);
				m_pDevice.m_Graphics.FillPath(pi.PaintBrush, path);
			}
		}

		protected internal override void RenderLines()
		{
			NGramInfo gi = GetNGramInfo(m_Rect.Width, m_Rect.Height);
			using(GraphicsPath path = new GraphicsPath())
			{
				CreateNGramPath(path, ref m_Rect, ref gi);
				m_pDevice.m_Graphics.DrawPath(m_pDevice.m_ActivePen.PrimaryPen, path);
			}
		}

		protected internal override void RenderFillingSVG(ref NPaintInfo pi)
		{
			NGramInfo gi = GetNGramInfo(m_Rect.Width, m_Rect.Height);

			using(GraphicsPath path = new GraphicsPath())
			{
				CreateNGramPath(path, ref m_Rect, ref gi);
				m_pDevice.m_GraphicsSVG.DrawPath(path);
			}
		}
        
		public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
		{
			NGramInfo gi = GetNGramInfo(rect.Width, rect.Height);
			arrPaths.Prepare(1);
			CreateNGramPath(arrPaths[0], ref rect, ref gi);
		}
		
		public override PointF GetIntersectPoint(PointF pt, GraphicsPath path, NGRectangle rect)
		{
			return ConcaveIntersect(pt, path, rect, false);
		}

		private NGramInfo GetNGramInfo(float fWidth, float fHeight)
		{
			NGramInfo gi = new NGramInfo();
			gi.nEdgeCount = 5;
			gi.fStartAngle = -(float)Math.PI/2;
			// The inner radii follow the width and height separately, so they differ whenever the
			// rectangle is not square. For example, a 100 x 50 rectangle gives about 19.1 and 9.5.
			gi.fInnerRX = 0.190987f * fWidth;
			gi.fInnerRY = 0.190987f * fHeight;
			return gi;
		}
	}
}
