using System;
using System.Windows.Forms;
using System.Collections;

namespace ZenlaRen.UIControls.CommandBars.Persistency
{
	/// <summary>
	/// Saves a row's position among the bar's controls (-1 if detached), its visibility, its layout
	/// and one saved state per toolbar in control order. Every child control is assumed to be an
	/// NToolBar.
	/// </summary>
	[Serializable]
	internal class NCommandBarRowState
	{
		/// <summary>
		/// Constructor for the class
		/// </summary>
		internal  NCommandBarRowState(NCommandBarRow row)
		{
			if( row.Parent != null )
				m_iRowIndex = row.Parent.Controls.IndexOf(row);
			else
				m_iRowIndex = -1;

			m_bVisible = row.Visible;
			m_Layout = row.m_Layout;
			m_arrToolBars = new ArrayList();

			//save size of each toolbar in this rowstate
			NToolBarState tbstate;
			foreach( Control ctrl in row.Controls)
			{
				tbstate = new NToolBarState(ctrl as NToolBar); 
				m_arrToolBars.Add(tbstate);
			}
		}
		internal ArrayList	m_arrToolBars;		//array of TooBarState(s) for this row
		internal int		m_iRowIndex;		// This rows Index in the NCommandBar controls
		internal bool		m_bVisible;			// Whether the row is visible or hidden at runtime
		internal RowLayout	m_Layout;			// the layout of this row Horz / Vert
	}
}
