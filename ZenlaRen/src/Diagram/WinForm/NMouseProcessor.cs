/*
 * Turns raw mouse events on the diagram panel into hit-tested snapshots and uses them to drive the
 * document's interactivity and selection managers. NHitInfoRequirements records, for each
 * recognized event, which hit tests the interactivity and selection managers ask for;
 * UpdateHitInfoRequirements rebuilds it whenever back pointers are bound. Each OnMouseDown,
 * OnMouseMove or OnMouseUp call classifies the event, refills the single shared NMouseHitInfo
 * through UpdateHitInfo, and then runs the matching Process method, which reads that same
 * instance. UpdateBackpointers has to run before the first mouse event, because the handlers
 * dereference the cached panel, document, interactivity and selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ZenlaRen.Utility;
using ZenlaRen.Diagram.Interactivity;
using ZenlaRen.Diagram.Trackers;

namespace ZenlaRen.Diagram.WinForm {
	/// <summary>
	/// Helper class to manage requirements for recognized events.
	/// </summary>
	internal class NHitInfoRequirements {
		/// <summary>
		/// Hit-test flags for each recognized event, so a plain move can skip lookups that only a
		/// click needs.
		/// </summary>
		public HitInfoRequirements m_LeftMouseDownRequirements;
		public HitInfoRequirements m_LeftMouseDoubleClickRequirements;
		public HitInfoRequirements m_LeftMouseUpRequirements;
		public HitInfoRequirements m_RightMouseDownRequirements;
		public HitInfoRequirements m_RightMouseUpRequirements;
		public HitInfoRequirements m_MouseDragRequirements;

		public NHitInfoRequirements() {
			Reset();
		}

		/// <summary>
		/// Clears every event back to None, so UpdateHitInfoRequirements rebuilds the flags from
		/// scratch rather than keeping flags from an earlier binding.
		/// </summary>
		public void Reset() {
			m_LeftMouseDownRequirements		= HitInfoRequirements.None;
			m_LeftMouseDoubleClickRequirements = HitInfoRequirements.None;
			m_LeftMouseUpRequirements		= HitInfoRequirements.None;
			m_RightMouseDownRequirements	= HitInfoRequirements.None;
			m_RightMouseUpRequirements		= HitInfoRequirements.None;
			m_MouseDragRequirements			= HitInfoRequirements.None;
		}

		/// <summary>
		/// Any event value not listed returns None, and UpdateHitInfo then fills only the point,
		/// the snapped point and the event args.
		/// </summary>
		public HitInfoRequirements GetRequirementsForEvent(RecognizedMouseEvent mouseevent) {
			switch (mouseevent) {
				case RecognizedMouseEvent.LeftMouseDown:		return m_LeftMouseDownRequirements;	
				case RecognizedMouseEvent.LeftMouseDoubleClick: return m_LeftMouseDoubleClickRequirements;
				case RecognizedMouseEvent.LeftMouseUp:			return m_LeftMouseUpRequirements;	
				case RecognizedMouseEvent.RightMouseDown:		return m_RightMouseDownRequirements;
				case RecognizedMouseEvent.RightMouseUp:			return m_RightMouseUpRequirements;	
				case RecognizedMouseEvent.MouseDrag:			return m_MouseDragRequirements;		
			}
			return HitInfoRequirements.None;
		}
	}

	/// <summary>
	/// Contains the informations about the recognized mouse event.
	/// </summary>
	internal class NMouseHitInfo {
		/// <summary>
		/// Client coordinates of the panel, taken from MouseEventArgs; m_ptSnappedMouse holds the
		/// same point after grid snapping.
		/// </summary>
		public PointF		m_ptMouse;
		public MouseEventArgs m_MouseEventArgs;
		public PointF		m_ptSnappedMouse;
		public NNode		m_HitNode;
		public NLink		m_HitLink;
		public NConnector	m_HitConnector;
		public NVisualObject m_HitObject;
		public NTrackerBase m_HitTracker;

		public NMouseHitInfo() {
			Reset();
		}
	
		public void Reset() {
			m_ptMouse		= new PointF(0,0);
			m_ptSnappedMouse= new PointF(0,0);
			m_MouseEventArgs= null;
			m_HitNode		= null;
			m_HitLink		= null;
			m_HitConnector	= null;
			m_HitTracker	= null;
			m_HitObject		= null;
		}

		/// <summary>
		/// Copies the other snapshot's fields by reference; m_HitConnector is not among them and
		/// keeps its current value.
		/// </summary>
		public void InitFromInfo(NMouseHitInfo state) {
			m_ptMouse		 = state.m_ptMouse;
			m_MouseEventArgs = state.m_MouseEventArgs;
			m_ptSnappedMouse = state.m_ptSnappedMouse;
			m_HitNode		 = state.m_HitNode;
			m_HitLink		 = state.m_HitLink;
			m_HitTracker	 = state.m_HitTracker;
			m_HitObject		 = state.m_HitObject;
		}
	}

	/// <summary>
	/// Processes all mouse events for the diagram panel.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NMouseProcessor : INRebindable {
        // The actual mouse event
		[NonSerialized]
		internal NMouseHitInfo		m_HitInfo;

		// Which type of Hittest do we expect
		[NonSerialized]
		internal NHitInfoRequirements m_HitInfoRequirements;

		// Context menu
		[NonSerialized]
		internal ContextMenu m_ContextMenu;

		// Cache
		[NonSerialized]
		protected NWinFormDocument	 m_Document;
		[NonSerialized]
		protected NWinFormInteractivity m_Interactivity;
		[NonSerialized]
		protected NWinFormSelection	 m_Selection;
		[NonSerialized]
		protected ZenlaRenPanel		 m_InnerControl;

		// Back pointers
		[NonSerialized]
		protected INRebindableParent m_Parent;

		public event CreateContextMenuHandler GetContextMenu;
		public event EventHandler UpdateStatusBar;

		/// <summary>
		/// Hit info and requirements are created once and reused for every event; the cached
		/// managers stay null until UpdateBackpointers.
		/// </summary>
		internal NMouseProcessor() {
			m_HitInfo				= new NMouseHitInfo();
			m_HitInfoRequirements	= new NHitInfoRequirements();
			m_ContextMenu			= new ContextMenu();
		}

		/// <summary>
		/// Resolves the panel through the parent's ConvertTo, then the document from the panel's
		/// manager, then interactivity and selection from the document, casting each to its
		/// WinForms type. Requirements are recomputed last because they query the managers that
		/// were just cached.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(INRebindableParent parent) {
			m_Parent		 = parent;
			m_InnerControl	 = (ZenlaRenPanel)m_Parent.ConvertTo(typeof(ZenlaRenPanel));
			m_Document		 = (NWinFormDocument)m_InnerControl.m_Manager.m_Document;
			m_Interactivity	 = (NWinFormInteractivity)m_Document.m_Interactivity;
			m_Selection		 = (NWinFormSelection)m_Document.m_Selection;
			UpdateHitInfoRequirements();
		}

		/// <summary>
		/// Only the cached references are dropped; the hit info and requirements keep their
		/// contents.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers() {
			m_InnerControl	 = null;
			m_Document		 = null;
			m_Interactivity	 = null;
			m_Selection		 = null;
			m_Parent		 = null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects() {
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual INRebindableParent GetParent() {
			return m_Parent;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void SetParent(INRebindableParent parent) {
			m_Parent = parent;
		}

		/// <summary>
		/// Mouse event management
		/// </summary>
		public virtual void OnMouseDown(MouseEventArgs e) {
			// Clicks is 1 for a single press and 2 for a double click. Any other left-button
			// count, and the middle button, match no branch and are ignored.
			if (e.Button == MouseButtons.Left && e.Clicks == 1) {
				UpdateHitInfo(e,RecognizedMouseEvent.LeftMouseDown);
				ProcessLeftMouseDown();
			} else if (e.Button == MouseButtons.Left && e.Clicks == 2) {
				UpdateHitInfo(e,RecognizedMouseEvent.LeftMouseDoubleClick);
				ProcessLeftMouseDoubleClick();
			} else if (e.Button == MouseButtons.Right) {
				UpdateHitInfo(e,RecognizedMouseEvent.RightMouseDown);
				ProcessRightMouseDown();
			}
		}

		/// <summary>
		/// Every move counts as MouseDrag, whether or not a button is pressed, so hovering also
		/// refreshes the hit info and the cursor.
		/// </summary>
		public virtual void OnMouseMove(MouseEventArgs e) {
			UpdateHitInfo(e,RecognizedMouseEvent.MouseDrag);
			ProcessMouseDrag();
		}

		public virtual void OnMouseUp(MouseEventArgs e) {
			// Release of any button other than left or right is ignored.
			if (e.Button == MouseButtons.Left) {
				UpdateHitInfo(e,RecognizedMouseEvent.LeftMouseUp);
				ProcessLeftMouseUp();
			} else if (e.Button == MouseButtons.Right) {
				UpdateHitInfo(e,RecognizedMouseEvent.RightMouseUp);
				ProcessRightMouseUp();
			}
		}

		/// <summary>
		/// Order matters: hide the in-place editor, pick an operation, update the selection,
		/// optionally retry the pick, then start the operation and repaint.
		/// </summary>
		public virtual void ProcessLeftMouseDown() {
			// Hide the text box
			if (m_InnerControl.m_TextBox.Visible)
				m_InnerControl.HideTextBox(true);

			// We want to update the active operation only if no operation is in progress
			bool bActiveOperationUpdated = m_Interactivity.UpdateCurrentOperation(m_HitInfo);
			m_Selection.UpdateSelection(m_HitInfo);

			// Try the active operation if is the first time we look for that test
			if (!bActiveOperationUpdated) {
				// When the first lookup changed nothing, the hit info is rebuilt after the
				// selection update and the operation lookup is tried once more with that fresh
				// snapshot.
				UpdateHitInfo(m_HitInfo.m_MouseEventArgs,RecognizedMouseEvent.LeftMouseDown);
				m_Interactivity.UpdateCurrentOperation(m_HitInfo);
			}
			// Runs whether or not either lookup changed the operation.
			m_Interactivity.StartCurrentOperation(m_HitInfo);
			m_InnerControl.SmartRefresh();
		}

		/// <summary>
		/// Any running operation is ended first. The text box opens only if the Object hit test ran
		/// for double clicks and found something.
		/// </summary>
		public virtual void ProcessLeftMouseDoubleClick() {
			if (m_Interactivity.EndCurrentOperation(m_HitInfo))
				m_InnerControl.SmartRefresh();

			if (m_HitInfo.m_HitObject != null) {		
				m_InnerControl.ShowTextBox(m_HitInfo.m_HitObject);
			}	
		}

		/// <summary>
		/// A repaint happens only when EndCurrentOperation reports that something changed.
		/// </summary>
		public virtual void ProcessLeftMouseUp() {
			if (m_Interactivity.EndCurrentOperation(m_HitInfo))
				m_InnerControl.SmartRefresh();
		}

		/// <summary>
		/// The cursor is updated from the fresh hit info before dragging. The result of Drag
		/// decides whether to repaint. Exceptions are swallowed so a failing drag step does not
		/// escape the mouse handler.
		/// </summary>
		public virtual void ProcessMouseDrag() {
			try {
				UpdateCursor();
				bool bDirty = false;

				if (m_Interactivity.m_CurrentOperation != null) {
					bDirty = m_Interactivity.m_CurrentOperation.Drag(m_HitInfo);
					// The hit node is passed as sender; it is null unless Object or Node hit tests
					// were required for MouseDrag and found a node.
					if (m_Interactivity.m_CurrentOperation is NMoveResizeInteractivityOperation && UpdateStatusBar != null)
						UpdateStatusBar.Invoke(m_HitInfo.m_HitNode,new EventArgs());
				}

				if (bDirty)
					m_InnerControl.SmartRefresh();
			} catch (Exception) {}
		}

		/// <summary>
		/// Right press only closes the editor; selection and context menu wait for the release.
		/// </summary>
		public virtual void ProcessRightMouseDown() {
			if (m_InnerControl.m_TextBox.Visible)
				m_InnerControl.HideTextBox(true);
		}

		public virtual void ProcessRightMouseUp() {
			try {
				m_Interactivity.EndCurrentOperation(m_HitInfo);
				// Update the selection
				bool bSomethingHit = m_HitInfo.m_HitObject != null;
				bool bGotSelected  = bSomethingHit && m_HitInfo.m_HitObject.m_bSelected;

				// Selection changes only when an unselected object is hit, so right-clicking
				// inside an existing selection keeps it intact.
				if (bSomethingHit && !bGotSelected) {
					m_Selection.UpdateSelection(m_HitInfo);
					m_InnerControl.SmartRefresh();
				}

				if (!m_Interactivity.m_bEnableContextMenues)
					return;

				ContextMenu menu = null;
				// The handler receives the hit object, which is null over empty space; the menu is
				// shown at the client point rounded to integers.
				if (GetContextMenu != null) 
					menu = GetContextMenu(m_HitInfo.m_HitObject);

				if (menu != null)
					menu.Show(m_InnerControl,Point.Round(m_HitInfo.m_ptMouse));

			} catch (Exception) {}
		}

		/// <summary>
		/// After the reset, interactivity and then selection add their flags to the same object
		/// through ref.
		/// </summary>
		internal void UpdateHitInfoRequirements() {
			m_HitInfoRequirements.Reset();
			m_Interactivity.UpdateHitInfoRequirements(ref m_HitInfoRequirements);
			m_Selection.UpdateHitInfoRequiremetns(ref m_HitInfoRequirements);
		}

		/// <summary>
		/// The Object test sets bAnyHit even when nothing is found, so the typed Connector, Link
		/// and Node lookups run only when Object was not requested. Example: with Tracker|Node, a
		/// tracker lookup and a Node-masked lookup run and m_HitObject stays null.
		/// </summary>
		internal void UpdateHitInfo(MouseEventArgs e, RecognizedMouseEvent mouseevent) {
			HitInfoRequirements requirements = m_HitInfoRequirements.GetRequirementsForEvent(mouseevent);
			m_HitInfo.Reset();
			m_HitInfo.m_ptMouse			= new PointF(e.X,e.Y);
			// Snapping uses the grid's view-space conversion of the raw point.
			m_HitInfo.m_ptSnappedMouse	= m_Document.m_Grid.SnapViewPoint(m_HitInfo.m_ptMouse);
			m_HitInfo.m_MouseEventArgs	= e;
			m_HitInfo.m_HitTracker		= null;

			// Trackers are tested independently of objects, so both can be set at once.
			if ((requirements & HitInfoRequirements.Tracker) != 0) {
				m_HitInfo.m_HitTracker	= m_Document.m_ZOrder.GetFirstTrackerFromPoint(m_HitInfo.m_ptMouse,VisualObjectMask.All);
			}

			bool bAnyHit = false;
			if ((requirements & HitInfoRequirements.Object) != 0) {
				m_HitInfo.m_HitObject	= m_Document.m_ZOrder.GetFirstFromPoint(m_HitInfo.m_ptMouse,VisualObjectMask.All,false);
				bAnyHit = true;

				// Update types
				if (m_HitInfo.m_HitObject is NConnector) 
					m_HitInfo.m_HitConnector = (NConnector)m_HitInfo.m_HitObject;
				else if (m_HitInfo.m_HitObject is NLink) 
					m_HitInfo.m_HitLink	= (NLink)m_HitInfo.m_HitObject;
				else if (m_HitInfo.m_HitObject is NNode) 
					m_HitInfo.m_HitNode	= (NNode)m_HitInfo.m_HitObject;
			} 

			if ((requirements & HitInfoRequirements.Connector) != 0 && !bAnyHit) {
				m_HitInfo.m_HitConnector	= (NConnector)m_Document.m_ZOrder.GetFirstFromPoint(m_HitInfo.m_ptMouse,VisualObjectMask.Connector,false);
			}
			if ((requirements & HitInfoRequirements.Link) != 0 && !bAnyHit) {
				m_HitInfo.m_HitLink	= (NLink)m_Document.m_ZOrder.GetFirstFromPoint(m_HitInfo.m_ptMouse,VisualObjectMask.Link,false);
			}
			if ((requirements & HitInfoRequirements.Node) != 0 && !bAnyHit) {
				m_HitInfo.m_HitNode	= (NNode)m_Document.m_ZOrder.GetFirstFromPoint(m_HitInfo.m_ptMouse,VisualObjectMask.Node,false);
			}
		}

		/// <summary>
		/// Priority: the running operation's cursor, then the hovered tracker's, then the
		/// interactivity manager's default. Each one starts from Arrow and may replace it through
		/// ref.
		/// </summary>
		internal void UpdateCursor() {
			Cursor cursor = Cursors.Arrow;

			// Update cursor shape
			if (m_Interactivity.m_CurrentOperation != null) {
				m_Interactivity.m_CurrentOperation.GetCursor(ref cursor);
				m_InnerControl.Cursor = cursor;
			} else if (m_HitInfo.m_HitTracker != null) {
				m_HitInfo.m_HitTracker.GetCursor(ref cursor,m_HitInfo.m_ptMouse);
				m_InnerControl.Cursor = cursor;
			} else {
				m_Interactivity.GetCursor(ref cursor);
				m_InnerControl.Cursor = cursor;
			}
		}

		/// <summary>
		/// Visits each selected node and converts its view bounds, with every value rounded up by
		/// Ceiling, to screen coordinates.
		/// </summary>
		internal void UpdateAfterReversiblePaint() {
			// Update screen after node resizing or moving
			foreach (NNode node in m_Document.m_Selection.GetSelected(VisualObjectMask.Node)) {
				Rectangle rect = Rectangle.Ceiling(node.m_Bounds.View);
				m_InnerControl.RectangleToScreen(rect);
			}
		}
	}
}
