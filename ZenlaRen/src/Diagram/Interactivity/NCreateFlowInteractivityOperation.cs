/*
 * Draws a line link from any press point to any release point and attaches each end to a node only
 * when that node is connectable. CanActivate is not overridden, so the base flag alone decides
 * activation. Start and Drag keep the same rubber-band invalidation as the other link operations,
 * and UpdateTargetShape highlights only connectable nodes. End passes both optional nodes and both
 * model-space points to AddLine, so every completed drag yields a link.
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
	internal class NCreateFlowInteractivityOperation : NCreateLinkInteractivityOperation
	{
		[NonSerialized]
		internal NNode m_TargetNode;

		[NonSerialized]
		internal bool m_bLeftSourceShape;

		public NCreateFlowInteractivityOperation()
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

		public override bool Start(NMouseHitInfo state)
		{
			base.Start (state);
			
			m_bLeftSourceShape = false;

			m_CurPoint = GetCurPoint();
			m_CurBounds = GetCurBounds();
			
			// The press may be on empty space, so the source is null-checked; non-connectable
			// nodes are never highlighted.
			if (m_StartHit.m_HitNode != null && m_StartHit.m_HitNode.m_bConnectable)
				m_StartHit.m_HitNode.Hover = true;

			m_TargetNode = null;

			return true;
		}

		public override bool Drag(NMouseHitInfo state)
		{
			base.Drag (state);
			m_CurPoint = GetCurPoint();

			m_InnerControl.AccumulateInvalidRect(m_CurBounds);
			m_CurBounds = GetCurBounds();
			m_InnerControl.AccumulateInvalidRect(m_CurBounds);
			
			UpdateTargetShape();
			return true;
		}

		public override bool End(NMouseHitInfo state)
		{
			base.End (state);
			m_InnerControl.AccumulateInvalidRect(m_CurBounds);

			// Raw, unsnapped mouse points, unlike the disconnected operation.
			PointF StartMousePoint = m_Document.m_Mapper.View2Model (m_StartHit.m_ptMouse);
			PointF CurMousePoint = m_Document.m_Mapper.View2Model (m_CurHit.m_ptMouse);

			NNode StartNode = m_StartHit.m_HitNode;
			// m_CurHit was last refreshed by Drag, since the base End does not update it, so this
			// is the node under the pointer at the last move.
			NNode CurNode = m_CurHit.m_HitNode;

			// A non-connectable node counts as no node, so that end is given only as a point.
			// Example: press on connectable A, release over non-connectable B gives AddLine(A,
			// null, start, end).
			if (StartNode!=null && (!StartNode.m_bConnectable))
				StartNode = null;

			if (CurNode!=null && (!CurNode.m_bConnectable))
				CurNode= null;

			NLineLink LineLink = m_Document.Links.AddLine (StartNode, CurNode, StartMousePoint, CurMousePoint);
			
			// Hover is cleared on both hit nodes whether or not they are connectable.
			if (m_StartHit.m_HitNode != null)
				m_StartHit.m_HitNode.Hover = false;

			if (m_CurHit.m_HitNode != null)
				m_CurHit.m_HitNode.Hover = false;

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
		
			// Always custom cursor slot 0 while active; no forbidden state, since every release
			// creates a link.
			cursor = (Cursor)m_Interactivity.m_arrCustomCursors[0];
			return true;
		}

		internal void UpdateTargetShape()
		{
			// Unlike the connected version, a previous target that is not connectable is left
			// untouched, because it was never highlighted.
			if (m_TargetNode != null && m_TargetNode.m_bConnectable && m_TargetNode != m_CurHit.m_HitNode && m_TargetNode != m_StartHit.m_HitNode)
			{
				m_TargetNode.Hover = false;
				m_InnerControl.SmartRefresh();
			}

			m_TargetNode = m_CurHit.m_HitNode;
			
			if (!m_bLeftSourceShape)
				m_bLeftSourceShape = !(m_TargetNode ==m_StartHit.m_HitNode);

			if (m_TargetNode != null && m_TargetNode.m_bConnectable)
			{
				m_TargetNode.Hover = true;
				m_InnerControl.SmartRefresh();
			}
		}
	}
}
