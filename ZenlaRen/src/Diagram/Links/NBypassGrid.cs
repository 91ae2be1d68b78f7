/*
 * Builds a rectangular grid of cells from sorted X and Y grid lines and searches it for routes
 * made only of horizontal and vertical moves. The grid is a DataTable with one row per Y line and
 * one column per X line. RebuildGrid must run after lines are added and before any lookup, since
 * it creates the cells and the table that maps named BPGridLine values to line positions.
 * FindBestRoute seeds an NBypassRoute, then FindRoutes, CanStepInDirection and StepInDirection
 * recurse depth-first, cloning the route at each step and collecting routes that reach the end.
 * NBypassRoute turns a found route into bend points or a length.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using ZenlaRen.Geometry;
namespace ZenlaRen.Diagram.Links
{
	/// <summary>
	/// Each cell is an NBypassGridCell at row m_nY and column m_nX; the inherited Rows and Columns
	/// are the grid itself, so clearing them discards all cells.
	/// </summary>
	internal class NBypassGrid : DataTable
	{
		/// <summary>
		/// RebuildGrid keeps these sorted, and a line's position in them is the cell column (X) or
		/// row (Y) index.
		/// </summary>
		internal NBypassGridLineCollection m_arrXLines, m_arrYLines;
		/// <summary>
		/// Built by RebuildGridLineMap with columns BPGridLine, YLine and Index; null after
		/// ClearGrid until the next rebuild.
		/// </summary>
		internal DataTable m_GridLineMap;
		internal bool m_bValidGridLineMap;
		/// <summary>
		/// Routes collected by the current FindBestRoute call; cleared when that call starts.
		/// </summary>
		internal ArrayList m_arrRoutes;
		internal HVLinkRouteStyle m_RouteStyle;
		
		public NBypassGrid(): base()
		{
			this.m_arrXLines = new NBypassGridLineCollection();
			this.m_arrYLines = new NBypassGridLineCollection();
			this.m_arrRoutes = new ArrayList();
			this.m_bValidGridLineMap = false;
		}

		public NBypassGridLineCollection XLines { get { return m_arrXLines; } }
		public NBypassGridLineCollection YLines { get { return m_arrYLines; } }


		/// <summary>
		/// GetLineIndex and GetIntersectIndex read the line map, so RebuildGrid must run again
		/// before either is used.
		/// </summary>
		public void ClearGrid()
		{
			this.Clear();
			this.m_arrXLines.Clear();
			this.m_arrYLines.Clear();

			m_GridLineMap = null;
			m_bValidGridLineMap = false;
		}


		public void RebuildGrid()
		{
			this.Rows.Clear();
			this.Columns.Clear();

			// Sorting first makes column i and row j follow line order, so adjacent cells lie on
			// adjacent lines.
			m_arrXLines.Sort();
			m_arrYLines.Sort();
			int i;
			for(i=0; i<m_arrXLines.Count; i++)
			{
				Columns.Add(i.ToString(), typeof(NBypassGridCell));
			}
			for(int j=0; j<m_arrYLines.Count; j++)
			{
				object[] o;
				
				o = new object[m_arrXLines.Count];
				for(i=0; i<m_arrXLines.Count; i++)
				{
					// Cell (i, j) takes X line i and Y line j; for 3 X lines and 2 Y lines this
					// makes 2 rows of 3 cells.
					object v = new NBypassGridCell(m_arrXLines.GetValue(i), m_arrYLines.GetValue(j));
					o.SetValue(v, i);
				}
				Rows.Add(o);
			}

			// The map stores positions in the sorted collections, so it is rebuilt only after
			// sorting.
			RebuildGridLineMap();
		}

		public int GetLineIndex(BPGridLine gLine)
		{
			// The row is picked by the enum's integer value, so that value must match the row
			// order written in RebuildGridLineMap; column 2 is Index.
			return (int)m_GridLineMap.Rows[(int)gLine][2];
		}

		public NBypassGridCellIndex GetIntersectIndex(BPGridLine gxLine, BPGridLine gyLine)
		{
			int x=-1, y=-1;
			x = (int)m_GridLineMap.Rows[(int)gxLine][2];
			// A -1 index for either line gives null instead of a cell index.
			if(x==-1)return null;
			y = (int)m_GridLineMap.Rows[(int)gyLine][2];
			if(y==-1)return null;
			return new NBypassGridCellIndex(x, y);
		}

		public NBypassGridCell GetCellFromIndex(NBypassGridCellIndex index)
		{
			return (NBypassGridCell)((DataRow)(this.Rows[index.m_nY]))[index.m_nX];
		}


		public PointF GetPointFromIndex(NBypassGridCellIndex index)
		{
			return ((NBypassGridCell)((DataRow)(this.Rows[index.m_nY]))[index.m_nX]).m_pt;
		}


		public NBypassRoute FindBestRoute(NBypassGridCellIndex start, NBypassGridCellIndex end, bool bFirstVertical, int nVSteps, int nHSteps, HVLinkRouteStyle routeStyle)
		{
			this.m_RouteStyle = routeStyle;
			m_arrRoutes.Clear();
			NBypassRoute route = new NBypassRoute();
			route.m_StartIndex = start;
			route.m_EndIndex = end;
			// Passing through the start is allowed only when start equals end, so a route can
			// close back onto its own start cell.
			route.m_bCanPassTroughStart = start.Equals(end);
			route.m_CurIndex = start;
			route.m_nAllowedVSteps = nVSteps;
			route.m_nAllowedHSteps = nHSteps;
			route.m_bFirstStep = true;
			route.m_bFirstStepIsVertical = bFirstVertical;
			// The seed has no recorded cells or directions yet; FindRoutes fills m_arrRoutes by
			// recursion from it.
			FindRoutes(route);
			if(m_arrRoutes.Count == 0)
				return null;
			switch(m_RouteStyle)
			{
				case HVLinkRouteStyle.Fastest:
					// The first route found wins, so its shape follows the Right, Top, Left,
					// Bottom order in which FindRoutes tries directions.
					return (NBypassRoute)m_arrRoutes[0];
				default:
					// Styles other than Fastest return null even when routes were found.
					return null;
			}
		}


		//Fastest
		internal void FindRoutes(NBypassRoute route)
		{
			switch(m_RouteStyle)
			{
				case HVLinkRouteStyle.Fastest:
					// For Fastest, once any route exists every further recursive call returns at
					// once, which ends the search early.
					if(m_arrRoutes.Count != 0)return;
					break;
				default:
					break;
			}
			StepDirection[] arrDirs = new StepDirection[]{StepDirection.Right, StepDirection.Top, StepDirection.Left, StepDirection.Bottom};
			for(int i=0; i<4; i++)
			{
				if(CanStepInDirection(route, arrDirs[i]))StepInDirection(route, arrDirs[i]);
			}
		}

		internal bool CanStepInDirection(NBypassRoute route, StepDirection dir)
		{
			int x = route.m_CurIndex.m_nX, y = route.m_CurIndex.m_nY;
			// A cell with CanChangeDir false only lets the route continue straight; at the seed
			// GetLastDir is None, so such a start cell allows no step.
			if(GetCellFromIndex(route.m_CurIndex).CanChangeDir == false && route.GetLastDir() != dir)return false;
			switch(dir)
			{
				case StepDirection.Left:
					// On the first step, the first-vertical flag admits only Top and Bottom when
					// true and only Left and Right when false.
					if(route.m_bFirstStep && route.m_bFirstStepIsVertical)return false;
					if(route.m_CurIndex.m_nX == 0)return false;
					x--;
					break;
				case StepDirection.Top:
					if(route.m_bFirstStep && !route.m_bFirstStepIsVertical)return false;
					if(route.m_CurIndex.m_nY == 0)return false;
					y--;
					break;
				case StepDirection.Right:
					if(route.m_bFirstStep && route.m_bFirstStepIsVertical)return false;
					if(route.m_CurIndex.m_nX == m_arrXLines.Count-1)return false;
					x++;
					break;
				case StepDirection.Bottom:
					if(route.m_bFirstStep && !route.m_bFirstStepIsVertical)return false;
					if(route.m_CurIndex.m_nY == m_arrYLines.Count-1)return false;
					y++;
					break;
			}
			NBypassGridCellIndex neighbor = new NBypassGridCellIndex(x, y);
			// The start cell is never stored in m_arrIndexes, so it is refused here unless the
			// route may pass through it.
			if(route.m_StartIndex.Equals(neighbor) && !route.m_bCanPassTroughStart)return false;
			if(!GetCellFromIndex(neighbor).CanPass)return false;
			// Cells already on this route are refused, so a route never steps onto a cell it
			// recorded and each branch ends.
			if(route.FindIndex(neighbor) != -1)return false;
			return true;
		}

		internal void StepInDirection(NBypassRoute route, StepDirection dir)
		{
			int x = route.m_CurIndex.m_nX, y = route.m_CurIndex.m_nY;
			// These count segments, not cells: a count rises only on the first move or when the
			// move turns onto that axis. Example: Right, Right, Top, Left gives 2 horizontal and 1
			// vertical segment.
			int nMadeHSteps = route.m_nMadeHSteps;
			int nMadeVSteps = route.m_nMadeVSteps;
			StepDirection lastDir = route.GetLastDir();
			switch(dir)
			{
				case StepDirection.Left:
					switch(lastDir)
					{
						case StepDirection.Left:
						case StepDirection.Right:
							break;
						default:
							nMadeHSteps++;
							break;
					}
					x--;
					break;
				case StepDirection.Top:
					switch(lastDir)
					{
						case StepDirection.Top:
						case StepDirection.Bottom:
							break;
						default:
							nMadeVSteps++;
							break;
					}
					y--;
					break;
				case StepDirection.Right:
					switch(lastDir)
					{
						case StepDirection.Left:
						case StepDirection.Right:
							break;
						default:
							nMadeHSteps++;
							break;
					}
					x++;
					break;
				case StepDirection.Bottom:
					switch(lastDir)
					{
						case StepDirection.Top:
						case StepDirection.Bottom:
							break;
						default:
							nMadeVSteps++;
							break;
					}
					y++;
					break;
			}
			// Each branch gets its own clone with copied lists, so the sibling directions tried by
			// FindRoutes do not share state.
			NBypassRoute newRoute = (NBypassRoute)route.Clone();
			newRoute.m_bFirstStep = false;
			newRoute.m_nMadeHSteps = nMadeHSteps;
			newRoute.m_nMadeVSteps = nMadeVSteps;
			newRoute.m_arrDirs.Add(dir);
			newRoute.m_arrIndexes.Add(new NBypassGridCellIndex(x, y));
			newRoute.m_CurIndex = new NBypassGridCellIndex(x, y);

			//Is the step over?
			if(newRoute.m_EndIndex.Equals(newRoute.m_CurIndex) && newRoute.m_nMadeHSteps == newRoute.m_nAllowedHSteps && newRoute.m_nMadeVSteps == newRoute.m_nAllowedVSteps)
			{
				// Reached only when the new cell is the end and both segment counts equal the
				// allowed counts exactly; a route with fewer turns than allowed is not accepted.
				m_arrRoutes.Add(route.Clone());
				return;
			}
			//No, continue stepping
			if(route.m_nMadeHSteps > route.m_nAllowedHSteps || route.m_nMadeVSteps > route.m_nAllowedVSteps)return;
			FindRoutes(newRoute);
		}

		internal void RebuildGridLineMap()
		{
			m_GridLineMap = new DataTable("GridLineMap");
			// Column order matters: GetLineIndex and GetIntersectIndex read the Index column by
			// position 2.
			m_GridLineMap.Columns.Add("BPGridLine", typeof(BPGridLine));
			m_GridLineMap.Columns.Add("YLine", typeof(bool));
			m_GridLineMap.Columns.Add("Index", typeof(int));
			
			m_GridLineMap.Rows.Add(new object[]{BPGridLine.b1FarX, false, this.XLines.FindIndex(BPGridLine.b1FarX)});
			m_GridLineMap.Rows.Add(new object[]{BPGridLine.b2FarX, false, this.XLines.FindIndex(BPGridLine.b2FarX)});
			m_GridLineMap.Rows.Add(new object[]{BPGridLine.b1FarY, true, this.YLines.FindIndex(BPGridLine.b1FarY)});
			m_GridLineMap.Rows.Add(new object[]{BPGridLine.b2FarY, true, this.YLines.FindIndex(BPGridLine.b2FarY)});
			m_GridLineMap.Rows.Add(new object[]{BPGridLine.b1NearX, false, this.XLines.FindIndex(BPGridLine.b1NearX)});
			m_GridLineMap.Rows.Add(new object[]{BPGridLine.b1NearY, true, this.YLines.FindIndex(BPGridLine.b1NearY)});
			m_GridLineMap.Rows.Add(new object[]{BPGridLine.b1CenterX, false, this.XLines.FindIndex(BPGridLine.b1CenterX)});
			m_GridLineMap.Rows.Add(new object[]{BPGridLine.b1CenterY, true, this.YLines.FindIndex(BPGridLine.b1CenterY)});
			m_GridLineMap.Rows.Add(new object[]{BPGridLine.b2CenterX, false, this.XLines.FindIndex(BPGridLine.b2CenterX)});
			m_GridLineMap.Rows.Add(new object[]{BPGridLine.b2CenterY, true, this.YLines.FindIndex(BPGridLine.b2CenterY)});
			m_GridLineMap.Rows.Add(new object[]{BPGridLine.CenterX, false, this.XLines.FindIndex(BPGridLine.CenterX)});
			m_GridLineMap.Rows.Add(new object[]{BPGridLine.CenterY, true, this.YLines.FindIndex(BPGridLine.CenterY)});

			this.m_bValidGridLineMap = true;
		}
	}
	
	
	
	/// <summary>
	/// Holds one partial or complete path; m_arrIndexes and m_arrDirs grow together, so
	/// m_arrDirs[i] is the move that entered m_arrIndexes[i].
	/// </summary>
	internal class NBypassRoute : ICloneable
	{
		/// <summary>
		/// Per-axis segment counts, compared with the allowed counts to decide when a route is
		/// complete.
		/// </summary>
		public int m_nMadeVSteps, m_nMadeHSteps;
		public int m_nAllowedVSteps, m_nAllowedHSteps;
		public bool m_bFirstStep;
		public bool m_bFirstStepIsVertical;
		public bool m_bCanPassTroughStart;
		public ArrayList m_arrIndexes, m_arrDirs;
		public NBypassGridCellIndex m_CurIndex, m_StartIndex, m_EndIndex;



		public NBypassRoute()
		{
			m_arrIndexes = new ArrayList();
			m_arrDirs = new ArrayList();
			m_nMadeVSteps = 0;
			m_nMadeHSteps = 0;
			m_nAllowedVSteps = 0;
			m_nAllowedHSteps = 0;
			m_bFirstStep = false;
			m_bFirstStepIsVertical = false;
			m_bCanPassTroughStart = false;
			// (-1, -1) marks an index not yet set; FindBestRoute replaces the start, end and
			// current indexes.
			m_CurIndex = new NBypassGridCellIndex(-1, -1);
			m_StartIndex = new NBypassGridCellIndex(-1, -1);
			m_EndIndex = new NBypassGridCellIndex(-1, -1);
		}


		public StepDirection GetLastDir()
		{
			// None means no move has been made yet, which CanStepInDirection and StepInDirection
			// treat as the seed.
			if(m_arrDirs.Count == 0)return StepDirection.None;
			return (StepDirection)m_arrDirs[m_arrDirs.Count - 1];
		}

		public StepDirection GetFirstDir()
		{
			if(m_arrDirs.Count == 0)return StepDirection.None;
			return (StepDirection)m_arrDirs[0];
		}

		public float GetLength(NBypassGrid grid)
		{
			float f = 0;
			// Sums the gaps between consecutive recorded cells, using the X line gap for
			// horizontal moves and the Y line gap for vertical ones. Example: a move from column 0
			// to 1 with X lines at 0 and 10 adds 10.
			for(int i=1; i<m_arrIndexes.Count; i++)
			{
				NBypassGridCellIndex gridIndex = (NBypassGridCellIndex)m_arrIndexes[i];
				NBypassGridCellIndex gridIndexOld = (NBypassGridCellIndex)m_arrIndexes[i-1];
				float fDeltax = ((NBypassGridLine)grid.m_arrXLines[gridIndex.m_nX]).m_fValue - ((NBypassGridLine)grid.m_arrXLines[gridIndexOld.m_nX]).m_fValue;
				float fDeltay = ((NBypassGridLine)grid.m_arrYLines[gridIndex.m_nY]).m_fValue - ((NBypassGridLine)grid.m_arrYLines[gridIndexOld.m_nY]).m_fValue;
				fDeltax = Math.Abs(fDeltax);
				fDeltay = Math.Abs(fDeltay);
				switch((StepDirection)m_arrDirs[i])
				{
					case StepDirection.Left:
					case StepDirection.Right:
						f += fDeltax;
						break;
					case StepDirection.Top:
					case StepDirection.Bottom:
						f += fDeltay;
						break;
				}
			}
			return f;
		}
		
		public int FindIndex(NBypassGridCellIndex index)
		{
			for(int i=0; i<m_arrIndexes.Count; i++)
				if(((NBypassGridCellIndex)m_arrIndexes[i]).Equals(index))return i;
			return -1;
		}


		public Object Clone()
		{
			NBypassRoute route = new NBypassRoute();
			route.m_nMadeVSteps = m_nMadeVSteps;
			route.m_nMadeHSteps = m_nMadeHSteps;
			route.m_nAllowedVSteps = m_nAllowedVSteps;
			route.m_nAllowedHSteps = m_nAllowedHSteps;
			route.m_bFirstStep = m_bFirstStep;
			route.m_bFirstStepIsVertical = m_bFirstStepIsVertical;
			route.m_bCanPassTroughStart = m_bCanPassTroughStart;
			// The lists are rebuilt and each index cloned, so extending the clone's path leaves
			// this route untouched.
			route.m_arrIndexes = new ArrayList();
			foreach(NBypassGridCellIndex index in this.m_arrIndexes)
			{
				route.m_arrIndexes.Add(index.Clone());
			}
			route.m_arrDirs = new ArrayList();
			foreach(StepDirection dir in this.m_arrDirs)
			{
				route.m_arrDirs.Add(dir);
			}
			route.m_CurIndex = (NBypassGridCellIndex)m_CurIndex.Clone();
			route.m_StartIndex = (NBypassGridCellIndex)m_StartIndex.Clone();
			route.m_EndIndex = (NBypassGridCellIndex)m_EndIndex.Clone();
			return (Object)route;
		}


		public void ExtractPoints(NMVPointCollection arrPoints, NBypassGrid grid)
		{
			// An empty route adds no points.
			if(m_arrIndexes.Count == 0)return;
			
			StepDirection nextDir;
			NBypassGridCellIndex index;
			for(int i=0; i<m_arrIndexes.Count-1; i++)
			{
				index = (NBypassGridCellIndex)m_arrIndexes[i];
				StepDirection thisDir = (StepDirection)m_arrDirs[i];
				nextDir = (StepDirection)m_arrDirs[i+1];
				// m_arrDirs[i] enters cell i and m_arrDirs[i+1] leaves it, so a point is added
				// only where the route bends. Example: moves Right, Right, Top through cells a, b,
				// c add b here, then c below.
				if(thisDir != nextDir)arrPoints.AddView(grid.GetPointFromIndex(index));
			}
			index = (NBypassGridCellIndex)m_arrIndexes[m_arrIndexes.Count-1];
			// The last recorded cell is always added, whatever the final direction.
			arrPoints.AddView(grid.GetPointFromIndex(index));
		}
	}
}
