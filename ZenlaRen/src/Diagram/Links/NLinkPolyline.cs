/*
 * Link with any number of free interior points. Its tracker list alternates segment midpoints
 * (even indices) with existing interior points (odd indices). Dragging a midpoint makes
 * OnStartTracking insert a new point there. SetLocation then moves that point, and OnEndTracking
 * deletes it again if it ends up lying on the line between its neighbours.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Geometry;

// bypass func: intermediate points (0~n), if not belong to hv case

namespace ZenlaRen.Diagram.Links
{
    class NLinkPolyline:NLinkBase
    {
        #region m4_Member

        /// <summary>
        /// Rebuilt by every GetPoints call, so callers share one list that the next call
        /// overwrites.
        /// </summary>
        internal ArrayList m_arrTrackerPoints;

        #endregion
        #region m4_Constructor

        public NLinkPolyline()
        {
            m_arrTrackerPoints = new ArrayList();
        }
        #endregion
        #region impl backward interface
        public override PointF GetDirectionalPoint(Guid id)
        {
            int n = m_Link.m_Points.Count;
            if (n > 2)
            {
                if (id == m_Link.m_ConnectorFromId)
                    return m_Link.m_Points.GetView(1);
                else
                    return m_Link.m_Points.GetView(n-2);
            }
            else
                return base.GetDirectionalPoint(id);
        }

        public override bool CanConvertTo(LineLinkStyle style)
        {
            // Everything the base class allows, plus conversion to Spline.
            if (base.CanConvertTo(style))
                return true;

            if (style == LineLinkStyle.Spline)
                return true;

            return false;
        }

        public override int GetInitialPointCount(bool bRecurentLink)
        {
            // Two points, from and to, for a normal link; four for a link that returns to its own
            // node.
            if (bRecurentLink == false)
                return 2;
            else
                return 4;

        }
        #endregion

        #region impl IOperatableBaseLink
        internal override bool OnStartTracking(int nTrackerIndex, PointF pt)
        {
            // Only an even tracker (a midpoint) inserts a point. Tracker 2 on from, B, C inserts
            // at index 2, between B and C; odd trackers return false.
            if (nTrackerIndex % 2 == 0)
            {
                int n = nTrackerIndex / 2 + 1;
                m_Link.m_Points.InsertView(n, pt);
                return true;
            }
            return false;
        }
        
        internal override void SetLocation(int nTrackerIndex, PointF pt)
        {
            // Both an even tracker 2k (after its insertion) and an odd tracker 2k-1 map to point
            // k, so the same formula serves both cases.
            int n = nTrackerIndex / 2 + 1; //bypass the fixed first from connector
            m_Link.m_Points.SetView(n, pt);
        }

        internal override bool OnEndTracking(int nTrackerIndex, PointF pt)
        {
            int n = nTrackerIndex / 2 + 1;

            PointF pt1 = m_Link.m_Points.GetView(n-1);
            PointF pt2 = m_Link.m_Points.GetView(n+1);

            //Found nIndexOfGripoper is overlaped
            NGLine seg = new NGLine(pt1,pt2);
            // If NGLine.Contains reports the point within 10.0 of the straight segment joining its
            // neighbours, the bend is removed; the method returns true either way.
            if (seg.Contains(pt, 10.0f))
                m_Link.m_Points.RemoveAt(n);

            return true;
        }
        #endregion

        #region IBaseLine impl

        internal override ArrayList GetPoints()
        {
            m_arrTrackerPoints.Clear();
            int n = m_Link.m_Points.Count;
            PointF bef = m_Link.m_Points.GetView(0);
            PointF cur, inter = new PointF();

            // For points A, B, C this yields mid(A,B), B and mid(B,C). The last point is skipped
            // because it is the to connector.
            for(int i=1;i<n;i++)
            {
                cur = m_Link.m_Points.GetView(i);

                inter.X = (cur.X + bef.X) / 2;
                inter.Y = (cur.Y + bef.Y) / 2;

                // PointF is a struct, so Add stores a boxed copy and reusing inter for the next
                // midpoint leaves earlier entries unchanged.
                m_arrTrackerPoints.Add(inter);

                if (i!=n-1)
                    m_arrTrackerPoints.Add(cur);

                bef = cur;
            }

            return m_arrTrackerPoints;
        }

        internal override bool IsBasePoint(int nIndexOfGripoper)
        {
            // Odd tracker indices are existing interior points; even ones are segment midpoints.
            return (nIndexOfGripoper % 2 != 0);
        }
        #endregion
    }
}
