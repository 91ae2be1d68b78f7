/*
 * Common base for mouse-driven diagram operations. UpdateBackpointers must run first, because it
 * wires the document, panel, interactivity and history that the other methods dereference. Start
 * sets the active flag and fills both m_StartHit and m_CurHit from the press, Drag refreshes
 * m_CurHit and auto-scrolls, and End or Rollback clears the flag. Subclasses read the two hit
 * records and override the virtual hooks. The collection at the end holds operations typed to this
 * class.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.ComponentModel;

using ZenlaRen.Utility;
using ZenlaRen.UIControls;
using ZenlaRen.Geometry;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.Diagram.Commands;
using ZenlaRen.Diagram.Trackers;

namespace ZenlaRen.Diagram.Interactivity
{
	internal class NInteractivityOperation : INRebindable
	{
		//members

		internal bool m_bActive;
		/// <summary>
		/// Returned as is by the default CanActivate. The overrides shown here call the base first,
		/// so clearing it disables them too.
		/// </summary>
		internal bool m_bCanActivate;

		/// <summary>
		/// Hit at the press, written only by Start.
		/// </summary>
		[NonSerialized]
		protected NMouseHitInfo			m_StartHit;

		/// <summary>
		/// Latest hit, updated by Start and Drag but not End, so at End it still holds the last
		/// Drag's hit.
		/// </summary>
		[NonSerialized]
		protected NMouseHitInfo			m_CurHit;

		[NonSerialized]
		protected NWinFormDocument m_Document;
		[NonSerialized]
		protected NDocumentHistory m_History;
		[NonSerialized]
		protected ZenlaRenPanel m_InnerControl;
		[NonSerialized]
		protected NWinFormInteractivity m_Interactivity;
		[NonSerialized]
		protected INRebindableParent m_Parent;

		[NonSerialized]
		internal Cursor m_Cursor;

		public NInteractivityOperation()
		{
			m_Interactivity = null;
			m_bActive = false;
			m_bCanActivate = true;

			// Allocated once and later filled through InitFromInfo rather than replaced.
			m_StartHit = new NMouseHitInfo();
			m_CurHit = new NMouseHitInfo();
		}

		#region INRebindable Members 
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(INRebindableParent parent)
		{
			m_Parent = parent;

			// The parent is converted to the WinForm document, and the panel, interactivity and
			// history are all reached through it.
			m_Document = (NWinFormDocument)m_Parent.ConvertTo (typeof(NWinFormDocument));
			m_InnerControl = m_Document.m_Manager.m_DiagramPanel;
			m_Interactivity = m_Document.Interactivity;
			m_History = m_Document.m_History;

			// The reflector is then given this object and its parent to rebind its members too.
			ZenlaRen.Utility.NReflectorReplicator TheReflector = new NReflectorReplicator();
			TheReflector.UpdateBackpointers(this, m_Parent);
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			m_Parent = null;
			m_Document = null;
			m_InnerControl = null;
			m_History = null;

			ZenlaRen.Utility.NReflectorReplicator TheReflector = new NReflectorReplicator();
			TheReflector.ClearBackpointers(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
			ZenlaRen.Utility.NReflectorReplicator TheReflector = new NReflectorReplicator();
			TheReflector.CreateNonSerializedObjects(this);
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
		
		#region Methods which may be needed to override

		public virtual void UpdateActivationRequirements(ref NHitInfoRequirements request)
		{

		}

		public virtual void UpdateActiveRequirements(ref NHitInfoRequirements request)
		{

		}

		public virtual bool CanActivate(NMouseHitInfo state)
		{
			return m_bCanActivate;
		}

		public virtual void Paint(RenderPass pass, Graphics g)
		{

		}

		public virtual bool Start(NMouseHitInfo state)
		{
			m_bActive = true;
			m_StartHit.InitFromInfo(state);
			m_CurHit.InitFromInfo(state);

			return true;
		}

		public virtual bool Drag(NMouseHitInfo state)
		{
			m_CurHit.InitFromInfo(state);
			// Auto-scroll is driven by the current screen cursor position, not by the hit's
			// coordinates.
			m_InnerControl.m_AutoScroller.AutoScroll(Control.MousePosition);
			return true;
		}

		public virtual bool End(NMouseHitInfo state)
		{
			m_bActive = false;
			m_InnerControl.m_AutoScroller.Reset();
			return true;
		}

		public virtual bool Rollback()
		{
			m_bActive = false;
			return true;
		}

		public virtual bool GetCursor(ref System.Windows.Forms.Cursor cursor)
		{
			// While active returns false and sets nothing; when idle reports SizeAll.
			if (m_bActive) return false;
			cursor = Cursors.SizeAll;
			return true;
		}

		public virtual bool RequiresTrackers()
		{
			return false;
		}

		public virtual string GetName()
		{
			return "";
		}

		public virtual void ProcessSingleSelect(NMouseHitInfo info)
		{
			m_Document.Selection.DefaultSingleSelect(info);
		}
		#endregion
		#region Tools

		internal Pen GetTrackingPen()
		{
			// A new dashed pen in the system control-dark colour on each call.
			Pen TrackingPen = new Pen (SystemColors.ControlDark, 1);
			TrackingPen.DashStyle = DashStyle.Dash;

			return TrackingPen;
		}
		#endregion
	}

	[Serializable]
	internal class NInteractivityOperationCollection : NRebindableArrayList
	{
		public NInteractivityOperationCollection () : base (typeof(NInteractivityOperation))
		{
		}
	}
}
