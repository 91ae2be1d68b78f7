/*
 * An ArrayList of NTab objects owned by one NTabStrip that re-arranges the strip whenever a tab is
 * added or removed. A removal that empties the list refreshes the strip instead of arranging it.
 * SetIndex moves a tab by removing and reinserting it with m_bUpdateParent cleared, so the move
 * itself triggers no strip update.
 */
using System.Collections;
using System.Windows.Forms;

namespace ZenlaRen.UIControls.TabControl
{
	internal class NTabCollection : ArrayList
	{
		internal NTabStrip m_TabStrip;
		/// <summary>
		/// When false, Remove skips every strip update; SetIndex clears it only around its remove
		/// and insert.
		/// </summary>
		internal bool m_bUpdateParent;

		internal NTabCollection( NTabStrip strip )
		{
			m_TabStrip = strip;
			m_bUpdateParent = true;
		}

		public int Add( NTab tab )
		{
			int iIndex = base.Add( tab );
			// Arranging waits until the strip has a parent, so tabs added before hosting are not
			// laid out here.
			if ( m_TabStrip.Parent != null )
			{
				m_TabStrip.ArrangeTabs();
			}
			return iIndex;
		}

		public void Remove( NTab tab )
		{
			base.Remove( tab );
			if ( !m_bUpdateParent )
			{
				return;
			}
			if ( base.Count == 0 )
			{
				m_TabStrip.Refresh();
			}
			else if ( m_TabStrip.Parent != null )
			{
				m_TabStrip.ArrangeTabs();
			}
		}

		public new NTab this[ int index ]
		{
			get
			{
				// Because ArrayList accepts any object, this returns null for an item that is not
				// an NTab.
				return base[ index ] as NTab;
			}
		}

		internal void SetIndex( NTab tab, int newIndex )
		{
			if ( tab == null )
			{
				return;
			}
			if ( IndexOf( tab ) == -1 )
			{
				return;
			}

			m_bUpdateParent = false;
			Remove( tab );
			// This is the plain ArrayList Insert, which does no layout; after the removal newIndex
			// must be 0..Count or ArrayList throws.
			Insert( newIndex, tab );
			m_bUpdateParent = true;
		}
	}
}
