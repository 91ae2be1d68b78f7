/*
 * Container for an NMdiTabStrip plus scroll-left, scroll-right and close buttons, used to switch
 * between MDI child forms. Callers add, remove and select tabs by Form, and the strip's selection
 * change is re-raised as SelectedTabChanged with the Form as sender. Scrolling moves the strip
 * horizontally, with Left going negative as content scrolls left. Button enabled states are
 * recomputed from the strip position after scrolling, resizing and closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZenlaRen.UIControls.TabControl
{
	[ EditorBrowsable( EditorBrowsableState.Never ) ]
	[ Serializable ]	
	public class NMdiTabStripContainer : NTabStripContainer
	{
		#region NMdiTabStripContainer constructor
		
		public NMdiTabStripContainer() : base() 
		{
			// Buttons are 16x16, with scroll arrows and a close button turned on.
			m_ButtonSize = new Size(16,16);
			m_bHasArrows = true;
			
			m_bHasClose = true;
		}
		#endregion NMdiTabStripContainer constructor

		#region NMdiTabStripContainer methods
		
		internal override void CreateStripCore()
		{
			m_Strip = new NMdiTabStrip();			
			// The handler is attached before the strip gets its parent.
			m_Strip.SelectedTabChanged += new EventHandler (this.Strip_SelectedTabChanged);
			m_Strip.Parent = this;
			m_Strip.Location = new Point(0, 0 );
		}		
		#endregion NMdiTabStripContainer methods

		#region NMdiTabStripContainer events
		
		public event EventHandler SelectedTabChanged;
		#endregion NMdiTabStripContainer events
		
		#region NMdiTabStripContainer overriden methods
		
		protected override void OnResize( EventArgs e )
		{
			base.OnResize (e);

			// The strip height follows the container height.
			if( m_Strip.Height != this.Height )			
				m_Strip.Height = this.Height;
			
			UpdateButtons();			
		}

		protected override void OnParentChanged(EventArgs e)
		{
			if(Parent != null)
				UpdateBackColor();
		}

		protected override void OnParentBackColorChanged(EventArgs e)
		{
			UpdateBackColor();			
		}

		protected override void OnSystemColorsChanged(EventArgs e)
		{
			UpdateBackColor();
		}		

		protected override void OnPaint( PaintEventArgs e )
		{
			// Continues the strip's bottom line from its right edge to the container's right edge.
			e.Graphics.DrawLine(SystemPens.ControlLightLight,
                m_Strip.Right, this.Height-1, this.Width, this.Height-1);
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified )
		{
			// When the container grows while the strip is scrolled left, the strip moves right by
			// the growth but not past 0: Left -50 with growth 30 gives -20, with growth 80 gives
			// 0.
			if(width > this.Width )
			{
				if(m_Strip.Left < 0)
				{
					int iScrollAmount = width - this.Width;
					if(m_Strip.Left + iScrollAmount > 0)
						m_Strip.Left = 0;
					else					
						m_Strip.Left += iScrollAmount;					
				}			
			}

			base.SetBoundsCore (x, y, width, height, specified);
		}

		internal override void UpdateButtonsPanel()
		{
			
			if(m_ButtonClose.Parent == null) 	
				m_ButtonClose.Parent = m_ButtonsPanel;
			if(m_ButtonScrollLeft.Parent == null) 	
				m_ButtonScrollLeft.Parent = m_ButtonsPanel;
			if(m_ButtonScrollRight.Parent == null) 
				m_ButtonScrollRight.Parent = m_ButtonsPanel;
			
			// Three buttons with 2 pixels each: 3*16+6 = 54.
			int buttonPanelWidth = 3*m_ButtonSize.Width + 3*2;

			if(m_ButtonsPanel.Width != buttonPanelWidth)			
				m_ButtonsPanel.Width = buttonPanelWidth;
				
			if(m_ButtonsPanel.Height != this.Height)
				m_ButtonsPanel.Height  = this.Height;

			// The panel is pinned to the container's right edge.
			m_ButtonsPanel.Location = new Point(this.Width-m_ButtonsPanel.Width, 0);
		}
		
		internal override void UpdateButtons()
		{
			UpdateButtonsPanel();
			
			Point p;
			// Buttons are centred vertically: a panel 20 high gives top (20-16)/2 = 2.
			int top = (m_ButtonsPanel.Height-m_ButtonSize.Height)/2;
			
			p = new Point(1, top);
			// With 16-pixel buttons, scroll-left sits at x=1, scroll-right at 18 and close at 35.
			m_ButtonScrollLeft.Bounds = new Rectangle(p,m_ButtonSize);
						
			p.X = p.X + m_ButtonSize.Width + 1;
			m_ButtonScrollRight.Bounds = new Rectangle(p,m_ButtonSize);

			p.X = p.X + m_ButtonSize.Width + 1;
			m_ButtonClose.Bounds = new Rectangle(p,m_ButtonSize);
			
			UpdateButtonsState();

		}
	
		
		internal override void UpdateButtonsState()
		{
			// Scroll-left is enabled once the strip is scrolled past the left edge, scroll-right
			// while the strip reaches under the buttons panel, and close while any tab exists.
			m_ButtonScrollLeft.Enabled = m_Strip.Location.X < 0 ;
			m_ButtonScrollRight.Enabled = m_Strip.Right > m_ButtonsPanel.Left;
			
			m_ButtonClose.Enabled = (m_Strip.m_arrTabs.Count>0);
		}

		internal override void UpdateTabStrip()
		{
			m_Strip.CalcSize();
		}

		protected override void ButtonClose_Click(object sender, EventArgs e)
		{
			// The form is closed first; its tab is taken out of the list only when the close
			// went through, since form-closing handlers may cancel it.
			NMdiTab currentTab = m_Strip.m_SelectedTab as NMdiTab;

			currentTab.m_Form.Close();			
			if( currentTab.m_Form.IsDisposed )
				m_Strip.m_arrTabs.Remove( currentTab );
			// Buttons are refreshed whether or not the form closed.
			UpdateButtons();
		}

		protected override void ButtonScrollLeft_Click(object sender, EventArgs e)
		{
			int iScrollAmount = m_iScrollAmount;
			
			// Clamps so the strip stops at Left 0: amount 50 with Left -30 scrolls by 30.
			if(m_Strip.Left + iScrollAmount > 0)
				iScrollAmount = -m_Strip.Left;
			
			ScrollStripLeft(iScrollAmount);
			UpdateButtonsState();
		}

		protected override void ButtonScrollRight_Click(object sender, EventArgs e)
		{
			int iScrollAmount = m_iScrollAmount;

			// Clamps so the strip's right edge stops at the panel: Right 220, panel Left 200 and
			// amount 50 scroll by 20.
			if(m_Strip.Right - iScrollAmount < m_ButtonsPanel.Left)
				iScrollAmount = (m_Strip.Right - m_ButtonsPanel.Left);
			
			ScrollStripRight(iScrollAmount);
			UpdateButtonsState();
		}
		#endregion NMdiTabStripContainer overriden methods		

		#region NMdiTabStripContainer public methods

		public void AddTab( Form f )
		{
			NMdiTab tab = new NMdiTab(m_Strip, f);
			m_Strip.m_arrTabs.Add( tab );
		}

		public void RemoveTab( Form f )
		{
			// Only the first tab for the form is removed, and returning at once ends enumeration
			// right after the list changes.
			foreach(NMdiTab tab in m_Strip.m_arrTabs )
			{
				if(f == tab.m_Form)
				{
					m_Strip.m_arrTabs.Remove( tab );
					return ;
				}
			}			
		}

		public void SelectTab( Form f)
		{
			NMdiTab selTab = m_Strip.m_SelectedTab as NMdiTab;
			// Selecting the form that is already selected does nothing.
			if(selTab != null && f == selTab.m_Form)
				return ;

			foreach(NMdiTab tab in m_Strip.m_arrTabs )
			{
				if(f == tab.m_Form && !tab.m_bSelected)
				{
					m_Strip.SetSelected( tab );				
					return ;
				}
			}			
		}
		
		public void UpdateTabs()
		{
			// Only the button layout and states are refreshed here.
			UpdateButtons();			
		}

		#endregion NMdiTabStripContainer public methods

		#region NMdiTabStripContainer private methods
		
		private void Strip_SelectedTabChanged(object sender, EventArgs e)
		{				
			// Nothing is raised when the strip has no selection.
			if(m_Strip.m_SelectedTab == null)
				return ;
			
			Form f = ((NMdiTab)m_Strip.m_SelectedTab).m_Form;
			
			// The sender passed on is the selected Form, not this container.
			if(this.SelectedTabChanged != null)
				this.SelectedTabChanged(f, e);
		}

		#endregion NMdiTabStripContainer private methods
	}
}
