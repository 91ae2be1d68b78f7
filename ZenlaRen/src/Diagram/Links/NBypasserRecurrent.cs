/*
 * Plans an orthogonal route for a link that leaves and returns to the same node. It lays a grid of
 * lines around that node and searches it. InitBypasser must run before FindRoute. InitBypasser
 * caches the style's two table rows, fits the bypasser to the node's view bounds, and rebuilds the
 * grid from the center lines plus whichever sides the style enables. FindRoute reads the step
 * counts and the first direction from the cached general row and passes them to the grid's search.
 */
using System.Data;

namespace ZenlaRen.Diagram.Links
{
    //only consider left, right, bottom, top
    class NBypasserRecurrent
    {
        #region m2_Member

        /// <summary>
        /// Fitted to the node rectangle by InitBypasser; its center and side values become the grid
        /// line positions.
        /// </summary>
        internal NBypasser m_Bypasser;
        internal NBypassGrid m_Grid;

        /// <summary>
        /// Cached by InitBypasser and read by FindRoute, so it stays null until InitBypasser has
        /// run once.
        /// </summary>
        internal DataRow m_GeneralInfo;
        internal DataRow m_RecurrentInfo;
        #endregion
        #region m2_Constructor

        public NBypasserRecurrent()
        {
            m_Bypasser = new NBypasser();
            m_Grid = new NBypassGrid();
        }
        #endregion


        #region m2_Property

        public NBypassGrid Grid
        {
            get
            {
                return m_Grid;
            }
        }
        #endregion

        #region m2_Operation

        public void InitBypasser(NNode node, LineLinkStyle style)
        {
            m_RecurrentInfo = NLinkGenericHV.GetStyleRecurrentInfo(style);
            m_GeneralInfo = NLinkGenericHV.GetStyleGeneralInfo(style);

            //Create Bypasser
            m_Bypasser.BypassRect(node.m_Bounds.View);

            //Create Grid
            m_Grid.ClearGrid();
            // The two center lines are always present because FindRoute looks up their crossing.
            m_Grid.XLines.AddLine(m_Bypasser.XCenter, BPGridLine.b1CenterX);
            m_Grid.YLines.AddLine(m_Bypasser.YCenter, BPGridLine.b1CenterY);
        
            // Each side enabled in the style's recurrent row adds one more line. For VHVH only top
            // and right are set, giving X lines center and right, and Y lines center and top.
            if((bool)m_RecurrentInfo["left"])
            {
                float left = m_Bypasser.GetSide(BPSide.Left);
                m_Grid.XLines.AddLine(left, BPGridLine.b1FarX);
            }

            if((bool)m_RecurrentInfo["top"])
            {
                float top = m_Bypasser.GetSide(BPSide.Top);
                m_Grid.YLines.AddLine(top, BPGridLine.b1FarY);
            }

            if((bool)m_RecurrentInfo["right"])
            {
                float right = m_Bypasser.GetSide(BPSide.Right);
                m_Grid.XLines.AddLine(right, BPGridLine.b1NearX);
            }

            if((bool)m_RecurrentInfo["bottom"])
            {
                float bottom = m_Bypasser.GetSide(BPSide.Bottom);
                m_Grid.YLines.AddLine(bottom, BPGridLine.b1NearY);
            }

            // Called only after every line has been added, so the cells match the final set of
            // lines.
            m_Grid.RebuildGrid();
        }

        public NBypassRoute FindRoute(HVLinkRouteStyle routeStyle)
        {
            // Start and end are the same crossing of the two center lines, so the route leaves the
            // node's center and comes back to it.
            NBypassGridCellIndex start = m_Grid.GetIntersectIndex(BPGridLine.b1CenterX , 
                BPGridLine.b1CenterY);
            NBypassGridCellIndex end = m_Grid.GetIntersectIndex(BPGridLine.b1CenterX , 
                BPGridLine.b1CenterY);
	
            // The general table declares these columns as int and bool, so the unboxing casts
            // match the stored types.
            int nVCount = (int)m_GeneralInfo["VStepsCount"];
            int nHCount = (int)m_GeneralInfo["HStepsCount"];
            bool bFirstVertical = (bool)m_GeneralInfo["FirstVertical"];

            return m_Grid.FindBestRoute(start, end,  bFirstVertical,  nVCount, 
                nHCount, routeStyle);        
        }

        #endregion

    }
}
