/*
 * A selector panel that paints a horizontal line sample with a given color, width and 16-bit
 * pattern.
 */
using System.Drawing;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Summary description for NLinePanel.
	/// </summary>
	/// 
	class NLinePanel:NBasePanel
	{
		protected Color		m_cLineColor;
		protected ushort	m_nLinePattern;
		protected int		m_nLineWidth;

		public	NLinePanel(NImageSelector imageSelector, Color cLineColor, ushort nLinePattern, int nLineWidth, int nDistanceFromBorder):base(imageSelector, nDistanceFromBorder)
		{
			m_cLineColor	= cLineColor;
			m_nLinePattern	= nLinePattern;
			m_nLineWidth	= nLineWidth;
		}

		public Color LineColor
		{
			get {return m_cLineColor;}
			set {m_cLineColor = value;}
		}
		public ushort LinePattern
		{
			get {return m_nLinePattern;}
			set {m_nLinePattern = value; Invalidate();}
		}
		public int LineWidth
		{
			get {return m_nLineWidth;}
			set {m_nLineWidth = value; Invalidate();}
		}
		public override void OnPanelPaintContents(Graphics graphics)
		{
			Rectangle	rect = GetPaintRectangle();
			// Centers the band: a rectangle from 0 to 22 with width 3 gives strokes from y 9 to
			// 12.
			int 		yTop = (rect.Top + rect.Bottom - m_nLineWidth)/2;
			int			yBottom = yTop + m_nLineWidth;
			Pen			pen = new Pen(m_cLineColor, 1);

			int			bit = 0;
			// Each pixel column tests the next pattern bit and wraps after 16; pattern 0x00FF
			// draws 8 columns, skips 8, and repeats. Unlike NLineButton there is no factor, so
			// each bit always covers one pixel.
			for (int x=rect.Left; x < rect.Right; x++, bit++)
			{
				bit %= 16;
				if ( ((1 << bit) & (m_nLinePattern)) != 0)
				{
					graphics.DrawLine(pen,x, yTop, x, yBottom);
				}
			}
			pen.Dispose();
		}
	}
}
