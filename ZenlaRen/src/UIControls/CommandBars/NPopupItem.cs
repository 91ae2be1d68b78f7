/*
 * A single popup menu entry that sizes, places and paints itself inside its parent popup window.
 * NMenuItemCollection sets m_Parent before calling RecalcBounds, which runs MeasureItem to set the
 * size and then sets the position from the previous item in the parent's item list. Paint forwards
 * to DrawItem, which draws the background, the text, and either the check glyph or the image, all
 * within m_Bounds. GetImage picks the picture: an explicit Image first, otherwise the command's
 * ImageList entry.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing.Text;

namespace ZenlaRen.UIControls.CommandBars
{
	#region MenuItem
	[ToolboxItem(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NPopupItem : System.ComponentModel.Component
	{
		public NPopupItem()
		{
			m_Bounds = Rectangle.Empty;
			m_Text = String.Empty;
			m_bEnabled = true;
			m_bBreak = false;
			m_bDrawImage = true;
		}

		/// <summary>
		/// Chains to the parameterless constructor, so m_bDrawImage is also true here.
		/// </summary>
		public NPopupItem(NCommand command) : this()
		{
			m_Command = command;
			m_Bounds = Rectangle.Empty;
			m_Text = String.Empty;
			m_bEnabled = true;
			m_bBreak = false;
			m_Alignment = StringAlignment.Near;
		}

		/// <summary>
		/// The base does nothing; derived items override it to copy state from m_Command.
		/// </summary>
		public virtual void UpdateFromCommand(){}

		#region Properties

		protected Rectangle m_Bounds;

		internal object m_Param;
		public object Param {get{return m_Param;}set{m_Param = value;}}

		internal NCommand m_Command;
		public NCommand Command {get{return m_Command;}set{m_Command = value;}}

		[NonSerialized]
		internal NPopupWindow m_Parent;
		public NPopupWindow Parent {get{return m_Parent;}}

		/// <summary>
		/// Changes only the width; the location and height stay as RecalcBounds set them.
		/// </summary>
		internal int Width
		{
			set
			{
				m_Bounds.Width = value;
			}
		}

		public Rectangle Bounds
		{
			get 
			{
				return m_Bounds;
			}
		}

		internal bool m_bChecked;
		public bool Checked
		{
			get
			{
				return m_bChecked;
			}
			set
			{
				m_bChecked = value;
			}
		}

		internal bool m_bEnabled;
		public bool Enabled
		{
			get
			{
				return m_bEnabled;
			}
			set
			{
				m_bEnabled = value;
			}
		}

		internal bool m_bBreak;
		public bool Break
		{
			get
			{
				return m_bBreak;
			}
			set
			{
				m_bBreak = value;
			}
		}

		internal bool m_bDrawImage;
		internal string m_Text;
		public string Text
		{
			get
			{
				return m_Text;
			}
			set
			{
				m_Text = value;
			}
		}
		protected string m_Description;
		public string Description
		{
			get
			{
				return m_Description;
			}
			set
			{
				m_Description = value;
			}
		}

		internal StringAlignment m_Alignment;
		#endregion Properties

		#region Methods
		/// <summary>
		/// Needs m_Parent, because it reads the parent's BackColor and selected item; a checked
		/// item shows the glyph in place of its image.
		/// </summary>
		protected virtual void DrawItem(Graphics g)
		{
			Color menuBackColor = m_Parent.BackColor;

			// Selected items get a tinted fill and a highlight border.
			bool isHoriz = (this == m_Parent.m_SelectedItem);  
			Color selectedColor = NDrawHelper.CalculateColor(SystemColors.Highlight, SystemColors.ControlLightLight, 70);
			SolidBrush brBack = new SolidBrush(menuBackColor);
			
			if (isHoriz)
			{
				// DrawRectangle covers Width+1 by Height+1 pixels, so the border is shrunk by one
				// to stay inside the filled area.
				Rectangle border = m_Bounds;
				border.Width--;
				border.Height--;
				brBack.Color = selectedColor;
				g.FillRectangle(brBack, m_Bounds);
				g.DrawRectangle(SystemPens.Highlight, border);
			}
			else
			{
				g.FillRectangle(brBack, m_Bounds);
			}
			Rectangle textRect = GetTextRect();
			StringFormat sf = new StringFormat();
			sf.LineAlignment = StringAlignment.Center;
			sf.Alignment = m_Alignment;
			g.DrawString(Text, SystemInformation.MenuFont, Brushes.Black, textRect, sf);

			if (m_bChecked)
			{
				DrawGlyph(g);
			}
			else
			{
				if (isHoriz)
				{
					// The hot image is drawn twice: a disabled shadow offset down-right, then the
					// normal image up-left, to look raised.
					DrawImage(g, 1, 1, true, false);
					DrawImage(g, -1, -1, false, false);
				}
				else
				{
					// An unselected item's image is drawn faded, with no offset.
					DrawImage(g, 0, 0, false, true);
				}
			}
						
			brBack.Dispose();
		}

		protected virtual void MeasureItem(Graphics g)
		{
			// Width adds the glyph column plus 10, the text and any valid image; e.g. check 13,
			// text 60, image 16 gives 10+23+60+16 = 109.
			int minWidth = 5; 	
			int width = 10; 	
			// Height starts at the menu height plus 5 and only grows; e.g. MenuHeight 19 gives 24,
			// and text 15 high gives 17, so 24 stays.
			int height = SystemInformation.MenuHeight + 5;

			Size szGlyph = SystemInformation.MenuCheckSize;
			width += szGlyph.Width + 10;
			
			if (Text != String.Empty)
			{
				Size sz = g.MeasureString(Text, SystemInformation.MenuFont).ToSize();
				width += sz.Width;
				height = Math.Max(sz.Height + 2, height);
			}

			if (m_Command != null)
			{
				if (m_Command.ImageList != null)
				{
					// An out-of-range ImageIndex adds no space, matching GetImage, which then
					// returns null.
					if (m_Command.ImageIndex > -1 && m_Command.ImageIndex < m_Command.ImageList.Images.Count)
					{
						width += m_Command.ImageList.ImageSize.Width;
						height = Math.Max(height, m_Command.ImageList.ImageSize.Height);
					}
				}
			}

			m_Bounds.Width = Math.Max(minWidth, width);
			m_Bounds.Height = height;
		}

		protected virtual void DrawImage(Graphics g, int xOffset, int yOffset, bool disabled, bool fade)
		{
			Image myImage = GetImage();
			if (myImage == null)
				return;

			// Centres a 16x16 box in the glyph column and moves it down by one; e.g. a 25x24
			// column gives an offset of 4 across and 5 down.
			Rectangle rcImage = GetGlyphRect();
			// always 16x16
			Rectangle r = new Rectangle(rcImage.Left + (rcImage.Width - 16 ) / 2,
				rcImage.Top + (rcImage.Height - 16) / 2 + 1,
				16, 16);
			NDrawHelper.DrawImage(g, myImage, r, xOffset, yOffset, disabled, fade);
		}

		protected virtual void DrawGlyph(Graphics g)
		{
			if (!m_bChecked) 
				return;
			
			// Size is in points, taken from the menu font, so the glyph scales with system
			// settings.
			float sz = SystemInformation.MenuFont.SizeInPoints;
			// Small menu fonts are enlarged by 2 points so the check glyph stays readable.
			if (sz <= 9)
				sz += 2;
			NDrawHelper.DrawGlyph(g, "a", GetGlyphRect(), SystemColors.MenuText, sz);
		}
		#endregion Methods

		#region Internal Methods
		internal void Paint(Graphics g)
		{
			DrawItem(g);
		}

		internal void RecalcBounds(bool firstItem)
		{
			// Needs a parent window for measuring, so m_Parent must be set before this runs.
			Graphics g = m_Parent.CreateGraphics();
			MeasureItem(g);
			if (firstItem)
			{
				m_Bounds.Location = new Point(2, 2);
			}
			else
			{
				// A later item must already be in the parent's m_arrMenuItems at index 1 or above;
				// e.g. a previous item at (2,2) sized 100x24 puts this one at (2,27), or at
				// (103,2) with Break set.
				int index = m_Parent.m_arrMenuItems.IndexOf(this) - 1;
				NPopupItem prevItem = m_Parent.m_arrMenuItems[index];
				// A break starts a new column beside the previous item; otherwise the item stacks
				// 1 pixel below it.
				if (m_bBreak)
					m_Bounds.Location = new Point(prevItem.Bounds.Right + 1, 2);
				else
					m_Bounds.Location = new Point(prevItem.Bounds.Left, prevItem.Bounds.Bottom + 1);
			}
			g.Dispose();
		}

		/// <summary>
		/// With a 13-pixel check size, lo is 25 and the text starts 23 pixels in from Bounds.Left;
		/// centred text starts 8 pixels in. Width is Bounds.Width minus the check width.
		/// </summary>
		internal Rectangle GetTextRect()
		{
			Size sz = SystemInformation.MenuCheckSize;
			// Text starts past the glyph column; centred text starts at 10 instead.
			int lo = sz.Width + 12;

			if(m_Alignment == StringAlignment.Center)
				lo = 10;	

			Rectangle r = new Rectangle(m_Bounds.Left - 2 + lo, 
				m_Bounds.Top, 
				m_Bounds.Width - sz.Width, 
				m_Bounds.Height);
			return r;
		}

		/// <summary>
		/// The column is the check width plus 12, the same span as the text offset lo, and has the
		/// item's full height.
		/// </summary>
		internal Rectangle GetGlyphRect()
		{
			Size sz = SystemInformation.MenuCheckSize;
			Rectangle r = new Rectangle(m_Bounds.Left, 
				m_Bounds.Top, 
				sz.Width + 12, 
				m_Bounds.Height);
			return r;
		}

		internal Image m_Image;
		internal Image GetImage()
		{
			if(!m_bDrawImage)
				return null;

			// An explicit Image wins over the command's image list.
			if(m_Image != null)
				return m_Image;

			// m_Image is already known to be null here, so this branch always returns null.
			if (m_Command == null)
			{
				if(m_Image != null)
					return m_Image;

				return null;
			}
			if (m_Command.ImageList == null)
				return null;

			// The index must fall within the list; -1 or any index past the end gives no image.
			if (m_Command.ImageIndex > -1 && m_Command.ImageIndex < m_Command.ImageList.Images.Count)
			{
				return m_Command.ImageList.Images[m_Command.ImageIndex];
			}
			return null;
		}

		internal void SetBounds(Rectangle r)
		{
			m_Bounds = r;
		}

		/// <summary>
		/// Needs m_Parent; it uses the same test as DrawItem for the highlighted look.
		/// </summary>
		public bool Selected
		{
			get
			{
				return this == m_Parent.m_SelectedItem;
			}
		}

		public Image Image
		{
			get
			{
				return m_Image;
			}
			set
			{
				m_Image = value;
			}
		}

		public bool ShouldDrawImage
		{
			get
			{
				return m_bDrawImage;
			}
			set
			{
				m_bDrawImage = value;
			}
		}
		#endregion Internal Methods
	}
	#endregion NMenuItem
}
