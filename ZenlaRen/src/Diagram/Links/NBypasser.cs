using System.Drawing;

namespace ZenlaRen.Diagram.Links {
	/// <summary>
	/// For Internal Use Only  *  *  *  *  *  *  *  *  *  *  *  *  *
	/// The NBypasserInfo class is a class for storing the information
	/// necessary to create a bypass region.
	/// </summary>
	internal class NBypasserInfo {
		public BPMode m_Mode;

		/// <summary>
		/// The amount of space to leave clear on the fixed X axis.  
		/// </summary>
		public float m_fFixedX;
		/// <summary>
		/// The amount of space to leave clear on the fixed Y axis.
		/// </summary>
		public float m_fFixedY;
		/// <summary>
		/// The percent of space to leave clear on the relative X axis.  
		/// </summary>
		public float m_fPercentX;
		/// <summary>
		/// The percent of space to leave clear on the relative Y axis.  
		/// </summary>
		public float m_fPercentY;

		public NBypasserInfo() {
			// By default the clearance is 20 units on each side in Fixed mode; the percent values
			// only apply in Relative mode.
			m_fFixedX = 20.0f;
			m_fFixedY = 20.0f;
			m_fPercentX = 50.0f;
			m_fPercentY = 50.0f;
			m_Mode = BPMode.Fixed;
		}
	}

	/// <summary>
	/// For Internal Use Only  *  *  *  *  *  *  *  *  *  *  *  *  *
	/// The NBypasser class is a class for storing and calculating
	/// the bypass regions around objects.  This region is used to
	/// calculate the movement of links around the object.
	/// </summary>
	internal class NBypasser {

		// The information for how to initialize the bypassing points.
		NBypasserInfo m_Info;

		// What kind of object are we going to bypass.
		internal BPType				m_Type;
		// The points used to create the BP rectangle.
		internal PointF[]			m_arrBypassPoints;
		// The rectangle bounds of the bypassed point or rectangle.
		internal RectangleF			m_rcInner;
		// These are used to calculate movement directions.
		internal float				m_fXCenter;
		// These are used to calculate movement directions.
		internal float				m_fYCenter;

		public NBypasser() {
			// There are eight points around an object to use as the bypass regions
			m_arrBypassPoints = new PointF[8];
			m_Info = new NBypasserInfo();
		}

		// Set/get the bypass information.
		internal NBypasserInfo BypassInfo {
			get {return m_Info;}
			set {m_Info = value;}
		}
		internal RectangleF InnerRect {
			get {return m_rcInner;}
		}
		internal float XCenter {
			get {return m_fXCenter;}
		}
		internal float YCenter {
			get {return m_fYCenter;}
		}

		/// <summary>
		/// Initialize the bypasser for bypassing a single point.
		/// </summary>
		/// <param name="pt">The point to bypass.</param>
		public void BypassPoint(PointF pt) {
			// A point has no size, so the relative margins would be zero; Fixed mode is always
			// used for points.
			m_Type = BPType.Point;
			m_rcInner = new RectangleF(pt.X, pt.Y, 0, 0);
			// A single point uses the Fixed bypassing mode.
			InitFixedBypassPoints();
		}

		/// <summary>
		/// Initialize the bypasser for bypassing a rectangular object.
		/// </summary>
		/// <param name="rect">The rectangle of the object to bypass.</param>
		public void BypassRect(RectangleF rect) {
			m_Type = BPType.Rect;
			m_rcInner = rect;

			// Any mode other than Fixed or Relative leaves the bypass points unchanged from their
			// last values.
			switch(m_Info.m_Mode) {
				case BPMode.Fixed:
					InitFixedBypassPoints();
				break;
				case BPMode.Relative:
					InitRelativeBypassPoints();
				break;
			}
		}

		/// <summary>
		/// Accessor to return the X side that is greater away from the forbidden regions center point.
		/// </summary>
		/// <param name="fXCenter">The center of the forbidden region.</param>
		/// <returns>Return the X side that is greater away from the forbidden regions center point.</returns>
		public float GetFarXSide(float fXCenter) {
			// Picks the side farther from the other region's center. If the centers are equal, the
			// TopLeft side is used.
			if (m_fXCenter > fXCenter) {
				return GetPoint(BPPoint.RightBottom).X;
			}
			else {
				return GetPoint(BPPoint.TopLeft).X;
			}
		}

		/// <summary>
		/// Accessor to return the X side that is smaller away from the forbidden regions center point.
		/// </summary>
		/// <param name="fXCenter">The center of the forbidden region.</param>
		/// <returns>Return the X side that is smaller away from the forbidden regions center point.</returns>
		public float GetNearXSide(float fXCenter) {
			if (m_fXCenter > fXCenter) {
				return GetPoint(BPPoint.TopLeft).X;
			}
			else {
				return GetPoint(BPPoint.RightBottom).X;
			}
		}

		/// <summary>
		/// Accessor to return the Y side that is greater away from the forbidden regions center point.
		/// </summary>
		/// <param name="fYCenter">The center of the forbidden region.</param>
		/// <returns>Return the Y side that is greater away from the forbidden regions center point.</returns>
		public float GetFarYSide(float fYCenter) {
			if (m_fYCenter > fYCenter) {
				return GetPoint(BPPoint.RightBottom).Y;
			}
			else {
				return GetPoint(BPPoint.TopLeft).Y;
			}
		}

		/// <summary>
		/// Accessor to return the Y side that is smaller away from the forbidden regions center point.
		/// </summary>
		/// <param name="fYCenter">The center of the forbidden region.</param>
		/// <returns>Return the Y side that is smaller away from the forbidden regions center point.</returns>
		public float GetNearYSide(float fYCenter) {
			if (m_fYCenter > fYCenter) {
				return GetPoint(BPPoint.TopLeft).Y;
			}
			else {
				return GetPoint(BPPoint.RightBottom).Y;
			}
		}

		/// <summary>
		/// Accessor to return the side of the bypasser object.
		/// </summary>
		/// <param name="side">The side to return.</param>
		/// <returns>Return the side.</returns>
		public float GetSide(BPSide side) {
			switch (side) {
				case BPSide.Left:
				  return GetPoint(BPPoint.TopLeft).X;
				case BPSide.Top:
				  return GetPoint(BPPoint.TopLeft).Y;
				case BPSide.Right:
				  return GetPoint(BPPoint.RightBottom).X;
				case BPSide.Bottom:
				  return GetPoint(BPPoint.RightBottom).Y;
			}
			// An unknown side gives 0, which cannot be told apart from a real coordinate of 0.
			return 0;
		}

		/// <summary>
		/// Return a single bypass point at the position.
		/// </summary>
		/// <param name="point">The position in the bypass bounds.</param>
		/// <returns>Returns the bypass point.</returns>
		internal PointF GetPoint(BPPoint point) {
			return m_arrBypassPoints[(int)point];
		}

		/// <summary>
		/// Set a single bypass point at the position.
		/// </summary>
		/// <param name="point">The position in the bypass bounds.</param>
		/// <param name="pt">The position to store.</param>
		internal void SetPoint(BPPoint point, PointF pt) {
			m_arrBypassPoints[(int)point] = pt;
		}

		/// <summary>
		/// Initialize the bypass points for a Point or an NRectangle using
		/// a fixed distance to extend from the borders.
		/// </summary>
		internal void InitFixedBypassPoints() {
			float left = m_rcInner.Left - m_Info.m_fFixedX;
			float right = m_rcInner.Right + m_Info.m_fFixedX;
			float top = m_rcInner.Top - m_Info.m_fFixedY;
			float bottom = m_rcInner.Bottom + m_Info.m_fFixedY;
			float xcenter = m_rcInner.X + m_rcInner.Width / 2;
			float ycenter = m_rcInner.Y + m_rcInner.Height / 2;
			InitBypassPoints(left, right, top, bottom, xcenter, ycenter);
		}

		/// <summary>
		/// Initialize the bypass points for a Point or an NRectangle using
		/// a relative distance to extend from the borders.
		/// </summary>
		internal void InitRelativeBypassPoints() {
			// The percentage is divided by 100, so the default of 50 with
			// width 10 gives a margin of 5.
			float width = m_Info.m_fPercentX / 100.0f * m_rcInner.Width;
			float height = m_Info.m_fPercentY / 100.0f * m_rcInner.Height;
			float left = m_rcInner.Left - width;
			float right = m_rcInner.Right + width;
			float top = m_rcInner.Top - height;
			float bottom = m_rcInner.Bottom + height;
			float xcenter = m_rcInner.X + m_rcInner.Width / 2;
			float ycenter = m_rcInner.Y + m_rcInner.Height / 2;
			InitBypassPoints(left, right, top, bottom, xcenter, ycenter);
		}

		/// <summary>
		/// Initialize bypass points the given X, Y points. 
		/// </summary>
		/// <param name="left">The left X coordinate.</param>
		/// <param name="right">The right X coordinate.</param>
		/// <param name="top">The top Y coordinate.</param>
		/// <param name="bottom">The bottom Y coordinate.</param>
		/// <param name="xcenter">The center X coordinate.</param>
		/// <param name="ycenter">The center Y coordinate.</param>
		internal void InitBypassPoints(float left, float right, float top, float bottom,
			                           float xcenter, float ycenter) {
			SetPoint(BPPoint.TopLeft, new PointF(left, top));
			SetPoint(BPPoint.TopCenter, new PointF(xcenter, top));
			SetPoint(BPPoint.TopRight, new PointF(right, top));
			SetPoint(BPPoint.RightCenter, new PointF(right, ycenter));
			SetPoint(BPPoint.RightBottom, new PointF(right, bottom));
			SetPoint(BPPoint.BottomCenter, new PointF(xcenter, bottom));
			SetPoint(BPPoint.BottomLeft, new PointF(left, bottom));
			SetPoint(BPPoint.LeftCenter, new PointF(left, ycenter));
			// The centers come from the inner rectangle, so they stay the same whatever the margin
			// is.
			m_fXCenter = xcenter;
			m_fYCenter = ycenter;
		}
	}
}
