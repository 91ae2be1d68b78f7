/*
 * Draws one palette swatch as a filled rectangle with a 1-pixel black outline. When the alpha
 * channel is enabled, a gray and white checkerboard is painted first so that a translucent color
 * shows through; otherwise the color is painted fully opaque.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenlaRen.Standard
{
	internal class NColorPanel : NBasePanel
	{
		protected Color					m_Color;

		public NColorPanel(NImageSelector imageSelector, Color color, int nDistanceFromBorder) : base(imageSelector, nDistanceFromBorder)
		{
			m_Color=color;
		}
		
		public Color Color
		{
			get { return m_Color; }
		}

		public override void OnPanelPaintContents(System.Drawing.Graphics graphics)
		{
			Color			color;

			if(m_bEnableAlphaChannel)
			{
				color=m_Color;
			}
			else
			{
				color=Color.FromArgb(255, m_Color);
			}

			Rectangle		r;
			SolidBrush		s;
			Pen				p;
			
			r=GetPaintRectangle();

			if(m_bEnableAlphaChannel)
			{
				HatchBrush	hCheckBrush=new HatchBrush(HatchStyle.LargeCheckerBoard, Color.Gray, Color.White); 
				graphics.FillRectangle(hCheckBrush, r);
				hCheckBrush.Dispose();

				color=m_Color;
			}
			else
			{
				color=Color.FromArgb(255, m_Color);
			}

			s=new SolidBrush(color);
			p=new Pen(Color.Black, 1);
			
			graphics.FillRectangle(s, r);
			graphics.DrawRectangle(p, r);
			
			p.Dispose();
			s.Dispose();
		}

		/// <summary>
		/// MemberwiseClone copies m_Color by value, because Color is a struct.
		/// </summary>
		public override object Clone()
		{
			return MemberwiseClone();
		}

		public override void SetAlpha(int nAlpha)
		{
			// Replaces only the alpha and keeps the red, green and blue values; out-of-range
			// values make Color.FromArgb throw.
			m_Color=Color.FromArgb(nAlpha, m_Color);
		}
	}
}
