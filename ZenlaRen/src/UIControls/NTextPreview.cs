/*
 * Shows text in a bordered, info-coloured panel through a child Label sized to its wrapped text;
 * setting Text or resizing the panel remeasures it, and AutoScroll adds a scrollbar when the text
 * is taller than the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZenlaRen.UIControls
{
	[ToolboxItem(false)]
	public class NTextPreview : Panel
	{
		internal Label m_Label;
		
		public NTextPreview()
		{
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			
			BorderStyle = BorderStyle.FixedSingle;
			BackColor = SystemColors.Info;
	
			m_Label = new Label();
			m_Label.Parent = this;
			m_Label.Anchor |= AnchorStyles.Right;
			
			AutoScroll = true;
		}
		
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			
			MeasureLabel();
		}
		
		/// <summary>
		/// Left empty so base.OnPaint is not called and the Paint event is never raised.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
		}
		
		/// <summary>
		/// Wraps at the client width, rounds the height up so the last line is not cut off, and
		/// gives AutoScrollMinSize only that height, so scrolling is vertical.
		/// </summary>
		internal void MeasureLabel()
		{
			Graphics g = CreateGraphics();
			int width = ClientRectangle.Width;
			SizeF sizef = new SizeF(width, 10000);
			
			// Calc the height the text will need
			SizeF ret = g.MeasureString(m_Label.Text, m_Label.Font, sizef);
			m_Label.Width = width;
			m_Label.Height = (int)Math.Ceiling(ret.Height);
			
			AutoScrollMinSize = new Size(0, m_Label.Height);
			
			g.Dispose();
		}
		
		public string Text
		{
			get { return m_Label.Text; }
			set
			{
				m_Label.Text = value;
				MeasureLabel();
			}
		}
	}
}
