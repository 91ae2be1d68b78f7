/*
 * Tab strip that lays out one NMdiTab per MDI form in a single row and paints them, taking neither
 * focus nor dialog keys. ArrangeTabs measures captions, places tabs left to right, resizes the
 * strip, makes sure a tab is selected, then has the NTabStripContainer parent scroll and update
 * its buttons. SetSelected moves the selection flag, invalidates the old and new tab areas and
 * scrolls the tab into view.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ZenlaRen.UIControls.TabControl
{
	internal class NMdiTabStrip : NTabStrip
	{
		#region Tab Strip constructor

		internal NMdiTabStrip() : base()
		{
			// The strip cannot be selected or reached with the Tab key.
			SetStyle(ControlStyles.Selectable, false);
			TabStop = false;
			m_bSelectable = false;
			m_Format.Alignment = StringAlignment.Near;
		}
		#endregion Tab Strip constructor

		#region Tab Strip overriden methods
		
		// Prevenet dialog key processing, for example tabs
		protected override bool ProcessDialogKey(Keys keyData)
		{
			return false;
		}
		
		protected override void OnGotFocus( EventArgs e )
		{
			MessageBox.Show("Got focus");
		}
		protected override void OnLostFocus( EventArgs e )
		{
		}

		protected override void OnPaint( PaintEventArgs e )
		{				
			SolidBrush brText = new SolidBrush(SystemColors.Control);
			Rectangle r;
			Rectangle rSel = Rectangle.Empty;
			
			NTab selTab = m_SelectedTab;
			if(selTab!=null)
				rSel = selTab.m_Bounds;

			foreach( NTab tab in m_arrTabs )
			{
				r = tab.m_Bounds;
				// Bounds are inflated by one so edge lines drawn on the bounds still count in the
				// clip test.
				r.Inflate(1,1);
				if(r.IntersectsWith( e.ClipRectangle ))					
					tab.Paint(e.Graphics, brText);				
			}

			// The bottom line spans the strip except under the selected tab, leaving a gap there;
			// with no selection rSel is empty, so the line runs from x=1 to Width.
			e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, Height-1, rSel.Left, Height-1 );
			e.Graphics.DrawLine(SystemPens.ControlLightLight, rSel.Right+1, Height-1, Width, Height-1 );
		}		
		#endregion Tab Strip overriden methods

		#region Tab Strip methods
		
		internal override void SetToolTip( NTab tab)
		{
		}

		internal override void ArrangeTabs()
		{
			if(Parent == null)
				return;

			// With no tabs the strip is only repainted; nothing is selected.
			if(m_arrTabs.Count == 0)
			{
				Refresh ();
				return;
			}
			
			NTabStripContainer container = Parent as NTabStripContainer;
			Graphics g = this.CreateGraphics();

			NMdiTab tab;
			NMdiTab prevTab = null;
			
			Size tabSize;
			
			int x = 0;
			int y = 0;
			int width = 0;
			int height = 0;
			
			for(int i=0; i<m_arrTabs.Count; i++)
			{				
				tab = m_arrTabs[i] as NMdiTab;
				
				bool bHasImage = tab.GetImage()!=null;
			
				if(i > 0)
					prevTab = m_arrTabs[i-1] as NMdiTab;							
				
				// m_TextSize is stored for NMdiTab.Paint, which centres the caption with it.
				tabSize = NDrawHelper.MeasureText(g, tab.m_Form.Text, this.Font, m_Format );
				tab.m_TextSize = tabSize;

				// Calculate bounds for the tab
				if(prevTab == null)
					x = 2;
				else
					x = prevTab.m_Bounds.Right;

				y = 2;
				// Example: text 57.6 wide truncates to 57, plus 8 gives 65; with a 16-pixel image
				// it becomes 65+16+4 = 85.
				width = (int)tabSize.Width + 8; 
				
				if(bHasImage) 
					width += m_ImageSize.Width + 4;

				// Tabs start at y=2 and are 2 pixels shorter than the strip.
				height = this.Height - 2;

				tab.m_Bounds = new Rectangle(x, y, width, height);						
			}

			// Update tab strip size
			CalcSize ();
			g.Dispose();

			// Select the first tab if none is selected,
			// otherwise scroll to the selected tab
			if(m_SelectedTab == null)
				SetSelected( m_arrTabs[0] );
			else
				container.EnsureVisible( m_SelectedTab );

			// Update buttons state
			if(Parent!=null)
			{
				((NTabStripContainer)Parent).UpdateButtonsState();
				Refresh();
			}
		}
		internal override void CalcSize()
		{
			
			if(Parent == null)
				return ;
			
			Size size = GetStripSize();

			// Width is the strip size plus 3 pixels, and height follows the container.
			Width = size.Width + 3;
			Height = Parent.Height ;						
		}

		internal override void SetSelected( NTab tab )
		{
			Rectangle r = tab.m_Bounds;
			// Old and new bounds are inflated and joined so both tabs repaint in one invalidation.
			r.Inflate(1, 1);

			if(m_SelectedTab != null)
			{
				m_SelectedTab.m_bSelected = false;
				
				Rectangle rr = m_SelectedTab.m_Bounds;
				rr.Inflate(1, 1);

				r = Rectangle.Union( r, rr );
			}

			tab.m_bSelected = true;
			m_SelectedTab = tab;
			m_bFireSelectedTabChange = true;
			
			Invalidate( r );

			((NTabStripContainer)Parent).EnsureVisible( tab );
		}


		#endregion Tab Strip methods
	}
}
