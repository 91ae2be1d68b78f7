/*
 * Draws one prepared NTextLineElement as a shape inside m_Rect. It can fill the text through GDI+
 * or SVG, outline the glyph path, or add that path to a path array. Each method anchors the text
 * at a point derived from the string format's horizontal and vertical alignment, with 2 taken off
 * the width and height before dividing. The two fill methods also shift the point by one pixel. In
 * LinearPath render mode, and for every path shadow, the non-linear-path shadow routines are used.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Graphics2D.Text;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D.Shapes
{
	/// <summary>
	/// Nondocumented helper class
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class NTextLineDrawer:NShapeBase
	{
		/// <summary>
		/// The two fill methods and GeneratePaths return early when this element's text is empty.
		/// </summary>
		public NTextLineElement m_TextLineElement;
		public NTextLineDrawer(NGraphicsDeviceGDI device):base(device)
		{}
		protected internal override void RenderFillingSVG(ref NPaintInfo pi)
		{
			//Nothing to render
			if (m_TextLineElement.m_sText.Length == 0)return;
			PointF pt= new PointF();
			//Find text position
			switch (m_TextLineElement.m_StringFormat.Alignment)
			{
				// Center anchors at the middle of the width less 2. For example, X = 10 and Width
				// = 102 give 60, and the later increment makes it 61. With a Center StringFormat,
				// DrawString centers the text around that point.
				case StringAlignment.Center:pt.X=m_Rect.X+(m_Rect.Width-2)/2;break;
				case StringAlignment.Far:pt.X=m_Rect.X+(m_Rect.Width-2);break;
				case StringAlignment.Near:pt.X=m_Rect.X;break;
			}
			switch (m_TextLineElement.m_StringFormat.LineAlignment)
			{
				case StringAlignment.Center:pt.Y=m_Rect.Y+(m_Rect.Height-2)/2;break;
				case StringAlignment.Far:pt.Y=m_Rect.Y+(m_Rect.Height-2);break;
				case StringAlignment.Near:pt.Y=m_Rect.Y;break;
			}
			// The one-pixel shift right and down is applied here and in the GDI+ fill, but not in
			// GeneratePaths.
			pt.X++;pt.Y++;
			//draw text
			m_pDevice.m_GraphicsSVG.DrawString(m_TextLineElement.m_sText,m_TextLineElement.m_Font,pt,m_TextLineElement.m_StringFormat);
		}
		protected internal override void RenderFilling(ref NPaintInfo pi)
		{
			//Nothing to render
			if (m_TextLineElement.m_sText.Length==0)return;
			PointF pt=new PointF();
			//Find text position
			switch (m_TextLineElement.m_StringFormat.Alignment)
			{
				case StringAlignment.Center:pt.X=m_Rect.X+(m_Rect.Width-2)/2;break;
				case StringAlignment.Far:pt.X=m_Rect.X+(m_Rect.Width-2);break;
				case StringAlignment.Near:pt.X=m_Rect.X;break;
			}
			switch (m_TextLineElement.m_StringFormat.LineAlignment)
			{
				case StringAlignment.Center:pt.Y=m_Rect.Y+(m_Rect.Height-2)/2;break;
				case StringAlignment.Far:pt.Y=m_Rect.Y+(m_Rect.Height-2);break;
				case StringAlignment.Near:pt.Y=m_Rect.Y;break;
			}
			pt.X++;pt.Y++;
			//draw text
			m_pDevice.m_Graphics.DrawString(m_TextLineElement.m_sText,m_TextLineElement.m_Font.m_Font,pi.PaintBrush,pt,m_TextLineElement.m_StringFormat);

		}

		protected internal override void RenderLines()
		{
			// A fresh one-slot path array receives the glyph outline and is disposed right after
			// drawing.
			NPathArray arrPaths=new NPathArray(1);
			GeneratePaths(arrPaths,m_Rect);
			m_pDevice.m_Graphics.DrawPath(m_pDevice.m_ActivePen.PrimaryPen,arrPaths[0]);
			arrPaths.Dispose();
		}

		public override void GeneratePaths(NPathArray arrPaths, System.Drawing.RectangleF rect)
		{
			arrPaths.Prepare(1);
			string sText=m_TextLineElement.m_sText;
			//No text - no rendering
			if (sText.Length==0)return;

			PointF pt=new PointF();
			//Find text position
			switch (m_TextLineElement.m_StringFormat.Alignment)
			{
				// The anchor is computed from m_Rect in the same way as in the fill methods.
				case StringAlignment.Center:pt.X=m_Rect.X+(m_Rect.Width-2)/2;break;
				case StringAlignment.Far:pt.X=m_Rect.X+(m_Rect.Width-2);break;
				case StringAlignment.Near:pt.X=m_Rect.X;break;
			}
			switch (m_TextLineElement.m_StringFormat.LineAlignment)
			{
				case StringAlignment.Center:pt.Y=m_Rect.Y+(m_Rect.Height-2)/2;break;
				case StringAlignment.Far:pt.Y=m_Rect.Y+(m_Rect.Height-2);break;
				case StringAlignment.Near:pt.Y=m_Rect.Y;break;
			}
			Font font=m_TextLineElement.m_Font.m_Font;

			// AddString takes its em size in path units, so the font's pixel size is passed rather
			// than the Font object's own size.
			float fEmSize=m_TextLineElement.m_Font.m_fFontSizeInPixels;
			// The FontStyle flags are cast to int for AddString's style parameter.
			arrPaths[0].AddString(sText,font.FontFamily,(int)font.Style,fEmSize,pt,m_TextLineElement.m_StringFormat);
		}
		public override void RenderShadow()
		{
			// In LinearPath mode the non-linear-path shadow routine is used; other modes use the
			// base shadow.
			if (m_pDevice.m_nRenderMode==DeviceRenderMode.LinearPath)
			{
				RenderShadowNoLinearPath();
			}
			else
			{
				base.RenderShadow ();
			}
		}
		
		public override void RenderPathShadow(GraphicsPath path, ShapeOrientation nShapeOrientation, bool bInflate)
		{
			// Orientation is forwarded, but bInflate is not passed on.
			RenderPathShadowNoLinearPath(path,nShapeOrientation);
		}
	}
}
