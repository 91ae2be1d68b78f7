/*
 * Routing, path building and painting for a straight or polyline link are kept here, acting on the
 * NLineLink held in m_Link. Reroute fills the link's view points from its connectors, and
 * RecreatePath turns those points into the GraphicsPath and then rebuilds the bridges. Bridges are
 * drawn where this link crosses itself or crosses links later in the document's z-order. Paint
 * walks the same points and splices in each segment's bridges. The bridge builders share static
 * scratch NGLine segments across all instances, and the static preview helpers draw a sample of
 * each style on a unit grid.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using ZenlaRen.Geometry;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;
using ZenlaRen.Diagram.Bridges;

namespace ZenlaRen.Diagram.Links
{
	/// <summary>
	/// Per-style behaviour object: subclasses override the routing, path and paint steps, and every
	/// instance member reaches the link's data through m_Link.
	/// </summary>
	[Serializable]
  [EditorBrowsable(EditorBrowsableState.Never)]

	public class NLinkBase
	{
		//Members
		internal NLineLink			m_Link;
		/// <summary>
		/// The style this object represents; the base CanConvertTo accepts only this value.
		/// </summary>
		internal LineLinkStyle		m_Style;
    /// <summary>
    /// Scratch segment that Paint reuses for break-style bridges; being static, it is shared by
    /// every instance.
    /// </summary>
    private static NGLine s_LineSegment = new NGLine();

		//Construction/Destruction
		public NLinkBase()
		{
			// m_Link stays null until the owning link assigns itself; every member that asserts
			// m_Link != null requires that assignment first.
			m_Link = null;
			m_Style = LineLinkStyle.Line;
		}

		//Properties
		public GraphicsPath Path
		{
			get
			{
				Debug.Assert(m_Link != null);
				return m_Link.m_Path;
			}
			set
			{
				Debug.Assert(m_Link != null);
				m_Link.m_Path = value;
			}
		}

		internal NMVPointCollection Points
		{
			get
			{
				Debug.Assert(m_Link != null);
				return m_Link.m_Points;
			}
		}

    /// <summary>
    /// Copies the accumulated run into an array and draws it for the given pass; any other pass
    /// draws nothing.
    /// </summary>
    private void RenderLines(RenderPass pass, ZenlaRenGraphicsDeviceGDI device, ArrayList arrPoints)
    {
      PointF[] aPoints = (PointF[])arrPoints.ToArray(typeof(PointF));

      switch (pass)
      {
        case RenderPass.Appearance:
          device.PathLine.Render(aPoints);//Line with inner effects(highlights)
          break;
        case RenderPass.Shadow:
          device.PathLine.RenderShadow(aPoints, m_Link.LineProps);
          break;
      }
    }

    //Methods
    public virtual void RecreatePath()
    {
      // The path is rebuilt as one open polyline through the view points, and bridges are then
      // recomputed so their segment indexes match the new points.
      Debug.Assert(m_Link != null && m_Link.m_Path != null && m_Link.m_Points != null);

      m_Link.m_Path.Reset();
      if (m_Link.m_Points.Count != 0)
      {
        m_Link.m_Path.AddLines((PointF[])((ArrayList)m_Link.m_Points.m_ViewPoints).ToArray(typeof(PointF)));
      }

      RecreateBridges();
    }

		/// <summary>
		/// Points are cleared first, so when either connector is missing the link is left with no
		/// points at all.
		/// </summary>
		public virtual void Reroute()
		{
			Debug.Assert(m_Link != null && m_Link.m_Points != null);
			m_Link.m_Points.Clear();

			NConnector conFrom = m_Link.GetFromConnector();
			NConnector conTo = m_Link.GetToConnector();
			if(conFrom == null || conTo == null)
				return;

			bool bRecurrentLink = m_Link.IsReflexive();
			// The base count is 2, so only the two connector points are produced; subclasses raise
			// the count to get bend points.
			int nPointCount = GetInitialPointCount(bRecurrentLink);
			NNode shapeFrom = null, shapeTo = null;
			shapeFrom = conFrom.GetNode();

			// For a reflexive link shapeTo stays null, and the recurrent variant routes around
			// shapeFrom alone.
			if(bRecurrentLink == false)
			{//Not recurrent
				shapeTo = conTo.GetNode();
			}

			//reroute
			for(int i = 0; i < nPointCount; i++)
			{
				if(bRecurrentLink == true)
				{
					m_Link.m_Points.AddView(GetRecurrentInitialPoint(i, shapeFrom));
				}
				else
				{
					m_Link.m_Points.AddView(GetInitialPoint(i, shapeFrom, shapeTo));
				}
			}
		}

    /// <summary>
    /// Each segment contributes its start point, then its bridges. A hop-style bridge inserts its
    /// own points into the same run. A break-style bridge ends the run at control point 1, renders
    /// it, and starts a new run at control point 0. For example, segment A-B with one break bridge
    /// renders [A, cp1] and then [cp0, B].
    /// </summary>
    public virtual void Paint(RenderPass pass, ZenlaRenGraphicsDeviceGDI device)
    {
      Debug.Assert(m_Link != null && m_Link.m_Points != null);

      // Fewer than two points cannot form a segment; an invalid pen skips only the appearance
      // pass, so the shadow is still drawn.
      if (m_Link.m_Points.Count < 2)
        return;
      if ((pass == RenderPass.Appearance) && !device.m_ActivePen.IsValid(0))
        return;

      ArrayList arrPoints = new ArrayList();

      int nPointsCount = m_Link.m_Points.Count;
      NBridgeCollection bridgeCollection = m_Link.m_BridgeCollection;
      bool bBreakBridge = (m_Link.m_BridgeStyle == BridgeStyle.Break);
      PointF ptBefore, ptCurrent;
      ArrayList segmentBridges = null;
      NBridge bridge = null;

      ptBefore = (PointF)((ArrayList)m_Link.m_Points.m_ViewPoints)[0];
      for (int j = 1; j < nPointsCount; j++)
      {
        ptCurrent = (PointF)((ArrayList)m_Link.m_Points.m_ViewPoints)[j];
        if (bBreakBridge)
          s_LineSegment.RecalcParams(ptBefore, ptCurrent);

        segmentBridges = bridgeCollection.GetBridgesForSegment(j - 1);
        arrPoints.Add(ptBefore);
        if (segmentBridges != null)
        {
          for (int k = 0; k < segmentBridges.Count; k++)
          {
            bridge = (NBridge)segmentBridges[k];
            if (bBreakBridge == false)
            {
              arrPoints.AddRange(bridge.GetPoints(m_Link));
            }
            else
            {
              // A control point is used only if it lies on the current segment, so a bridge end
              // that falls outside it adds no stray point.
              if (s_LineSegment.Contains(bridge.m_ControlPoints[1]))
                arrPoints.Add(bridge.m_ControlPoints[1]);

              if (arrPoints.Count > 1)
                RenderLines(pass, device, arrPoints);
              arrPoints.Clear();

              if (s_LineSegment.Contains(bridge.m_ControlPoints[0]))
                arrPoints.Add(bridge.m_ControlPoints[0]);
            }
          }
        }

        // Intermediate points enter once, as the next segment's ptBefore; only the final point is
        // added here.
        if (j == (nPointsCount - 1))
          arrPoints.Add(ptCurrent);

        //swap points
        ptBefore = ptCurrent;
      }

      // Flushes the last run, which the loop leaves unrendered.
      if (arrPoints.Count > 1)
        RenderLines(pass, device, arrPoints);
    }

		/// <summary>
		/// Returns the direction point of the opposite connector; any id other than the
		/// from-connector id is treated as the to side.
		/// </summary>
		public virtual PointF GetDirectionalPoint(Guid id)
		{
			Guid idAnother;
			if(id == m_Link.m_ConnectorFromId)
			{
				idAnother = m_Link.m_ConnectorToId;
			}
			else
			{
				idAnother = m_Link.m_ConnectorFromId;
			}
			return m_Link.m_Document.GetConnectorFromID(idAnother).GetDirectionPoint();
		}

		public virtual void Translate(NMVTranslateInfo info)
		{
		}

		public virtual void OnConnectorChange(NConnector con)
		{
		}

		public virtual int GetInitialPointCount(bool bRecurentLink)
		{
			return 2;
		}

		/// <summary>
		/// Index 0 maps to the from connector and the last index to the to connector; any middle
		/// index gets the origin unless a subclass overrides it.
		/// </summary>
		public virtual PointF GetInitialPoint( int index, NNode nodeFrom, NNode nodeTo)
		{
			Debug.Assert(m_Link != null);
			if(index == 0)
			{//First
				return GetFromPoint();
			}
			if(index == GetInitialPointCount(false) - 1)
			{//Last
				return GetToPoint();
			}
			return (new PointF(0, 0) );
		}

		/// <summary>
		/// Extra points for a link back to the same node are placed from the node's view bounds.
		/// For r = (10, 20, 40, 30), index 1 gives (90, 5) and index 2 gives (30, -10). With the
		/// base count of 2, only the endpoints are reached.
		/// </summary>
		public virtual PointF GetRecurrentInitialPoint( int index, NNode node)
		{
			Debug.Assert(m_Link != null);
			if(index == 0)
			{//First
				return GetFromPoint();
			}
			if(index == GetInitialPointCount(true) - 1)
			{//Last
				return GetToPoint();
			}

			//Recurrent. Return additional point
			RectangleF r = node.m_Bounds.View;
			switch(index)
			{
				case 1:
					return new PointF(r.X + r.Width * 2, r.Y - r.Height / 2);
				case 2:
					return new PointF(r.X + r.Width / 2, r.Y - r.Height);
				default:
					return (new PointF(0, 0) );
			}
		}

		public virtual Boolean CanConvertTo(LineLinkStyle style)
		{
			if(m_Style == style)
				return true;
			return false;
		}

		/// <summary>
		/// Tolerance passed to StraightLineContains when deciding whether an endpoint lies on
		/// another segment's line.
		/// </summary>
		private static readonly float	s_fArea = 1.1F;

		/// <summary>
		/// Rotating prev/cur/next windows over the segments of this link (plain names) and of the
		/// other link (suffix 1). They are swapped through s_TempLine rather than reallocated, and
		/// are static, so they are shared across instances.
		/// </summary>
		static NGLine				s_TempLine = null;
		static NGLine				s_PrevSegment = new NGLine();
		static NGLine				s_CurSegment = new NGLine();
		static NGLine				s_NextSegment = new NGLine();
		static NGLine				s_PrevSegment1 = new NGLine();
		static NGLine				s_CurSegment1 = new NGLine();
		static NGLine				s_NextSegment1 = new NGLine();

		/// <summary>
		/// Compares each segment i only with the non-adjacent later segments j &gt;= i + 2, so at
		/// least 4 points (3 segments) are needed. For 5 points the pairs are (0,2), (0,3) and
		/// (1,3), and the outer loop returns once i exceeds nPointsCount - 4.
		/// </summary>
		internal Boolean CreateSelfBridges()
		{
			int nPointsCount = m_Link.m_Points.Count;
			if(nPointsCount <= 3)
				return false;

			Boolean bBridgesCreated = false;

			PointF ptBegin = (PointF)((ArrayList)m_Link.m_Points.m_ViewPoints)[0];
			PointF ptEnd = (PointF)((ArrayList)m_Link.m_Points.m_ViewPoints)[1];

			s_NextSegment.RecalcParams(ptBegin, ptEnd);

			for(int i = 0; i < nPointsCount - 2; i++)
			{
				// After the rotation s_CurSegment is segment i; s_NextSegment is then refilled
				// with segment i+1.
				s_TempLine = s_PrevSegment;
				s_PrevSegment = s_CurSegment;
				s_CurSegment = s_NextSegment;
				s_NextSegment = s_TempLine;

				//calculate points of new segments: current(s_CurSegment), next(s_NextSegment) and prev(s_PrevSegment)
				if(i < nPointsCount - 3)
				{
					ptBegin = (PointF)((ArrayList)m_Link.m_Points.m_ViewPoints)[i + 1];
					ptEnd = (PointF)((ArrayList)m_Link.m_Points.m_ViewPoints)[i + 2];

					//calculate NGLine params on base of recalculated points
					s_NextSegment.RecalcParams(ptBegin, ptEnd);
				}

				if(i > nPointsCount - 4)
					return bBridgesCreated;

				// ptEnd still holds point i+2, so this forms segment i+2, the first candidate for
				// the inner loop.
				ptBegin = ptEnd;
				ptEnd = (PointF)((ArrayList)m_Link.m_Points.m_ViewPoints)[i + 3];

				//calculate NGLine params on base of recalculated points
				s_NextSegment1.RecalcParams(ptBegin, ptEnd);

				for(int j = i + 2; j < nPointsCount - 1; j++)
				{
					s_TempLine = s_PrevSegment1;
					s_PrevSegment1 = s_CurSegment1;
					s_CurSegment1 = s_NextSegment1;
					s_NextSegment1 = s_TempLine;

					//calculate points of new segments: current(s_CurSegment1), next(s_NextSegment1) and prev(s_PrevSegment1)
					if(j < nPointsCount - 2)
					{
						ptBegin = (PointF)((ArrayList)m_Link.m_Points.m_ViewPoints)[j + 1];
						ptEnd = (PointF)((ArrayList)m_Link.m_Points.m_ViewPoints)[j + 2];

						//calculate NGLine params on base of recalculated points
						s_NextSegment1.RecalcParams(ptBegin, ptEnd);
					}

					// Each of the four tests skips a pair when an endpoint of one segment lies
					// within s_fArea on the other's straight line, and that line is parallel to
					// the segment adjoining that endpoint. This keeps a touch or overlap at a
					// corner from producing a bridge.
					if(i != 0 && s_CurSegment1.StraightLineContains(s_CurSegment.Point1, s_fArea) && s_CurSegment1.ParallelTo(s_PrevSegment))
					{
						continue;
					}

					if(i != nPointsCount - 2 && s_CurSegment1.StraightLineContains(s_CurSegment.Point2, s_fArea) && s_CurSegment1.ParallelTo(s_NextSegment))
					{
						continue;
					}

					if(j != i + 2 && s_CurSegment.StraightLineContains(s_CurSegment1.Point1, s_fArea) && s_CurSegment.ParallelTo(s_PrevSegment1))
					{
						continue;
					}

					if(j != nPointsCount - 2 && s_CurSegment.StraightLineContains(s_CurSegment1.Point2, s_fArea) && s_CurSegment.ParallelTo(s_NextSegment1))
					{
						continue;
					}

					//there is an intersection point
					CreateBridgeForSegments(s_CurSegment, s_CurSegment1, i);
					bBridgesCreated = true;
				}
			}

			return bBridgesCreated;
		}

		/// <summary>
		/// Only links after this one in z-order are checked, and the bridges are stored on this
		/// link, so each crossing pair is bridged on one link only. The last link in z-order gets
		/// none. Spline and Bezier links, and links whose view bounds do not intersect this one's,
		/// are skipped.
		/// </summary>
		internal Boolean CreateBridgesWithLinks()
		{
			if(m_Link.m_Points.Count < 2)
				return false;

			int nCount = m_Link.m_Document.m_ZOrder.Count - 1;
			if(m_Link.m_nZOrder == nCount)
				return false;

			NLineLink link;
			Boolean bBridgesCreated = false;

			for(int i = m_Link.m_nZOrder + 1; i <= nCount; i++)
			{
				if(m_Link.m_Document.m_ZOrder.GetByIndex(i) is NLineLink)
				{
					link = (NLineLink)m_Link.m_Document.m_ZOrder.GetByIndex(i);
					if (link.m_Style != LineLinkStyle.Spline && link.m_Style != LineLinkStyle.Bezier)
					{//not consider spline and bezier curves
						if (link.m_Bounds.m_View.RectF.IntersectsWith(m_Link.m_Bounds.m_View.RectF))
						{
							if (CreateBridgesWithLink(link))
								bBridgesCreated = true;
						}
					}
				}
			}

			return bBridgesCreated;
		}

		/// <summary>
		/// Tests every segment of this link against every segment of the given link with the same
		/// rotating windows and skip rules as the self check. Bridges are filed under this link's
		/// segment index i.
		/// </summary>
		internal Boolean CreateBridgesWithLink(NLink link)
		{
			Boolean bBridgesCreated = false;

			PointF ptBegin, ptEnd;
			
			ptBegin = m_Link.m_Points.GetView(0);
			ptEnd = m_Link.m_Points.GetView(1);

			s_NextSegment.RecalcParams(ptBegin, ptEnd);

			int nPointsCount1 = m_Link.m_Points.Count;
			int nPointsCount2 = link.m_Points.Count;

			for(int i = 0; i < nPointsCount1 - 1; i++)
			{//Iteration for points of 1st link
				s_TempLine = s_PrevSegment;
				s_PrevSegment = s_CurSegment;
				s_CurSegment = s_NextSegment;
				s_NextSegment = s_TempLine;

				//calculate points of new segments: current(s_CurSegment), next(s_NextSegment) and prev(s_PrevSegment)
				if(i < nPointsCount1 - 2)
				{
					ptBegin = m_Link.m_Points.GetView(i + 1);
					ptEnd = m_Link.m_Points.GetView(i + 2);

					//calculate NGLine params on base of recalculated points
					s_NextSegment.RecalcParams(ptBegin, ptEnd);
				}

				// The second link's window is reset for every outer segment, because the inner
				// loop consumes it.
				ptBegin = link.m_Points.GetView(0);
				ptEnd = link.m_Points.GetView(1);

				s_NextSegment1.RecalcParams(ptBegin, ptEnd);

				for(int j = 0; j < nPointsCount2 - 1; j++)
				{//Iteration for points of 2nd link
					s_TempLine = s_PrevSegment1;
					s_PrevSegment1 = s_CurSegment1;
					s_CurSegment1 = s_NextSegment1;
					s_NextSegment1 = s_TempLine;

					//calculate points of new segments: current(s_CurSegment1), next(s_NextSegment1) and prev(s_PrevSegment1)
					if(j < nPointsCount2 - 2)
					{
						ptBegin = link.m_Points.GetView(j + 1);
						ptEnd = link.m_Points.GetView(j + 2);

						//calculate NGLine params on base of recalculated points
						s_NextSegment1.RecalcParams(ptBegin, ptEnd);
					}

					if(i != 0 && s_CurSegment1.StraightLineContains(s_CurSegment.Point1, s_fArea) && s_CurSegment1.ParallelTo(s_PrevSegment))
					{
						continue;
					}

					if(i != nPointsCount1 - 2 && s_CurSegment1.StraightLineContains(s_CurSegment.Point2, s_fArea) && s_CurSegment1.ParallelTo(s_NextSegment))
					{
						continue;
					}

					if(j != 0 && s_CurSegment.StraightLineContains(s_CurSegment1.Point1, s_fArea) && s_CurSegment.ParallelTo(s_PrevSegment1))
					{
						continue;
					}

					if(j != nPointsCount2 - 2 && s_CurSegment.StraightLineContains(s_CurSegment1.Point2, s_fArea) && s_CurSegment.ParallelTo(s_NextSegment1))
					{
						continue;
					}

					if(CreateBridgeForSegments(s_CurSegment, s_CurSegment1, i) == true)
					{
						bBridgesCreated = true;
					}
				}//	for(int j = 0; j < nPointsCount2 - 1; j++)
			}//	for(int i = 0; i < nPointsCount1 - 1; i++)

			return bBridgesCreated;
		}

		/// <summary>
		/// PointF.Empty from Intersect means no crossing. Otherwise the bridge is built on segment1
		/// at the crossing with the link's view bridge size, and stored under segmentIndex so Paint
		/// finds it when drawing that segment.
		/// </summary>
		internal Boolean CreateBridgeForSegments(NGLine segment1, NGLine segment2, int segmentIndex)
		{
			PointF ptIntersection = segment1.Intersect(segment2);

			if(ptIntersection == PointF.Empty)
				return false;

			NBridge bridge = new NBridge(segment1,
				ptIntersection, segmentIndex,
				m_Link.m_BridgeSize.m_View);

			m_Link.m_BridgeCollection.AddBridge(bridge);

			return true;
		}

		/// <summary>
		/// InitSubsets discards old bridges, with one subset per segment. The result is true when
		/// bridges were created now or existed before the reset.
		/// </summary>
		internal Boolean RecreateBridges()
		{
			Boolean bExistedBridges = !m_Link.m_BridgeCollection.IsEmpty();
			m_Link.m_BridgeCollection.InitSubsets(m_Link.m_Points.Count - 1);

			// With NoBridge style the collection stays empty after the reset.
			if(m_Link.m_BridgeStyle == BridgeStyle.NoBridge)
			{
				return bExistedBridges;
			}

			Boolean bSelf = CreateSelfBridges();
			Boolean bCommon = CreateBridgesWithLinks();

			if(bSelf == false && bCommon == false)
			{
				return bExistedBridges;
			}

			// Paint consumes each segment's bridges in collection order, so sorting and merging
			// run once, after both passes have added theirs.
			m_Link.m_BridgeCollection.Sort();
			m_Link.m_BridgeCollection.Merge();

			return true;
		}

		/// <summary>
		/// Tracking hooks; the base does nothing and reports false.
		/// </summary>
		internal virtual Boolean OnStartTracking(int index, PointF pt)
		{
			return false;
		}
		internal virtual Boolean OnEndTracking(int index, PointF pt)
		{
			return false;
		}

		/// <summary>
		/// Flags each axis whose coordinate is negative and accepts the location only if none is
		/// flagged; for example, (-3, 5) sets TrackPosX and returns false.
		/// </summary>
		internal virtual Boolean CanAcceptLocation( int nIndexOfGripper, PointF pt, ref RectangleChangeMask wrongDimensions)
		{
			Debug.Assert(m_Link != null);

			wrongDimensions = 0;

			if(pt.X < 0)
				wrongDimensions |= RectangleChangeMask.TrackPosX;
			if(pt.Y < 0)
				wrongDimensions |= RectangleChangeMask.TrackPosY;

			return (wrongDimensions == 0);
		}

		//correct given index and location
		internal virtual void CorrectLocation( int nIndexOfGripper, ref PointF pt, RectangleChangeMask wrongDimensions)
		{
			// Clamps a coordinate to 0 only when its axis was flagged by CanAcceptLocation.
			if(pt.X < 0 && (wrongDimensions & RectangleChangeMask.TrackPosX) != 0)
				pt.X = 0;
			if(pt.Y < 0 && (wrongDimensions & RectangleChangeMask.TrackPosY) != 0)
				pt.Y = 0;
		}

		internal virtual Boolean IsXMoveable(int nIndexOfGripper)
		{
			return true;
		}
		internal virtual Boolean IsYMoveable(int nIndexOfGripper)
		{
			return true;
		}

		internal virtual void SetLocation( int nIndexOfGripper, PointF pt)
		{
		}

		/// <summary>
		/// The base exposes no editable points, so the list is empty.
		/// </summary>
		internal virtual ArrayList GetPoints()
		{
			return new ArrayList();
		}

		internal virtual Boolean IsBasePoint(int nIndexOfGripper)
		{
			return true;
		}


		/// <summary>
		/// Draws a sample of the style scaled into r. The device pen is cloned so that changing its
		/// caps leaves the device's pen untouched, and the clone is disposed at the end. Smoothing
		/// is reset to Default, not to its earlier value.
		/// </summary>
		public static void PreviewPaint(Graphics g, RectangleF r, LineLinkStyle style,
      ZenlaRenGraphicsDeviceGDI device)
		{
      Pen pen;
      if (device != null)
        pen = (Pen)device.m_ActivePen.PrimaryPen.Clone();
      else
        pen = new Pen(SystemColors.ControlText);
      
      pen.EndCap = LineCap.ArrowAnchor;  
      pen.StartCap = LineCap.SquareAnchor;

			g.SmoothingMode = SmoothingMode.AntiAlias;

			PointF[] points = GeneratePreviewPoints(style);
			for(int i = 0; i < points.Length; i++)
			{
				// Preview points are fractions from 0 to 1; for r = (10, 20, 100, 40), grid point
				// (1, 0.5) maps to (110, 40).
				points[i].X = r.X + points[i].X * r.Width;
				points[i].Y = r.Y + points[i].Y * r.Height;
			}

			switch(style)
			{
				case LineLinkStyle.Line:
				case LineLinkStyle.VH:
				case LineLinkStyle.HV:
				case LineLinkStyle.VHV:
				case LineLinkStyle.HVH:
				case LineLinkStyle.VHVH:
				case LineLinkStyle.HVHV:
				case LineLinkStyle.VHVHV:
				case LineLinkStyle.HVHVH:
				case LineLinkStyle.VHVHVH:
				case LineLinkStyle.HVHVHV:
				case LineLinkStyle.VHVHVHV:
				case LineLinkStyle.HVHVHVH:
				case LineLinkStyle.VHVHVHVH:
				case LineLinkStyle.HVHVHVHV:
					g.DrawLines(pen, points);
					break;
				case LineLinkStyle.Bezier:
					// GeneratePreviewPoints supplies exactly four points for Bezier, matching the
					// four arguments here.
					g.DrawBezier(pen, points[0], points[1], points[2], points[3]);
					break;
				case LineLinkStyle.Spline:
					g.DrawCurve(pen, points);
					break;
				case LineLinkStyle.Polyline:
					g.DrawLines(pen, points);
					// Polyline and Line share the same two preview points; the small 4x4 square
					// centred in r tells them apart.
					g.DrawRectangle(pen, r.Left + (r.Width - 4) / 2, r.Top + (r.Height - 4) / 2, 4, 4);
					break;
			}

			pen.Dispose();

			g.SmoothingMode = SmoothingMode.Default;
		}

		/// <summary>
		/// Picks style-specific points from a 5x5 grid, where the first index is x and the second
		/// is y; a style with no case yields an empty array.
		/// </summary>
		internal static PointF[] GeneratePreviewPoints(LineLinkStyle style)
		{
			ArrayList arr = new ArrayList();
			
			PointF[,] grid = GenerateGridPoints();

			switch(style)
			{
				case LineLinkStyle.Line:
				case LineLinkStyle.Polyline:
					arr.AddRange(new PointF[]{grid[0, 2], grid[4, 2]});
					break;
				case LineLinkStyle.Bezier:
					arr.AddRange(new PointF[]{grid[0, 0], grid[1, 4], grid[3, 0], grid[4, 4]});
					break;
				case LineLinkStyle.Spline:
					arr.AddRange(new PointF[]{grid[0, 0], grid[2, 4], grid[4, 0]});
					break;
				case LineLinkStyle.VH:
					arr.AddRange(new PointF[]{grid[0, 1], grid[0, 3], grid[4, 3]});
					break;
				case LineLinkStyle.HV:
					arr.AddRange(new PointF[]{grid[0, 1], grid[4, 1], grid[4, 4]});
					break;
				case LineLinkStyle.VHV:
					arr.AddRange(new PointF[]{grid[0, 0], grid[0, 2], grid[4, 2], grid[4, 4]});
					break;
				case LineLinkStyle.HVH:
					arr.AddRange(new PointF[]{grid[0, 0], grid[2, 0], grid[2, 4], grid[4, 4]});
					break;
				case LineLinkStyle.VHVH:
					arr.AddRange(new PointF[]{grid[0, 0], grid[0, 2], grid[2, 2], grid[2, 4], grid[4, 4]});
					break;
				case LineLinkStyle.HVHV:
					arr.AddRange(new PointF[]{grid[0, 0], grid[2, 0], grid[2, 2], grid[4, 2], grid[4, 4]});
					break;
				case LineLinkStyle.VHVHV:
					arr.AddRange(new PointF[]{grid[0, 2], grid[0, 0], grid[2, 0], grid[2, 4], grid[4, 4], grid[4, 2]});
					break;
				case LineLinkStyle.HVHVH:
					arr.AddRange(new PointF[]{grid[2, 0], grid[0, 0], grid[0, 2], grid[4, 2], grid[4, 4], grid[2, 4]});
					break;
				case LineLinkStyle.VHVHVH:
					arr.AddRange(new PointF[]{grid[1, 1], grid[1, 0], grid[0, 0], grid[0, 2], grid[4, 2], grid[4, 4], grid[3, 4]});
					break;
				case LineLinkStyle.HVHVHV:
					arr.AddRange(new PointF[]{grid[1, 1], grid[0, 1], grid[0, 0], grid[2, 0], grid[2, 4], grid[4, 4], grid[4, 3]});
					break;
				case LineLinkStyle.VHVHVHV:
					arr.AddRange(new PointF[]{grid[1, 1], grid[1, 0], grid[0, 0], grid[0, 2], grid[4, 2], grid[4, 4], grid[3, 4], grid[3, 3]});
					break;
				case LineLinkStyle.HVHVHVH:
					arr.AddRange(new PointF[]{grid[1, 1], grid[0, 1], grid[0, 0], grid[2, 0], grid[2, 4], grid[4, 4], grid[4, 3], grid[3, 3]});
					break;
				case LineLinkStyle.VHVHVHVH:
					arr.AddRange(new PointF[]{grid[1, 1], grid[1, 2], grid[0, 2], grid[0, 0], grid[2, 0], grid[2, 4], grid[4, 4], grid[4, 3], grid[3, 3]});
					break;
				case LineLinkStyle.HVHVHVHV:
					arr.AddRange(new PointF[]{grid[1, 1], grid[2, 1], grid[2, 0], grid[0, 0], grid[0, 2], grid[4, 2], grid[4, 4], grid[3, 4], grid[3, 3]});
					break;
			}
			return (PointF[])arr.ToArray(typeof(PointF));
		}

		internal static PointF[,] GenerateGridPoints()
		{
			// grid[i, j] = (0.25*i, 0.25*j), so grid[3, 1] is (0.75, 0.25).
			PointF[,] grid = new PointF[5, 5];
			for(int i = 0; i < 5; i++)
			{
				for(int j = 0; j < 5; j++)
				{
					grid[i, j] = new PointF((float)0.25*i, (float)0.25*j);
				}
			}
			return grid;
		}

		/// <summary>
		/// Requires the from connector to exist; Reroute checks this before GetInitialPoint calls
		/// here.
		/// </summary>
		internal PointF GetFromPoint()
		{
			Debug.Assert(m_Link != null);
			return m_Link.GetFromConnector().GetConnectorPoint();
		}

		internal PointF GetToPoint()
		{
			Debug.Assert(m_Link != null);
			return m_Link.GetToConnector().GetConnectorPoint();
		}
	}
}
