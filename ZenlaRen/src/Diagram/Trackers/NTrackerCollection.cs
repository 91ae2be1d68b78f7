using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.Utility;
 
namespace ZenlaRen.Diagram.Trackers
{
	/// <summary>
	/// *  *  *  *  For internal use only -- FOR INTERNAL USE ONLY  *  *  *  *
	/// The NTrackerCollection class is an internal class base for
	/// all tracker collections -- right now the NNodeTrackerCollection class.
	/// </summary>
	internal class NTrackerCollection : ArrayList, INRebindable
	{
		/// <summary>
		/// These back-pointers are not serialized and must be restored by UpdateBackpointers before
		/// any tracker method runs.
		/// </summary>
		[NonSerialized]
		internal NWinFormDocument		m_Document;
		// referenced for convenience
		[NonSerialized]
		internal NDocumentManager		m_Manager;
		// referenced for convenience
		[NonSerialized]
		internal NView					m_View;

		[NonSerialized]
		internal INRebindableParent		m_Parent;

		public NTrackerCollection()
		{
		}

		#region INRebindable Members
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(INRebindableParent parent)
		{
			m_Parent = parent;

			// store some temporary pointers in each tracker
			m_Document = (NWinFormDocument)m_Parent.ConvertTo(typeof(NDocument));
			m_Manager = (NDocumentManager)m_Parent.ConvertTo(typeof(NDocumentManager));
			m_View = m_Document.m_View;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			m_Parent = null;
			m_Document = null;
			m_View = null;
			m_Manager = null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual INRebindableParent GetParent() 
		{
			return m_Parent;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void SetParent(INRebindableParent parent) 
		{
			m_Parent = parent;
		}
		#endregion

		public virtual void DeleteObsoleteTrackers()
		{
		}

		public virtual void CreateMissingTrackers()
		{
		}

		public virtual void DestroyTrackers()
		{
			// Each tracker's area is invalidated and its target's back-reference cleared before
			// the list is emptied, so no target keeps a stale tracker.
			foreach(NTrackerBase tracker in this)
			{
				m_Manager.AccumulateInvalidRect(tracker.GetTrackerBounds());
				tracker.m_Target.SetTracker(null);
			}
			Clear();
		}
	}
}
