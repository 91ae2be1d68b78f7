using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaRen.UIControls.CommandBars.Persistency
{
	/// <summary>
	/// Saves the toolbar's button size, text, visibility, whether it is a default toolbar, and each
	/// button's state in collection order.
	/// </summary>
	[Serializable]
	internal class NToolBarState
	{
		internal NToolBarState( NToolBar tb )
		{
			m_arrButtons = new ArrayList();
			m_ButtonSize = tb.m_ButtonSize;
			m_Text	= tb.m_Text;
			m_bVisible = tb.Visible;
			m_bDefaultToolBar = tb.m_bDefaultToolBar;
			NToolBarButtonState tbbs;
			foreach( NToolBarButton tbb in tb.m_Buttons )
			{
				tbbs = new NToolBarButtonState(tbb); 
				m_arrButtons.Add(tbbs);
			}
		}

		internal ArrayList m_arrButtons;		//buttons in this toolbar
		internal Size m_ButtonSize;				//Button size in pixels
		internal string m_Text;				//text of the toolbar
		internal bool	m_bVisible;				//Show or hide the NToolBar
		internal bool	m_bDefaultToolBar;		//not a custom toolbar
	}
}
