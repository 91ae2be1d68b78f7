/*
 * Lets the user draw a free-standing line link by dragging across empty canvas. It activates only
 * when the press misses every node, and Drag repaints the rubber band. On release End converts the
 * snapped start and end points from view to model coordinates and adds a line between them, unless
 * the release is over a node. The new link is selected and document bounds are enforced.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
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
	internal class NCreateDisconnectedLinkInteractivityOperation : NCreateLinkInteractivityOperation
	{
		[NonSerialized]
		internal NNode m_TargetNode;

		[NonSerialized]
		internal bool m_bLeftSourceShape;

		public NCreateDisconnectedLinkInteractivityOperation()
		{

		}

		public override void UpdateActivationRequirements(ref NHitInfoRequirements request)
		{
			request.m_LeftMouseDownRequirements |= HitInfoRequirements.Node;
		}

		public override void UpdateActiveRequirements(ref NHitInfoRequirements request)
		{
			request.m_MouseDragRequirements |= HitInfoRequirements.Node;
		}

		public override bool CanActivate(ZenlaRen.Diagram.WinForm.NMouseHitInfo state)
		{
			if (!base.CanActivate (state)) return false;
			// The opposite test to the connected-link operation: only a press on empty space
			// starts this one.
			return state.m_HitNode == null;
		}

		public override bool Start(NMouseHitInfo state)
		{
			base.Start (state);
			
			// After base.Start the start and current hits are equal, so the first bounds cover
			// just the press point inflated by 3.
			m_CurPoint = GetCurPoint();
			m_CurBounds = GetCurBounds();
			
			return true;
		}

		public override bool Drag(NMouseHitInfo state)
		{
			base.Drag (state);
			m_CurPoint = GetCurPoint();

			// Old area invalidated before it is recomputed, new area after, so the previous
			// preview is erased.
			m_InnerControl.AccumulateInvalidRect(m_CurBounds);
			m_CurBounds = GetCurBounds();
			m_InnerControl.AccumulateInvalidRect(m_CurBounds);
			
			return true;
		}

		public override bool End(NMouseHitInfo state)
		{
			base.End (state);
			m_InnerControl.AccumulateInvalidRect(m_CurBounds);

			// A release over a node creates nothing; GetCursor shows No in that case.
			if (m_CurHit.m_HitNode != null)
				return true;

			// Snapped positions are used for the link, while the preview is painted from the raw
			// m_ptMouse, so the endpoints can differ slightly from what was drawn.
			PointF StartPoint = m_Document.m_Mapper.View2Model (m_StartHit.m_ptSnappedMouse);
			PointF CurPoint = m_Document.m_Mapper.View2Model (m_CurHit.m_ptSnappedMouse);

			NLineLink LineLink = m_Document.Links.AddLine (StartPoint, CurPoint);

			m_Document.Selection.Select(LineLink, false);
			m_Document.EnforceBoundsMode();
			return true;
		}

		public override bool Rollback()
		{
			return true;
		}

		public override bool GetCursor(ref System.Windows.Forms.Cursor cursor)
		{
			if (!m_bActive) return false;
		
			if (m_CurHit.m_HitNode != null)
			{
				cursor = System.Windows.Forms.Cursors.No;		
				return true;
			}
				
			// While active over empty space, custom cursor slot 0 of the interactivity is shown.
			cursor = (Cursor)m_Interactivity.m_arrCustomCursors[0];
			return true;
		}

		internal void UpdateTargetShape()
		{
			// Moves the hover highlight to the node under the pointer and asks the panel for a
			// refresh whenever a highlight is set or cleared.
			if (m_TargetNode != null && m_TargetNode != m_CurHit.m_HitNode && m_TargetNode != m_StartHit.m_HitNode)
			{
				m_TargetNode.Hover = false;
				m_InnerControl.SmartRefresh();
			}

			m_TargetNode = m_CurHit.m_HitNode;
			
			if (!m_bLeftSourceShape)
				m_bLeftSourceShape = !(m_TargetNode ==m_StartHit.m_HitNode);

			if (m_TargetNode != null)
			{
				m_TargetNode.Hover = true;
				m_InnerControl.SmartRefresh();
			}
		}
	}
}
