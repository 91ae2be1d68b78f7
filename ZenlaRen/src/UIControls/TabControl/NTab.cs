/*
 * Holds the state of one tab in a tab strip (bounds, owning page, image index, selection flag and
 * measured text size) and paints that tab. Paint reads the layout and border pens from the
 * NTabControl three parents above the strip. It then draws either a filled, bevelled selected tab
 * or a single grey separator, and places the image and caption. GetImageRect and GetTextRect
 * derive every position from m_Bounds, so the strip must set m_Bounds and m_TextSize before
 * painting. Paint changes the strip's shared StringFormat on every call, so its direction and
 * alignment reflect the last tab drawn.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaRen.UIControls.TabControl
{
	internal class NTab
	{
		/// <summary>
		/// Tab rectangle in strip coordinates; image and text rectangles are computed from it on
		/// each call.
		/// </summary>
		internal Rectangle m_Bounds;
		internal NTabPage m_TabPage;
		internal NTabStrip m_Parent;
		/// <summary>
		/// Index into the strip's ImageList; -1 means no image, and GetImage also returns null for
		/// any index outside 0..Count-1.
		/// </summary>
		internal int m_iImageIndex;
		internal bool m_bSelected;

		/// <summary>
		/// Measured caption size, Size.Empty until set; GetTextRect uses its width to centre text
		/// in Top and Bottom layouts.
		/// </summary>
		internal Size m_TextSize;

		internal NTab( NTabPage page, NTabStrip parent )
		{
			m_TabPage = page;
			m_Parent = parent;
			m_iImageIndex = -1;
			m_TextSize = Size.Empty;
		}

		/// <summary>
		/// m_TabPage stays null with this constructor.
		/// </summary>
		internal NTab( NTabStrip parent )
		{
			m_Parent = parent;
			m_iImageIndex = -1;
			m_TextSize = Size.Empty;
		}

		internal virtual void Paint( Graphics g, SolidBrush br )
		{
			Rectangle rc = m_Bounds;
			Rectangle rcText = GetTextRect();
			// The strip sits inside a container inside the NTabControl, hence the three Parent
			// hops; the cast requires exactly that nesting.
			TabAlign Layout = ((NTabControl)m_Parent.Parent.Parent).m_Layout;
			Pen collDark = ((NTabControl)m_Parent.Parent.Parent).m_DarkPen;
			Pen collLight = ((NTabControl)m_Parent.Parent.Parent).m_LightPen;

			if ( m_bSelected )
			{
				// The caller's brush is reused: it fills the tab with the tab colour here and is
				// recoloured for the caption below.
				br.Color = m_Parent.m_TabColor;
				g.FillRectangle( br, rc );
				// Each layout leaves the edge facing the page undrawn so the selected tab joins
				// the page area; for Top that is the bottom edge, with light pens on left and top
				// and the dark pen on the right.
				switch( Layout )
				{
				case TabAlign.Top:
					g.DrawLine( collLight,
						rc.Left, rc.Bottom, rc.Left, rc.Top );
					g.DrawLine( collLight,
						rc.Left, rc.Top, rc.Right, rc.Top );
					g.DrawLine( collDark,
						rc.Right, rc.Top, rc.Right, rc.Bottom );
					break;
				case TabAlign.Bottom:
					g.DrawLine( collLight,
						rc.Left, rc.Top, rc.Left, rc.Bottom );
					g.DrawLine( collDark,
						rc.Left, rc.Bottom, rc.Right, rc.Bottom );
					g.DrawLine( collDark,
						rc.Right, rc.Top, rc.Right, rc.Bottom );
					break;
				case TabAlign.Left:
					g.DrawLine( collLight,
						rc.Left, rc.Top, rc.Left, rc.Bottom );
					g.DrawLine( collLight,
						rc.Left, rc.Top, rc.Right, rc.Top );
					g.DrawLine( collDark,
						rc.Left, rc.Bottom, rc.Right, rc.Bottom );
					break;
				case TabAlign.Right:
					g.DrawLine( collLight,
						rc.Left, rc.Top, rc.Right, rc.Top );
					g.DrawLine( collDark,
						rc.Right, rc.Top, rc.Right, rc.Bottom );
					g.DrawLine( collDark,
						rc.Left, rc.Bottom, rc.Right, rc.Bottom );
					break;
				}
				// When the strip has focus, a rectangle 2 px inside the bounds is drawn in the tab
				// colour darkened, at alpha 155.
				if ( m_Parent.Focused )
				{
					// Draw dotted rectangle in tab
					Rectangle rc2 = m_Bounds;
					rc2.Inflate( -2, -2 );
					Pen pDots = new Pen( Color.FromArgb( 155, ControlPaint.Dark( m_Parent.m_TabColor ) ) );
					
					g.DrawRectangle( pDots, rc2 );

					pDots.Dispose();

					rc2.Inflate( 2, 2 );
				}

				// Selected captions are drawn in ControlText, unselected ones in GrayText.
				br.Color = SystemColors.ControlText;
			}
			else
			{
				br.Color = SystemColors.GrayText;
				// Unselected tabs get only a separator on their trailing edge, inset 2 px at the
				// strip's outer side and 4 px at the page side; for Top it runs from rc.Top + 2 to
				// rc.Bottom - 4.
				switch( Layout )
				{
				case TabAlign.Top:
					g.DrawLine( SystemPens.GrayText,
						rc.Right, rc.Top + 2, rc.Right, rc.Bottom - 4 );
					break;
				case TabAlign.Bottom:
					g.DrawLine( SystemPens.GrayText,
						rc.Right, rc.Top + 4, rc.Right, rc.Bottom - 2 );
					break;
				case TabAlign.Left:
					g.DrawLine( SystemPens.GrayText,
						rc.Left + 2, rc.Bottom, rc.Right - 4, rc.Bottom );
					break;
				case TabAlign.Right:
					g.DrawLine( SystemPens.GrayText,
						rc.Left + 4, rc.Bottom, rc.Right - 2, rc.Bottom );
					break;
				}
			}

			// Left and Right layouts draw rotated text via DirectionVertical; the else branch
			// clears it so a horizontal paint after a vertical one is not rotated.
			if ( ( Layout == TabAlign.Left ) || ( Layout == TabAlign.Right ) )
			{
				m_Parent.m_Format.FormatFlags |= StringFormatFlags.DirectionVertical;
			}
			else
			{
				m_Parent.m_Format.FormatFlags &= ~StringFormatFlags.DirectionVertical;
			}
			Image imgTab = GetImage();
			if ( imgTab != null )
			{
				Rectangle rcImage = GetImageRect();
				NDrawHelper.DrawImage( g, imgTab, rcImage, 0, 0, false, !m_bSelected );
				switch( Layout )
				{
				case TabAlign.Top:
				case TabAlign.Bottom:
					// With an image the text moves past it plus a 2 px gap and is left-aligned; a
					// 16 px wide image shifts the text 18 px. Without an image the text is
					// centred.
					rcText.Offset( rcImage.Width + 2, 0 );
					break;
				case TabAlign.Left:
				case TabAlign.Right:
					rcText.Offset( 0, rcImage.Height + 2 );
					break;
				}
				m_Parent.m_Format.Alignment = StringAlignment.Near;
			}
			else
			{
				m_Parent.m_Format.Alignment = StringAlignment.Center;
			}
			g.DrawString( m_TabPage.m_sText, m_Parent.Font, br, rcText, m_Parent.m_Format );
		}

		internal Image GetImage()
		{
			if ( m_Parent.m_ImageList == null )
			{
				return null;
			}
			if ( ( m_iImageIndex < 0 ) || ( m_iImageIndex > m_Parent.m_ImageList.Images.Count - 1 ) )
			{
				return null;
			}

			return m_Parent.m_ImageList.Images[ m_iImageIndex ];
		}

		internal Rectangle GetImageRect()
		{
			TabAlign Layout = ((NTabControl)m_Parent.Parent.Parent).m_Layout;
			Size sz = m_Parent.m_ImageSize;
			Rectangle rc = m_Bounds;

			switch( Layout )
			{
			case TabAlign.Top:
			case TabAlign.Bottom:
				// Top and Bottom layouts put the image 4 px from the left edge, vertically
				// centred: bounds height 20 and image height 16 give a top offset of 2.
				return new Rectangle( rc.Left + 4, rc.Top + ( rc.Height - sz.Height ) / 2, sz.Width, sz.Height );
			case TabAlign.Left:
			case TabAlign.Right:
				// Left and Right layouts centre the image horizontally and put it 4 px below the
				// top.
				return new Rectangle( rc.Left + ( rc.Width - sz.Width ) / 2, rc.Top + 4, sz.Width, sz.Height );
			}
			// Reached only for a TabAlign value other than the four handled.
			return Rectangle.Empty;
		}

		internal Rectangle GetTextRect()
		{
			TabAlign Layout = ((NTabControl)m_Parent.Parent.Parent).m_Layout;
			Rectangle rc = m_Bounds;
			Rectangle rcText = Rectangle.Empty;
			// Top and Bottom layouts centre the measured text width; Left and Right layouts use
			// the whole tab bounds, and Paint offsets from that.
			if ( ( Layout == TabAlign.Top ) || ( Layout == TabAlign.Bottom ) )
			{
				// Tab width 80 and text width 50 give x = 15, so the text box starts 15 px in.
				int x = ( rc.Width - m_TextSize.Width ) / 2;
				rcText = new Rectangle( rc.Left + x,
					rc.Top, m_TextSize.Width, rc.Height );
			}
			else
			{
				rcText = rc;
			}
			return rcText;
		}
	}
}
