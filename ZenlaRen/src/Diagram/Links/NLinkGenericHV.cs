/*
 * Base behaviour for links drawn as alternating horizontal and vertical segments. A static
 * constructor fills three style tables once, and each table is looked up by the style's numeric
 * value. Reroute picks the recurrent bypasser for reflexive links whose style allows it and the
 * multiple bypasser otherwise, then writes the from point, the route's interior points and the to
 * point into the link. A tracker drag runs SetLocation, then CascadeUpdateLocation, then
 * GeneratePointDelta (filtered by IsXMoveable and IsYMoveable), then UpdateAdjacentPoints, which
 * subclasses override.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using ZenlaRen.Geometry;

// bypass func: generic (up,left,bottom,right)

namespace ZenlaRen.Diagram.Links
{

    class NLinkGenericHV:NLinkBase
    {
        #region m12_Member

        /// <summary>
        /// Used for links between two different connectors; Reroute fills its grid from both
        /// connectors and the style.
        /// </summary>
        internal NBypasserMultiple m_MultiBypasser;
        /// <summary>
        /// Used when the link starts and ends on the same node. TestPaint draws whichever of the
        /// two grids matches the link's current case.
        /// </summary>
        internal NBypasserRecurrent m_RecurrentBypasser;

        #endregion
        #region m12_Constructor

        public NLinkGenericHV()
        {
            m_MultiBypasser = new NBypasserMultiple();
            m_RecurrentBypasser = new NBypasserRecurrent();
        }
        #endregion

        #region static m12_Operation

        /// <summary>
        /// Runs once before the type is first used, so the Get...Info lookups always find filled
        /// tables.
        /// </summary>
        static NLinkGenericHV()
        {
            CreateGeneralInfoTable();
            CreateMiltipleGridInfoTable();
            CreateRecurrentGridInfoTable();
        }
        #endregion

        #region abstract(over) m12_Virtual Operation
        /// <summary>
        /// The base version leaves neighbours untouched, so on a plain NLinkGenericHV a drag moves
        /// only the dragged point.
        /// </summary>
        public virtual void UpdateAdjacentPoints(int nPointIndex)
        {	//do nothing
            // NLinkGenericHV has no implementation of this function
            // subclasses should have their own implementation of this function
            // UpdateAdjacentPoints is called in CascadeUpdateLocation when single or group of points are moved
        }
        #endregion

        #region impl backward interface
        /// <summary>
        /// With more than two points, the from connector gets the first interior point and any
        /// other id gets the second-to-last. With two or fewer points, the base class answers.
        /// </summary>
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
        public override void Reroute()
        {
            // Points are cleared first so the route is rebuilt from scratch on every call.
            m_Link.m_Points.Clear();
            NBypassRoute best = null;
            NBypassGrid grid = null;

            //some diagram may not support all link style
            //all reflexive link are LVHV, at this link style is not support reflexive case then maybe 
            //system will choose this style
            if (m_Link.IsReflexive() && NLineLink.IsReflexiveStyle(m_Style))
            {
                m_RecurrentBypasser.InitBypasser(m_Link.GetFromConnector().GetNode(), m_Style);
                best = m_RecurrentBypasser.FindRoute(m_Link.m_HVLinkRouteStyle);
                grid = m_RecurrentBypasser.Grid;
            }
            else
            {
                m_MultiBypasser.InitBypasser(m_Link.GetFromConnector(),
                    m_Link.GetToConnector(), m_Style);
                best = m_MultiBypasser.FindRoute(m_Link.m_HVLinkRouteStyle);
                grid = m_MultiBypasser.Grid;		
            }
            // With no route found, three points are written: from, the exact midpoint and to. For
            // example, from (0,0) to (100,40) gives a middle point of (50,20).
            if (best == null)
            {
                //if not found the best, the just connect two connectors
                PointF fromPoint = GetFromPoint();
                PointF toPoint = GetToPoint();
                m_Link.m_Points.AddView(fromPoint);
                m_Link.m_Points.AddView(new PointF((fromPoint.X+toPoint.X)/2,(fromPoint.Y+toPoint.Y)/2));
                m_Link.m_Points.AddView(toPoint);
                return;
            }

            // The order matters: the from point goes first, ExtractPoints appends the route's
            // interior points read off the same grid that produced it, and the to point goes last.
            m_Link.m_Points.AddView(GetFromPoint());
            best.ExtractPoints(m_Link.m_Points, grid);
            m_Link.m_Points.AddView(GetToPoint());
        }
        #endregion

        #region IBaseLine impl

        internal override ArrayList GetPoints()
        {
            // The view list is cloned so dropping the ends does not touch the link. At least two
            // points are needed, since RemoveAt throws ArgumentOutOfRangeException on an empty
            // list.
            ArrayList arr = (ArrayList)((ArrayList)m_Link.m_Points.m_ViewPoints).Clone();
            arr.RemoveAt(0);
            arr.RemoveAt(arr.Count-1);
            return arr;
        }

        internal override void SetLocation(int nTrackerIndex, PointF pt)
        {
            // Tracker indices leave out the first connector point, so tracker 0 edits point 1;
            // this matches GetPoints, which hides that point.
            int n = nTrackerIndex+1;	//bypass the first fixed connect point
            CascadeUpdateLocation(n, pt);
        }


        #endregion

        #region protect m12_Operation Function

        /// <summary>
        /// Returns -1 for point 0, which tells callers there is no predecessor to realign.
        /// </summary>
        internal int GetPrevPointIndex(int nPointIndex)
        {
            if (nPointIndex-1 < 0)
                return -1;

            return nPointIndex-1;
        }

        /// <summary>
        /// Returns -1 for the last point.
        /// </summary>
        internal int GetNextPointIndex(int nPointIndex)
        {
            if (nPointIndex+1 >= m_Link.m_Points.Count)
                return -1;

            return nPointIndex+1;
        }
        
        internal SizeF GeneratePointDelta(int nPointIndex, PointF pt)
        {
            //calc original delta value converted coordinate
            //mouse move delta value is orignal seize point operation, So we have to adjust
            //real coordinate from Dioagram's converted coordinate
            PointF org = m_Link.m_Points.GetView(nPointIndex);
            // The raw delta is the distance from the point's current view position to the
            // requested one.
            SizeF delta = new SizeF(pt.X - org.X, pt.Y- org.Y);

            //Y movable check: whether this area is only X movable or not
            if (!IsXMoveable(nPointIndex-1))
                delta.Width = 0;

            //X movable check: whether selected point is only Y movable or not
            if (!IsYMoveable(nPointIndex-1))
                delta.Height = 0;

            return delta;
        }
        
        internal void CascadeUpdateLocation(int nPointIndex, PointF pt)
        {
            //cacluate delta by movable check
            SizeF delta = new SizeF(0,0);
            // The zero initializer is replaced at once by the filtered delta.
            delta = GeneratePointDelta(nPointIndex, pt);

            //call m_Link abstract operation Location
            PointF org = m_Link.m_Points.GetView(nPointIndex);
            // The point moves only by the allowed part of the drag. The neighbours are realigned
            // afterwards, so they follow the point's final position and not the raw mouse
            // position.
            org = new PointF(org.X + delta.Width, org.Y + delta.Height);
            m_Link.m_Points.SetView(nPointIndex, org);
            UpdateAdjacentPoints(nPointIndex);
        }
        #endregion



        #region m12_Grid Info Table


        /// <summary>
        /// Filled once by the static constructor. Each table holds 14 rows, from VH to the
        /// eight-segment styles, all read through the Get...Info methods below.
        /// </summary>
        internal static DataTable s_GeneralInfoTable = null;
        internal static DataTable s_MultipleGridInfoTable = null;
        internal static DataTable s_RecurrentGridInfoTable = null;

        /// <summary>
        /// Each row stores whether the first segment is vertical and how many horizontal and
        /// vertical segments the style has. For example, VHV is vertical first with 1 H and 2 V.
        /// Row i is read back for the style whose numeric value is i+4, so rows must stay in that
        /// order.
        /// </summary>
        internal static void CreateGeneralInfoTable()
        {
            s_GeneralInfoTable = new DataTable("General Info Table");

            //Declare Type
            s_GeneralInfoTable.Columns.Add("LineLinkStyle", typeof(LineLinkStyle));
            s_GeneralInfoTable.Columns.Add("FirstVertical", typeof(bool));
            s_GeneralInfoTable.Columns.Add("HStepsCount", typeof(int));
            s_GeneralInfoTable.Columns.Add("VStepsCount", typeof(int));

            //Create Rows
            s_GeneralInfoTable.Rows.Add(new object[]
                                               {LineLinkStyle.VH,
                                                   true,
                                                   1,
                                                   1});

            s_GeneralInfoTable.Rows.Add(new object[]
                                               {LineLinkStyle.HV,
                                                   false,
                                                   1,
                                                   1});

            s_GeneralInfoTable.Rows.Add(new object[]
                                               {LineLinkStyle.VHV,
                                                   true,
                                                   1,
                                                   2});

            s_GeneralInfoTable.Rows.Add(new object[]
                                               {LineLinkStyle.HVH,
                                                   false,
                                                   2,
                                                   1});

            s_GeneralInfoTable.Rows.Add(new object[]
                                               {LineLinkStyle.VHVH,
                                                   true,
                                                   2,
                                                   2});

            s_GeneralInfoTable.Rows.Add(new object[]
                                               {LineLinkStyle.HVHV,
                                                   false,
                                                   2,
                                                   2});

            s_GeneralInfoTable.Rows.Add(new object[]
                                               {LineLinkStyle.VHVHV,
                                                   true,
                                                   2,
                                                   3});

            s_GeneralInfoTable.Rows.Add(new object[]
                                               {LineLinkStyle.HVHVH,
                                                   false,
                                                   3,
                                                   2});

            s_GeneralInfoTable.Rows.Add(new object[]
                                               {LineLinkStyle.VHVHVH,
                                                   true,
                                                   3,
                                                   3});

            s_GeneralInfoTable.Rows.Add(new object[]
                                               {LineLinkStyle.HVHVHV,
                                                   false,
                                                   3,
                                                   3});

            s_GeneralInfoTable.Rows.Add(new object[]
                                               {LineLinkStyle.VHVHVHV,
                                                   true,
                                                   3,
                                                   4});

            s_GeneralInfoTable.Rows.Add(new object[]
                                               {LineLinkStyle.HVHVHVH,
                                                   false,
                                                   4,
                                                   3});

            s_GeneralInfoTable.Rows.Add(new object[]
                                               {LineLinkStyle.VHVHVHVH,
                                                   true,
                                                   4,
                                                   4});

            s_GeneralInfoTable.Rows.Add(new object[]
                                               {LineLinkStyle.HVHVHVHV,
                                                   false,
                                                   4,
                                                   4});
        }

        internal static void CreateMiltipleGridInfoTable()
        {
            // Holds boolean flags per style for the two-connector case, read through
            // GetStyleMutltipleInfo. The rows follow the same style order as the general table.
            s_MultipleGridInfoTable = new DataTable("Multiple Info Table");

            //Declare Type
            s_MultipleGridInfoTable.Columns.Add("LineLinkStyle", typeof(LineLinkStyle));
            s_MultipleGridInfoTable.Columns.Add("b1 far X", typeof(bool));
            s_MultipleGridInfoTable.Columns.Add("b1 far Y", typeof(bool));
            s_MultipleGridInfoTable.Columns.Add("b2 far X", typeof(bool));
            s_MultipleGridInfoTable.Columns.Add("b2 far Y", typeof(bool));
            s_MultipleGridInfoTable.Columns.Add("b1 near X", typeof(bool));
            s_MultipleGridInfoTable.Columns.Add("b1 near Y", typeof(bool));
            s_MultipleGridInfoTable.Columns.Add("CenterX", typeof(bool));
            s_MultipleGridInfoTable.Columns.Add("CenterY", typeof(bool));

            //Create Rows
            s_MultipleGridInfoTable.Rows.Add(new object[]
                                                    {LineLinkStyle.VH,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        false});

            s_MultipleGridInfoTable.Rows.Add(new object[]
                                                    {LineLinkStyle.HV,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        false});

            s_MultipleGridInfoTable.Rows.Add(new object[]
                                                    {LineLinkStyle.VHV,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        true});

            s_MultipleGridInfoTable.Rows.Add(new object[]
                                                    {LineLinkStyle.HVH,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        true,
                                                        false});

            s_MultipleGridInfoTable.Rows.Add(new object[]
                                                    {LineLinkStyle.VHVH,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        true,
                                                        true});

            s_MultipleGridInfoTable.Rows.Add(new object[]
                                                    {LineLinkStyle.HVHV,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        true,
                                                        true});

            s_MultipleGridInfoTable.Rows.Add(new object[]
                                                    {LineLinkStyle.VHVHV,
                                                        false,
                                                        true,
                                                        false,
                                                        true,
                                                        false,
                                                        false,
	
                                                        true,
                                                        false});

            s_MultipleGridInfoTable.Rows.Add(new object[]
                                                    {LineLinkStyle.HVHVH,
                                                        true,
                                                        false,
                                                        true,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        true});

            s_MultipleGridInfoTable.Rows.Add(new object[]
                                                    {LineLinkStyle.VHVHVH,
                                                        true,
                                                        true,
                                                        true,
                                                        false,
                                                        false,
                                                        false,
                                                        false,
                                                        true});

            s_MultipleGridInfoTable.Rows.Add(new object[]
                                                    {LineLinkStyle.HVHVHV,
                                                        true,
                                                        true,
                                                        false,
                                                        true,
                                                        false,
                                                        false,
                                                        true,
                                                        false});

            s_MultipleGridInfoTable.Rows.Add(new object[]
                                                    {LineLinkStyle.VHVHVHV,
                                                        true,
                                                        true,
                                                        true,
                                                        true,
                                                        false,
                                                        false,
                                                        false,
                                                        true});

            s_MultipleGridInfoTable.Rows.Add(new object[]
                                                    {LineLinkStyle.HVHVHVH,
                                                        true,
                                                        true,
                                                        true,
                                                        true,
                                                        false,
                                                        false,
                                                        true,
                                                        false});

            s_MultipleGridInfoTable.Rows.Add(new object[]
                                                    {LineLinkStyle.VHVHVHVH,
                                                        true,
                                                        true,
                                                        true,
                                                        true,
                                                        false,
                                                        true,
                                                        true,
                                                        false});

            s_MultipleGridInfoTable.Rows.Add(new object[]
                                                    {LineLinkStyle.HVHVHVHV,
                                                        true,
                                                        true,
                                                        true,
                                                        true,
                                                        true,
                                                        false,
                                                        false,
                                                        true});
        }

        /// <summary>
        /// The left, top, right and bottom flags tell NBypasserRecurrent.InitBypasser which node
        /// sides get an extra grid line.
        /// </summary>
        internal static void CreateRecurrentGridInfoTable()
        {
            s_RecurrentGridInfoTable = new DataTable("Recurrent Info Table");

            //Declare Type
            s_RecurrentGridInfoTable.Columns.Add("LineLinkStyle", typeof(LineLinkStyle));
            s_RecurrentGridInfoTable.Columns.Add("left", typeof(bool));
            s_RecurrentGridInfoTable.Columns.Add("top", typeof(bool));
            s_RecurrentGridInfoTable.Columns.Add("right", typeof(bool));
            s_RecurrentGridInfoTable.Columns.Add("bottom", typeof(bool));

            //Create Rows
            s_RecurrentGridInfoTable.Rows.Add(new object[]
                                                     {LineLinkStyle.VH,
                                                         false,	
                                                         false,	
                                                         false,	
                                                         false});

            s_RecurrentGridInfoTable.Rows.Add(new object[]
                                                     {LineLinkStyle.HV,
                                                         false,
                                                         false,	
                                                         false,	
                                                         false});

            s_RecurrentGridInfoTable.Rows.Add(new object[]
                                                     {LineLinkStyle.VHV,
                                                         false,	//useless
                                                         false,
                                                         false,	
                                                         false});

            s_RecurrentGridInfoTable.Rows.Add(new object[]
                                                     {LineLinkStyle.HVH,
                                                         false,	//useless
                                                         false,
                                                         false,	
                                                         false});

            // VHVH and HVHV enable top and right, so the route can loop around the node's
            // top-right corner.
            s_RecurrentGridInfoTable.Rows.Add(new object[]
                                                     {LineLinkStyle.VHVH,	
                                                         false,
                                                         true,	
                                                         true,
                                                         false});

            s_RecurrentGridInfoTable.Rows.Add(new object[]
                                                     {LineLinkStyle.HVHV,
                                                         false,
                                                         true,	
                                                         true,
                                                         false});

            // VHVHV adds bottom and HVHVH adds left, giving three sides. The six-segment styles
            // use all four sides.
            s_RecurrentGridInfoTable.Rows.Add(new object[]
                                                     {LineLinkStyle.VHVHV,
                                                         false,
                                                         true,	
                                                         true,	
                                                         true});

            s_RecurrentGridInfoTable.Rows.Add(new object[]
                                                     {LineLinkStyle.HVHVH,
                                                         true,
                                                         true,	
                                                         true,
                                                         false});

            s_RecurrentGridInfoTable.Rows.Add(new object[]
                                                     {LineLinkStyle.VHVHVH,
                                                         true,	
                                                         true,	
                                                         true,	
                                                         true});

            s_RecurrentGridInfoTable.Rows.Add(new object[]
                                                     {LineLinkStyle.HVHVHV,
                                                         true,	
                                                         true,	
                                                         true,	
                                                         true});

            //Link style is not support below case so maybe are not called
            s_RecurrentGridInfoTable.Rows.Add(new object[]
                                                     {LineLinkStyle.VHVHVHV,
                                                         false,	
                                                         false,	
                                                         false,	
                                                         false});

            s_RecurrentGridInfoTable.Rows.Add(new object[]
                                                     {LineLinkStyle.HVHVHVH,
                                                         false,	
                                                         false,	
                                                         false,	
                                                         false});


            s_RecurrentGridInfoTable.Rows.Add(new object[]
                                                     {LineLinkStyle.HVHVHVHV,
                                                         false,	
                                                         false,	
                                                         false,	
                                                         false});

            s_RecurrentGridInfoTable.Rows.Add(new object[]
                                                     {LineLinkStyle.VHVHVHVH,
                                                         false,
                                                         false,	
                                                         false,	
                                                         false});

        }

        internal static DataRow GetStyleGeneralInfo(LineLinkStyle style)
        {
            // The lookup has no range check. For example, a value of 6 reads row 2 (VHV), and any
            // value below 4 or above 17 makes the row indexer throw IndexOutOfRangeException.
            return s_GeneralInfoTable.Rows[(int)style - 4];
        }

        internal static DataRow GetStyleMutltipleInfo(LineLinkStyle style)
        {
            return s_MultipleGridInfoTable.Rows[(int)style - 4];
        }

        internal static DataRow GetStyleRecurrentInfo(LineLinkStyle style)
        {
            return s_RecurrentGridInfoTable.Rows[(int)style - 4];
        }
        #endregion

        #region static m12_TestCode
        /// <summary>
        /// Debug drawing of the grid used by the last Reroute. It draws gray grid lines, a red
        /// square on each cell that cannot be passed, a green square on each cell that cannot
        /// change direction, and the link's path in blue.
        /// </summary>
        internal void TestPaint(Graphics g)
        {
            NBypassGrid grid = null;
            if (m_Link.IsReflexive() && NLineLink.IsReflexiveStyle(m_Style))
            {
                grid = m_RecurrentBypasser.Grid;
            }
            else
            {
                grid = m_MultiBypasser.Grid;
            }

            // With one line or fewer on either axis there is no grid extent to draw.
            if (grid.XLines.Count <= 1 || grid.YLines.Count <= 1)
                return;

            Pen gridPen = new Pen(Color.Gray, 1);
            Pen ptPen = new Pen(Color.Red, 1);
            Pen cellPen = new Pen(Color.Green, 1);
            Pen bestPen = new Pen(Color.Blue, 2);

            //drawing x
            float left = grid.XLines.GetValue(0);
            float right = grid.XLines.GetValue(grid.XLines.Count - 1);
            float top, bottom;
        
            top = grid.YLines.GetValue(0);
            bottom = grid.YLines.GetValue(grid.YLines.Count - 1);

            foreach(NBypassGridLine x in grid.XLines)
            {
                g.DrawLine(gridPen,x.m_fValue, top, x.m_fValue, bottom);
            }

            //drawing y
            foreach(NBypassGridLine y in grid.YLines)
            {
                g.DrawLine(gridPen, left, y.m_fValue, right, y.m_fValue);
            }

            // Visits every X-by-Y cell. A cell that fails both tests gets both squares drawn over
            // each other.
            for(int i=0;i<grid.XLines.Count; i++)
            {
                for(int j=0;j<grid.YLines.Count;j++)
                {
                    NBypassGridCell cell = grid.GetCellFromIndex(new NBypassGridCellIndex(i,j));

                    if (cell.CanPass == false)
                    {
                        g.DrawRectangle(ptPen, cell.m_pt.X-2, cell.m_pt.Y-2, 4,4);
                    }
                    if (cell.CanChangeDir == false)
                    {
                        g.DrawRectangle(cellPen, cell.m_pt.X-2, cell.m_pt.Y-2, 4,4);
                    }
                }
            }
            g.DrawPath(bestPen, m_Link.m_Path);
            gridPen.Dispose();
            ptPen.Dispose();
            cellPen.Dispose();
            bestPen.Dispose();

        }
        #endregion
    }
}
