using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;

namespace ZenlaRen.UIControls.CommandBars.Persistency
{
	/// <summary>
	/// Saves the bar's dock style and one row state per child control in order. Every child is
	/// assumed to be an NCommandBarRow.
	/// </summary>
	[Serializable]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NCommandBarState
	{
		internal NCommandBarState(NCommandBar bar)
		{
			//save docking state of the bar
			m_DockStyle = bar.Dock; 

			//save state of each rows in the bar
			m_arrRows = new ArrayList();
			NCommandBarRowState rowstate;
			foreach(Control ctrl in bar.Controls)
			{
				rowstate = new NCommandBarRowState( ctrl as NCommandBarRow);
				m_arrRows.Add(rowstate);
			}
		}
		internal ArrayList			m_arrRows;
		internal DockStyle	m_DockStyle;
	}
}
