/*
 * Keeps the diagram's nodes and links in a stacking order and uses it for hit testing, tracker
 * lookup and painting. NZOrderController is a SortedList keyed by each object's m_nZOrder, where 0
 * is the front and Count - 1 the back, and it is rebuilt from the document's node and link arrays
 * after every change. The reordering methods first shift the m_nZOrder fields of the affected
 * range, recording each change in the document history inside one batch, and only then call
 * RebuildZOrder so the list keys match the fields again. NZOrderVisualObject exposes these
 * operations to objects through its ZOrder property and its front and back methods.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Geometry;
using ZenlaRen.Diagram.Trackers;
using ZenlaRen.History;
using ZenlaRen.Utility;


namespace ZenlaRen.Diagram
{
// Visual objects
//==============
public class NVisualObjectEventArgs : EventArgs {public NVisualObject VisualObject;	public NVisualObjectEventArgs() {VisualObject = null;}}
/// <summary>
/// Cancelable args start uncanceled because base(false) sets Cancel to false; a handler must set
/// Cancel to veto the action.
/// </summary>
public class NVisualObjectActionEventArgs : CancelEventArgs {public NVisualObject VisualObject; public NVisualObjectActionEventArgs( ) : base(false) {} }

	public class NBeforeBoundsChangeEventArgs		: CancelEventArgs {public RectangleF Bounds; public NBeforeBoundsChangeEventArgs( ) : base(false) {Bounds = new RectangleF();}}
	public class NAfterBoundsChangeEventArgs	: EventArgs {public RectangleF Bounds;	public NAfterBoundsChangeEventArgs( )	: base()	{Bounds = new RectangleF();}}
	
	public class NBeforeAttachConnectorEventArgs	: CancelEventArgs	
		{public NConnector Connector; public NNode	Node; public NBeforeAttachConnectorEventArgs( ) : base(false) {Connector = null;Node = null;}}
	public class NAfterAttachConnectorEventArgs	: EventArgs			
		{public NConnector Connector; public NNode	Node; public NAfterAttachConnectorEventArgs( ) : base()	{Connector = null;Node = null;}}
	
	public class NNodeChangeEventArgs	: EventArgs {public NNode		Node;		public NNodeChangeEventArgs()	: base()	{Node = null;}}
	public class NConnectorChangeEventArgs	: EventArgs {public NConnector	Connector;	public NConnectorChangeEventArgs()	: base()	{Connector = null;}}
	public class NLineLinkChangeEventArgs		: EventArgs {public NLineLink		Link;		public NLineLinkChangeEventArgs()	: base()	{Link = null;}}

	/// <summary>
	/// The keys are the m_nZOrder values, kept contiguous from 0, so GetByIndex(i) returns the
	/// object with z-order i; SortedList.Add throws on a duplicate key, so two objects sharing a
	/// z-order make RebuildZOrder fail.
	/// </summary>
	class NZOrderController : SortedList, INRebindable, INHistoryTarget 
	{
		[NonSerialized] internal NDocument	m_Document;		// owning document
		[NonSerialized] internal INRebindableParent	m_Parent;		// reference to owning Document
		[NonSerialized] internal System.Guid		m_UID;

		public NZOrderController() : base( ) { m_UID = System.Guid.NewGuid(); }	

		#region INREbindable, INHistoryTarget
        [EditorBrowsable(EditorBrowsableState.Never)] 
        public virtual void UpdateBackpointers(INRebindableParent parent)
		{
			m_Parent =	parent;

			m_Document = (NDocument)m_Parent.ConvertTo(typeof(NDocument));
		}

        [EditorBrowsable(EditorBrowsableState.Never)] 
        public virtual void ClearBackpointers()
		{
			m_Parent = null;
			m_Document = null;
		}
				
        [EditorBrowsable(EditorBrowsableState.Never)] 
        public virtual void CreateNonSerializedObjects()
		{
		}

        [EditorBrowsable(EditorBrowsableState.Never)] 
        public virtual INRebindableParent GetParent() { return m_Parent; }
        [EditorBrowsable(EditorBrowsableState.Never)] 
        public virtual void SetParent(INRebindableParent parent) { m_Parent = parent; }

		public virtual Guid	GetGUID()			{ return m_UID; }

		public virtual void OnFieldChange(string fieldName, FieldCategoryMask change){}
        [EditorBrowsable(EditorBrowsableState.Never)] 
		public virtual void OnNestedFieldChange(string fieldName, string[] nestedObjectPath){}
        [EditorBrowsable(EditorBrowsableState.Never)] 
        public virtual void OnStateChange(){RebuildZOrder(); m_Document.m_arrLinks.m_BridgeController.UpdateTotal();}
        [EditorBrowsable(EditorBrowsableState.Never)] 
		public virtual void OnNestedStateChange(string[] nestedObjectPath){}

		public virtual void OnAfterAdd() {}
		public virtual void OnBeforeDelete() {}
		#endregion

		public bool SendToBack(NZOrderVisualObject obj)
		{
			// A single object is already both front and back, and an object already at Count - 1
			// needs no change; false tells the caller that no field changed.
			if (Count == 1) return false;
			if (obj.m_nZOrder == Count - 1) return false;

			m_Document.m_History.StartSingleTargetBatch(this, NDocumentHistory.s_sSendToBack);
			m_Document.m_History.RecordFieldChange(obj, "m_nZOrder");

			// Example: with Count 4 and obj at 1, the objects at 2 and 3 move to 1 and 2 and obj
			// takes 3. The loop indexes the list by position, which stays valid because the keys
			// are not touched until RebuildZOrder.
			ChangeZOrderOfRange(obj.m_nZOrder + 1, Count - 1, -1, true);
			obj.m_nZOrder = Count - 1;

			m_Document.m_History.EndBatch();
			
			RebuildZOrder();
			
			return true;
		}

		public bool BringToFront(NZOrderVisualObject obj)
		{
			if (Count == 1) return false;
			if (obj.m_nZOrder == 0) return false;

			m_Document.m_History.StartSingleTargetBatch(this, NDocumentHistory.s_sBringToFront);
			m_Document.m_History.RecordFieldChange(obj, "m_nZOrder");

			// Everything in front of obj moves one step back; with obj at 2, the objects at 0 and
			// 1 become 1 and 2 and obj becomes 0.
			ChangeZOrderOfRange(0, obj.m_nZOrder - 1, +1, true);
			obj.m_nZOrder = 0;
			
			m_Document.m_History.EndBatch();

			RebuildZOrder();

			return true;
		}
	
		// Rect-based ops
		public ArrayList GetFromRect(RectangleF rect, VisualObjectMask mask)
		{
			ArrayList arrFound = new ArrayList();

			// Scans front to back; for line links the two end connectors are tested as separate
			// results before the link itself, so a connector and its link can both be returned.
			for (int i = 0; i < Count; ++i)
			{
				NZOrderVisualObject oObject = (NZOrderVisualObject)GetByIndex(i);

				if (oObject is NLineLink && NVisualObject.MaskIncludesConnectors(mask))
				{
					NLineLink oLink = oObject as NLineLink;
					NConnector oCon = oLink.GetFromConnector();
					if (oCon.HitTest(rect))
						arrFound.Add(oCon);
					oCon = oLink.GetToConnector();
					if (oCon.HitTest(rect))
						arrFound.Add(oCon);
				}

				if (!SkipObjectHitTest(oObject, mask) && oObject.HitTest(rect))
					arrFound.Add(oObject);

			}
			
			return arrFound;
		}

		/// <summary>
		/// Returns the topmost hit, because objects are visited from z-order 0, and a link's
		/// connectors win over the link. With skipNonSelectable set, a hit on a non-selectable item
		/// is passed over and the scan continues behind it.
		/// </summary>
		public NVisualObject GetFirstFromPoint(PointF pt, VisualObjectMask mask, bool skipNonSelectable)
		{
			for (int i = 0; i < Count; ++i)
			{
				NZOrderVisualObject oObject = (NZOrderVisualObject)GetByIndex(i);

				if (oObject is NLineLink && NVisualObject.MaskIncludesConnectors(mask))
				{
					NLineLink oLink = oObject as NLineLink;

					NConnector oCon = oLink.GetFromConnector();
					if (oCon.HitTest(pt))
						if (!skipNonSelectable || oCon.Selectable)
							return oCon;

					oCon = oLink.GetToConnector();
					if (oCon.HitTest(pt))
						if (!skipNonSelectable || oCon.Selectable)
							return oCon;
				}

				if (!SkipObjectHitTest(oObject, mask) && oObject.HitTest(pt))
					if (!skipNonSelectable || oObject.Selectable)
						return oObject;
			}
			
			return (NVisualObject)null;
		}

		/// <summary>
		/// Collects the trackers whose bounds intersect rect, in front-to-back order; objects and
		/// connectors without a tracker are skipped.
		/// </summary>
		internal ArrayList GetTrackersFromRect(NGRectangle rect, VisualObjectMask mask)
		{
			ArrayList arrFound = new ArrayList();

			for (int i = 0; i < Count; ++i)
			{
				NZOrderVisualObject oObject = (NZOrderVisualObject)GetByIndex(i);

				if (oObject is NLineLink && NVisualObject.MaskIncludesConnectors(mask))
				{
					NLineLink oLink = oObject as NLineLink;

					NTrackerBase oTracker = oLink.GetFromConnector().GetTracker();
					if (oTracker != null)
					{
						RectangleF rectView = oTracker.GetTrackerBounds();
						if (rectView.IntersectsWith(rect.RectF))
							arrFound.Add(oTracker);
					}

					oTracker = oLink.GetToConnector().GetTracker();
					if (oTracker != null)
					{
						RectangleF rectView = oTracker.GetTrackerBounds();
						if (rectView.IntersectsWith(rect.RectF))
							arrFound.Add(oTracker);
					}
				}
				
				if (!SkipObjectHitTest(oObject, mask))
				{
					NTrackerBase oTracker = oObject.GetTracker();
					if (oTracker != null)
					{
						RectangleF rectView = oTracker.GetTrackerBounds();
						if (rectView.IntersectsWith(rect.RectF))
							arrFound.Add(oTracker);
					}
				}
			}

			return arrFound;
		}

		internal NTrackerBase GetFirstTrackerFromPoint(PointF pt, VisualObjectMask mask)
		{
			for (int i = 0; i < Count; ++i)
			{
				NZOrderVisualObject oObject = (NZOrderVisualObject)GetByIndex(i);

				if (oObject is NLineLink && NVisualObject.MaskIncludesConnectors(mask))
				{
					NLineLink oLink = oObject as NLineLink;

					NTrackerBase oTracker = oLink.GetFromConnector().GetTracker();
					if (oTracker != null)
						if (oTracker.HitTest(pt, TrackerPart.Gripper))
							return oTracker;

					oTracker = oLink.GetToConnector().GetTracker();
					if (oTracker != null)
						if (oTracker.HitTest(pt, TrackerPart.Gripper))
							return oTracker;
				}

				if (!SkipObjectHitTest(oObject, mask))
				{
					NTrackerBase oTracker = oObject.GetTracker();
					if (oTracker != null)
						if (oTracker is NMultiPointTracker)
							{
								if (oTracker.HitTest(pt, TrackerPart.Gripper))
									return oTracker;
							}
							else if (oTracker.HitTest(pt, TrackerPart.Bound))
								return oTracker;
				}
			}
			
			return null;
		}

		internal NNode GetFirstSelectableNode()
		{
			NNode oNode = null;
			for (int i = 0; i < Count; ++i)
			{
				if (base.GetByIndex(i) is NNode)
				{
					NNode tempNode = base.GetByIndex(i) as NNode;
					if (tempNode.Selectable)
					{
						oNode = tempNode;
						break;
					}
				}
			}

			return oNode;
		}

		/// <summary>
		/// Searches behind nAfterZOrder and wraps to the front at the end; the node at nAfterZOrder
		/// itself is never returned, so with one selectable node the result is null. Example: Count
		/// 5 and nAfterZOrder 3 visits 4, 0, 1, 2.
		/// </summary>
		internal NNode GetNextSelectableNode(int nAfterZOrder)
		{
			NNode oNode = null;

			int nZ = nAfterZOrder + 1;

			while (true)
			{
				if (nZ >= m_Document.m_ZOrder.Count) nZ = 0;
				if (nZ == nAfterZOrder) break;

				if (base.GetByIndex(nZ) is NNode)
				{
					NNode tempNode = base.GetByIndex(nZ) as NNode;
					if (tempNode.Selectable)
					{
						oNode = tempNode;
						break;
					}
				}

				++nZ;
			}

			return oNode;
		}




		// Internal operations

		internal void InsertObjectAtFront(NZOrderVisualObject obj)
		{
			m_Document.m_History.StartSingleTargetBatch(this, NDocumentHistory.s_sInsertObjectAtFront);

			// Runs before obj is in the list, so Count covers only the existing objects, each
			// pushed one step back to free z-order 0; RebuildZOrder then picks obj up from the
			// document arrays.
			ChangeZOrderOfRange(0, Count - 1, 1, true);
			obj.m_nZOrder = 0;

			m_Document.m_History.EndBatch();

			RebuildZOrder();
		}

		internal void RemoveObject(NZOrderVisualObject obj)
		{
			m_Document.m_History.StartSingleTargetBatch(this, NDocumentHistory.s_sRemoveObjectFromZOrder);

			// Closes the gap left by obj: everything behind it moves one step forward, so the
			// remaining z-orders stay contiguous.
			ChangeZOrderOfRange(obj.m_nZOrder + 1, Count - 1, -1, true);
			m_Document.m_History.RecordFieldChange(obj, "m_nZOrder");

			m_Document.m_History.EndBatch();

			RebuildZOrder();
		}

		internal void SetObjectZOrder(NZOrderVisualObject obj, int newZOrder)
		{
			m_Document.m_History.StartSingleTargetBatch(this, NDocumentHistory.s_sSetObjectZOrder);
			m_Document.m_History.RecordFieldChange(obj, "m_nZOrder");

			// Moving back, the objects between the old and new slot shift forward; moving forward,
			// they shift back. Example: obj from 1 to 3 moves the objects at 2 and 3 to 1 and 2.
			if (obj.m_nZOrder < newZOrder)
				ChangeZOrderOfRange(obj.m_nZOrder + 1, newZOrder, -1, true);
			else
				ChangeZOrderOfRange(newZOrder, obj.m_nZOrder - 1, +1, true);

			obj.m_nZOrder = newZOrder;

			m_Document.m_History.EndBatch();
			RebuildZOrder();
		}

		internal void PaintObjects(bool bSmartPaint)
		{
			NZOrderVisualObject oObject;

			// Shadows of all objects are drawn before any appearance, so no shadow lands on top of
			// another object's body; each pass runs from Count - 1 to 0 so front objects are drawn
			// last.
			RenderPass oPass = RenderPass.Shadow;

			// paint from bottom to top for shadow and appearance render passes
			for (int i = Count - 1; i >=0; --i)
			{
				oObject = (NZOrderVisualObject)GetByIndex(i);
				oObject.Paint(oPass, bSmartPaint);
			}

			// deactivate any shadows at the device level
			m_Document.m_Device.ActivateShadow((NShadowBase)null);

			oPass = RenderPass.Appearance;
			// paint from bottom to top for shadow and appearance render passes
			for (int i = Count - 1; i >=0; --i)
			{
				oObject = (NZOrderVisualObject)GetByIndex(i);
				oObject.Paint(oPass, bSmartPaint);
			}

			// Dirty flags are cleared only after both passes, including those of each line link's
			// two connectors.
			for (int i = Count - 1; i >=0; --i)
			{
				oObject = (NZOrderVisualObject)GetByIndex(i);
				oObject.m_bDirty = false;

			if (oObject is NLineLink)
				{
					NLineLink oLine = oObject as NLineLink;
					oLine.GetFromConnector().m_bDirty = false;
					oLine.GetToConnector().m_bDirty = false;
				}
			}
		}

		internal void PaintTrackers(Graphics g, bool bSmartPaint)
		{
			NZOrderVisualObject oObject;

			// Trackers are painted back to front like the objects, a link's connector trackers
			// before its own tracker, and each painted tracker's dirty flag is reset.
			for (int i = Count - 1; i >=0; --i)
			{
				oObject = (NZOrderVisualObject)GetByIndex(i);

				if (oObject is NLineLink)
				{
					NLineLink oLink = oObject as NLineLink;

					NTrackerBase oTracker = oLink.GetFromConnector().GetTracker();

					if (oTracker != null)
					{
						oTracker.Paint(g, bSmartPaint);
						oTracker.m_bDirty = false;
					}
				
					oTracker = oLink.GetToConnector().GetTracker();

					if (oTracker != null)
					{
						oTracker.Paint(g, bSmartPaint);
						oTracker.m_bDirty = false;
					}
				}

				NTrackerBase oObjectTracker = oObject.GetTracker();

				if (oObjectTracker != null)
				{
					oObjectTracker.Paint(g, bSmartPaint);
					oObjectTracker.m_bDirty = false;
				}
			}
		}

		/// <summary>
		/// nToIndex is inclusive and a range with nFromIndex above nToIndex does nothing; the list
		/// keys are left stale, so callers must call RebuildZOrder afterwards. Each change is
		/// recorded before it is applied so the history holds the old value.
		/// </summary>
		internal void ChangeZOrderOfRange(int nFromIndex, int nToIndex, int nChange, bool bRecordHistory)
		{
			for (int i = nFromIndex; i <= nToIndex; ++i)
			{
				NZOrderVisualObject obj = (NZOrderVisualObject)GetByIndex(i);
				if (bRecordHistory)
					m_Document.m_History.RecordFieldChange(obj, "m_nZOrder");

				obj.m_nZOrder += nChange;
			}
		}

		/// <summary>
		/// Rebuilds the keys from the fields, nodes first and then links.
		/// </summary>
		internal void RebuildZOrder()
		{
			Clear();

			foreach (NNode node in m_Document.m_arrNodes)
				Add(node.m_nZOrder, node);

			foreach (NLink link in m_Document.m_arrLinks)
				Add(link.m_nZOrder, link);
		}

		/// <summary>
		/// Returns true when the mask excludes the object's kind; objects that are neither nodes
		/// nor links are never skipped.
		/// </summary>
		internal bool SkipObjectHitTest(NZOrderVisualObject obj, VisualObjectMask mask)
		{
			if (obj is NNode && !NVisualObject.MaskIncludesNodes(mask))
				return true;

			if (obj is NLink && !NVisualObject.MaskIncludesLinks(mask))
				return true;
			
			return false;

		}
	}

	/// <summary>
	/// Base for visual objects that take part in the stacking order; m_nZOrder is the key the
	/// document's NZOrderController sorts on, 0 meaning front.
	/// </summary>
	[Serializable] 
	public abstract class NZOrderVisualObject		: NVisualObject
	{
		#region Construction
		//
		// data members
		//
		[NContextField] internal int	m_nZOrder;

		//
		// construction/ creation
		//
		internal NZOrderVisualObject() : base()		
		{
			m_nZOrder = 0;
		}

		//
		// creation / destruction / clean-up
		//
		[EditorBrowsable(EditorBrowsableState.Never)] 
		public override void OnAfterAdd()	
		{
			// Rebuilds the list once the object is added so it has its key before the base
			// handling runs.
			m_Document.m_ZOrder.RebuildZOrder();
			base.OnAfterAdd();
		}


		/// <summary>
		/// Only raises the tracker field notification when the controller actually moved the
		/// object.
		/// </summary>
		public virtual void SendToBack()
		{
			if (m_Document.m_ZOrder.SendToBack(this) == true)
				OnAfterFieldChange(FieldCategoryMask.TrackerFields);
		}

		public virtual void BringToFront()
		{
			if (m_Document.m_ZOrder.BringToFront(this) == true)
				OnAfterFieldChange(FieldCategoryMask.TrackerFields);
		}

		/// <summary>
		/// A lower z-order is nearer the front, so bringing forward subtracts one; the ZOrder
		/// setter clamps at 0, so the front object stays put.
		/// </summary>
		public virtual void BringForward()
		{
			ZOrder = ZOrder - 1;
		}

		public virtual void SendBackward()
		{
			ZOrder = ZOrder + 1;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// General.
		/// </summary>
        [CategoryAttribute("Z Order"), DescriptionAttribute("Controls the object Z index.")]
		public virtual int ZOrder
		{
			get { return m_nZOrder; }
			set 
			{ 
				// Out-of-range values are clamped rather than rejected: with 5 objects, -2 becomes
				// 0 and 9 becomes 4; an unchanged value records no history.
				if (value < 0)
					value = 0;

				if (value >= m_Document.m_ZOrder.Count)
					value = m_Document.m_ZOrder.Count - 1;

				if (value == m_nZOrder) return;

				m_Document.m_ZOrder.SetObjectZOrder(this, value);

				OnAfterFieldChange(FieldCategoryMask.TrackerFields);
			}
		}

		#endregion


	}

}//namespace 
