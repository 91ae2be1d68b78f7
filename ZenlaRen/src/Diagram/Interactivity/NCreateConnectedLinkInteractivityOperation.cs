/*
 * Lets the user drag from one node to another and joins the two with a line link. Start highlights
 * the source node, each Drag repaints the rubber band and moves the hover highlight to the node
 * under the pointer, and End adds a link from the source to the last hovered node. The link is
 * then selected and document bounds enforced. Dropping back on the source makes a self-loop only
 * if the drag first left it, which m_bLeftSourceShape tracks across the whole drag.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

using ZenlaRen.Utility;
using ZenlaRen.UIControls;
using ZenlaRen.Geometry;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.Diagram.Format;
using ZenlaRen.Diagram.Commands;
using ZenlaRen.Diagram.Trackers;

namespace ZenlaRen.Diagram.Interactivity
{
	internal class NCreateConnectedLinkInteractivityOperation : NCreateLinkInteractivityOperation
	{
		/// <summary>
		/// Node under the pointer as of the last Drag, shown hovered; null over empty space. End
		/// uses it as the link's destination, not the hit passed to End.
		/// </summary>
		[NonSerialized]
		internal NNode m_TargetNode;

		/// <summary>
		/// Latches true the first time the drag is over anything other than the source and stays
		/// true until the next Start. A plain click on a node therefore creates nothing.
		/// </summary>
		[NonSerialized]
		internal bool m_bLeftSourceShape;

		public NCreateConnectedLinkInteractivityOperation()
		{
			m_TargetNode = null;
		}

		public override void UpdateActivationRequirements(ref NHitInfoRequirements request)
		{
			// Presses must resolve nodes, since CanActivate accepts only a press that lands on a
			// node.
			request.m_LeftMouseDownRequirements |= HitInfoRequirements.Node;
		}

		public override void UpdateActiveRequirements(ref NHitInfoRequirements request)
		{
			request.m_MouseDragRequirements |= HitInfoRequirements.Node;
		}

		public override bool CanActivate(ZenlaRen.Diagram.WinForm.NMouseHitInfo state)
		{
			if (!base.CanActivate (state)) return false;
			return state.m_HitNode != null;
		}

		public override bool Start(NMouseHitInfo state)
		{
			base.Start (state);
			
			m_bLeftSourceShape = false;

			// Both start at the press point, so the first Drag has a previous rectangle to
			// invalidate.
			m_CurPoint = GetCurPoint();
			m_CurBounds = GetCurBounds();
			
			// Non-null here because CanActivate required a hit node.
			m_StartHit.m_HitNode.Hover = true;
			m_TargetNode = null;

			return true;
		}

		public override bool Drag(NMouseHitInfo state)
		{
			base.Drag (state);
			m_CurPoint = GetCurPoint();

			// Invalidate the old area before replacing it and the new area after, so the previous
			// preview is erased and the new one drawn.
			m_InnerControl.AccumulateInvalidRect(m_CurBounds);
			m_CurBounds = GetCurBounds();
			m_InnerControl.AccumulateInvalidRect(m_CurBounds);
			
			UpdateTargetShape();
			return true;
		}

		public override bool End(NMouseHitInfo state)
		{
			try
			{
				base.End (state);
				m_InnerControl.AccumulateInvalidRect(m_CurBounds);

				m_StartHit.m_HitNode.Hover = false;

				if (m_TargetNode == null)
					return true;

				m_TargetNode.Hover = false;

				NLineLink LineLink;
			
				// Released on the source: nothing is made unless the drag left it; otherwise a
				// reflexive line is added and rerouted.
				if (m_TargetNode == m_StartHit.m_HitNode)
				{
					if (!m_bLeftSourceShape)
						return true;

					LineLink = m_Document.Links.AddReflexiveLine (m_TargetNode);
					LineLink.Reroute();
				}
				else
				{
					LineLink = m_Document.Links.AddLine (m_StartHit.m_HitNode, m_TargetNode);
				}

				m_Document.Selection.Select(LineLink, false);
				m_Document.EnforceBoundsMode();
			}
			catch (System.Exception)
			{
			}
		
			return true;
		}

		public override bool Rollback()
		{
			return true;
		}

		public override bool GetCursor(ref System.Windows.Forms.Cursor cursor)
		{
			// Not active: returns false and sets no cursor. Active: No over empty space, No over
			// the source until the drag has left it, Hand over any other node.
			if (!m_bActive) return false;
		
			if (m_CurHit.m_HitNode == null)
			{
				cursor = System.Windows.Forms.Cursors.No;
				return true;
			}

			if (m_StartHit.m_HitNode == m_CurHit.m_HitNode)
			{
				cursor = m_bLeftSourceShape?System.Windows.Forms.Cursors.Hand:System.Windows.Forms.Cursors.No;
				return true;
			}

			cursor = System.Windows.Forms.Cursors.Hand;
			return true;
		}

		internal void UpdateTargetShape()
		{
			// Clear the old target's highlight unless it is still under the pointer or is the
			// source, whose highlight lasts the whole drag.
			if (m_TargetNode != null && m_TargetNode != m_CurHit.m_HitNode && m_TargetNode != m_StartHit.m_HitNode)
				m_TargetNode.Hover = false;

			m_TargetNode = m_CurHit.m_HitNode;
			
			// Any hit other than the source sets the flag, including null. Example: source A, drag
			// over empty space (null != A) sets it, and returning to A keeps it true.
			if (!m_bLeftSourceShape)
				m_bLeftSourceShape = !(m_TargetNode ==m_StartHit.m_HitNode);

			if (m_TargetNode != null)
				m_TargetNode.Hover = true;
		}
	}
}
