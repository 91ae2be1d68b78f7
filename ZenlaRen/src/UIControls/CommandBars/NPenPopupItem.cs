/*
 * Draws a menu entry that shows a sample pen line across the item. The line's dash style is taken
 * from the item's Param, and it is highlighted while the item is selected in its parent popup.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing.Text;

namespace ZenlaRen.UIControls.CommandBars
{
	#region NPenItem

	[ToolboxItem(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NPenPopupItem : NPopupItem
	{
		public NPenPopupItem()
		{
		}


		protected override void MeasureItem(Graphics g)
		{
			int xBoxWidth = SystemInformation.MenuCheckSize.Width;
			int height = SystemInformation.MenuHeight + 2;
			// The width is eight check-box widths; with a 13-pixel check size the item is 104
			// pixels wide.
			m_Bounds.Size = new Size(xBoxWidth * 8, height);
		}

		protected override void DrawItem(Graphics g)
		{
			bool isHoriz = (this == m_Parent.SelectedItem);  
			// The line starts after the check area plus 10 pixels and stops 10 pixels short of the
			// right edge. With a 13-pixel check size and a 104-pixel item, it runs from x = 23
			// with a width of 71.
			int xBoxWidth = SystemInformation.MenuCheckSize.Width + 10;
			
			Rectangle r = new Rectangle(xBoxWidth, 
				m_Bounds.Top, 
				m_Bounds.Width - xBoxWidth - 10, 
				m_Bounds.Height);

			Pen p = new Pen(SystemColors.WindowText, 2);
			// Param must hold a value that is valid as a DashStyle.
			p.DashStyle = (System.Drawing.Drawing2D.DashStyle)Param;

			Rectangle border = Bounds;
			border.Width--;
			border.Height--;
			// Hot item changed unselected
			g.DrawRectangle(new Pen(Parent.BackColor), border); 

			if ( isHoriz )
			{
				p.Color = SystemColors.Highlight;
				g.DrawRectangle(SystemPens.Highlight, border);
			}

			// The line is drawn at the vertical centre of the item.
			g.DrawLine(p, r.Left, r.Top + r.Height / 2, r.Right, r.Top + r.Height / 2);
			DrawGlyph(g);
		}
	}
	#endregion NPenItem
}
