/*
 * Builds the small detour shapes drawn where a line link crosses another line, and keeps them
 * grouped by link segment. Each bridge stores its crossing point, the segment's angle and two
 * control points half the bridge width either side of the crossing along the segment. GetPoints
 * turns these into an arc, roof or semi-rectangle polyline from the link's bridge style and size.
 * The collection holds one slot per segment, which InitSubsets creates before any AddBridge. Sort
 * then orders each segment's bridges along the segment's direction, and Merge drops bridges that
 * sit too close to the last one kept. Four comparers order bridges by crossing X or Y, rising or
 * falling, and are shared as static instances.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Collections;

using ZenlaRen.Geometry;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;

namespace ZenlaRen.Diagram.Bridges
{
	/// <summary>
	/// This class represents a single bridge
	/// </summary>
	internal class NBridge 
	{
		/// <summary>
		/// Crossing point on the segment; GetPoints centres every shape on it and the comparers
		/// sort on it.
		/// </summary>
		internal PointF		m_IntersectionPoint;
		/// <summary>
		/// Two ends of the bridge on the segment: index 0 lies behind the crossing and index 1
		/// ahead of it, measured along m_fAngle.
		/// </summary>
		internal PointF[]	m_ControlPoints;
		/// <summary>
		/// Index of the link segment the bridge belongs to; AddBridge uses it as the slot number in
		/// the collection.
		/// </summary>
		internal int		m_nSegment;
		/// <summary>
		/// Direction in radians from the segment's Point2 toward Point1, in the range returned by
		/// Math.Atan2 (-π to π).
		/// </summary>
		internal float		m_fAngle;

		public NBridge( NGLine lineSegment, PointF intersectPoint, int segment, SizeF size )
		{
			m_nSegment = segment;
			m_IntersectionPoint = intersectPoint;

			// Atan2 of Point1 minus Point2, so a horizontal segment whose Point1 lies right of
			// Point2 gives 0, and one whose Point1 lies left gives π.
			m_fAngle = (float) Math.Atan2( (lineSegment.Point1.Y - lineSegment.Point2.Y), (lineSegment.Point1.X - lineSegment.Point2.X) );

			// Half the bridge width projected on the segment's direction; for width 10 and angle 0
			// this gives dx 5 and dy 0, so the control points fall at crossing X minus 5 and plus
			// 5.
			float dx = (float) ( Math.Cos(m_fAngle) * size.Width / 2 );
			float dy = (float) ( Math.Sin(m_fAngle) * size.Width / 2 );

			m_ControlPoints = new PointF[2];

			m_ControlPoints[0].X = intersectPoint.X - dx;
			m_ControlPoints[0].Y = intersectPoint.Y - dy;

			m_ControlPoints[1].X = intersectPoint.X + dx;
			m_ControlPoints[1].Y = intersectPoint.Y + dy;
		}


		/// <summary>
		/// Returns the bridge polyline for the link's current style, or null for None and Break, so
		/// callers must handle null. Every shape runs from the control point 1 side to the control
		/// point 0 side, and all three bulge to the same side of the segment.
		/// </summary>
		public PointF[] GetPoints( NLineLink link )
		{
			PointF[] pts = null;

			// True when the angle lies strictly between -π/2 and π/2, that is when Point1 is right
			// of Point2. It flips the bulge so that horizontal segments bulge toward smaller Y
			// whichever way they run: angle 0 gives perpendicular -π/2 and angle π gives 3π/2,
			// both pointing to (0, -1).
			bool	isUpsideDown = m_fAngle > -Math.PI/2  &&  m_fAngle < Math.PI/2;

			switch ( link.m_BridgeStyle )
			{
				case BridgeStyle.Arc:
				{
					float xRadius = link.m_BridgeSize.m_View.Width/2;
					float yRadius = link.m_BridgeSize.m_View.Height;
					// The point count grows with the larger radius. Width 20 and height 8 give
					// radii 10 and 8; 0.3 × 10 = 3, so nPoints = 2 + 6 = 8 steps of π/8, and the
					// +1 yields 9 points, the last at alpha ≈ π, the opposite end of the half
					// ellipse.
					int nPoints = 2 + 2 * (int)(0.3f * Math.Max(xRadius, yRadius));
					int nPointsCount = nPoints + 1;

					pts = new PointF[nPointsCount];

					float delta = (float) (Math.PI / nPoints);

					float alpha = 0;
					float cosA = (float)(Math.Cos(m_fAngle));
					float sinA = (float)(Math.Sin(m_fAngle));

					if ( isUpsideDown )
					{
						// Negating the height mirrors the half ellipse across the segment,
						// matching the -π/2 offset that Roof and SemiRectangle use in the same
						// case.
						yRadius = -yRadius;
					}

					for ( int n = 0; n < nPointsCount; n++ )
					{
						// A point on a half ellipse in the segment's own frame (x along the
						// segment, y across it) is rotated by m_fAngle and moved to the crossing.
						// Alpha 0 lands at the crossing plus xRadius along the segment, on the
						// control point 1 side.
						float x = (float)(Math.Cos(alpha) * xRadius);
						float y = (float)(Math.Sin(alpha) * yRadius);

						pts[n].X = m_IntersectionPoint.X + (x*cosA - y*sinA);
						pts[n].Y = m_IntersectionPoint.Y + (x*sinA + y*cosA);

						alpha += delta;
					}
					break;
				}

				case BridgeStyle.Roof:
				{
					pts = new PointF[3];

					pts[0] = m_ControlPoints[1];
		
					// Perpendicular to the segment on the same side as the arc's bulge; the roof
					// apex sits the bridge height away from the crossing in that direction.
					float angle = m_fAngle + (float)(isUpsideDown ? -Math.PI/2 : Math.PI/2);

					pts[1].X = m_IntersectionPoint.X + (float) (Math.Cos(angle) * link.m_BridgeSize.m_View.Height);
					pts[1].Y = m_IntersectionPoint.Y + (float) (Math.Sin(angle) * link.m_BridgeSize.m_View.Height);

					pts[2] = m_ControlPoints[0];
					break;
				}

				case BridgeStyle.SemiRectangle:
				{
					// Both raised corners are the control points shifted by the same perpendicular
					// vector of bridge height, so the top edge stays parallel to the segment.
					float angle = m_fAngle + (float)(isUpsideDown ? -Math.PI/2 : Math.PI/2);

					float deltax = (float) (Math.Cos(angle) * link.m_BridgeSize.m_View.Height);
					float deltay = (float) (Math.Sin(angle) * link.m_BridgeSize.m_View.Height);

					pts = new PointF[4];

					pts[0] = m_ControlPoints[1];

					pts[1].X = m_ControlPoints[1].X + deltax;
					pts[1].Y = m_ControlPoints[1].Y + deltay;

					pts[2].X = m_ControlPoints[0].X + deltax;
					pts[2].Y = m_ControlPoints[0].Y + deltay;

					pts[3] = m_ControlPoints[0];
					break;
				}

				// None and Break build no points, so pts stays null.
				case BridgeStyle.None:
				break;

				case BridgeStyle.Break:
				break;
			}

			return pts;
		}

		/// <summary>
		/// The control points and m_IntersectionPoint all move by the same offset, so GetPoints
		/// builds from the moved positions.
		/// </summary>
		public void Translate(float dx, float dy)
		{
			m_ControlPoints[0] = new PointF( m_ControlPoints[0].X + dx, m_ControlPoints[0].Y + dy );
			m_ControlPoints[1] = new PointF( m_ControlPoints[1].X + dx, m_ControlPoints[1].Y + dy );
			m_IntersectionPoint = new PointF( m_IntersectionPoint.X + dx, m_IntersectionPoint.Y + dy );
		}
	}



    /// <summary>
    /// This class represents a collection of bridges
    /// </summary>
    [Serializable()]
    [ClassInterface( ClassInterfaceType.AutoDual )]
    [Editor( typeof(NObjectEditor), typeof(System.Drawing.Design.UITypeEditor) )]
    internal class NBridgeCollection
    {
        /// <summary>
        /// One entry per link segment, each either null or an ArrayList of NBridge; InitSubsets
        /// sets its length.
        /// </summary>
        internal ArrayList m_arrBridgesForSegment;
        internal NLineLink m_Link;

        /// <summary>
        /// The comparers hold no state, so the static constructor builds one shared instance of
        /// each once, and every Sort reuses it.
        /// </summary>
        internal static NBridgeDecreaseX s_ComparerDecreaseX;
        internal static NBridgeIncreaseX s_ComparerIncreaseX;
        internal static NBridgeDecreaseY s_ComparerDecreaseY;
        internal static NBridgeIncreaseY s_ComparerIncreaseY;
        /// <summary>
        /// Distance limit for TooClose, recomputed from the bridge width on each Merge; it is zero
        /// until then.
        /// </summary>
        private float m_fMinArea;

        public NBridgeCollection( NLineLink link )
        {
            m_arrBridgesForSegment = new ArrayList();

            m_Link = link;

            m_fMinArea = 0;
        }

        static NBridgeCollection()
        {
            s_ComparerDecreaseX = new NBridgeDecreaseX();
            s_ComparerIncreaseX = new NBridgeIncreaseX();
            s_ComparerDecreaseY = new NBridgeDecreaseY();
            s_ComparerIncreaseY = new NBridgeIncreaseY();
        }

        /// <summary>
        /// This method initialize bridge collection with subsets for each segment
        /// </summary>
        /// <param name="nLineSegmentsCount">number of segments</param>
        public void InitSubsets( int nLineSegmentsCount )
        {
            // Clearing first drops all bridges from an earlier pass, so each call starts with
            // exactly nLineSegmentsCount null slots.
            m_arrBridgesForSegment.Clear();

            for ( int n = 0; n < nLineSegmentsCount; n++ )
            {
                m_arrBridgesForSegment.Add( null );
            }
        }

        /// <summary>
        /// This method add a bridge
        /// </summary>
        /// <param name="bridge">bridge</param>
        public void AddBridge( NBridge bridge )
        {
            // The slot must already exist: a segment index at or beyond the count given to
            // InitSubsets makes ArrayList throw ArgumentOutOfRangeException. The per-segment list
            // is created on the segment's first bridge.
            if ( m_arrBridgesForSegment[bridge.m_nSegment] == null )
            {
                m_arrBridgesForSegment[bridge.m_nSegment] = new ArrayList();
            }

            ((ArrayList) (m_arrBridgesForSegment[bridge.m_nSegment])).Add( bridge );
        }

        /// <summary>
        /// This method gets the bridges by number of link segment.
        /// </summary>
        /// <param name="nLineSegment">number of link segment</param>
        /// <returns>If not null - bridges</returns>
        public ArrayList GetBridgesForSegment( int nLineSegment )
        {
            // Returns null when no bridge was added for that segment; the cast does not fail on
            // null.
            return (ArrayList) (m_arrBridgesForSegment[nLineSegment]);
        }

        /// <summary>
        /// This method translate brigdge collection
        /// </summary>
        public void Translate( float dx, float dy )
        {
            // Null slots are skipped because segments without bridges have no list.
            for ( int n = 0; n < m_arrBridgesForSegment.Count; n++ )
            {
                if ( m_arrBridgesForSegment[n] != null )
                {
                    foreach ( NBridge bridge in (ArrayList) (m_arrBridgesForSegment[n]) )
                    {
                        bridge.Translate( dx, dy );
                    }
                }
            }
        }

        /// <summary>
        /// This method sorts the bridge collection.
        /// </summary>
        public void Sort()
        {
            PointF ptFrom;
            PointF ptTo;

            ArrayList b;
            for ( int n = 0; n < m_arrBridgesForSegment.Count; n++ )
            {
                if ( m_arrBridgesForSegment[n] != null )
                {
                    b = (ArrayList) (m_arrBridgesForSegment[n]);

                    // A list with one bridge is already ordered. Segment n runs from link point n
                    // to point n+1, so the sort follows the link's direction along that segment.
                    if ( b.Count > 1 )
                    {
                        ptFrom = m_Link.m_Points.GetView( n );
                        ptTo = m_Link.m_Points.GetView( n + 1 );

                        // A segment less than one unit wide in X is treated as vertical and sorted
                        // by Y. Every other segment sorts by X, rising when it runs toward larger
                        // X and falling otherwise.
                        if ( (float) (Math.Abs( ptFrom.X - ptTo.X )) < 1F )     // segment is vertical
                        {
                            if ( ptFrom.Y < ptTo.Y )
                            {
                                b.Sort( s_ComparerIncreaseY );
                            }
                            else
                            {
                                b.Sort( s_ComparerDecreaseY );
                            }
                        }
                        else                                                // either horizontal or slope
                        {
                            if ( ptFrom.X < ptTo.X )
                            {
                                b.Sort( s_ComparerIncreaseX );
                            }
                            else
                            {
                                b.Sort( s_ComparerDecreaseX );
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method merge the nearest bridges into one bridges.
        /// </summary>
        public void Merge()
        {
            // A quarter of the bridge width; for width 20 the limit is 5.
            m_fMinArea = m_Link.m_BridgeSize.m_View.Width / 4; 

            PointF pt1;
            PointF pt2;

            ArrayList arrSegment;
            NBridge bridge1;
            NBridge bridge2;

            for ( int nSegment = 0; nSegment < m_arrBridgesForSegment.Count; nSegment++ )
            {
                if ( m_arrBridgesForSegment[nSegment] != null )
                {
                    arrSegment = (ArrayList) (m_arrBridgesForSegment[nSegment]);

                    if ( arrSegment.Count > 1 )
                    {
                        // bridge1 is always the last bridge kept, so each bridge is compared only
                        // with its kept predecessor in list order; calling Sort first makes that
                        // order follow the segment.
                        bridge1 = (NBridge) (arrSegment[0]);

                        for ( int nBridge = 1; nBridge < arrSegment.Count; nBridge++ )
                        {
                            bridge2 = (NBridge) (arrSegment[nBridge]);

                            pt1 = bridge1.m_IntersectionPoint;
                            pt2 = bridge2.m_IntersectionPoint;

                            if ( TooClose( pt1, pt2 ) )
                            {
                                // After a removal the index steps back, so the loop revisits the
                                // same position, which now holds the next bridge, and bridge1
                                // stays unchanged. Example with limit 5 and equal Y: crossings at
                                // X 10, 13 and 17 keep 10, drop 13 (gap 3), then keep 17 (gap 7
                                // from 10).
                                arrSegment.Remove( bridge2 );

                                nBridge--;
                            }
                            else
                            {
                                bridge1 = bridge2;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method returns true is the collectio is empty.
        /// </summary>
        public bool IsEmpty()
        {
            // Empty when no slots exist or every slot is null; a slot holding a list counts as
            // non-empty.
            if ( m_arrBridgesForSegment.Count == 0 )
            {
                return true;
            }

            foreach ( object obj in  m_arrBridgesForSegment )
            {
                if ( obj != null )
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True only when the points are closer than m_fMinArea on both axes. This is a square
        /// test, not a distance: with limit 5, (0,0) and (4,4) count as too close although they are
        /// about 5.7 apart.
        /// </summary>
        private bool TooClose( PointF pt1, PointF pt2 )
        {
            float deltax = Math.Abs( pt1.X - pt2.X );
            float deltay = Math.Abs( pt1.Y - pt2.Y );

            if ( deltax < m_fMinArea  &&  deltay < m_fMinArea )
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }



    /// <summary>
    /// This class compares two bridges according to thier x-coordinate.
    /// </summary>
    internal class NBridgeIncreaseX : IComparer
    {
        /// <summary>
        /// Orders by crossing X ascending and returns 0 for equal X, for use by ArrayList.Sort.
        /// </summary>
        public int Compare( object x, object y )
        {
            if ( ((NBridge) x).m_IntersectionPoint.X < ((NBridge) y).m_IntersectionPoint.X )
            {
                return -1;
            }
            else if ( ((NBridge) x).m_IntersectionPoint.X > ((NBridge) y).m_IntersectionPoint.X )
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// This class compares two bridges according to thier x-coordinate.
    /// </summary>
    internal class NBridgeDecreaseX : IComparer
    {
        /// <summary>
        /// Mirror of NBridgeIncreaseX: the larger X sorts first.
        /// </summary>
        public int Compare( object x, object y )
        {
            if ( ((NBridge) x).m_IntersectionPoint.X > ((NBridge) y).m_IntersectionPoint.X )
            {
                return -1;
            }
            else if ( ((NBridge) x).m_IntersectionPoint.X < ((NBridge) y).m_IntersectionPoint.X )
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// This class compares two bridges according to thier y-coordinate.
    /// </summary>
    internal class NBridgeIncreaseY : IComparer
    {
        /// <summary>
        /// Orders by crossing Y ascending; Sort uses it for vertical segments whose start has the
        /// smaller Y.
        /// </summary>
        public int Compare( object x, object y )
        {
            if ( ((NBridge) x).m_IntersectionPoint.Y < ((NBridge) y).m_IntersectionPoint.Y )
            {
                return -1;
            }
            else if ( ((NBridge) x).m_IntersectionPoint.Y > ((NBridge) y).m_IntersectionPoint.Y )
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// This class compares two bridges according to thier y-coordinate.
    /// </summary>
    internal class NBridgeDecreaseY : IComparer
    {
        /// <summary>
        /// The larger Y sorts first; Sort uses it for vertical segments whose start has the larger
        /// Y.
        /// </summary>
        public int Compare( object x, object y )
        {
            if ( ((NBridge) x).m_IntersectionPoint.Y > ((NBridge) y).m_IntersectionPoint.Y )
            {
                return -1;
            }
            else if ( ((NBridge) x).m_IntersectionPoint.Y < ((NBridge) y).m_IntersectionPoint.Y )
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }
}
