/*
 * Lays out a routing grid between a link's start and end objects and marks which grid cells a
 * route may pass through or turn in. InitBypasser must run first. It sets up both bypassers and
 * reads the style's two DataRow tables. It then adds grid lines for centres, far sides, near sides
 * and midlines as those tables allow, rebuilds the grid and marks cells. FindRoute then asks the
 * grid for a route between the two centre cells. Each marking step finds cells by the tags of two
 * grid lines, so it depends on the lines added earlier.
 */
using System.Data;
using System.Xml.Serialization;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Geometry;
using ZenlaRen.Utility;


namespace ZenlaRen.Diagram.Links
{
    /// <summary>
    /// This module creates bypass grid for hv-hv link when starting end end connectors are different.
    /// </summary>
    internal class NBypasserMultiple
    {
        internal NBypasser m_b1;		// bypasser for "from" node/connector
        internal NBypasser m_b2;		// bypasser for "to" node/connector

        internal NBypassGrid m_Grid;	// the bypass grid for the region between two objects

        /// <summary>
        /// Set by exact float comparison of the two centres; when true, side choices use fixed
        /// sides instead of sides relative to the other centre.
        /// </summary>
        internal bool m_bEqualXCenters;
        internal bool m_bEqualYCenters;

        /// <summary>
        /// Rows looked up by link style; their named columns switch each grid line and mark on or
        /// off and supply the step counts.
        /// </summary>
        internal DataRow m_GeneralInfo;
        internal DataRow m_MultipleInfo;

        public NBypasserMultiple()
        {
            m_b1 = new NBypasser();
            m_b2 = new NBypasser();
            m_Grid = new NBypassGrid();
        }

        public NBypassGrid Grid
        {
            get { return m_Grid; }
        }

        /// <summary>
        /// Order matters: the bypassers must be set before grid lines are placed from them, and
        /// RebuildGrid must follow InitGridLines before any Mark call looks up an intersection.
        /// </summary>
        public void InitBypasser( NConnector conFrom, NConnector conTo, LineLinkStyle style )
        {
            InitFromToBypassers( conFrom, conTo );

            m_MultipleInfo = NLinkGenericHV.GetStyleMutltipleInfo( style );
            m_GeneralInfo = NLinkGenericHV.GetStyleGeneralInfo( style );

            m_Grid.ClearGrid();

            InitGridLines();
            m_Grid.RebuildGrid();

            MarkCenterPoints();
            MarkFarPoints();
            MarkNearLines();
        }

        public NBypassRoute FindRoute( HVLinkRouteStyle routeStyle )
        {
            // Start and end cells are where each bypasser's centre X line meets its own centre Y
            // line.
            NBypassGridCellIndex indexCenter1 = m_Grid.GetIntersectIndex( BPGridLine.b1CenterX, BPGridLine.b1CenterY );
            NBypassGridCellIndex indexCenter2 = m_Grid.GetIntersectIndex( BPGridLine.b2CenterX, BPGridLine.b2CenterY );

            int vsteps = (int)(m_GeneralInfo["VStepsCount"]);
            int hsteps = (int)(m_GeneralInfo["HStepsCount"]);

            bool first_v = (bool)m_GeneralInfo["FirstVertical"];

            // The style's vertical and horizontal step counts and whether the first step is
            // vertical are passed on unchanged to the grid search.
            return m_Grid.FindBestRoute( indexCenter1, indexCenter2, first_v, vsteps, hsteps, routeStyle );
        }

        internal void InitFromToBypassers( NConnector conFrom, NConnector conTo )
        {
            NNode nodeFrom = conFrom.GetNode();
            NNode nodeTo = conTo.GetNode();

            // A connector without a node is bypassed as its single point; otherwise the node's
            // whole bounds are bypassed.
            if ( nodeFrom == null )
            {
                m_b1.BypassPoint( conFrom.m_Location.View );
            }
            else
            {
                m_b1.BypassRect( nodeFrom.m_Bounds.View );
            }

            if ( nodeTo == null )
            {
                m_b2.BypassPoint( conTo.m_Location.View );
            }
            else
            {
                m_b2.BypassRect( nodeTo.m_Bounds.View );
            }

            m_bEqualXCenters = (m_b1.m_fXCenter == m_b2.m_fXCenter);
            m_bEqualYCenters = (m_b1.m_fYCenter == m_b2.m_fYCenter);
        }

        internal void InitGridLines()
        {
            m_Grid.Clear();

            AddBypassersCenters();
            AddBypassersFarSides();
            AddBypassersNearSides();
            AddGridXCenter();
            AddGridYCenter();
        }

        internal void AddBypassersCenters()
        {
            m_Grid.XLines.AddLine( m_b1.XCenter, BPGridLine.b1CenterX );
            m_Grid.XLines.AddLine( m_b2.XCenter, BPGridLine.b2CenterX );

            m_Grid.YLines.AddLine( m_b1.YCenter, BPGridLine.b1CenterY );
            m_Grid.YLines.AddLine( m_b2.YCenter, BPGridLine.b2CenterY );
        }

        internal void AddBypassersFarSides()
        {
            float x = 0;

            if ( (bool)(m_MultipleInfo["b1 far X"]) )
            {
                // With equal X centres there is no side facing the other object, so b1's far X
                // line goes on its left and b2's on its right, keeping the two far lines apart;
                // far Y lines use top and bottom the same way.
                x = (m_bEqualXCenters ? m_b1.GetSide( BPSide.Left ) : m_b1.GetFarXSide( m_b2.XCenter ));

                m_Grid.XLines.AddLine( x, BPGridLine.b1FarX );
            }

            if ( (bool)(m_MultipleInfo["b1 far Y"]) )
            {
                x = (m_bEqualYCenters ? m_b1.GetSide( BPSide.Top ) : m_b1.GetFarYSide( m_b2.YCenter ));

                m_Grid.YLines.AddLine( x, BPGridLine.b1FarY );
            }

            if ( (bool)(m_MultipleInfo["b2 far X"]) )
            {
                x = (m_bEqualXCenters ? m_b2.GetSide( BPSide.Right ) : m_b2.GetFarXSide( m_b1.XCenter ));

                m_Grid.XLines.AddLine( x, BPGridLine.b2FarX );
            }

            if ( (bool)(m_MultipleInfo["b2 far Y"]) )
            {
                x = (m_bEqualYCenters ? m_b2.GetSide( BPSide.Bottom ) : m_b2.GetFarYSide( m_b1.YCenter ));

                m_Grid.YLines.AddLine( x, BPGridLine.b2FarY );
            }
        }

        internal void AddBypassersNearSides()
        {
            float x = 0;

            if ( (bool)(m_MultipleInfo["b1 near X"]) )
            {
                // With equal centres, b1's near X line goes on its right, opposite its far line on
                // the left; near Y uses the bottom, opposite far Y on top.
                x = (m_bEqualXCenters ? m_b1.GetSide( BPSide.Right ) : m_b1.GetNearXSide( m_b2.XCenter ));

                m_Grid.XLines.AddLine( x, BPGridLine.b1NearX );
            }

            if ( (bool)(m_MultipleInfo["b1 near Y"]) )
            {
                x = (m_bEqualYCenters ? m_b1.GetSide( BPSide.Bottom ) : m_b1.GetNearYSide( m_b2.YCenter ));

                m_Grid.YLines.AddLine( x, BPGridLine.b1NearY );
            }
        }

        internal void AddGridXCenter()
        {
            if ( !((bool)(m_MultipleInfo["CenterX"])) )
            {
                return;
            }

            float x = 0;

            // When b1 lies entirely left of b2, the midline sits in the gap: b1 inner 0 to 10 and
            // b2 inner 30 to 50 give x = 20. Entirely right mirrors this, and overlapping rects
            // use the mean of the centres instead.
            if ( m_b1.InnerRect.Left < m_b2.InnerRect.Left  &&  m_b1.InnerRect.Right < m_b2.InnerRect.Left )
            {
                x = (m_b1.InnerRect.Right + m_b2.InnerRect.Left) / 2;
            }
            else if ( m_b1.InnerRect.Left > m_b2.InnerRect.Right  &&  m_b1.InnerRect.Right > m_b2.InnerRect.Right )
            {
                x = (m_b1.InnerRect.Left + m_b2.InnerRect.Right) / 2;
            }
            else
            {
                x = (m_b1.m_fXCenter + m_b2.m_fXCenter) / 2;
            }

            m_Grid.XLines.AddLine( x, BPGridLine.CenterX );
        }

        internal void AddGridYCenter()
        {
            if ( !((bool)(m_MultipleInfo["CenterY"])) )
            {
                return;
            }

            float y = 0;

            // Same rule on Y: the midline sits in the vertical gap when the inner rects do not
            // overlap in Y, otherwise at the mean of the centres.
            if ( m_b1.InnerRect.Top < m_b2.InnerRect.Top  &&  m_b1.InnerRect.Bottom < m_b2.InnerRect.Top )
            {
                y = (m_b1.InnerRect.Bottom + m_b2.InnerRect.Top) / 2;
            }
            else if ( m_b1.InnerRect.Top > m_b2.InnerRect.Bottom  &&  m_b1.InnerRect.Bottom > m_b2.InnerRect.Bottom )
            {
                y = (m_b1.InnerRect.Top + m_b2.InnerRect.Bottom) / 2;
            }
            else
            {
                y = (m_b1.m_fYCenter + m_b2.m_fYCenter) / 2;
            }

            m_Grid.YLines.AddLine( y, BPGridLine.CenterY );
        }

        internal void MarkFarPoints()
        {
            NBypassGridCellIndex index = new NBypassGridCellIndex( 0, 0 );
            int vsteps = (int)(m_GeneralInfo["VStepsCount"]);
            // Total step budget of the style. Below 8, the marked far corners are closed to the
            // route; from 8 on, the route may pass them but not turn there.
            int stepCount = (int)(m_GeneralInfo["HStepsCount"]) + vsteps;

            if ( (bool)(m_MultipleInfo["b1 far X"]) )
            {
                // Where b1's far X line meets b2's centre Y line; when b2 far Y is also present,
                // the corner of the two far lines is marked too.
                index = m_Grid.GetIntersectIndex( BPGridLine.b1FarX, BPGridLine.b2CenterY );
                MarkFarPoint( index, stepCount );

                if ( (bool)(m_MultipleInfo["b2 far Y"]) )
                {
                    index = m_Grid.GetIntersectIndex( BPGridLine.b1FarX, BPGridLine.b2FarY );
                    MarkFarPoint( index, stepCount );
                }
            }

            if ( (bool)(m_MultipleInfo["b1 far Y"]) )
            {
                index = m_Grid.GetIntersectIndex( BPGridLine.b2CenterX, BPGridLine.b1FarY );
                MarkFarPoint( index, stepCount );

                if ( (bool)(m_MultipleInfo["b2 far X"]) )
                {
                    index = m_Grid.GetIntersectIndex( BPGridLine.b2FarX, BPGridLine.b1FarY );
                    MarkFarPoint( index, stepCount );
                }
            }

            if ( (bool)(m_MultipleInfo["b2 far X"]) )
            {
                index = m_Grid.GetIntersectIndex( BPGridLine.b2FarX, BPGridLine.b1CenterY );
                MarkFarPoint( index, stepCount );
            }

            if ( (bool)(m_MultipleInfo["b2 far Y"]) )
            {
                index = m_Grid.GetIntersectIndex( BPGridLine.b1CenterX, BPGridLine.b2FarY );
                MarkFarPoint( index, stepCount );
            }
        }

        internal void MarkCenterPoints()
        {
            NBypassGridCellIndex index = new NBypassGridCellIndex( 0, 0 );
            int vsteps = (int)(m_GeneralInfo["VStepsCount"]);
            int stepCount = (int)(m_GeneralInfo["HStepsCount"]) + vsteps;

            // With fewer than 3 steps the centre corners are left open.
            if ( stepCount < 3 )
            {
                return;
            }

            // The two cells where one centre's X line crosses the other's Y line are the corners
            // of a direct L-shaped path. A budget of 4 steps closes both; 8 or more leaves them
            // passable but forbids turning there.
            index = m_Grid.GetIntersectIndex( BPGridLine.b1CenterX, BPGridLine.b2CenterY );
            MarkCenterPoint( index, stepCount );

            index = m_Grid.GetIntersectIndex( BPGridLine.b2CenterX, BPGridLine.b1CenterY );
            MarkCenterPoint( index, stepCount );
        }

        internal void MarkNearLines()
        {
            NBypassGridCellIndex index = new NBypassGridCellIndex( 0, 0 );
            int vsteps = (int)(m_GeneralInfo["VStepsCount"]);
            int stepCount = (int)(m_GeneralInfo["HStepsCount"]) + vsteps;

            if ( (bool)(m_MultipleInfo["b1 near X"]) )
            {
                // With b1's near X line present, a route along b1's centre Y line may turn only at
                // b1's centre X or near X line. A route along the near X line may turn only at
                // b1's centre Y or far Y line, and every other crossing forbids a turn.
                MarkNoDirChangeYLine( BPGridLine.b1CenterY, new BPGridLine[] { BPGridLine.b1CenterX, BPGridLine.b1NearX } );
                MarkNoDirChangeXLine( BPGridLine.b1NearX, new BPGridLine[] { BPGridLine.b1CenterY, BPGridLine.b1FarY } );
            }

            if ( (bool)(m_MultipleInfo["b1 near Y"]) )
            {
                MarkNoDirChangeXLine( BPGridLine.b1CenterX, new BPGridLine[] { BPGridLine.b1CenterY, BPGridLine.b1NearY } );
                MarkNoDirChangeYLine( BPGridLine.b1NearY, new BPGridLine[] { BPGridLine.b1CenterX, BPGridLine.b1FarX } );
            }
        }

        /// <summary>
        /// Closes the cell entirely for step budgets below 8, and otherwise only forbids a turn
        /// there.
        /// </summary>
        internal void MarkFarPoint( NBypassGridCellIndex index, int nStepCount )
        {
            if ( nStepCount < 8 )
            {
                m_Grid.GetCellFromIndex( index ).CanPass = false;
            }
            else
            {
                m_Grid.GetCellFromIndex( index ).CanChangeDir = false;
            }
        }

        /// <summary>
        /// Same rule as MarkFarPoint, applied to the centre corners.
        /// </summary>
        internal void MarkCenterPoint( NBypassGridCellIndex index, int nStepCount )
        {
            if ( nStepCount < 8 )
            {
                m_Grid.GetCellFromIndex( index ).CanPass = false;
            }
            else
            {
                m_Grid.GetCellFromIndex( index ).CanChangeDir = false;
            }
        }

        internal void MarkNoDirChangeXLine( BPGridLine xline, BPGridLine[] missedYLines )
        {
            NBypassGridCellIndex index;
            bool b;

            // Walks every Y line of the grid and forbids turning where it crosses xline, skipping
            // the lines listed in missedYLines; a listed tag that is not in the grid never
            // matches.
            foreach ( NBypassGridLine line in m_Grid.YLines )
            {
                b = true;

                foreach ( BPGridLine g in missedYLines )
                {
                    if ( line.m_GridLine == g )
                    {
                        b = false;
                        break;
                    }
                }

                if ( b )
                {
                    index = m_Grid.GetIntersectIndex( xline, line.m_GridLine );

                    m_Grid.GetCellFromIndex( index ).CanChangeDir = false;
                }
            }
        }

        internal void MarkNoDirChangeYLine( BPGridLine yline, BPGridLine[] missedXLines )
        {
            NBypassGridCellIndex index;
            bool b;

            // Same as MarkNoDirChangeXLine with the axes swapped: every X line crossing yline,
            // except the listed ones.
            foreach ( NBypassGridLine line in m_Grid.XLines )
            {
                b = true;

                foreach ( BPGridLine g in missedXLines )
                {
                    if ( line.m_GridLine == g )
                    {
                        b = false;
                        break;
                    }
                }

                if ( b )
                {
                    index = m_Grid.GetIntersectIndex( line.m_GridLine, yline );

                    m_Grid.GetCellFromIndex( index ).CanChangeDir = false;
                }
            }
        }
    }
}
