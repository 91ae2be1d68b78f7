/*
 * The public list of pages for one NTabControl. Add records the page, gives it a default caption
 * when its caption is empty, then adds it to the control's Controls so the control creates its
 * tab. Lookups between tabs and pages compare page references through the strip's tab list or this
 * list.
 */
using System.Collections;

namespace ZenlaRen.UIControls.TabControl
{
	public class NTabPageCollection : ArrayList
	{
		internal NTabControl m_TabControl;

		public NTabPageCollection( NTabControl tabControl )
		{
			m_TabControl = tabControl;
		}

		public int Add( NTabPage page )
		{
			int ret = base.Add( page );
			if ( page.m_sText == "" )
			{
				// The default caption uses the 1-based list position: the third page added becomes
				// "nTabPage3".
				page.m_sText = "nTabPage" + ( ret + 1 ).ToString();
			}
			m_TabControl.Controls.Add( page );
			return ret;
		}

		public void Remove( NTabPage page )
		{
			// Removes only the list entry; the page stays in Controls and its tab stays in the
			// strip.
			base.Remove( page );
		}

		public new NTabPage this[ int index ]
		{
			get
			{
				return base[ index ] as NTabPage;
			}
		}

		internal NTab GetTabFromPage( NTabPage page )
		{
			// Linear scan that returns the first tab holding this page, or null if there is none.
			foreach( NTab tab in m_TabControl.m_TabStrip.m_Strip.m_arrTabs )
			{
				if ( tab.m_TabPage == page )
				{
					return tab;
				}
			}
			return null;
		}

		internal NTabPage GetPageFromTab( NTab tab )
		{
			// Returns the listed page that matches the tab's page, or null if that page is not in
			// this list.
			foreach( NTabPage page in this )
			{
				if ( tab.m_TabPage == page )
				{
					return page;
				}
			}
			return null;
		}
	}
}
