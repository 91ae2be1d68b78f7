/*
 * An owner-drawn button that paints a sample of its current line style and lets the user pick a
 * new one. OnPaint draws one-pixel vertical strokes along the middle of the button wherever the
 * 16-bit pattern has a set bit. OnClick opens either a full properties dialog or a selection form,
 * depending on LineImageType, copies the result back and raises LineChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using ZenlaRen.Utility;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Summary description for NLineButton.
	/// </summary>
	class NLineButton:NBaseOwnerDrawButton
	{
		protected Color	m_cLineColor;
		protected int	m_nLineWidth;
		protected int	m_nLinePattern;
		protected int 	m_nLineFactor;
		protected LineImageType m_nLineImageType;
		public NLineButton()
		{
			// Starts as a solid black line, one pixel wide, with each pattern bit covering one
			// pixel.
			m_nLineImageType = LineImageType.litWidhts;

			m_cLineColor	= Color.Black;
			m_nLinePattern	= 0xFFFF;
			m_nLineWidth	= 1;
			m_nLineFactor   = 1;
			m_bDrawImageBoundRect = false;
		}

		public event EventHandler LineChanged;

		public Color LineColor
		{
			get { return m_cLineColor;}
			set { m_cLineColor = value; Invalidate();}
		}
		public int LinePattern
		{
			get { return m_nLinePattern;}
			set { m_nLinePattern = value;Invalidate();}
		}
		public int LineWidth
		{
			get { return m_nLineWidth;}
			set { m_nLineWidth = value;Invalidate();}
		}
		public int LineFactor
		{
			get { return m_nLineFactor;}
			set { m_nLineFactor = value;Invalidate();}
		}
		public LineImageType LineImageType
		{
			get { return m_nLineImageType;}
			set {m_nLineImageType = value;}
		}
		/// <summary>
		/// Only this setter and OnClick raise LineChanged; the single-value setters just repaint.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NLineProperties LineProperties
		{
			get { return new NLineProperties(m_nLineWidth, m_cLineColor, m_nLinePattern, m_nLineFactor);}
			set { 	m_cLineColor	= value.Color;
					m_nLineWidth	= value.Width;
					m_nLinePattern	= (int)value.Pattern;
					m_nLineFactor   = value.Factor;
					OnLineChanged();
					Invalidate();
				}
		}
		protected override void OnPaint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			Rectangle 	rect	= GetDrawRectangle();
			// Centers a band LineWidth tall: with Top 0, Bottom 20 and width 4, the strokes run
			// from y 8 to 12.
			int			yTop	= (rect.Top + rect.Bottom - m_nLineWidth)/2;
			int			i		= 0;
			int			yBottom	= yTop + m_nLineWidth;
			int			bit;
			Pen			pen = new Pen(m_cLineColor, 1);
			for (int x=rect.Left+2; x < rect.Right-2; i++)
			{
				// Each bit covers LineFactor pixels, which must be nonzero since it is a divisor;
				// with factor 2, pixels 0 and 1 test bit 0 and pixels 2 and 3 test bit 1, and the
				// pattern repeats after 32 pixels.
				bit = (i/m_nLineFactor)%16;
				if ( ((1 << bit) & (m_nLinePattern)) != 0)
				{
					g.DrawLine(pen,x, yTop, x, yBottom);
				}
				x++;
			}
			pen.Dispose();

			base.OnPaint(sender, e);
		}
		protected override void OnClick(object sender, System.EventArgs e)
		{
			Point pt;
			pt = new Point(0,Height);
			pt = PointToScreen(pt);
			if (m_nLineImageType == LineImageType.litEditor)
			{
				NLinePropertiesDialog	dialog = new NLinePropertiesDialog();
				dialog.LineProperties = LineProperties;
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					LineProperties = dialog.LineProperties;
				}
			}
			else
			{
				// This form is given and returns only color, pattern and width; the current
				// LineFactor is kept.
				NLineSelectForm form = new NLineSelectForm(pt, Size, m_cLineColor,m_nLinePattern,m_nLineWidth,m_nLineImageType);
				form.ShowDialog();
				if (form.DialogResult == DialogResult.OK)
				{
					m_cLineColor	= form.LineColor;
					m_nLinePattern	= form.LinePattern;
					m_nLineWidth	= form.LineWidth;
					OnLineChanged();
					Invalidate();
				}
				form.Dispose();
			}
		}
		protected void OnLineChanged()
		{
			if (LineChanged != null)
			{
				LineChanged(this, new EventArgs());
			}
		}
	}
}
