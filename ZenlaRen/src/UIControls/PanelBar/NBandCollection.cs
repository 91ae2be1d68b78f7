/*
 * Keeps the ordered list of NBand objects for an NPanelBar and mirrors each accepted add or remove
 * into the parent's Controls collection. After every change the parent re-lays out its bands, and
 * the code tries to keep one band expanded.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenlaRen.UIControls.PanelBar
{
	[System.Serializable]
    public class NBandCollection : NCollectionWithEvents
	{

		#region dynamic memeber
		NPanelBar		m_Parent	=   null;
		#endregion

	
		#region ctor
		internal NBandCollection(NPanelBar parent)
		{
			m_Parent = parent;
		}
		#endregion

		
		#region public provided member function 
		public int Add(NBand band)
		{
			// A band already in the list is rejected with -1 and is not added to Controls a second
			// time.
			if(this.List.Contains(band)) 
				return -1;

			int nRet = this.List.Add(band);

			m_Parent.Controls.Add(band);

			// Only the first band added while nothing is expanded starts out expanded.
			if(m_Parent.GetExpandedBand() == null && !m_Parent.HasExpandedBand())
				band.m_State = BandState.Expanded;

			m_Parent.ArrangeBands();

			return nRet;
		}
		public void AddRange(NBand[] bands)
		{
			foreach(NBand b in bands)
				this.Add(b);
		}
		public NBand this[int index]
		{
			get 
			{
				return (NBand)this.List[index];
			}
		}
		public void Remove(NBand band)
		{
			this.List.Remove(band);
			// The neighbour before the removed band takes over the expanded state, or the one
			// after it if the band was first. This runs before the band leaves Controls so that
			// IndexOf still finds it.
			if(band.m_State == BandState.Expanded && m_Parent.Controls.Count > 1)
			{
				int nIndex = m_Parent.Controls.IndexOf(band);
				if(nIndex > 0)
					((NBand)m_Parent.Controls[nIndex-1]).m_State = BandState.Expanded;
				else
					((NBand)m_Parent.Controls[nIndex+1]).m_State = BandState.Expanded;
			}

			m_Parent.Controls.Remove(band);	
			m_Parent.ArrangeBands();
		}
		public bool Contains(NBand band)
		{
			return (List.Contains(band));
		}
		#endregion
	}
}
