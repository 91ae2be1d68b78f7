/*
 * Draws a patterned preview segment between two points as short strokes, one for each pixel
 * position whose pattern bit is set.
 */
using System.Drawing;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Summary description for NLinePreviewDrawer.
	/// </summary>
	class NLinePreviewDrawer
	{
		public Color	m_cLineColor;
		public int		m_nLineWidth;
		public int		m_nLinePattern;
		public int 		m_nLineFactor;

		public NLinePreviewDrawer()
		{
			m_cLineColor	= Color.Black;
			m_nLineWidth	= 1;
			m_nLinePattern	= 0xFFFF;
			m_nLineFactor   = 1;
		}
		public void DrawLine(Graphics g, Point pt1, Point pt2)
		{
			// The factor is a divisor below, so a zero factor draws nothing.
			if (m_nLineFactor == 0) { return;}

			Pen pen = new Pen(m_cLineColor, 1);
			int		j, index;
			// Lines are only vertical or horizontal and must run toward larger coordinates; pt2
			// only sets where the loop ends.
			if (pt1.X == pt2.X)	// vertical line
			{
				index = 0;
				for (int y=pt1.Y; y < pt2.Y; y++, index++)
				{
					j = (index/m_nLineFactor)%16;
					if ( ((1 << j) & (m_nLinePattern)) != 0)
					{
						g.DrawLine(pen, pt1.X, y, pt1.X + m_nLineWidth, y);
					}
				}
			}
			else
			{
				// The band is placed by pt1.Y alone: Y 10 with width 3 gives strokes from y 8 to
				// 11.
				int yTop = ((pt1.Y - 1) - m_nLineWidth/2);
				int yBottom = yTop + m_nLineWidth;
				index = 0;
				for (int x=pt1.X; x < pt2.X; x++, index++)
				{
					j = (index/m_nLineFactor)%16;
					if ( ((1 << j) & (m_nLinePattern)) != 0)
					{
						g.DrawLine(pen, x, yTop, x, yBottom);
					}
				}
			}
			pen.Dispose();
		}
	}
}
