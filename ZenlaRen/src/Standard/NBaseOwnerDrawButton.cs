using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Button whose face a derived class paints into GetDrawRectangle(). With ButtonImageType.Arrow
	/// a drop-down arrow sits at the right side, outside the draw rectangle; DrawImageBoundRect
	/// outlines the draw rectangle.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never), ToolboxItem(false)]
	public class NBaseOwnerDrawButton : Button
	{
		protected const int c_nArrowAreaWidth = 12;

		protected ButtonImageType m_nButtonImageType;
		protected bool m_bDrawImageBoundRect;

		public NBaseOwnerDrawButton()
		{
			m_nButtonImageType = ButtonImageType.None;
			m_bDrawImageBoundRect = true;

			Paint += new PaintEventHandler(OnPaint);
			Click += new EventHandler(OnClick);
		}

		public ButtonImageType ButtonImageType
		{
			get { return m_nButtonImageType; }
			set { m_nButtonImageType = value; Invalidate(); }
		}

		public bool DrawImageBoundRect
		{
			get { return m_bDrawImageBoundRect; }
			set { m_bDrawImageBoundRect = value; Invalidate(); }
		}

		/// <summary>
		/// The area left for the button's image: the client area less a 4 pixel margin and, with
		/// an arrow, less the arrow area at the right.
		/// </summary>
		protected Rectangle GetDrawRectangle()
		{
			Rectangle rect = ClientRectangle;
			rect.Inflate(-4, -4);
			if (m_nButtonImageType == ButtonImageType.Arrow)
				rect.Width -= c_nArrowAreaWidth;
			if (rect.Width < 0)
				rect.Width = 0;
			if (rect.Height < 0)
				rect.Height = 0;
			return rect;
		}

		/// <summary>
		/// Runs after the button has painted itself; derived classes paint their image first and
		/// then call this to add the bound rectangle and the arrow.
		/// </summary>
		protected virtual void OnPaint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle rect = GetDrawRectangle();
			Color foreColor = Enabled ? SystemColors.ControlText : SystemColors.GrayText;

			if (m_bDrawImageBoundRect)
			{
				using (Pen pen = new Pen(foreColor))
				{
					g.DrawRectangle(pen, rect.Left, rect.Top, rect.Width - 1, rect.Height - 1);
				}
			}

			if (m_nButtonImageType == ButtonImageType.Arrow)
			{
				// A small downward triangle centred in the arrow area.
				int x = rect.Right + c_nArrowAreaWidth / 2;
				int y = ClientRectangle.Height / 2;
				Point[] arrow = new Point[] { new Point(x - 3, y - 1), new Point(x + 4, y - 1), new Point(x, y + 3) };
				using (SolidBrush brush = new SolidBrush(foreColor))
				{
					g.FillPolygon(brush, arrow);
				}
			}
		}

		protected virtual void OnClick(object sender, EventArgs e)
		{
		}
	}
}
