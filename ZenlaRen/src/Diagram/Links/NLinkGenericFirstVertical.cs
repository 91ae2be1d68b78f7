/*
 * Keeps links of first-vertical styles made only of horizontal and vertical segments while
 * trackers are dragged or a connector moves. Tracker i stands for point i+1. An odd point index
 * marks a vertex that is reached from its predecessor by a vertical segment. The base class's
 * GeneratePointDelta asks IsXMoveable and IsYMoveable which axes a drag may change.
 * CascadeUpdateLocation then calls UpdateAdjacentPoints to pull both neighbours back into line.
 */
using System.Data;
using System.Collections;
using System.Drawing;
using ZenlaRen.Geometry;

// bypass func: generic fisrt vertical (up,left,bottom,right)

namespace ZenlaRen.Diagram.Links
{
    class NLinkGenericFirstVertical:NLinkGenericHV
    {
        public NLinkGenericFirstVertical()
         {
		
		}

        #region IBaseLink impl
        internal 
            override bool IsXMoveable(int nTrackerIndex)
        {
            DataRow r = NLinkGenericHV.GetStyleGeneralInfo(m_Style);
            int hCount = (int)r["HStepsCount"];
            int vCount = (int)r["VStepsCount"];

            // Two-segment styles such as VH or HV allow no tracker to move on either axis.
            if (hCount + vCount < 3)
                return false;

            int n = nTrackerIndex+1;
            if (n == 1)	//first tracker
                return false;	//must be vertical

            //last tracker
            if (n == m_Link.m_Points.Count - 2 && hCount != vCount)	//last tracker
                return false;	//must be vertical

            return true;

        }

        internal 
            override bool IsYMoveable(int nTrackerIndex)
        {
            DataRow r = NLinkGenericHV.GetStyleGeneralInfo(m_Style);
            int hCount = (int)r["HStepsCount"];
            int vCount = (int)r["VStepsCount"];

            // Same two-segment rule as in IsXMoveable: VH and HV trackers cannot move vertically
            // either.
            if (hCount + vCount < 3)
                return false;

            int n = nTrackerIndex + 1;
            if (n == 1)//first tracker
                return true;

            // When the counts are equal, as in VHVH, the last segment is horizontal, so the last
            // interior point keeps the connector's Y.
            if (n == m_Link.m_Points.Count - 2 && hCount == vCount)
                return  false;

            return true;

        }

        public 
            override void OnConnectorChange(NConnector con)
        {


            // n comes from the model point list, while the points read and written below are view
            // points.
            int n = ((ArrayList)m_Link.m_Points.m_ModelPoints).Count;
            if (n == 0)
                return;

            PointF org, pt;
            NConnector otherCon = m_Link.GetFromConnector();
            // If the from connector moved, only point 1 is realigned: it takes the connector's X
            // and keeps its own Y.
            if (otherCon == con)
            {
                org = otherCon.GetDirectionPoint();
                pt = new PointF(org.X, m_Link.m_Points.GetView(1).Y);
                m_Link.m_Points.SetView(1, pt);
                return;
            }

            org = m_Link.GetToConnector().GetDirectionPoint();
            // If n is even, the last segment is vertical and point n-2 takes the connector's X;
            // for example, n=4 moves point 2. If n is odd, point n-2 takes the connector's Y
            // instead.
            if (n % 2 == 0)
                pt = new PointF(org.X, m_Link.m_Points.GetView(n-2).Y);
            else
                pt = new PointF(m_Link.m_Points.GetView(n-2).X, org.Y);

            m_Link.m_Points.SetView(n-2, pt);
        }
        #endregion


        #region overridable operation function

        public 
            override void UpdateAdjacentPoints(int nPointIndex)
        {
            PointF delta;
            PointF curr = m_Link.m_Points.GetView(nPointIndex);
            // Moving point 1 to (50,80) sets point 0's X to 50 and point 2's Y to 80. This keeps
            // the segment before it vertical and the segment after it horizontal.
            bool bVertexVertical = ((nPointIndex % 2) == 1);

            //Previous point
            int lastIndex = GetPrevPointIndex(nPointIndex);
            if (lastIndex != -1)
            {
                delta = m_Link.m_Points.GetView(lastIndex);
                delta = new PointF(bVertexVertical ? curr.X : delta.X,
                                   bVertexVertical ? delta.Y : curr.Y);
                m_Link.m_Points.SetView(lastIndex, delta);
            }

            //Next point
            int nextIndex = GetNextPointIndex(nPointIndex);
            if (nextIndex != -1)
            {
                delta = m_Link.m_Points.GetView(nextIndex);
                delta = new PointF(bVertexVertical ? delta.X : curr.X,
                                    bVertexVertical ? curr.Y : delta.Y);
                m_Link.m_Points.SetView(nextIndex, delta);
            }

        }


        #endregion
    }
}
