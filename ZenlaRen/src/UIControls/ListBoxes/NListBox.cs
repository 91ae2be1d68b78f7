using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaRen.UIControls.ListBoxes
{
	/// <summary>
	/// Summary description for NListBox.
	/// This class is internal and subject to change.
	/// </summary>
	[ToolboxItem(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NListBox : ListBox
	{
		internal ImageList m_ImageList;
		internal StringFormat m_StringFormat;
		internal Color m_Highlight;
		internal ArrayList m_arrFromDrawItem;

		internal bool m_bHasLeftColumn;
		internal bool m_bShowFocus;

		/// <summary>
		/// Items are painted twice: OnDrawItem records the back colour and invalidates, and OnPaint
		/// does the real drawing of every visible row.
		/// </summary>
		public NListBox()
		{
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			
			BackColor = SystemColors.Control;

			// owner draw items
			DrawMode = DrawMode.OwnerDrawFixed;
			
			ItemHeight = 22;

			ResizeRedraw = true;

			// Must run before anything paints, because OnPaint and OnDrawItem use
			// m_arrFromDrawItem and m_StringFormat without null checks.
			InitDefault();

			m_bHasLeftColumn = true;
			m_bShowFocus = true;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			// Gives keyboard focus a row to frame; with no items nothing is selected.
			if(SelectedItem == null && Items.Count > 0)
			{
				SelectedIndex = 0;
			}
			base.OnGotFocus (e);
		}

		// ObjectCollection so we don't need to cast.
		protected override ObjectCollection CreateItemCollection()
		{
			// Every add and insert goes through this collection, so each stored item is an
			// NListBoxItem.
			return new NListBoxItemCollection(this);
		}

		protected override void OnSystemColorsChanged(EventArgs e)
		{
			// Recomputed here because the tint derives from system colours; a theme change would
			// otherwise keep the old highlight.
			m_Highlight = NDrawHelper.CalculateColor(SystemColors.ControlLightLight, SystemColors.Highlight, 180);
			base.OnSystemColorsChanged(e);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// The list box can raise this with index -1 when empty, and during removal with a
			// stale index.
			if(e.Index < 0 || e.Index > Items.Count - 1)
			{
				return;
			}

			NListBoxItem item = Items[e.Index];
			
			// user draw listbox items... we dont use this either
			// but we are drawing this because of a known listbox
			// bug... if the background is not painted while there
			// are more items to be displayed that could scroll in the listbox
			// black rectangles form and will display on the listbox.
			// Adding this will solve this issue.
			// so when the listbox scrolls, this will be called automatically for
			// the visible listbox items and will keep the background painted
			// correctly

			if(item == null)
			{
				base.OnDrawItem (e);
				return;
			}

			// Selection is recorded as the item's back colour; DrawListItem later reads selection
			// back by comparing against m_Highlight.
			Color oldBackColor = item.m_BackColor;
			if((e.State & DrawItemState.Selected) != 0)
			{
				item.m_BackColor = m_Highlight;
			}
			else
			{
				item.m_BackColor = SystemColors.Window;
			}
			
			// Marks the item so OnPaint keeps the colour just set instead of recomputing it from
			// GetSelected.
			m_arrFromDrawItem.Add(item);

			// Only invalidates, and only when the colour changed; the row is drawn in the next
			// OnPaint. (Mono calls OnDrawItem from every paint, so an unconditional invalidate
			// would paint without end.)
			if(item.m_BackColor != oldBackColor)
				Invalidate(e.Bounds);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			
			// Probes a point just inside the bottom edge to find the last visible row, partly
			// visible rows included.
			Point pt = new Point(ClientRectangle.Left + 1, ClientRectangle.Bottom - 2);
			int bottomLastIndex = IndexFromPoint(pt);
			// if the listbox is neary empty, it will return -1
			// we will display nothing then.
			if(bottomLastIndex == -1)
			{
				// Falls back to the last item when the probe hits empty space below the items.
				bottomLastIndex = Items.Count - 1;
			}
			
			NListBoxItem item = null;

			int maxItems = Items.Count;

			if(maxItems == 0)
				return;

			for(int i = TopIndex; i <= bottomLastIndex; i++)
			{
				// Guards against bottomLastIndex running past the item count.
				if(i <= maxItems - 1)
				{
					item = Items[i];

					if(item != null)
					{
						if(!m_arrFromDrawItem.Contains(item))
						{
							if(GetSelected(i))
							{
								item.m_BackColor = m_Highlight;
							}
							else
							{
								item.m_BackColor = SystemColors.Window;
							}
						}
			
						DrawListItem(e.Graphics, i);
					}
				}

			}
			
			// The marks are valid for one paint pass only; cleared so later paints derive colours
			// from GetSelected again.
			m_arrFromDrawItem.Clear();
		}
		

		/// <summary>
		/// Centres a 16x16 icon with a 3 pixel left pad; with the 22 pixel item height the top is
		/// r.Top + 3.
		/// </summary>
		protected virtual Rectangle GetImageRect(Rectangle r)
		{
			// dont change the padding. unless you change the DrawLeftColumn code.
			return new Rectangle(r.Left + 3, r.Top + (r.Height - 16)/2, 16, 16);
		}

		protected virtual void InitDefault()
		{
			m_StringFormat = new StringFormat();
			m_StringFormat.LineAlignment = StringAlignment.Center;
			m_StringFormat.Alignment = StringAlignment.Near;
			m_StringFormat.FormatFlags = StringFormatFlags.NoWrap;
			m_StringFormat.Trimming = StringTrimming.Character;

			
			// create highlight color.
			m_Highlight = NDrawHelper.CalculateColor(SystemColors.ControlLightLight, SystemColors.Highlight, 180);

			// Holds items whose colour OnDrawItem set since the last paint; see OnPaint.
			m_arrFromDrawItem = new ArrayList();
		}

		protected virtual void DrawListItem(Graphics g, int index)
		{
			NListBoxItem item = Items[index];

			if(item == null)
			{
				return;
			}

			// determine if item is selected
			bool bSelected = item.m_BackColor == m_Highlight;
			// the item rectangle

			Rectangle rBounds = GetItemRectangle(index);
			// the image rectangle (inside the left column)
			Rectangle rImgRect = GetImageRect(rBounds);
			// left column
			Rectangle rLeft = new Rectangle(rImgRect.Left - 3, rBounds.Top, 25, rBounds.Height);
			// text rect
			Rectangle rText = new Rectangle(rLeft.Right, rBounds.Top, rBounds.Width - rLeft.Right, rBounds.Height);

			SolidBrush brush = new SolidBrush (item.m_BackColor);

			// item background
			g.FillRectangle(brush, rBounds);

			if(bSelected)
			{
				// draw selection rectangle
				DrawSelectionRectangle(g, rBounds);
			}
			else if(m_bHasLeftColumn)
			{
				// draw left column background
				brush.Color = NDrawHelper.CalculateColor(SystemColors.Control, SystemColors.ControlLightLight, 150);
				// The selected row skips this so its highlight spans the full width.
				g.FillRectangle(brush, rLeft);
			}

			// draw image
			if(bSelected)
			{
				// this is just a pseudo implementation of a drop shadow,
				// but is enough to get the idea for a smooth image drawing.
				DrawImage(g, rImgRect, 1, 1, true, false, index);
				// Drawn at two offsets, the first disabled, to give the icon a shadowed look.
				DrawImage(g, rImgRect, -1, -1, false, false, index);
			}
			else
			{
				// Unselected icons draw faded in place.
				DrawImage(g, rImgRect, 0, 0, false, true, index);
			}

			// draw Text
			brush.Color = ForeColor;
			g.DrawString(item.ToString(), Font, brush, rText, m_StringFormat);
			brush.Dispose();

			// focus rectangle
			if(bSelected && Focused && m_bShowFocus)
			{
				// Shrinks by one because DrawRectangle draws one pixel past the width and height,
				// then insets the frame 2 pixels.
				rBounds.Width -= 1;
				rBounds.Height -= 1;
				rBounds.Inflate(-2, -2);
				Pen p = new Pen(Color.FromArgb(155, SystemColors.ControlDarkDark));
				g.DrawRectangle(p, rBounds);
				p.Dispose();
			}
		}
		
		protected virtual void DrawSelectionRectangle(Graphics g, Rectangle r)
		{
			// DrawRectangle covers Width+1 by Height+1 pixels, so this keeps the border inside the
			// row.
			r.Width -= 1;
			r.Height -= 1;
			g.DrawRectangle(SystemPens.Highlight, r);
		}

		protected virtual void DrawImage(
			Graphics g, 
			Rectangle img, 
			int xOffset, 
			int yOffset, 
			bool disabled, 
			bool fade, 
			int index)
		{
			Image image = GetImage(index);

			if(image == null)
			{
				return;
			}
			
			NDrawHelper.DrawImage(g, image, img, xOffset, yOffset, disabled, fade);
		}

		protected virtual void DrawImage(
			Graphics g, 
			Rectangle img, 
			int xOffset, 
			int yOffset, 
			bool disabled, 
			bool fade, 
			Image image)
		{
			if(image == null)
			{
				return;
			}

			NDrawHelper.DrawImage(g, image, img, xOffset, yOffset, disabled, fade);

		}
		
		/// <summary>
		/// An item's own Image wins over its ImageIndex; an index outside the image list yields no
		/// image rather than an exception.
		/// </summary>
		protected virtual Image GetImage(int index)
		{
			NListBoxItem item = Items[index];
			
			if(item.m_Image != null)
			{
				return item.m_Image;
			}

			if(m_ImageList == null)
			{
				return null;
			}

			if(item.m_iImageIndex < 0 || item.m_iImageIndex > m_ImageList.Images.Count - 1)
			{
				return null;
			}
			return m_ImageList.Images[item.m_iImageIndex];
		}
		 
		protected override void WndProc(ref Message m)
		{
			int nMessage = m.Msg;
			
			// WM_NCPAINT
			if(nMessage == 0x0085)
			{
				// fixes a UI bug on win XP when
				// the user paints the non client area
				// itself
				base.WndProc (ref m);
				return;
			}

			base.WndProc (ref m);
		}
		

		[DefaultValue(null)]
		public ImageList ImageList 
		{
			get
			{
				return m_ImageList;
			}
			set
			{
				m_ImageList = value ;
				// Refresh repaints at once so icons follow the new list.
				Refresh();
			}
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new int ItemHeight
		{
			get
			{
				return base.ItemHeight;
			}
			set
			{
				base.ItemHeight = value;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new NListBoxItemCollection Items
		{
			get
			{
				// Always non-null because CreateItemCollection supplies this type.
				return base.Items as NListBoxItemCollection;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new DrawMode DrawMode
		{
			get
			{
				return base.DrawMode;
			}
			set
			{
				base.DrawMode = value;
			}
		}
	
		// show the left column ? default = true;
		[DefaultValue(true)]
		public bool HasLeftColumn 
		{
			get
			{
				return m_bHasLeftColumn;
			}
			set
			{
				m_bHasLeftColumn = value;
				Refresh();
			}
		}

		// show the focus rectangle when the listbox gets focus
		// of the last item item selected ? default = true;
		[DefaultValue(true)]
		[Description("Indicates whether the last selected listbox item will display focus rectangle if the listbox is focused.")]
		public bool ShowFocus
		{
			get
			{
				return m_bShowFocus;
			}
			set
			{
				m_bShowFocus = value;
				Refresh();
			}
		}
	}
}
