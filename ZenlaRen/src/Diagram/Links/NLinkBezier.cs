/*
 * A Bezier link is kept as exactly four view points: the two connector points at the ends and two
 * control points between them. RecreatePath builds a single Bezier from them and does not call
 * RecreateBridges, and Paint draws the path as it stands instead of splicing in bridges. Gripper
 * index n maps to view point n + 1, so only the two control points are edited.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Geometry;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Diagram.Links
{
	internal class NLinkBezier : NLinkBase
	{
		public NLinkBezier() : base()
		{
		}

		public override void RecreatePath()
		{
			m_Link.m_Path.Reset();
			m_Link.m_Path.AddBezier(m_Link.m_Points.GetView(0), m_Link.m_Points.GetView(1), m_Link.m_Points.GetView(2), m_Link.m_Points.GetView(3));
		}

		//this method is relatively to current contol point
		public override PointF GetDirectionalPoint(Guid id)
		{
			if(id == m_Link.m_ConnectorFromId)
			{//return point near begin
				return m_Link.m_Points.GetView(1);
			}
			else
			{//return point near end
				return m_Link.m_Points.GetView(2);
			}
		}

		public override int GetInitialPointCount(bool bRecurrentLink)
		{
			return 4;
		}

		/// <summary>
		/// Control points sit 30 degrees either side of the line between the node centres (or
		/// connector points when a node is null), at distance d / (2 cos 30°) from the start. For
		/// (0,0) to (100,0) that distance is 57.7, so index 1 lands at (50, 28.9) and index 2 at
		/// (50, -28.9).
		/// </summary>
		public override PointF GetInitialPoint( int index, NNode shapeFrom, NNode shapeTo)
		{
			if(index != 1 && index != 2)
			{
				return base.GetInitialPoint(index, shapeFrom, shapeTo);
			}

			//recalc point
			PointF ptBegin;
			if(shapeFrom == null)
			{
				ptBegin = GetFromPoint();
			}
			else
			{
				ptBegin = shapeFrom.m_Bounds.m_View.GetCenterPoint();
			}

			PointF ptEnd;
			if(shapeTo == null)
			{
				ptEnd = GetToPoint();
			}
			else
			{
				ptEnd = shapeTo.m_Bounds.m_View.GetCenterPoint();
			}

			//calculate point psition
			SizeF size = new SizeF(ptEnd.X - ptBegin.X, ptEnd.Y - ptBegin.Y);
			float angleOfSizeVector = (float)Math.Atan2(size.Height,size.Width);
			float angleDiff = (float)(Math.PI / 6);//pi/6 = 30 degree
			float vectorLength = (float)(Math.Sqrt( Math.Pow(size.Width,2) + Math.Pow(size.Height,2)) / (Math.Cos(angleDiff) * 2));
			switch(index)
			{
				case 1:
					float angle1 = angleOfSizeVector + angleDiff;
					return new PointF( ptBegin.X + (float)(vectorLength * Math.Cos(angle1)), ptBegin.Y + (float)(vectorLength * Math.Sin(angle1)));
				case 2:
					float angle2 = angleOfSizeVector - angleDiff;
					return new PointF( ptBegin.X + (float)(vectorLength * Math.Cos(angle2)), ptBegin.Y + (float)(vectorLength * Math.Sin(angle2)));
				default:
					return (new PointF(0, 0) );
			}
		}

		public override Boolean CanConvertTo(LineLinkStyle style)
		{
			if(base.CanConvertTo(style))
				return true;
			if(style == LineLinkStyle.Polyline)
				return true;
			if(style == LineLinkStyle.Spline)
				return true;
			return false;
		}

		public override void Paint(RenderPass pass, ZenlaRenGraphicsDeviceGDI device)
    {
      switch (pass)
      {
        case RenderPass.Appearance:
          device.PathLine.Render(m_Link.m_Path);
          break;
        case RenderPass.Shadow:
          device.PathLine.RenderShadow(m_Link.m_Path, m_Link.m_LineProps);
          break;
      }
    }

		/// <summary>
		/// Gripper indexes skip the start point, so gripper 0 moves view point 1.
		/// </summary>
		internal override void SetLocation( int nIndex, PointF pt)
		{
			m_Link.m_Points.SetView(nIndex + 1, pt);
		}

		/// <summary>
		/// Returns only the inner control points, excluding both connector ends.
		/// </summary>
		internal override ArrayList GetPoints()
		{
			ArrayList arrPoints = new ArrayList();
			PointF pt = new PointF();
			for(int i = 1; i < m_Link.m_Points.Count - 1; i++)
			{
				pt = (PointF)((ArrayList)m_Link.m_Points.m_ViewPoints)[i];
				arrPoints.Add(pt);
			}
			return arrPoints;
		}

		internal override Boolean IsBasePoint(int nIndexOfGripper)
		{
			return false;
		}
	}
}
