using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenlaRen.Geometry;
using ZenlaRen.History;
using ZenlaRen.Utility;
 
namespace ZenlaRen.Diagram.Trackers 
{
	/// <summary>
	/// *  *  *  *  For internal use only -- FOR INTERNAL USE ONLY  *  *  *  *
	/// The NNodeTrackerCollection class is an internally created collection
	/// of rectangular trackers attached to NNodes.
	/// </summary>
	internal class NNodeTrackerCollection : NTrackerCollection
	{
		// The links that move along with the translated nodes.
		internal ArrayList m_arrSlaveLinks;

		// The connectors that move along with the translated nodes.
		internal ArrayList m_arrSlaveConnectors;

		// the selected nodes
		internal ArrayList m_arrTranslatedNodes;
		// the model and view bounds of all of the translated nodes
		internal NMVRectangle m_NodesBounds;
		// the view bounds of the rectangle for InvalidRect optimization
		internal NMVRectangle m_MoveBounds;

		// determined by the fixed point on each translated node in model coordinates
		internal float m_fLeftOffsetMC;
		/// <summary>
		/// Together the four offsets give the distance from the drag point to each edge of the
		/// combined bounds, so the bounds can be rebuilt from the drag point.
		/// </summary>
		internal float m_fRightOffsetMC;
		internal float m_fTopOffsetMC;
		internal float m_fBottomOffsetMC;

		// determined by the fixed point on each translated node in view coordinates
		internal float m_fLeftOffsetVC;
		internal float m_fRightOffsetVC;
		internal float m_fTopOffsetVC;
		internal float m_fBottomOffsetVC;

		/// <summary>
		/// The drag point of the previous Translate call, kept in both model and view space; each
		/// new delta is measured from it.
		/// </summary>
		internal NMVPoint m_ptOld;

		// true if more than one node is selected
		internal bool m_bMultipleTranslate;
		// true if we have modified any data
		internal bool m_bTranslating;

		// true if ALL the selected nodes are moveable in the X direction
		internal bool m_bXMoveable;
		// true if ALL the selected nodes are moveable in the Y direction
		internal bool m_bYMoveable;


		public NNodeTrackerCollection()
		{
			m_arrSlaveLinks = new ArrayList();
			m_arrSlaveConnectors = new ArrayList();

			m_arrTranslatedNodes = new ArrayList();

			m_NodesBounds = new NMVRectangle();
			m_MoveBounds = new NMVRectangle();
			// Held suspended so that setting the view rectangle does not recompute the model
			// rectangle, except where CalculateMoveBounds unsuspends it on purpose.
			m_MoveBounds.SuspendUpdate = true;

			m_ptOld = new NMVPoint();
			// Held suspended between updates so that writing one coordinate space does not
			// overwrite the other.
			m_ptOld.SuspendUpdate = true;
		}

		#region INRebindable Members
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void UpdateBackpointers(INRebindableParent parent)
		{
			// The base call sets m_Document, which the mapper assignments below read, so it must
			// run first.
			base.UpdateBackpointers (parent);
			
			// make sure these properties are also updated
			m_NodesBounds.m_Mapper = m_Document.m_Mapper;
			m_MoveBounds.m_Mapper = m_Document.m_Mapper;
			m_ptOld.m_Mapper = m_Document.m_Mapper;
		}
		#endregion


		internal NRectTracker GetFirstResizingTracker()
		{
			foreach(NRectTracker tracker in this)
			{
				if (tracker.Mode == TrackerMode.Resize)
					return tracker;
			}
			return null;
		}


		/// <summary>
		/// Order matters: nodes must be gathered before slave objects, bounds before offsets, and
		/// m_ptOld must be set before CalculateOriginOffsets reads it.
		/// </summary>
		internal void StartTranslation(PointF ptStart)
		{
			// save the old point
			m_ptOld.SuspendUpdate = false;
			m_ptOld.View = ptStart;
			m_ptOld.SuspendUpdate = true;

			RebuildTranslatedNodes();
			RebuildSlaveObjects();
			SuspendSlaveObjects(true);

			CalculateNodesBounds();
			CalculateMoveBounds();
			CalculateOriginOffsets();
			CalculateMoveability();

			// Only a drag of more than one node shows the combined selection frame in
			// PaintCurBounds.
			m_bMultipleTranslate = (m_arrTranslatedNodes.Count > 1);
			m_bTranslating = false;
		}


		internal void Translate(PointF ptMove)
		{
			// first see if we have made no change since the last translate
			if (ptMove.Equals(m_ptOld.View))
				return;

			// make sure at least one direction is moveable
			if (!m_bXMoveable && !m_bYMoveable)
				return;

			// History is recorded once per drag, and only when a move actually happens, so a click
			// without motion leaves no undo entry.
			if (!m_bTranslating)
			{
				RecordHistory();
				m_bTranslating = true;
			}

			// update the original view bounds of all nodes and slave objects
			m_Manager.AccumulateInvalidRect(m_MoveBounds.m_View);

			NMVTranslateInfo info = GenerateTranslateInfo(ptMove);
			if (info == null)
				return;		// nothing to move!

			// Slave objects move before the nodes, while their cascade updates are still
			// suspended, so the attached links are not rerouted twice during one step.
			TranslateSlaveObjects(info);

			foreach (NNode node in m_arrTranslatedNodes)
				node.Translate(info);

			foreach (NNode node in m_arrTranslatedNodes)
				node.StartCascadeUpdate();

			m_MoveBounds.Translate(info);
			m_NodesBounds.Translate(info);

			// m_ptOld is rebuilt from the bounds and not copied from ptMove, so when the bounds
			// hit the page edge the drag point stays pinned to the bounds. Example: bounds left
			// 100 with a left offset of 15 gives 115.
			m_ptOld.m_Model = new PointF(m_NodesBounds.Model.X + m_fLeftOffsetMC,
				m_NodesBounds.Model.Y + m_fTopOffsetMC);
			m_ptOld.m_View = new PointF(m_NodesBounds.View.X + m_fLeftOffsetVC,
				m_NodesBounds.View.Y + m_fTopOffsetVC);

			// update the NEW view bounds of all nodes and slave objects
			m_Manager.AccumulateInvalidRect(m_MoveBounds.m_View);
		}

		internal void EndTranslation(PointF ptEnd)
		{
			// Cascade updates are turned back on before the invalidate and the bounds check, so
			// links settle into their final shape.
			SuspendSlaveObjects(false);
			m_bTranslating = false;
			// update all the slave object dirty rects before recalculating them
			m_Manager.AccumulateInvalidRect(m_MoveBounds.m_View);

			// make sure the node is entirely inside the document's bounds
			m_Document.EnforceBoundsMode();
		}

		public override void DeleteObsoleteTrackers()
		{
			// Goes backwards so that RemoveAt does not shift the trackers still to be visited.
			for (int i = Count - 1; i >= 0; i--)
			{
				// Indexes m_Document.m_arrNodeTrackers and not this collection, so the two must
				// hold the same trackers in the same order.
				NTrackerBase tracker = (NTrackerBase)m_Document.m_arrNodeTrackers[i];
				NVisualObject nv = (NVisualObject)tracker.Target;
				if (!nv.m_bSelected)
				{
					nv.SetTracker(null);
					RemoveAt(i);
					m_Manager.AccumulateInvalidRect(new NGRectangle(tracker.GetTrackerBounds()));
				}
			}
		}

		public override void CreateMissingTrackers()
		{
			ArrayList arrNodes = m_Document.m_Selection.GetSelected(VisualObjectMask.Node);
			foreach (NNode node in arrNodes)
			{
				if (node.GetTracker() == null)
				{
					// need a new one
					NRectTracker tracker = new NRectTracker(m_Manager);
					tracker.Target = node;
					tracker.UpdateFromTarget();
					node.SetTracker(tracker);

					Add(tracker);
					tracker.m_bInitialized = true;

					m_Manager.AccumulateInvalidRect(new NGRectangle(tracker.GetTrackerBounds()));
				}
			}
		}

		// paint the TOTAL invalidated rect of all the nodes -- the selection frame that
		// the user sees when more than one node is being moved
		internal void PaintCurBounds(Graphics g, Pen pen)
		{
			if (!m_bMultipleTranslate || !m_bTranslating)
				return;

			Rectangle rect = Rectangle.Round(m_NodesBounds.View);
			g.DrawRectangle(pen, rect);
		}


		// make a collection of nodes which includes the "child" nodes
		internal void RebuildTranslatedNodes()
		{
			m_arrTranslatedNodes.Clear();

			ArrayList arrSelectedNodes = m_Document.m_Selection.GetSelected(VisualObjectMask.Node);
			foreach (NNode node in arrSelectedNodes)
			{
				// Skips nodes already added as children of an earlier selected node, so no node is
				// moved twice.
				if (!m_arrTranslatedNodes.Contains(node))
				{
					m_arrTranslatedNodes.Add(node);
					node.AppendTranslatedNodes(m_arrTranslatedNodes);
				}
			}
		}

		internal void RebuildSlaveObjects()
		{
			m_arrSlaveLinks.Clear();
			m_arrSlaveConnectors.Clear();

			// pick up all the links
			ArrayList arrLinks = null;

			// first, all links between the translated nodes
			for (int i = 0; i < m_arrTranslatedNodes.Count; ++i)
			{
				NNode node1 = (NNode)m_arrTranslatedNodes[i];

				// first get any looping links from the first node to itself
				arrLinks = m_Document.GetLinksBetweenNodes(node1, node1);
				m_arrSlaveLinks.AddRange(arrLinks);

				// then get any links between each subsequent pair
				for (int j = i + 1; j < m_arrTranslatedNodes.Count; ++j)
				{
					NNode node2 = (NNode)m_arrTranslatedNodes[j];

					ArrayList arrLinks2 = m_Document.GetLinksBetweenNodes(node1, node2);
					m_arrSlaveLinks.AddRange(arrLinks2);
				}
			}

			// then, all links which either start or end on a translated node
			foreach (NNode node in m_arrTranslatedNodes)
			{
				// get any links which start on a translated node and
				// which end on a pint rather than on a node
				ArrayList links = node.GetOutgoingLinks();
				foreach (NLink link in links)
				{
					// Only links whose other end is a free point; links to an unselected node are
					// excluded so that they stretch instead of moving whole.
					if (link.GetToNode() == null && !m_arrSlaveLinks.Contains(link))
						m_arrSlaveLinks.Add(link);
				}

				// get any links which end on a translated node and
				// which start on a pint rather than on a node
				links = node.GetIncomingLinks();
				foreach (NLink link in links)
				{
					if (link.GetFromNode() == null && !m_arrSlaveLinks.Contains(link))
						m_arrSlaveLinks.Add(link);
				}
			}

			// and also all the selected links that don't end on a node
			ArrayList arrSelectedLinks = m_Document.m_Selection.GetSelected(VisualObjectMask.Link);
			foreach (NLink link in arrSelectedLinks)
			{
				if (link.GetFromNode() == null && link.GetToNode() == null && !m_arrSlaveLinks.Contains(link))
					m_arrSlaveLinks.Add(link);
			}

			// Go through all the links to initialize m_arrSlaveConnectors.
			foreach (NLink link in m_arrSlaveLinks)
			{
				NConnector connector = link.GetFromConnector();

				// Only connectors owned by this link, as marked by m_LinkId, are translated;
				// connectors on nodes move with the node.
				if (connector.m_LinkId == link.m_UID)
					m_arrSlaveConnectors.Add(connector);

				connector = link.GetToConnector();

				if (connector.m_LinkId == link.m_UID)
					m_arrSlaveConnectors.Add(connector);
			}
		}

		internal void SuspendSlaveObjects(bool bSuspend)
		{
			foreach (NConnector connector in m_arrSlaveConnectors)
				connector.SuspendCascadeUpdate(bSuspend);

			foreach (NLink link in m_arrSlaveLinks)
				link.SuspendCascadeUpdate(bSuspend);
		}


		internal void TranslateSlaveObjects(NMVTranslateInfo info)
		{
			foreach (NConnector connector in m_arrSlaveConnectors)
				connector.Translate(info);

			foreach (NLink link in m_arrSlaveLinks)
				link.Translate(info);
		}


		internal void CalculateNodesBounds()
		{
			// first, figure out the union of all the model bounds of all  nodes and slave links
			m_NodesBounds.SuspendUpdate = true;

			// With no nodes and no slave links the bounds stay empty.
			m_NodesBounds.m_Model = NGRectangle.Empty();
			// first, initialize to the first node bounds
			bool bFirst = true;

			// first the nodes
			foreach (NNode node in m_arrTranslatedNodes)
			{
				if (bFirst)
				{
					// Copied so that later Union calls do not change the node's own bounds.
					m_NodesBounds.m_Model = new NGRectangle(node.m_Bounds.Model);
					bFirst = false;
				}
				else
				{
					m_NodesBounds.m_Model.Union(node.m_Bounds.m_Model);
				}
			}

			// then the slave links
			foreach (NLink link in m_arrSlaveLinks)
			{
				if (bFirst)
				{
					m_NodesBounds.m_Model = new NGRectangle(GetLinkBounds(link));
					bFirst = false;
				}
				else
				{
					m_NodesBounds.m_Model.Union(new NGRectangle(GetLinkBounds(link)));
				}
			}

			m_NodesBounds.SuspendUpdate = false;
			m_NodesBounds.UpdateViewFromModel();
		}

		// this is the link bounds + any offset point
		private RectangleF GetLinkBounds(NLink link)
		{
			RectangleF rc = link.m_Bounds.Model;
			// expand to include the "moving" point so the bounds
			// aren't modified as it is being moved
			NConnector connector = link.GetToConnector();

			if (connector != null)
			{
				PointF ptOffset = connector.GetPoint();

				// convert to world coords
				ptOffset = m_Document.Mapper.View2Model(ptOffset);

				// Grows the rectangle to take in the target connector's point. Example: X 10,
				// width 50, point X 80 gives width 70.
				if (ptOffset.X < rc.X)
				{
					float sub = rc.X - ptOffset.X;
					rc.X -= sub;
					rc.Width += sub;
				}
				else if (ptOffset.X > rc.X + rc.Width)
				{
					float sub = ptOffset.X - rc.X;
					rc.Width = sub;
				}

				if (ptOffset.Y < rc.Y)
				{
					float sub = rc.Y - ptOffset.Y;
					rc.Y -= sub;
					rc.Height += sub;
				}
				else if (ptOffset.Y > rc.Y + rc.Height)
				{
					float sub = ptOffset.Y - rc.Y;
					rc.Height = sub;
				}
			}
			return rc;
		}

		internal void CalculateMoveBounds()
		{
			// The view rectangle is built first and the model rectangle is derived from it once at
			// the end.
			m_MoveBounds.m_View.RectF = RectangleF.Empty;
			// first, initialize to the first node bounds
			bool bFirst = true;

			ArrayList arrAll = new ArrayList();
			arrAll.AddRange(m_arrTranslatedNodes);
			arrAll.AddRange(m_arrSlaveConnectors);
			arrAll.AddRange(m_arrSlaveLinks);

			foreach (NVisualObject obj in arrAll)
			{
				if (bFirst)
				{
					// The new one
					m_MoveBounds.View = obj.m_DirtyRect;
					bFirst = false;
				}
				else
				{
					// let the NGRectangle class worry about unioning
					m_MoveBounds.View = RectangleF.Union(m_MoveBounds.m_View.RectF, obj.m_DirtyRect);
				}
			}

			// The update is briefly enabled so the model is derived once, then the view alone is
			// inflated by the gripper margin so grippers are repainted.
			m_MoveBounds.SuspendUpdate = false;
			m_MoveBounds.UpdateModelFromView();
			m_MoveBounds.SuspendUpdate = true;
			m_MoveBounds.m_View.Inflate(NGripper.s_fSize + 2, NGripper.s_fSize + 2);
		}

		internal void CalculateOriginOffsets()
		{
			// Example: drag at X 120 with bounds from 100 to 300 gives a left offset of 20 and a
			// right offset of 180.
			m_fLeftOffsetMC = m_ptOld.Model.X - m_NodesBounds.Model.Left;
			m_fRightOffsetMC = m_NodesBounds.Model.Right - m_ptOld.Model.X;
			m_fTopOffsetMC = m_ptOld.Model.Y - m_NodesBounds.Model.Top;
			m_fBottomOffsetMC = m_NodesBounds.Model.Bottom - m_ptOld.Model.Y;

			m_fLeftOffsetVC = m_ptOld.View.X - m_NodesBounds.View.Left;
			m_fRightOffsetVC = m_NodesBounds.View.Right - m_ptOld.View.X;
			m_fTopOffsetVC = m_ptOld.View.Y - m_NodesBounds.View.Top;
			m_fBottomOffsetVC = m_NodesBounds.View.Bottom - m_ptOld.View.Y;
		}

		internal void CalculateMoveability()
		{
			// A single fixed node blocks that axis for the whole group.
			m_bXMoveable = true;
			m_bYMoveable = true;

			foreach (NNode node in m_arrTranslatedNodes)
			{
				if (!node.IsXMoveable())
					m_bXMoveable = false;
				if (!node.IsYMoveable())
					m_bYMoveable = false;
			}
		}


		internal NMVTranslateInfo GenerateTranslateInfo(PointF ptView)
		{
			// first convert the view point to a model point
			PointF ptModel = m_Document.m_Mapper.View2Model(ptView);

			// check the bounds property and see if we cross any document bounds
			NNodeSnapInfo info = GenerateSnapInfo(ptModel);

			// generate deltaX and deltaY, given the current point and possible document bounds
			SizeF sizeMC = GenerateModelDelta(info, ptModel);

			// generate deltaXView and deltaYView, given the current point and possible document bounds
			SizeF sizeVC = GenerateViewDelta(info, ptView);

			// remove components which aren't moving
			if (!m_bXMoveable)
			{
				sizeMC.Width = 0;
				sizeVC.Width = 0;
			}

			if (!m_bYMoveable)
			{
				sizeMC.Height = 0;
				sizeVC.Height = 0;
			}

			// decide which direction is sufficiently radical to
			// overcome rounding errors and fire off an event
			// when there's no change
			if (sizeMC.Width == 0 && sizeMC.Height == 0)
				return null;	// nothing to move!!  Don't fire an event!!

			// pass it back along to all the MOVING protocols for everyone to utilize
			// for minute by minute updates during a (long?) move operation
			NMVTranslateInfo moveData = new NMVTranslateInfo();

			moveData.m_dx = sizeMC.Width;
			moveData.m_dy = sizeMC.Height;
			moveData.m_matrix.Translate(sizeMC.Width, sizeMC.Height);

			moveData.m_dxView = sizeVC.Width;
			moveData.m_dyView = sizeVC.Height;
			moveData.m_matrixView.Translate(sizeVC.Width, sizeVC.Height);

			return moveData;
		}

		internal NNodeSnapInfo GenerateSnapInfo(PointF ptModel)
		{
			NNodeSnapInfo info = new NNodeSnapInfo();

			// check the document's bounds property
			if (m_Document.m_bAllowOutsideNodes)
				return info;

			// True when moving the drag point here would push the bounds past that page edge,
			// given the drag point's distance to each edge.
			if (ptModel.X < m_Document.Bounds.Left + m_fLeftOffsetMC)
				info.m_bSnapLeft = true;
			if (ptModel.X > m_Document.Bounds.Right - m_fRightOffsetMC)
				info.m_bSnapRight = true;
			if (ptModel.Y < m_Document.Bounds.Top + m_fTopOffsetMC)
				info.m_bSnapTop = true;
			if (ptModel.Y > m_Document.Bounds.Bottom - m_fBottomOffsetMC)
				info.m_bSnapBottom = true;

			return info;
		}

		internal SizeF GenerateModelDelta(NNodeSnapInfo info, PointF ptModel)
		{
			// first, generate the desired delta in both directions
			SizeF sizeMC = new SizeF(
				ptModel.X - m_ptOld.Model.X,
				ptModel.Y - m_ptOld.Model.Y);

			// override this delta if they seem to be out of bounds
			if (info.m_bSnapLeft)
				sizeMC.Width = m_Document.Bounds.Left - m_NodesBounds.Model.Left;

			if (info.m_bSnapRight)
				sizeMC.Width = m_Document.Bounds.Right - m_NodesBounds.Model.Right;

			if (info.m_bSnapTop)
				sizeMC.Height = m_Document.Bounds.Top - m_NodesBounds.Model.Top;

			if (info.m_bSnapBottom)
				sizeMC.Height = m_Document.Bounds.Bottom - m_NodesBounds.Model.Bottom;

			return sizeMC;
		}

		internal SizeF GenerateViewDelta(NNodeSnapInfo info, PointF ptView)
		{
			// View snapping uses the client rectangle, so it has to line up with the model-space
			// document bounds for both deltas to agree.
			System.Drawing.RectangleF rcBounds = m_Document.GetClientRect();

			// now generate the viewspace delta based on the original inputs
			// override the individual components which are getting bounds checked
			SizeF sizeVC = new SizeF(
				ptView.X - m_ptOld.View.X,
				ptView.Y - m_ptOld.View.Y);

			if (info.m_bSnapLeft)
				sizeVC.Width = rcBounds.Left - m_NodesBounds.View.Left;

			if (info.m_bSnapRight)
				sizeVC.Width = rcBounds.Right - m_NodesBounds.View.Right;

			if (info.m_bSnapTop)
				sizeVC.Height = rcBounds.Top - m_NodesBounds.View.Top;

			if (info.m_bSnapBottom)
				sizeVC.Height = rcBounds.Bottom - m_NodesBounds.View.Bottom;

			return sizeVC;
		}

		internal void RecordHistory()
		{
			// All fields are recorded in one batch, so one undo step restores the whole move.
			m_Document.m_History.StartBatch(NDocumentHistory.s_sTranslateNodes);

			// Go through all the nodes.
			foreach (NNode node in m_arrTranslatedNodes)
			{
				m_Document.m_History.RecordPropertyChange(node, "m_Bounds",
					FieldCategoryMask.Node);
			}

			// Go through all the links
			foreach (NLink link in m_arrSlaveLinks)
			{
				m_Document.m_History.RecordPropertyChange(link, "m_Points",
					FieldCategoryMask.Node);
			}

			// Go through all the connectors.
			// To translate a connector, we only need to translate the disconnected connectors.
			foreach (NConnector connector in m_arrSlaveConnectors)
			{
				// Connected connectors are left out; they are placed again from their node.
				if (connector.m_Mode == ConnectorMode.Disconnected)
				{
					m_Document.m_History.RecordPropertyChange(connector, "m_Location",
						FieldCategoryMask.Node);
				}
			}

			m_Document.m_History.EndBatch();
		}
	}
}
