/*
 * A tab control built on UserControl that owns an NTabStripContainer (strip plus buttons) and an
 * NTabPageCollection, and paints only its own border. Adding an NTabPage to Controls creates a
 * matching NTab in the strip, removing it removes the tab, and any other child except the strip
 * container is taken straight back out. Init sets dock padding so pages fill the area left by the
 * border and strip, then UpdateTabStrip places the strip along the chosen edge. Most property
 * setters re-run these steps and re-arrange tabs. Strip selection changes are re-raised as
 * SelectedTabChanged, and NTab and NTabButton read the border and layout fields directly when
 * painting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenlaRen.UIControls.Designers;

namespace ZenlaRen.UIControls.TabControl
{
	[DefaultProperty("TabPages")]
	[Designer( typeof( NTabControlDesigner ) )]
	[ToolboxItem(false)]
	public class NTabControl : UserControl
	{
		#region Internal Members
		/// <summary>
		/// Border style; the Border setter derives m_iBorderOffset from it.
		/// </summary>
		internal Border m_Border;
		internal Color m_LightBorder, m_DarkBorder;
		/// <summary>
		/// Pens shared with NTab and NTabButton, which read them at each paint; they are recoloured
		/// in place rather than replaced.
		/// </summary>
		internal Pen m_LightPen, m_DarkPen;
		/// <summary>
		/// m_iTabHeight is the strip thickness (height for Top and Bottom, width for Left and
		/// Right), limited to 20..100 by TabHeight; m_iBorderOffset is the border thickness: 0, 1,
		/// 2 or 4.
		/// </summary>
		internal int m_iTabHeight, m_iBorderOffset;
		internal TabAlign m_Layout;

        internal NTabStripContainer m_TabStrip;
		#endregion Internal Members

		public NTabControl()
		{
			this.SetStyle( ControlStyles.UserPaint, true );
			this.SetStyle( ControlStyles.DoubleBuffer, true );
			this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			// Repaints the whole control on every resize so the border follows the new size.
			ResizeRedraw = true;

			m_iTabHeight = 20;
			m_iBorderOffset = 1;
			m_Layout = TabAlign.Top;

			// The strip container is created and parented before Init because Init sizes and
			// positions it.
			m_TabStrip = new NTabStripContainer();
			m_TabStrip.Parent = this;
			m_TabStrip.m_Strip.SelectedTabChanged +=
				new EventHandler( TabStrip_SelectedTabChanged );

			this.Init();

			m_arrTabPages = new NTabPageCollection( this );

			m_LightBorder = SystemColors.ControlLightLight;
			m_DarkBorder = SystemColors.ControlDark;

			m_LightPen = new Pen( m_LightBorder );
			m_DarkPen = new Pen( m_DarkBorder );

			// Goes through the setter, which re-runs Init with the matching offset unless m_Border
			// already equals Flat.
			Border = Border.Flat;
		}

		public event EventHandler SelectedTabChanged;
		
		protected override void Dispose(bool disposing)
		{
			m_LightPen.Dispose();
			m_DarkPen.Dispose();
			base.Dispose (disposing);
		}

		protected override void OnLoad(EventArgs e)
		{
			// Runs Init again on load so padding and strip placement use the final size and
			// layout.
			this.Init();
			base.OnLoad (e);
		}

		protected override void OnResize(EventArgs e)
		{
			this.UpdateTabStrip();
			base.OnResize (e);
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			if ( e.Control is NTabPage )
			{
				NTab tab = new NTab( e.Control as NTabPage, m_TabStrip.m_Strip );
				// Adding to the strip's tab collection also arranges the tabs once the strip has a
				// parent.
				m_TabStrip.m_Strip.m_arrTabs.Add( tab );

				base.OnControlAdded (e);
			}
			else if ( e.Control is NTabStripContainer )
			{
				base.OnControlAdded (e);
			}
			else
			{
				// Any other control type is removed at once, so only pages and the strip container
				// stay as children.
				this.Controls.Remove( e.Control );
			}
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved (e);

			if ( e.Control is NTabPage )
			{
				NTabPage page = e.Control as NTabPage;
				// A page with no tab yields null, which the list removal ignores, though the strip
				// is still refreshed or re-arranged.
				NTab tab = m_arrTabPages.GetTabFromPage( page );
				m_TabStrip.m_Strip.m_arrTabs.Remove( tab );
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle rc = new Rectangle(
				0, 0,
				this.Width - 1,
				this.Height - 1 );
			// Only the border is drawn here; pages and the strip paint themselves.
			NDrawHelper.DrawBorder( e.Graphics, rc, m_Border, m_LightPen, m_DarkPen );
		}

		protected override void OnSystemColorsChanged(EventArgs e)
		{
			base.OnSystemColorsChanged (e);

			NDrawHelper.ReInitSystemColor( ref m_LightBorder );
			NDrawHelper.ReInitSystemColor( ref m_DarkBorder );
			// Pens are recoloured in place, so NTab and NTabButton pick up the new colours on
			// their next paint.
			m_LightPen.Color = m_LightBorder;
			m_DarkPen.Color = m_DarkBorder;
		}

		protected virtual void OnSelectedTabChanged()
		{
			if ( this.SelectedTabChanged != null )
			{
				this.SelectedTabChanged( this, new EventArgs() );
			}
		}

		private void TabStrip_SelectedTabChanged(object sender, EventArgs e)
		{
			this.OnSelectedTabChanged();
		}

		internal void Init()
		{
			// Example, Top layout with offset 1 and tab height 20: all sides start at 2, Top
			// becomes 20 + 4 + 1 = 25 and Right becomes 3.
			DockPadding.All = m_iBorderOffset + 1;

			switch( m_Layout )
			{
			case TabAlign.Top:
				DockPadding.Top = m_iTabHeight + 4 + m_iBorderOffset;
				DockPadding.Right += 1;
				m_TabStrip.Height = m_iTabHeight;
				break;
			case TabAlign.Bottom:
				DockPadding.Bottom = m_iTabHeight + 4 + m_iBorderOffset;
				DockPadding.Right += 1;
				m_TabStrip.Height = m_iTabHeight;
				break;
			case TabAlign.Left:
				DockPadding.Left = m_iTabHeight + 4 + m_iBorderOffset;
				DockPadding.Right += 1;
				m_TabStrip.Width = m_iTabHeight;
				break;
			case TabAlign.Right:
				DockPadding.Right = m_iTabHeight + 4 + m_iBorderOffset;
				m_TabStrip.Width = m_iTabHeight;
				break;
			}

			m_TabStrip.m_Strip.Location = new Point( 0, 0 );
			UpdateTabStrip();
		}

		internal void UpdateTabStrip()
		{
			switch( m_Layout )
			{
			case TabAlign.Top:
				// Top: strip at (offset, offset) spanning the width minus both borders; width 200
				// and offset 1 give 198.
				m_TabStrip.Location = new Point( m_iBorderOffset, m_iBorderOffset );
				m_TabStrip.Width = this.Width - 2 * m_iBorderOffset;
				break;
			case TabAlign.Bottom:
				m_TabStrip.Location = new Point( m_iBorderOffset,
					this.Height - m_iTabHeight - m_iBorderOffset );
				m_TabStrip.Width = this.Width - 2 * m_iBorderOffset - 1;
				break;
			case TabAlign.Left:
				m_TabStrip.Location = new Point( m_iBorderOffset, m_iBorderOffset );
				m_TabStrip.Height = this.Height - 2 * m_iBorderOffset - 1;
				break;
			case TabAlign.Right:
				// Right: x = Width - tab height - offset - 1; width 200 gives 178.
				m_TabStrip.Location = new Point( this.Width - m_iTabHeight - m_iBorderOffset - 1,
					m_iBorderOffset );
				m_TabStrip.Height = this.Height - 2 * m_iBorderOffset - 1;
				break;
			}

			// The container then updates itself for its new size.
			m_TabStrip.UpdateTabStripContainer();
		}

		/// <summary>
		/// Exposes the protected DesignMode flag to other classes in the assembly.
		/// </summary>
		internal bool GetDesignMode()
		{
			return DesignMode;
		}

		#region Public Properties

		[DefaultValue( Border.Flat )]
		public Border Border
		{
			get
			{
				return m_Border;
			}
			set
			{
				if ( m_Border == value )
				{
					return;
				}
				m_Border = value;

				// Offsets: 0 for None, 1 for Flat, Raised and Sunken, 2 for Etched, 4 for
				// ModalFrame; Init then re-pads for the new thickness.
				switch( m_Border )
				{
				case Border.Flat:
				case Border.Raised:
				case Border.Sunken:
					m_iBorderOffset = 1;
					break;
				case Border.Etched:
					m_iBorderOffset = 2;
					break;
				case Border.ModalFrame:
					m_iBorderOffset = 4;
					break;
				case Border.None:
					m_iBorderOffset = 0;
					break;
				}
				Init();
				Refresh();
			}
		}

		public Color LightBorder
		{
			get
			{
				return m_LightBorder;
			}
			set
			{
				m_LightBorder = value;
				m_LightPen.Color = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// The designer serialises the colour only when it differs from the system default; the
		/// same pattern is used for DarkBorder and TabColor.
		/// </summary>
		private bool ShouldSerializeLightBorder()
		{
			return ( m_LightBorder != SystemColors.ControlLightLight );
		}

		public Color DarkBorder
		{
			get
			{
				return m_DarkBorder;
			}
			set
			{
				m_DarkBorder = value;
				m_DarkPen.Color = value;
				this.Refresh();
			}
		}

		private bool ShouldSerializeDarkBorder()
		{
			return ( m_DarkBorder != SystemColors.ControlDark );
		}

		internal NTabPageCollection m_arrTabPages;
		
		public NTabPageCollection TabPages
		{
			get
			{
				return m_arrTabPages;
			}
		}

		[DefaultValue( TabAlign.Top )]
		public TabAlign TabAlign
		{
			get
			{
				return m_Layout;
			}
			set
			{
				if ( m_Layout == value )
				{
					return;
				}

				m_Layout = value;
				Init();
				// Before the handle is created only the padding is updated; tabs and buttons are
				// refreshed once the control exists.
				if ( Created )
				{
					m_TabStrip.m_Strip.ArrangeTabs();
					m_TabStrip.UpdateButtonsState();
					Refresh();
				}
			}
		}

		[DefaultValue( true )]
		public bool HasArrows
		{
			get
			{
				return m_TabStrip.m_bHasArrows;
			}
			set
			{
				if ( value == m_TabStrip.m_bHasArrows )
				{
					return;
				}
				m_TabStrip.m_bHasArrows = value;
				// Turning arrows off removes both scroll buttons from the panel here; turning them
				// on only sets the flag before the container update.
				if ( !value )
				{
					m_TabStrip.m_ButtonsPanel.Controls.Remove( m_TabStrip.m_ButtonScrollLeft );
					m_TabStrip.m_ButtonsPanel.Controls.Remove( m_TabStrip.m_ButtonScrollRight );
				}
				m_TabStrip.UpdateTabStripContainer();
			}
		}

		[DefaultValue( false )]
		public bool HasClose
		{
			get
			{
				return m_TabStrip.m_bHasClose;
			}
			set
			{
				if ( value == m_TabStrip.m_bHasClose )
				{
					return;
				}
				m_TabStrip.m_bHasClose = value;
				if ( !value )
				{
					m_TabStrip.m_ButtonsPanel.Controls.Remove( m_TabStrip.m_ButtonClose );
				}
				m_TabStrip.UpdateTabStripContainer();
			}
		}

		public Color TabColor
		{
			get
			{
				return m_TabStrip.m_Strip.m_TabColor;
			}
			set
			{
				if ( value == m_TabStrip.m_Strip.m_TabColor )
				{
					return;
				}

				m_TabStrip.m_Strip.m_TabColor = value;
				m_TabStrip.m_Strip.Refresh();
			}
		}

		private bool ShouldSerializeTabColor()
		{
			return ( m_TabStrip.m_Strip.m_TabColor != SystemColors.Control );
		}

		[DefaultValue( 20 )]
		public int TabHeight
		{
			get
			{
				return m_iTabHeight;
			}
			set
			{
				// Values outside 20..100 are ignored. The buttons are sized 10 px smaller, so 30
				// gives 20 x 20.
				if ( ( value < 20 ) || ( value > 100 ) || ( value == m_iTabHeight ) )
				{
					return;
				}

				m_iTabHeight = value;
				m_TabStrip.m_ButtonSize = new Size( value - 10, value - 10 );

				Init();
				m_TabStrip.Refresh();
				if ( m_TabStrip.m_Strip.m_arrTabs.Count > 0 )
				{
					m_TabStrip.m_Strip.ArrangeTabs();
				}
			}
		}

		[DefaultValue( true )]
		public bool ShowToolTips
		{
			get
			{
				return m_TabStrip.m_Strip.m_bShowToolTips;
			}
			set
			{
				m_TabStrip.m_Strip.m_bShowToolTips = value;
			}
		}

		[DefaultValue( null )]
		public ImageList ImageList
		{
			get
			{
				return m_TabStrip.m_Strip.m_ImageList;
			}
			set
			{
				m_TabStrip.m_Strip.m_ImageList = value;
				m_TabStrip.m_Strip.ArrangeTabs();
			}
		}

		[Browsable( false )]
		public NTabPage SelectedTab
		{
			get
			{
				return m_TabStrip.m_Strip.m_SelectedTab.m_TabPage;
			}
			set
			{
				// A page that belongs to no tab here leaves the selection unchanged.
				NTab tab = m_arrTabPages.GetTabFromPage( value );
				if ( tab != null )
				{
					m_TabStrip.m_Strip.SetSelected( tab );
				}
			}
		}

		[Browsable( false )]
		public int SelectedIndex
		{
			get
			{
				// Returns -1 when the selected tab is not in the list.
				return m_TabStrip.m_Strip.m_arrTabs.IndexOf(
					m_TabStrip.m_Strip.m_SelectedTab );
			}
			set
			{
				// Out-of-range indexes are ignored.
				if ( value < 0 || value > m_TabStrip.m_Strip.m_arrTabs.Count - 1 )
				{
					return;
				}
				NTab tab = m_TabStrip.m_Strip.m_arrTabs[ value ];
				m_TabStrip.m_Strip.SetSelected( tab );
			}
		}

		public bool AllowTabReorder
		{
			get
			{
				return m_TabStrip.m_Strip.m_bAllowTabReorder;
			}
			set
			{
				m_TabStrip.m_Strip.m_bAllowTabReorder = value;
			}
		}

		#endregion Public Properties
	}
}
