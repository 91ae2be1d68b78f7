/*
 * Edits an object made of a list of points by placing one gripper on each point. UpdateFromTarget
 * rebuilds all grippers from the target's points and movable axes. Start records which gripper was
 * pressed. Move reports each step to the target and sets that point's new location, and End
 * reports the finish. The Target property must be set first, since it fills both target interfaces
 * that the other methods use.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;
using ZenlaRen.Diagram.Trackers;
using ZenlaRen.Diagram.WinForm;

namespace ZenlaRen.Diagram.Trackers
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NMultiPointTracker : NTrackerBase  
	{
		/// <summary>
		/// Grippers in the same order as the target's points, so a gripper index is also a point
		/// index.
		/// </summary>
		internal  ArrayList m_arrGrippers;
		/// <summary>
		/// Index from Start; -1 when the press hit no gripper.
		/// </summary>
		internal int m_nActiveGripper;
		[NonSerialized]
		protected INMultiPointTrackerTarget m_MPTarget;

		//the constructor
		public NMultiPointTracker(INTrackerController controller) : base(controller) 
		{
			m_arrGrippers = new ArrayList();
		}

		/// <summary>
		/// With smart paint, a tracker that is not dirty is skipped. Base points are drawn as
		/// rectangles and the others as diamonds.
		/// </summary>
		public override void Paint(Graphics g, bool bSmartPaint) 
		{
			if (bSmartPaint && !m_bDirty)
				return;

			TrackersStyle style = m_Controller.GetTrackerStyle();
			NGripper aGripper;

			for (int i = 0; i < m_arrGrippers.Count; i++) 
			{
				aGripper = (NGripper) m_arrGrippers[i];

				if (m_MPTarget.IsBasePoint(i))
					aGripper.m_GripperStyle = GripperStyle.Rectangle;
				else
					aGripper.m_GripperStyle = GripperStyle.Diamond;

				aGripper.Paint(g, style, false);
			}
		}

		public override bool GetCursor(ref Cursor cursor, PointF point) 
		{
			// While tracking, the active gripper's cursor is shown even if the mouse has left it.
			if (m_bTracking) 
			{
				cursor = GetActiveGripper().m_Cursor;
				return true;
			}

			NGripper grippr = HitTestGrippers(point);
			if (grippr != null) 
			{
				cursor = grippr.m_Cursor;
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Shifts only the gripper rectangles by the view offset; m_ptLocation stays the same until
		/// the next rebuild.
		/// </summary>
		public override void Translate(NMVTranslateInfo info) 
		{
			foreach (NGripper aGripper in m_arrGrippers)
				aGripper.m_Rect.Location = new PointF(aGripper.m_Rect.Location.X + info.m_dxView, aGripper.m_Rect.Location.Y + info.m_dyView);
		}

		public override bool HitTest(PointF point, TrackerPart trackPart) 
		{
			return  (trackPart == TrackerPart.Gripper) && (this.HitTestGrippers(point) != null);
		}

		/// <summary>
		/// Union of all gripper rectangles, grown by 1 on each side. Grippers at (0,0,6,6) and
		/// (10,10,6,6) give (0,0,16,16), which becomes (-1,-1,18,18). With no grippers the result
		/// is empty.
		/// </summary>
		public override RectangleF GetTrackerBounds() 
		{
			bool bFirstOne = true;
			RectangleF retRect = RectangleF.Empty;

			foreach (NGripper aGripper in m_arrGrippers)
				if (bFirstOne) 
				{
					retRect = new RectangleF(aGripper.m_Rect.Location, aGripper.m_Rect.Size);
					bFirstOne = false;
				}
				else
					retRect = RectangleF.Union(retRect, aGripper.m_Rect);

			if (!bFirstOne)
				retRect.Inflate(1, 1);

			return retRect;
		}

		public override void Start(PointF start) 
		{
			base.Start(start);
			// The active gripper is whichever hit-tests first at the press point.
			m_nActiveGripper = GetGripperIndex(start);
			m_Target.OnStartTracking(m_nActiveGripper, start);
			m_Mode = TrackerMode.MoveGripper;
		}
  
		public override void End(PointF ptEnd) 
		{
			base.End(ptEnd);

			// OnEndTracking is reported only after a Move has cleared m_bFirstTrack.
			if (!m_bFirstTrack)
				m_Target.OnEndTracking(m_nActiveGripper, ptEnd);
		}

		public override void Move(PointF pointTo) 
		{
			// The target learns whether this is the first move of the drag before the flag is
			// cleared.
			m_Target.OnTracking(m_bFirstTrack, m_nActiveGripper, pointTo);
			m_bFirstTrack = false;

			PointF newLocation = new PointF(pointTo.X , pointTo.Y);

			m_MPTarget.SetLocation(m_nActiveGripper, newLocation);
		}

		/// <summary>
		/// When initialized, the old bounds are invalidated before the rebuild and the new bounds
		/// after it.
		/// </summary>
		public override void UpdateFromTarget() 
		{
			if (m_bInitialized) 
				m_Controller.AccumulateInvalidRect(this.GetTrackerBounds());

			m_arrGrippers.Clear();

			NVisualObject visObject = null;

			if (m_MPTarget is NVisualObject)
				visObject = m_MPTarget as NVisualObject;

			ArrayList ptsArray = m_MPTarget.GetPoints();
			NGripper theGripper;

			for (int i = 0; i < ptsArray.Count; i++) 
			{
				theGripper = new NGripper();
				theGripper.m_bEnabled = true;

				if (visObject != null) 
				{
                    NWinFormDocument d = (NWinFormDocument)visObject.m_Document;
                    // Custom cursor entry 3 from the document's interactivity replaces the
                    // both-directions cursor.
                    theGripper.m_DirectionBothCursor = (Cursor)d.Interactivity.m_arrCustomCursors[3];
				}

				bool xMovable, yMovable;
				
				xMovable = m_MPTarget.IsXMoveable(i);
				yMovable = m_MPTarget.IsYMoveable(i);

				// Both axes movable gives Both, one axis gives that axis only, and neither
				// disables the gripper.
				if (xMovable && yMovable)
					theGripper.SetDirection(GripperDirection.Both);
				else
					if (xMovable)
					theGripper.SetDirection(GripperDirection.Horizontal);
				else
					if (yMovable)
					theGripper.SetDirection(GripperDirection.Vertical);
				else
					theGripper.m_bEnabled = false;
            
				PointF curLocation = (PointF) ptsArray[i];

				// Centers the gripper on its point: a point at (50,40) with size 6 gives the rect
				// (47,37,6,6).
				curLocation.X -= NGripper.s_fSize / 2.0f;
				curLocation.Y -= NGripper.s_fSize / 2.0f;

				theGripper.m_ptLocation = curLocation;
				theGripper.ConstructRect();

				m_arrGrippers.Add(theGripper);
			}

			m_bDirty = true;

			if (m_bInitialized) 
				m_Controller.AccumulateInvalidRect(this.GetTrackerBounds());
		}

		public override object Target 
		{
			get 
			{
				return m_Target;
			}
			// A value that does not implement an interface leaves the matching field null.
			set 
			{
				m_Target = value as INTrackerTarget;
				m_MPTarget = value as INMultiPointTrackerTarget;
			}
		}

        #region Utility methods
		/// <summary>
		/// Returns the first gripper in list order that contains the point; disabled grippers never
		/// match.
		/// </summary>
		internal NGripper HitTestGrippers(PointF point)  
		{
			foreach (NGripper theGripper in m_arrGrippers)
				if (theGripper.HitTest(point))
					return theGripper;
			
			return null;
		}
		internal int GetGripperIndex(PointF pt)
		{
			for (int i = 0; i < m_arrGrippers.Count; i++)
				if (((NGripper) m_arrGrippers[i]).HitTest(pt))
					return i;

			return -1;
		}

		/// <summary>
		/// Requires a valid m_nActiveGripper; a value of -1 would be out of range.
		/// </summary>
		internal NGripper GetActiveGripper()
		{
			return (NGripper) m_arrGrippers[m_nActiveGripper];
		}
        #endregion
	}
}
