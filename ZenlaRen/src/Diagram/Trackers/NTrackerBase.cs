using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenlaRen.Geometry;

namespace ZenlaRen.Diagram.Trackers 
{
	/// <summary>
	/// *  *  *  *  For internal use only -- FOR INTERNAL USE ONLY  *  *  *  *
	/// The NTrackerBase class is a base internally created tool used as
	/// the focus of a mouse destination.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NTrackerBase
	{
		// true if the tracker has been initialized
		internal bool			m_bInitialized;
		// true if the tracker has changed and needs some processing
		internal bool			m_bDirty;

		// the size of the grippers
		internal float			m_fGripSize;

		// true until the first track after a start
		internal bool			m_bFirstTrack;

		// dragging
		internal bool			m_bTracking;

		// the status of the tracker
		internal TrackerMode	m_Mode;

		// the point where the drag or resize started
		internal PointF			m_ptStart;

		/// <summary>
		/// Not serialized; it is set again by whoever owns the tracker.
		/// </summary>
		[NonSerialized]
		internal INTrackerController		m_Controller;
		[NonSerialized]
		internal INTrackerTarget			m_Target;

		public NTrackerBase(INTrackerController controller)
		{
			m_Controller = controller;

			// The first Track call after construction or Start can be told apart through
			// FirstTrack.
			m_bFirstTrack	= true;
			m_bTracking		= false;
			m_bDirty		= true;
			m_fGripSize		= 6.0f;

			m_bInitialized	= false;
		}


		public virtual void Paint(Graphics g, bool bSmartPaint)
		{
		}


		public virtual bool GetCursor(ref System.Windows.Forms.Cursor cursor, PointF point)
		{
			// true if the new cursor is valid
			return false;
		}


		public virtual void Translate(NMVTranslateInfo info)
		{
		}


		public virtual bool HitTest(PointF point, TrackerPart trackPart)
		{
			return false;
		}


		public virtual RectangleF GetTrackerBounds()
		{
			return RectangleF.Empty;
		}


		public virtual void Start(PointF ptStart)
		{
			m_ptStart = ptStart;
			m_bFirstTrack = true;
			m_bTracking = true;
		}


		public virtual void End(PointF ptEnd)
		{
			// End always returns the tracker to the Disabled mode and clears the start point.
			m_Mode = TrackerMode.Disabled;
			m_bTracking = false;
			m_ptStart = PointF.Empty;
		}


		public virtual void Move(PointF pointTo)
		{
		}


		public virtual void Resize(PointF pointTo)
		{
		}

		public virtual void UpdateFromTarget() {}
		
		public virtual object Target
		{
			// A target that does not implement INTrackerTarget is stored as null, without any
			// exception.
			set {m_Target = (value as INTrackerTarget);}
			get {return m_Target;}
		}

		public TrackerMode Mode
		{
			get {return m_Mode;}
		}

		public bool FirstTrack
		{
			get {return m_bFirstTrack;}
		}

		public PointF StartPoint
		{
			get {return m_ptStart;}
		}
	}
}
