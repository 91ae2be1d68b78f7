/*
 * Captures a toolbar button's style, pushed and enabled flags, and its command's shortcut and ID
 * into a serializable record.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZenlaRen.UIControls.CommandBars.Persistency
{
	[Serializable]
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class NToolBarButtonState
	{
		internal NToolBarButtonState( NToolBarButton tbb )
		{
			m_Style = tbb.m_Style;
			m_bPushed = tbb.m_bPushed;
			m_bEnabled = tbb.m_bEnabled;
			// -1 means no command: when the button has none, the ID stays -1 and the shortcut
			// keeps its default value.
			m_iCommandID = -1;
			if(tbb.m_Command!=null)
			{
				m_Shortcut = tbb.m_Command.Shortcut;
				m_iCommandID = tbb.m_Command.ID;
			}
		}

		internal NToolBarButtonStyle	m_Style;
		internal bool			m_bPushed;
		internal bool			m_bEnabled;
		internal NShortcut		m_Shortcut;
		internal int			m_iCommandID;
	}
}
