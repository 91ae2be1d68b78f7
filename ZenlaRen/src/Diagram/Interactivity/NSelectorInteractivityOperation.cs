/*
 * Draws a rubber-band rectangle when a left press does not land on a node, and selects the objects
 * inside it. Start and each Drag recompute the rectangle from the start and current mouse points,
 * cut to the control's client area. Drag also marks every object that the band hits as hovered.
 * End clears those hovers and then selects by the final rectangle, adding to the selection when
 * Ctrl or Shift is held.
 */
using System.Windows.Forms;
using ZenlaRen.Geometry;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.Interactivity;
using System.Drawing;
using ZenlaRen.Diagram.WinForm;

namespace ZenlaRen.Diagram.Interactivity
{
	internal class NSelectorInteractivityOperation : NInteractivityOperation
	{
		internal NGRectangle m_CurBounds;

		public NSelectorInteractivityOperation()
		{
			
		}

		public override void UpdateActivationRequirements(ref NHitInfoRequirements request)
		{
			// Node hits must be reported, because CanActivate refuses to start when a node was
			// hit.
			request.m_LeftMouseDownRequirements |= HitInfoRequirements.Node;
		}

		public override bool CanActivate(NMouseHitInfo state)
		{
			if (!base.CanActivate(state))
				return false;

			return state.m_HitNode == null;
		}

		public override bool Start(NMouseHitInfo state)
		{
			base.Start(state);
			m_CurBounds = GetCurBounds();
			return true;
		}

		public override bool Drag(NMouseHitInfo state)
		{
			base.Drag(state);
            
			// Invalidates the old band and then the new one, so both areas repaint.
			m_InnerControl.AccumulateInvalidRect(m_CurBounds);
			m_CurBounds = GetCurBounds();
			m_InnerControl.AccumulateInvalidRect(m_CurBounds);

			UpdateHoverObjects();
			return true;
		}

		public override bool End(NMouseHitInfo state)
		{
			base.End(state);
			m_InnerControl.AccumulateInvalidRect(m_CurBounds);
			ClearHoverObjects();
			m_CurBounds = GetCurBounds();

			// A band under 2 pixels wide or high counts as a plain click and selects nothing; a
			// width of 1.5 with any height is skipped.
			if (m_CurBounds.RectF.Width < 2.0f || m_CurBounds.RectF.Height < 2.0f)
				return true;

			// Only Ctrl alone or Shift alone adds to the selection; any other modifier state
			// replaces it.
			bool bAddToSelection = (Control.ModifierKeys == Keys.Control) || (Control.ModifierKeys == Keys.Shift);
			m_Document.Selection.SelectByRect(m_CurBounds.RectF, VisualObjectMask.All, bAddToSelection);

			return true;
		}

		public override void Paint(RenderPass pass, Graphics g)
		{
			if (m_bActive)
				g.DrawRectangle(GetTrackingPen(), Rectangle.Round(m_CurBounds.RectF));
		}

		public override bool Rollback()
		{
			return true;
		}

		public override bool GetCursor(ref System.Windows.Forms.Cursor cursor)
		{
			if (!m_bActive)
				return false;

			cursor = Cursors.Arrow;
			return true;
		}

		/// <summary>
		/// Cutting the band to the client rectangle keeps it inside the visible control area even
		/// when the mouse leaves the control.
		/// </summary>
		internal NGRectangle GetCurBounds()
		{
			NGRectangle ret = new NGRectangle(m_StartHit.m_ptMouse , m_CurHit.m_ptMouse);

			ret.RectF = RectangleF.Intersect((RectangleF) m_InnerControl.ClientRectangle, ret.RectF);

			return ret;
		}

		internal void UpdateHoverObjects()
		{
			foreach (NVisualObject theObj in m_Document.GetObjects(VisualObjectMask.All))
				theObj.Hover = theObj.HitTest(m_CurBounds.RectF);
		}

		internal void ClearHoverObjects()
		{
			foreach (NVisualObject theObj in m_Document.GetObjects(VisualObjectMask.All))
				theObj.Hover = false;
		
		}
	}

}
