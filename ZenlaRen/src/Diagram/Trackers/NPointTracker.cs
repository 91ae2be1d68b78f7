/*
 * Tracks a single point of a target with one gripper drawn as a square with a plus.
 * UpdateFromTarget reads the target's point and which axes it may move on, sets the gripper's
 * direction and cursor, and centers its rectangle on the point. Start, Move and End pass the drag
 * to the target as gripper index 0 and write the axis-limited point back through SetLocation.
 * Target must be set before these calls, since they use both fields it assigns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;
using ZenlaRen.Diagram.Trackers;
using ZenlaRen.Diagram.WinForm;

namespace ZenlaRen.Diagram.Trackers
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NPointTracker : NTrackerBase  
	{
		internal NGripper m_Gripper;
		[NonSerialized]
		internal INPointTrackerTarget m_PTarget;
        
		//constructor
		public NPointTracker(INTrackerController controller) : base(controller)
		{
			m_Gripper = new NGripper();
			m_Gripper.m_GripperStyle = GripperStyle.RectanglePlus;
		}

		public override void Paint(Graphics g, bool bSmartPaint) 
		{
			// Smart paint redraws only a tracker marked dirty, which UpdateFromTarget does on each
			// refresh.
			if (bSmartPaint && !m_bDirty)
				return;

			m_Gripper.Paint(g, m_Controller.GetTrackerStyle(), false);
		}
    
		public override bool GetCursor(ref Cursor cursor, PointF point) 
		{
			if (m_bTracking) 
			{
				// While dragging, the target may supply its own cursor first; the gripper's cursor
				// is used only when it declines.
				if (m_Target.GetCursor(0, point, ref cursor))
					return true;

				cursor = m_Gripper.m_Cursor;
				return true;
			}

			if (m_Gripper.HitTest(point))
			{
				cursor = m_Gripper.m_Cursor;
				return true;
			}
			else
				return false;
		}

		public override void Translate(NMVTranslateInfo info) 
		{
			// Only the drawn rectangle shifts by the view offset; the target's point is left
			// unchanged.
			m_Gripper.m_Rect.Location = new PointF(m_Gripper.m_Rect.Location.X + info.m_dxView, m_Gripper.m_Rect.Location.Y + info.m_dyView);
		}

		public override bool HitTest(PointF point, TrackerPart trackPart) 
		{
			return (trackPart == TrackerPart.Gripper) && m_Gripper.HitTest(point);
		}

		public override RectangleF GetTrackerBounds() 
		{
			RectangleF retRect = new RectangleF(m_Gripper.m_Rect.Location, m_Gripper.m_Rect.Size);
			// A 6x6 gripper at (97,47) gives bounds of 8x8 at (96,46), so the 1-pixel border is
			// repainted too.
			retRect.Inflate(1, 1);

			return retRect;
		}

		public override void Start(PointF ptStart) 
		{
			base.Start(ptStart);
			m_Target.OnStartTracking(0, ptStart);
			// MoveGripper mode makes the move-resize operation send each drag step to Move.
			m_Mode = TrackerMode.MoveGripper;
		}
    
		public override void End(PointF ptEnd) 
		{
			// The target is told before the base End, unlike NMultiPointTracker, and even if no
			// Move occurred.
			m_Target.OnEndTracking(0, ptEnd);
			base.End(ptEnd);
		}

		public override void Move(PointF pointTo) 
		{
			// The offset is measured from the press point, not the previous mouse position, so
			// axis locking stays exact.
			float dx = pointTo.X - m_ptStart.X;
			float dy = pointTo.Y - m_ptStart.Y;

			// A Horizontal gripper pressed at (10,10) and dragged to (15,13) gives dx 5, dy 0, so
			// the new point is (15,10).
			m_Gripper.TransformCoordinateChange(ref dx, ref dy);

			PointF newPt = new PointF(m_ptStart.X + dx, m_ptStart.Y + dy);

			m_Target.OnTracking(m_bFirstTrack, 0, newPt);
			m_bFirstTrack = false;

			m_PTarget.SetLocation(newPt);
		}

		public override void UpdateFromTarget() 
		{
			if (m_bInitialized) 
				m_Controller.AccumulateInvalidRect(GetTrackerBounds());

			// A gripper with neither axis movable is disabled below, so it ignores hits and paints
			// gray.
			m_Gripper.m_bEnabled = true;

			if (m_PTarget is NVisualObject) 
			{
                NWinFormDocument d = (NWinFormDocument)((NVisualObject)m_PTarget).m_Document;
                // The document's custom cursor at index 3 replaces the SizeAll default.
                m_Gripper.m_DirectionBothCursor = (Cursor)d.Interactivity.m_arrCustomCursors[3];
			}

			bool xMovable, yMovable;
				
			xMovable = m_PTarget.IsXMoveable();
			yMovable = m_PTarget.IsYMoveable();
				
			if (xMovable && yMovable)
				m_Gripper.SetDirection(GripperDirection.Both);
			else
				if (xMovable)
				m_Gripper.SetDirection(GripperDirection.Horizontal);
			else
				if (yMovable)
				m_Gripper.SetDirection(GripperDirection.Vertical);
			else
				m_Gripper.m_bEnabled = false;
            
			PointF curLocation = m_PTarget.GetPoint();
			// Centers the 6-pixel gripper on the point: (100,50) becomes (97,47).
			curLocation.X -= NGripper.s_fSize / 2.0f;
			curLocation.Y -= NGripper.s_fSize / 2.0f;

			m_Gripper.m_ptLocation = curLocation;
			m_Gripper.ConstructRect();

			m_bDirty = true;

			if (m_bInitialized)
				m_Controller.AccumulateInvalidRect(GetTrackerBounds());
		}
    
		//get/set  the target
		public override object Target 
		{
			get 
			{
				return m_Target;
			}
			set 
			{
				m_Target = value as INTrackerTarget;
				m_PTarget = value as INPointTrackerTarget;
			}
		}
	}
}
