/*
 * Owner-drawn Windows Forms menu item that paints its own background, image or check glyph, text
 * and shortcut, and links to an optional command and status bar. OnMeasureItem refreshes the
 * appearance and top-level flags and sizes the item. OnDrawItem then fills the background and
 * hands off to the separator, selected, normal or top-level painter, all of which share the
 * DrawText, DrawImage, DrawCheckMark and DrawShortcut helpers. Helpers that switch the shared
 * m_Format to centre or far alignment set it back to near before returning. Before a submenu
 * opens, OnPopup copies enabled and checked state from each child's command, and a click runs the
 * command with Param.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;

using ZenlaRen.UIControls.CommandBars;
using ZenlaRen.UIControls.StatusBars;

namespace ZenlaRen.UIControls.Menus
{
	[ToolboxItem( false )]
	public class NOwnerDrawMenuItem : MenuItem
	{
		#region Menu item fields

		/// <summary>
		/// Set from NEnvironment.IsXPAppearance on every measure pass; the painters use a flat
		/// translucent highlight when true and 3D borders when false.
		/// </summary>
		protected bool			m_bXPAppearance;
		/// <summary>
		/// True when the parent is a MainMenu; recomputed in OnMeasureItem because the constructor
		/// runs before the item has a parent.
		/// </summary>
		internal bool			m_bTopMenuItem;
		/// <summary>
		/// Shared by all text drawing; any helper that changes Alignment must restore Near, because
		/// DrawText relies on it for left-aligned labels.
		/// </summary>
		internal StringFormat	m_Format;
		internal NStatusBar		m_StatusBar;
		protected object		m_Param;
		/// <summary>
		/// Supplies enabled and checked state, the image and the shortcut, and is executed with
		/// m_Param on click.
		/// </summary>
		internal NCommand		m_Command;
		/// <summary>
		/// When false, GetImage returns null, so no image is drawn and checked items fall back to
		/// the font glyph.
		/// </summary>
		protected bool			m_bDrawImage;
		/// <summary>
		/// Used only when no command is set; with a command, the image comes from the command's
		/// ImageList instead.
		/// </summary>
		internal Image			m_Image;
		internal string			m_Description;
		internal string			m_OldStatusText;
		#endregion Menu item fields

		#region Menu item constructors
		public NOwnerDrawMenuItem() : base()  
		{
			// Parent is still null at this point, so this yields false until OnMeasureItem
			// recomputes it.
			m_bTopMenuItem = IsTopMenuItem();
			// OwnerDraw makes Windows Forms raise MeasureItem and DrawItem, which the overrides
			// below handle.
			OwnerDraw = true;
			m_Description = String.Empty;
			m_OldStatusText = String.Empty;
			m_bDrawImage = true;			
			
			m_Format = new StringFormat();
			m_Format.Alignment = StringAlignment.Near;
			m_Format.LineAlignment = StringAlignment.Center;
			// NoWrap with ellipsis trimming keeps a long label on one line and cuts it with an
			// ellipsis.
			m_Format.FormatFlags = StringFormatFlags.NoWrap;
			m_Format.Trimming = StringTrimming.EllipsisCharacter;
			// Show renders '&' as an underline under the next character instead of printing it.
			m_Format.HotkeyPrefix = HotkeyPrefix.Show;
		}

		public NOwnerDrawMenuItem( string text ) : this() 
		{
			Text = text;
		}
		#endregion Menu item constructors

		#region Menu item events

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			m_bXPAppearance = NEnvironment.IsXPAppearance();
			m_bTopMenuItem = IsTopMenuItem();

			Graphics g = e. Graphics;

			int iMenuHeight = SystemInformation.MenuHeight;
			SizeF textSize = g.MeasureString( Text, SystemInformation.MenuFont);
			Size iconSize = SystemInformation.MenuCheckSize;
			SizeF shortcutSize = MeasureShortcut( e.Graphics );
			// Example: check width 13, text 60 and shortcut 40 give 13+60+40+10 = 123; an item
			// with a submenu adds 20, giving 143.
			int iWidth = iconSize.Width + (int)textSize.Width + (int)shortcutSize.Width + 10;
			
			if( this.IsParent ) iWidth += 20;
			// Top-level items drop the sum above and use text width minus check width, e.g. text
			// 40 and check 13 give 27.
			if( m_bTopMenuItem ) iWidth = ((int)textSize.Width) - iconSize.Width;
			
			// A caption of exactly "-" marks a separator, which gets a 5-pixel row; every other
			// item is two pixels taller than the system menu height.
			if(Text=="-")
				e.ItemHeight = 5;
			else
				e.ItemHeight = iMenuHeight + 2;

			e.ItemWidth = iWidth;
		}

		protected override void OnDrawItem(DrawItemEventArgs e) 
		{
			Graphics g = e.Graphics;
			// Top-level items sit on the menu bar, so they use the Control colour; drop-down items
			// use the Menu colour.
			if(m_bTopMenuItem)	
				g.FillRectangle(SystemBrushes.Control,e.Bounds);
			else
				g.FillRectangle(SystemBrushes.Menu,e.Bounds);			

			Rectangle r = e.Bounds;
			// Shrinking by one keeps DrawRectangle outlines, which extend one pixel past width and
			// height, inside the item bounds.
			r.Width -= 1;
			r.Height -= 1;

			int iIconWidth	= SystemInformation.MenuCheckSize.Width;
			int iImageSize	= 16;

			// The 16x16 image sits a quarter check-width in from the left and is centred
			// vertically: with bounds 21 high, r.Height is 20, so the top offset is (20-16)/2 = 2.
			Rectangle rImage = new Rectangle(r.Left + iIconWidth/4, r.Top+(r.Height-iImageSize)/2, iImageSize, iImageSize ); 
			// Text starts another quarter check-width to the right of the image and is narrowed by
			// the image width plus 10.
			Rectangle rText = new Rectangle(rImage.Right+iIconWidth/4, r.Top, r.Width - rImage.Width - 10, r.Height );
		
			// The separator test runs before the top-level test, so a "-" caption is drawn as a
			// separator wherever it appears.
			if(Text=="-")
			{
				DrawSeparator( e.Graphics, r );
			}
			else if(!m_bTopMenuItem)
			{
				if((e.State & DrawItemState.Selected)!=0)
                {
                    DrawItemSelected(g, r, rText, rImage, e.State);
                }
				else
                {
                    DrawItemNormal(g, r, rText, rImage, e.State);
                }
			}
			else
				DrawTopMenuItem(e.Graphics, e.Bounds, e.State );	

		}

		protected override void OnClick(EventArgs e) 
		{
			// The command runs before base.OnClick raises Click, so Click handlers already see its
			// effects.
			if( m_Command!=null )
				m_Command.Execute( m_Param );
			base.OnClick (e);
		}

		protected override void OnSelect(EventArgs e)
		{
			base.OnSelect (e);

			if(m_StatusBar==null)
				return;

			// Raises the status bar's m_bSuspendUpdate flag, then shows Description in the main
			// panel while the item is highlighted.
			m_StatusBar.m_bSuspendUpdate = true;
			m_StatusBar.MainPanel.Text = m_Description;

		}

		protected override void OnPopup(EventArgs e)
		{
 
			// Child state is pulled from the commands just before the submenu is shown; children
			// without a command, or that are plain MenuItems, keep whatever state was set on them.
			foreach( MenuItem item in this.MenuItems )
			{
				if( item is NOwnerDrawMenuItem )
				{
					NOwnerDrawMenuItem miDraw = item as NOwnerDrawMenuItem;
					if(miDraw.Command!=null)
					{
						miDraw.Enabled = miDraw.Command.CanExecute();
						miDraw.Checked = miDraw.Command.IsChecked();
					}
				}
			}
			base.OnPopup (e);
		}

		protected override void Dispose( bool disposing) 
		{
			// Whenever a status bar is attached, its main panel is reset to "Ready", whatever the
			// value of disposing.
			if( m_StatusBar != null)
				m_StatusBar.MainPanel.Text = "Ready";
			base.Dispose(disposing);
		}


		#endregion Menu item events
	
		#region Menu item drawing
			
		protected virtual void DrawItemSelected(Graphics g, Rectangle r, Rectangle rText, Rectangle rImage, DrawItemState state )
		{
			
			// Classic look: solid Highlight fill with HighlightText; XP mode below switches to a
			// Highlight outline with an alpha-80 fill and MenuText.
			Color bkColor = SystemColors.Highlight;
			Color textColor = SystemColors.HighlightText;
			SolidBrush brush = new SolidBrush(bkColor);

			if( m_bXPAppearance ) 
			{
				g.DrawRectangle(SystemPens.Highlight ,r);
				brush.Color = Color.FromArgb( 80, SystemColors.Highlight );
				textColor = SystemColors.MenuText;
			}
			
			// Disabled items get no highlight fill, only a grey check glyph or a disabled image,
			// plus grey text.
			if((state & DrawItemState.Disabled)!=0)
			{				
				textColor = SystemColors.GrayText;
				if(Checked)
					DrawCheckMark( g, rImage, textColor, true );
				else
					DrawImage( g, rImage, 0, 0, true );
			}
			else
			{
				// rReflection spans from the item's left edge to where the text starts, which is
				// the image column.
				Rectangle rReflection = new Rectangle( r.Left, r.Top, rText.Left,  r.Height );

				if(Checked)
				{
					DrawImageSelection( g, rReflection,  true  );
					DrawCheckMark( g, rImage, textColor, false );
					// The fill is widened by 50 so the highlight runs past the narrowed text
					// rectangle; the width is restored because rText is reused for the label and
					// shortcut.
					rText.Width += 50;
					g.FillRectangle( brush, rText );
					rText.Width -= 50;
				}
				else if(m_bXPAppearance)
				{
					g.FillRectangle( brush, r );
					// A disabled-style copy is drawn one pixel down-right, then the normal image
					// one pixel up-left.
					DrawImage( g, rImage, 1, 1, true );
					DrawImage( g, rImage, -1, -1, false );					
				}
				else
				{
					// Classic look with an image: only the text area is filled, and the image
					// column gets a raised 3D border; without an image the whole row is filled.
					if( GetImage()!= null)
					{
						g.FillRectangle( brush, new Rectangle(rText.Left, rText.Top, r.Width, rText.Height) );
						ControlPaint.DrawBorder3D( g, rReflection, Border3DStyle.RaisedInner );
					}
					else
						g.FillRectangle( brush, r );
					DrawImage( g, rImage, 0, 0, false );
				}
			}

			DrawText( g, rText, textColor, 0, 0 );
			DrawShortcut( g, rText,  textColor );
			brush.Dispose();
		}		

		/// <summary>
		/// No background fill here, since OnDrawItem has already painted it; checked items get a
		/// framed image column and then the check.
		/// </summary>
		protected virtual void DrawItemNormal(Graphics g, Rectangle r, Rectangle rText, Rectangle rImage, DrawItemState state)
		{
			Color textColor = SystemColors.MenuText;
			Rectangle rReflection = new Rectangle( r.Left, r.Top, rText.Left,  r.Height );

			if((state & DrawItemState.Disabled)!=0)
			{
				textColor = SystemColors.GrayText;
				if(Checked)
					DrawCheckMark( g, rImage, textColor, true );
				else
					DrawImage( g, rImage, 0, 0, true );
			}
			else if(Checked)
			{
				DrawImageSelection( g, rReflection,  true );
				DrawCheckMark( g, rImage, textColor, false );
			}
			else
				DrawImage( g, rImage, 0, 0, false );
			
			DrawText( g, rText, textColor, 0, 0 );
			DrawShortcut( g, rText,  textColor );
		}

		internal void DrawTopMenuItem(Graphics g, Rectangle r, DrawItemState state)
		{
			// The caption is centred while the menu-bar item is drawn and set back to Near at the
			// end.
			m_Format.Alignment = StringAlignment.Center;

			Rectangle rr = r;
			rr.Width -= 1;
			rr.Height -= 1;

			// HotLight is tested before Selected, so a state carrying both flags gets the hover
			// look.
			if((state & DrawItemState.HotLight)!=0)
			{
				if( m_bXPAppearance )
				{				
					g.FillRectangle(new SolidBrush(Color.FromArgb( 80, SystemColors.Highlight )),r);
					g.DrawRectangle(SystemPens.Highlight, rr);
					DrawText( g, r, SystemColors.MenuText, 0, 0 );
				}
				else
				{
					ControlPaint.DrawBorder3D( g, r, Border3DStyle.RaisedInner);
					DrawText( g, r, SystemColors.MenuText, 0, 0 );
				}
				
			}
			else if((state & DrawItemState.Selected)!=0)
			{
				if( m_bXPAppearance )
				{					
					g.FillRectangle(new SolidBrush(SystemColors.Highlight),r);
					DrawText( g, r, SystemColors.HighlightText, 0, 0 );
				}
				else
				{
					ControlPaint.DrawBorder3D( g, r, Border3DStyle.SunkenOuter);
					// Classic pressed look: a sunken border with the text nudged one pixel down
					// and right.
					DrawText( g, r, SystemColors.MenuText, 1, 1 );
				}				
			}
			else
				DrawText( g, r, SystemColors.MenuText, 0, 0 );

			m_Format.Alignment = StringAlignment.Near;
		}

		protected virtual void DrawCheckMark(Graphics g, Rectangle r, Color c, bool disabled )
		{
			// An available image replaces the glyph, so checked items with an image show only the
			// image.
			if( GetImage()!=null )
			{
				DrawImage( g, r, 0, 0, disabled );
				return ;
			}
			
			float fontSize = SystemInformation.MenuFont.SizeInPoints;
			// Fonts of 10 points or less are enlarged by 1.3, e.g. 9 pt becomes 10.3 pt.
			if(fontSize <= 10) fontSize += 1.3f;

			SolidBrush brush = new SolidBrush(SystemColors.MenuText);
			if(!Enabled) brush.Color = SystemColors.GrayText;
			Font markerFont = new Font("Marlett", fontSize );	
			
			m_Format.Alignment = StringAlignment.Center;			
			r.X += 1;
			r.Y += 1;

			// The glyph comes from the Marlett font, with one character for RadioCheck items and
			// another for ordinary checks.
			if( RadioCheck )
				g.DrawString("h", markerFont, brush, r, m_Format );
			else
				g.DrawString("a", markerFont, brush, r, m_Format );
			r.X -= 1;
			r.Y -= 1;

			m_Format.Alignment = StringAlignment.Near;
			brush.Dispose();
			markerFont.Dispose();
		}	

		protected virtual void DrawSeparator(Graphics g, Rectangle r )
		{
			if(m_bXPAppearance)
			{
				g.DrawLine( SystemPens.ControlDark,r.Left+2,r.Top+2,r.Right-2,r.Top+2);
				return ;
			}

			g.DrawLine( SystemPens.ControlDark,r.Left+2,r.Top+1,r.Right-2,r.Top+1);
			g.DrawLine( SystemPens.ControlLightLight,r.Left+2,r.Top+2,r.Right-2,r.Top+2);		
		}

		protected virtual void DrawImage(Graphics g, Rectangle r, int xOffset, int yOffset, bool disabled )
		{
			Image image = GetImage();
			if(image == null)
				return;

			// The offsets and the disabled flag are passed unchanged to NDrawHelper.DrawImage.
			NDrawHelper.DrawImage( g, image, r, xOffset, yOffset, disabled, false );
		}
		
		protected virtual void DrawText(Graphics g, Rectangle r, Color c, int xOffset, int yOffset)
		{
			r.Offset( xOffset, yOffset );
			SolidBrush brush = new SolidBrush(c);
			// Drop-down labels shift 2 pixels right and top-level captions do not; the parent is
			// checked live here rather than read from m_bTopMenuItem.
			if(!IsTopMenuItem())
				r.X +=  2 ;		
			g.DrawString(Text, SystemInformation.MenuFont, brush, r, m_Format);

			brush.Dispose();			
		}				

		protected virtual void DrawImageSelection(Graphics g, Rectangle r, bool check )
		{
			// With check true the column is filled and framed; with false only the frame is drawn.
			if( check )
			{
				SolidBrush b = new SolidBrush( NDrawHelper.CalculateColor(SystemColors.Control, SystemColors.ControlLightLight, 100) );
				if(m_bXPAppearance)
				{
					b.Color = SystemColors.Menu;
					g.FillRectangle(b,r);
					g.DrawRectangle(SystemPens.Highlight, r);
				}
				else
				{
					g.FillRectangle(b,r);
					ControlPaint.DrawBorder3D( g, r, Border3DStyle.SunkenOuter );
				}
				b.Dispose();
			}
			else
			{
				if( m_bXPAppearance )
					g.DrawRectangle(SystemPens.Highlight, r);
				else
					ControlPaint.DrawBorder3D( g, r, Border3DStyle.RaisedInner );
			}
		}

		protected virtual void DrawShortcut(Graphics g, Rectangle r, Color c )
		{
			
			if(m_Command == null)
				return ;

			if(m_Command.Shortcut == null)
				return ;

			// Items with submenus show no shortcut.
			if( IsParent )
				return ;   
		
			// The shortcut is drawn in the same rectangle as the label, right-aligned by switching
			// to Far for this one call.
			m_Format.Alignment = StringAlignment.Far;			
			g.DrawString( m_Command.Shortcut.ToString(), SystemInformation.MenuFont, new SolidBrush(c), r, m_Format);	
			m_Format.Alignment = StringAlignment.Near;
		}


		#endregion Menu item drawing

		#region Menu item Properties

		public bool IsTopMenuItem()
		{
			if(Parent is MainMenu)
				return true;
			return false;
		}

		public object Param
		{
			get { return m_Param; }
			set { m_Param = value; }
		}

		public NStatusBar StatusBar
		{
			get { return m_StatusBar; }
			set { m_StatusBar = value; }
		}


		public NCommand Command
		{
			get { return m_Command; }
			set { m_Command = value; }
		}

		public Image Image
		{
			get { return m_Image; }
			set { m_Image = value; }
		}

		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		/// <summary>
		/// Hidden from the property grid.
		/// </summary>
		[Browsable(false )]
		public bool ShouldDrawImage
		{
			get { return m_bDrawImage; }
			set { m_bDrawImage = value; }
		}

		#endregion Menu item Properties

		#region Menu item help methods
		
		private SizeF MeasureShortcut( Graphics g )
		{
			// With no command or no shortcut this returns a 0x0 size, so it adds nothing to the
			// measured width.
			SizeF size = SizeF.Empty;

			if( m_Command == null )
				return size;

			if( m_Command.Shortcut == null )
				return size;

			size = g.MeasureString(m_Command.Shortcut.ToString(), SystemInformation.MenuFont);
			return size;
		}

		internal Image GetImage() 
		{
			// Order of precedence: the draw flag first, then m_Image when there is no command,
			// otherwise the command's ImageList; with a command set, m_Image is ignored.
			if(!m_bDrawImage)
				return null;

			if(m_Command == null)
			{			
				if(m_Image != null)
					return m_Image;
				return null;
			}

			if(m_Command.ImageList == null)
				return null;

			// Out-of-range indexes give no image, e.g. index 5 with 5 images returns null.
			if(m_Command.ImageIndex > -1 && 
				m_Command.ImageIndex < m_Command.ImageList.Images.Count)
				return m_Command.ImageList.Images[m_Command.ImageIndex];

			return null;		
		}		
		#endregion Menu item help methods
	}
}
