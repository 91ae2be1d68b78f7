/*
 * Runs a left-button drag that starts on a tracker or a link and moves a gripper, translates the
 * selected nodes, or resizes through the hit tracker. Start picks the mode: the hit tracker's own
 * mode, or Translate when only a link was hit with no tracker. Drag and End then act on that mode.
 * Node start, drag and end events go to the document along the way. In MoveGripper mode it also
 * keeps a hover highlight on the connectable node under the mouse, and End clears that highlight.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.Trackers;
using ZenlaRen.Geometry;
using ZenlaRen.Diagram.Interactivity;
using ZenlaRen.Diagram.WinForm;

namespace ZenlaRen.Diagram.Interactivity
{
	internal class NMoveResizeInteractivityOperation : NInteractivityOperation
		{
		/// <summary>
		/// Not read or written by any method here apart from the constructor reset.
		/// </summary>
		internal RectangleF m_SelectionRectangle;
		internal TrackerMode m_Mode;
		/// <summary>
		/// Tracker that was hit at Start, or null when the drag began on a link; Drag and End act
		/// through it.
		/// </summary>
		internal NTrackerBase m_MasterTracker;
		[NonSerialized]
		internal NNode m_TargetNode;

		public NMoveResizeInteractivityOperation()
			: base()
		{
			m_Cursor = Cursors.Arrow;
			m_Mode = TrackerMode.Disabled;
			m_SelectionRectangle = RectangleF.Empty;
			m_TargetNode = null;
		}
		
		/// <summary>
		/// Asks hit testing to report trackers and links on left mouse down, because CanActivate
		/// inspects both.
		/// </summary>
		public override void UpdateActivationRequirements(ref NHitInfoRequirements request)
		{
			request.m_LeftMouseDownRequirements |= HitInfoRequirements.Tracker;
			request.m_LeftMouseDownRequirements |= HitInfoRequirements.Link;
		}

		public override bool CanActivate(NMouseHitInfo state)
		{
			if (!base.CanActivate(state))
				return false;

			return (state.m_HitTracker != null || state.m_HitLink != null);
		}

		public override void Paint(RenderPass pass, Graphics g)
		{
			if (m_Mode == TrackerMode.Translate)
				m_Document.m_arrNodeTrackers.PaintCurBounds(g, GetTrackingPen());
		}

		/// <summary>
		/// The mode must be decided first, since every later Drag and End call branches on m_Mode.
		/// </summary>
		public override bool Start(NMouseHitInfo state)
		{
			base.Start(state);
			m_TargetNode = null;

			if (state.m_HitTracker != null)
			{
				m_MasterTracker = state.m_HitTracker;

				// The cursor is read for the press point before the tracker's own Start runs.
				m_MasterTracker.GetCursor(ref m_Cursor, state.m_ptMouse);
				m_MasterTracker.Start(state.m_ptMouse);

				m_Mode = m_MasterTracker.Mode;
			}
			else
			{
				m_MasterTracker = null;
				// A link hit without a tracker always translates the selection.
				m_Mode = TrackerMode.Translate;
			}
            
			switch (m_Mode)
			{
				case TrackerMode.Translate:
                    m_Document.m_arrNodeTrackers.StartTranslation(state.m_ptSnappedMouse);

					// Events name the most recently selected node; nothing is fired if no node is
					// selected.
					NNode theNode = (NNode) m_Document.m_Selection.GetLastSelected(VisualObjectMask.Node);
					if (theNode != null) {
						m_Document.FireStartTranslateNode(theNode);
					}
					break;

				case TrackerMode.Resize:
					NNode theNode2 = (NNode) m_Document.m_Selection.GetLastSelected(VisualObjectMask.Node);
					if (theNode2 != null) {
						m_Document.FireStartResizeNode(theNode2);
					}
					break;
			}

			
			return true;
		}

		/// <summary>
		/// Every snapped drag step goes to the tracker or the node tracker collection, based on the
		/// mode from Start.
		/// </summary>
		public override bool Drag(NMouseHitInfo state)
		{
			base.Drag(state);

			// Only Control held alone skips the step and returns false; Control plus another
			// modifier does not.
			if (Control.ModifierKeys == Keys.Control)
				return false;

			switch (m_Mode)
			{
				case TrackerMode.MoveGripper:
					// Invalidating the bounds before and after the move repaints both where the
					// tracker was and where it now is.
					m_InnerControl.AccumulateInvalidRect(m_MasterTracker.GetTrackerBounds());
					m_MasterTracker.Move(state.m_ptSnappedMouse);
					m_MasterTracker.m_bDirty = true;
					m_InnerControl.AccumulateInvalidRect(m_MasterTracker.GetTrackerBounds());
					
					UpdateTargetShape();
					break;

				case TrackerMode.Translate:
					m_Document.m_arrNodeTrackers.Translate(state.m_ptSnappedMouse);

					if (m_MasterTracker != null && m_MasterTracker.Target is NNode)
						m_Document.FireDragTranslateNode((NNode) m_MasterTracker.Target);
					break;

				// Resize mode only comes from a hit tracker's mode, so m_MasterTracker is set in
				// this branch.
				case TrackerMode.Resize:
					m_InnerControl.AccumulateInvalidRect(m_MasterTracker.GetTrackerBounds());
					m_MasterTracker.Resize(state.m_ptSnappedMouse);
					m_MasterTracker.m_bDirty = true;
					m_InnerControl.AccumulateInvalidRect(m_MasterTracker.GetTrackerBounds());

					if (m_MasterTracker != null && m_MasterTracker.Target is NNode)
						m_Document.FireDragResizeNode((NNode) m_MasterTracker.Target);
					break;
			}

			return true;
		}

		/// <summary>
		/// Uses the last hit stored in m_CurHit, not the state argument, to finish the tracker and
		/// the translation.
		/// </summary>
		public override bool End(NMouseHitInfo state)
		{
			base.End(state);
			
			if (m_MasterTracker != null)
				m_MasterTracker.End(m_CurHit.m_ptSnappedMouse);

			// Drops the hover highlight that UpdateTargetShape may have left on a node.
			if (m_TargetNode != null)
				m_TargetNode.Hover = false;

			if (m_Mode == TrackerMode.Translate)
			{
				m_Document.m_arrNodeTrackers.EndTranslation(m_CurHit.m_ptSnappedMouse);
				
				if (m_MasterTracker != null && m_MasterTracker.Target is NNode)
					m_Document.FireEndTranslateNode((NNode) m_MasterTracker.Target);
			}
			else
				if (m_Mode == TrackerMode.Resize)
			{
				if (m_MasterTracker != null && m_MasterTracker.Target is NNode)
					m_Document.FireEndResizeNode((NNode) m_MasterTracker.Target);
			}

			// Clean-up that runs whatever the mode was.
			m_InnerControl.m_AutoScroller.Reset();
			m_Document.EnforceBoundsMode();
			return true;
		}

		/// <summary>
		/// Ends the node translation at the last hit point, whatever mode is active.
		/// </summary>
		public override bool Rollback()
		{
			m_Document.m_arrNodeTrackers.EndTranslation(m_CurHit.m_ptSnappedMouse);
			return true;
		}

		public override bool GetCursor(ref Cursor cursor)
		{
			if (!m_bActive || m_MasterTracker == null)
				return false;

			m_MasterTracker.GetCursor(ref cursor, m_CurHit.m_ptSnappedMouse);
			return true;
		}

		public override bool RequiresTrackers()
		{
			return true;
		}

		/// <summary>
		/// A hit tracker keeps the selection as it is. Otherwise the first hit among node, link and
		/// connector is selected, and each kind that was missed is cleared. An already selected hit
		/// object also stays as it is.
		/// </summary>
		public override void ProcessSingleSelect(NMouseHitInfo info)
		{
			if (info.m_HitTracker != null)
				return;

			if (info.m_HitNode != null)
			{
				if (info.m_HitNode.Selected)
					return;

				m_Document.Selection.Select(info.m_HitNode, false);
				return;
			}
			else
			{
				m_Document.Selection.DeselectAll(VisualObjectMask.Node);
				if (info.m_HitLink != null)
				{
					if (info.m_HitLink.Selected)
						return;

					m_Document.Selection.Select(info.m_HitLink, false);
					return;
				}
				else
				{
					m_Document.Selection.DeselectAll(VisualObjectMask.Link);
					if (info.m_HitConnector != null)
					{
						if (info.m_HitConnector.Selected)
							return;

						m_Document.Selection.Select(info.m_HitConnector, false);
						return;
					}
					{
						// Runs only when no node, link or connector was hit, so every kind ends up
						// deselected.
						m_Document.Selection.DeselectAll(VisualObjectMask.Connector);
						return;
					}
				}
			}
		}
		
		/// <summary>
		/// Clears the old hover first so that at most one node is highlighted at a time.
		/// </summary>
		internal void UpdateTargetShape()  
		{
			if (m_TargetNode != null)
				m_TargetNode.Hover = false;

			if (m_Mode == TrackerMode.MoveGripper)
				m_TargetNode = (NNode) m_Document.m_ZOrder.GetFirstFromPoint(m_CurHit.m_ptMouse, VisualObjectMask.Node, false);
			else
				m_TargetNode = null;
			
			// A node that is found but not connectable becomes the target without a highlight.
			if (m_TargetNode != null && m_TargetNode.m_bConnectable)
				m_TargetNode.Hover = true;
		}
	}
}
