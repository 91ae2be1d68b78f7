/*
 * Collects which line links need their bridges rebuilt, as z-order ranges, and rebuilds them in
 * one pass. UpdateTotal, UpdateBefore, UpdateAfter and UpdateRange only set flags and bounds.
 * RecreateBridges then walks the document's links, rebuilds the matching ones, adds their dirty
 * rectangles to the manager's invalid area and calls ResetUpdates. UpdateBackpointers must have
 * set m_Document before any pass that has a flag set.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using System.Collections;

using ZenlaRen.Geometry;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;

namespace ZenlaRen.Diagram.Bridges
{
	internal class NBridgeController : INRebindable 
	{
		[NonSerialized()] internal bool		m_bTotalValid;
		[NonSerialized()] internal bool		m_bBeforeValid;
		/// <summary>
		/// Highest z-order flagged by UpdateBefore; links at or below it are rebuilt.
		/// </summary>
		[NonSerialized()] internal int		m_nBeforeIndex;
		[NonSerialized()] internal bool		m_bAfterValid;
		/// <summary>
		/// Lowest z-order flagged by UpdateAfter; links at or above it are rebuilt.
		/// </summary>
		[NonSerialized()] internal int		m_nAfterIndex;
		[NonSerialized()] internal bool		m_bRangeValid;
		/// <summary>
		/// m_arrFrom and m_arrTo are parallel lists: entry n of each forms one inclusive z-order
		/// range.
		/// </summary>
		[NonSerialized()] internal ArrayList	m_arrFrom;
		[NonSerialized()] internal ArrayList	m_arrTo;
		
		[NonSerialized()] internal INRebindableParent	m_Parent;
		[NonSerialized()] internal NDocument	m_Document;

		public NBridgeController()
		{
			m_arrFrom = new ArrayList();
			m_arrTo = new ArrayList();

			ResetUpdates();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		virtual public void UpdateBackpointers( INRebindableParent parent )
		{
			m_Parent = parent;

			m_Document = (NDocument) (m_Parent.ConvertTo(typeof(NDocument)));
		}
    
		[EditorBrowsable(EditorBrowsableState.Never)]
		virtual public void ClearBackpointers()
		{
			m_Parent = null;
			m_Document = null;
		}
    
		[EditorBrowsable(EditorBrowsableState.Never)]
		virtual public void CreateNonSerializedObjects()
		{
			m_arrFrom = new ArrayList();
			m_arrTo = new ArrayList();
		}
    
		[EditorBrowsable(EditorBrowsableState.Never)]
		virtual public INRebindableParent GetParent()
		{
			return m_Parent;
		}
    
		[EditorBrowsable(EditorBrowsableState.Never)]
		virtual public void SetParent(INRebindableParent parent)
		{
			m_Parent = parent;
		}

		public void RecreateBridges()
		{
			// Returns before touching m_Document when nothing was flagged.
			if ( !m_bTotalValid  &&  !m_bBeforeValid  &&  !m_bAfterValid  &&  !m_bRangeValid )
			{
				return;
			}

			bool b;

			foreach ( NLink link in m_Document.m_arrLinks )
			{
				if ( link is NLineLink )
				{
					b = false;

					if ( m_bTotalValid )
					{
						b = true;
					}
					else if ( m_bBeforeValid  &&  link.m_nZOrder <= m_nBeforeIndex )
					{
						b = true;
					}
					else if ( m_bAfterValid  &&  link.m_nZOrder >= m_nAfterIndex )
					{
						b = true;
					}
					else if ( m_bRangeValid )
					{
						for ( int n = 0; n < m_arrFrom.Count; n++ )
						{
							if ( link.m_nZOrder >= (int) (m_arrFrom[n])  &&  link.m_nZOrder <= (int) (m_arrTo[n]) )
							{
								b = true;
								break;
							}
						}
					}

					if ( b )
					{
						NLineLink l = (NLineLink)(link);

						// Only links whose bridges actually changed get a new dirty rectangle
						// added to the invalid area.
						if ( l.RecreateBridges() )
						{
							l.RecreateDirtyRect();

							m_Document.m_Manager.AccumulateInvalidRect( link.m_DirtyRect );
						}
					}
				}
			}

			// Clearing after the pass means each request covers exactly one rebuild.
			ResetUpdates();
		}

		public void UpdateTotal()
		{
			m_bTotalValid = true;
		}

		public void UpdateBefore( int nZIndex )
		{
			// Once a total rebuild is flagged, narrower requests add nothing, so they are ignored.
			if ( m_bTotalValid )
			{
				return;
			}

			if ( m_bBeforeValid )
			{
				// Repeated calls widen the range: UpdateBefore(3) then UpdateBefore(5) rebuilds
				// every link with z-order up to 5.
				m_nBeforeIndex = Math.Max( nZIndex, m_nBeforeIndex );
			}
			else
			{
				m_nBeforeIndex = nZIndex;
				m_bBeforeValid = true;
			}
		}

		public void UpdateAfter( int nZIndex )
		{
			if ( m_bTotalValid )
			{
				return;
			}

			if ( m_bAfterValid )
			{
				// Min for the same reason: UpdateAfter(7) then UpdateAfter(4) rebuilds from
				// z-order 4 upward.
				m_nAfterIndex = Math.Min( nZIndex, m_nAfterIndex );
			}
			else
			{
				m_nAfterIndex = nZIndex;
				m_bAfterValid = true;
			}
		}

		public void UpdateRange( int nFrom, int nTo )
		{
			if ( m_bTotalValid )
			{
				return;
			}

			m_arrFrom.Add( nFrom );
			m_arrTo.Add( nTo );

			m_bRangeValid = true;
		}

		internal void ResetUpdates()
		{
			m_bTotalValid = false;
			m_bBeforeValid = false;
			m_nBeforeIndex = -1;
			m_bAfterValid = false;
			m_nAfterIndex = -1;
			m_bRangeValid = false;

			m_arrFrom.Clear();
			m_arrTo.Clear();
		}
	}
}
