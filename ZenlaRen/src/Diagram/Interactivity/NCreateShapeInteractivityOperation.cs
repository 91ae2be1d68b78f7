/*
 * Lets the user drag out a rectangle on empty canvas to create a shape node. Start suspends
 * history and builds a preview NShapeNode with the document's default shape properties. Each Drag
 * recomputes the rectangle and the moving corner and resizes the preview, which Paint draws with a
 * dashed tracking outline. End resumes history, adds a new shape with the preview's bounds,
 * selects it and drops the preview.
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
	internal class NCreateShapeInteractivityOperation : NInteractivityOperation
	{
		/// <summary>
		/// View-space rectangle from the press point, clamped when nodes must stay inside, to the
		/// current snapped point.
		/// </summary>
		internal NGRectangle m_CurBounds;

		/// <summary>
		/// Corner following the pointer, chosen from the drag direction and passed with the
		/// rectangle to SetBounds.
		/// </summary>
		internal RectTrackerGrippers m_CurGripper;
		/// <summary>
		/// Preview shape during a drag; null when idle, which makes Paint draw nothing.
		/// </summary>
		internal NShapeNode m_NewShape;

		public NCreateShapeInteractivityOperation()
		{
			m_NewShape = null;
		}

		public override void UpdateActivationRequirements(ref NHitInfoRequirements request)
		{
			request.m_LeftMouseDownRequirements |= HitInfoRequirements.Node;
		}

		public override bool CanActivate(NMouseHitInfo state)
		{
			if (!base.CanActivate (state)) return false;
			if (state.m_HitNode != null) 
				return false;
			// The press must miss every node and, unless nodes may lie outside the document,
			// hit-test inside the document at the snapped point.
			return m_Document.m_bAllowOutsideNodes || m_Document.HitTest(state.m_ptSnappedMouse); 
		}

		public override void Paint(RenderPass pass, Graphics g)
		{
			if (m_NewShape != null)
			{	
				m_NewShape.Paint(pass, false);
				g.DrawRectangle(GetTrackingPen(), Rectangle.Round(m_NewShape.m_Bounds.View));
			}
		}

		public override bool Start(NMouseHitInfo state)
		{
			base.Start (state);
			// Stays suspended until End, so building and resizing the preview happens while
			// history is suspended.
			m_History.InternalSuspend = true;
			
			// Must run before the preview is sized, since it fills m_CurBounds and m_CurGripper.
			UpdateTracker();
					
			m_NewShape = new NShapeNode();
			m_NewShape.UpdateBackpointers(m_InnerControl.m_Manager.m_Document);
			
			// Accumulation is suspended around applying the defaults and the first SetBounds, then
			// the preview's dirty rectangle is invalidated once. The increment and decrement are
			// paired so nested suspensions survive.
			m_Document.m_Manager.m_DiagramPanel.m_SmartPaint.m_nSuspendAccumulation ++;
			m_Document.m_arrNodes.m_DefaultShapeProps.Apply(m_NewShape);
			m_NewShape.SetBounds(m_CurBounds.RectF, m_CurGripper);
			m_Document.m_Manager.m_DiagramPanel.m_SmartPaint.m_nSuspendAccumulation --;
			m_Document.m_Manager.AccumulateInvalidRect(m_NewShape.m_DirtyRect);

			return true;
		}

		public override bool Drag(NMouseHitInfo state)
		{
			base.Drag (state);
			UpdateTracker();

			m_NewShape.SetBounds(m_CurBounds.RectF, m_CurGripper);
			
			return true;
		}

		public override bool End(NMouseHitInfo state)
		{
			base.End (state);
			m_History.InternalSuspend = false;

			// The committed node is a fresh shape built from the preview's bounds; the preview
			// itself is discarded.
			NShapeNode Node = m_Document.Nodes.AddShape(m_NewShape.Bounds);

			m_Document.Selection.Select (Node, false);
			m_NewShape = null;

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
			// Custom cursor slot 1 of the interactivity while active.
			cursor = (Cursor)m_Interactivity.m_arrCustomCursors[1];
			return true;
		}

		public override string GetName()
		{
			return "Create Shape";
		}

		internal void UpdateTracker()
		{
			// Mapper-bound points let each position be read in either view or model space.
			NMVPoint MVPointEnd = new NMVPoint(m_Document.m_Mapper, m_Document.m_MeasurementUnit);
			NMVPoint MVPointStart = new NMVPoint(m_Document.m_Mapper, m_Document.m_MeasurementUnit);

			MVPointEnd.View = m_CurHit.m_ptSnappedMouse;
			MVPointStart.View = m_StartHit.m_ptSnappedMouse;

			NMeasureUnitConverter Converter = m_Document.m_Manager.m_UnitConverter;
			// Minimum node width and height converted from pixels to document units, passed to
			// ClampPoint with the start point.
			SizeF MinimumSize = new SizeF(
				Converter.ConvertX(MeasurementUnit.Pixel, m_Document.m_MeasurementUnit, NNode.s_nMinWidth), 
				Converter.ConvertX(MeasurementUnit.Pixel, m_Document.m_MeasurementUnit, NNode.s_nMinHeight));

			// Only the start point is clamped, in model space; the result is read back through
			// View below.
			if (!m_Document.m_bAllowOutsideNodes)
				MVPointStart.Model = m_Document.ClampPoint(MVPointStart.Model, MinimumSize);
			
			m_CurBounds = new NGRectangle(MVPointStart.View, MVPointEnd.View);

			// The moving corner is picked by comparing in model space, and ties count as right or
			// bottom. Example: press at (10,10), current at (5,20): X is smaller and Y larger, so
			// BottomLeft.
			if (MVPointEnd.Model.X >= MVPointStart.Model.X && MVPointEnd.Model.Y >= MVPointStart.Model.Y)
			{
				m_CurGripper = RectTrackerGrippers.RightBottom;
				return;
			}
			
			if (MVPointEnd.Model.X >= MVPointStart.Model.X && MVPointEnd.Model.Y < MVPointStart.Model.Y)
			{
				m_CurGripper = RectTrackerGrippers.TopRight;
				return;
			}

			if (MVPointEnd.Model.X < MVPointStart.Model.X && MVPointEnd.Model.Y >= MVPointStart.Model.Y)
			{
				m_CurGripper = RectTrackerGrippers.BottomLeft;
				return;
			}
			
			m_CurGripper = RectTrackerGrippers.TopLeft;
			return;
		}
	}
}
