using System;
using System.Drawing;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Data;
using ZenlaRen.Geometry;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Diagram.Links
{
	/// <summary>
	/// Right-angled link whose first segment is horizontal, so segments alternate H, V, H and so
	/// on.
	/// </summary>
	internal class NLinkGenericFirstHorizontal : NLinkGenericHV
	{
		public NLinkGenericFirstHorizontal() : base()
		{
		}

		internal override Boolean IsXMoveable(int nTrackerIndex)
		{
			//Obtain generic HV style 
			DataRow row = GetStyleGeneralInfo(m_Style);
			int nHStepCount = (int)row["HStepsCount"];
			int nVStepCount = (int)row["VStepsCount"];

			//Linear link
			if(nHStepCount + nVStepCount < 3)
			{
				return false;
			}

			//Recalc tracker index to point index:
			//In this case all gripper indexes will be shifted on 1
			int nPointIndex = nTrackerIndex + 1;

			//First point of HV-style link is always vertical,
			//second is always horizontal.
			//If link has more than 2 points, we can move 
			//last point only if it`s horisontal
			return nPointIndex == 1 || nPointIndex != m_Link.m_Points.Count - 2 || nHStepCount != nVStepCount;
		}

		internal override Boolean IsYMoveable(int nTrackerIndex)
		{
			//Obtain generic HV style 
			DataRow row = GetStyleGeneralInfo(m_Style);
			int nHStepCount = (int)row["HStepsCount"];
			int nVStepCount = (int)row["VStepsCount"];

			//Linear link
			if(nHStepCount + nVStepCount < 3)
			{
				return false;
			}

			//Recalc tracker index to point index:
			//In this case all gripper indexes will be shifted on 1
			int nPointIndex = nTrackerIndex + 1;

			//First point of HV-style link is always vertical,
			//second is always horizontal.
			//If link has more than 2 points, we can move 
			//last point only if it`s vertical
			return nPointIndex != 1 && (nPointIndex != m_Link.m_Points.Count - 2 || nHStepCount == nVStepCount);
		}

		public override void OnConnectorChange(NConnector con)
		{
			int nPointCount = ((ArrayList)m_Link.m_Points.m_ModelPoints).Count;
			if(nPointCount == 0)
				return;
			PointF ptAligned;

			NConnector conFrom = m_Link.GetFromConnector();
			if(conFrom == con)
			{
				PointF ptBeginDirection = conFrom.GetDirectionPoint();

				// Point 1 takes the start direction's Y, keeping the first segment horizontal
				// after the connector moves.
				ptAligned = new PointF(m_Link.m_Points.GetView(1).X, ptBeginDirection.Y);
				m_Link.m_Points.SetView(1, ptAligned);
			}
			else
			{
				PointF ptEndDirection = m_Link.GetToConnector().GetDirectionPoint();

				// Point count parity decides whether the last segment is horizontal or vertical,
				// which decides which coordinate of the second-to-last point follows the end
				// direction.
				if(nPointCount % 2 == 0)
				{
					ptAligned = new PointF(m_Link.m_Points.GetView(nPointCount - 2).X, ptEndDirection.Y);
				}
				else
				{
					ptAligned = new PointF(ptEndDirection.X, m_Link.m_Points.GetView(nPointCount - 2).Y);
				}

				m_Link.m_Points.SetView(nPointCount - 2, ptAligned);
			}
		}

		public override void UpdateAdjacentPoints(int nPointIndex)
		{
			//this line indexes are always vertical, other are horizontal
			PointF ptAdjusted, ptOriginal = m_Link.m_Points.GetView(nPointIndex);
			// Even indexes begin a horizontal segment: the previous point shares the moved point's
			// X, the next point shares its Y. Odd indexes are the reverse.
			Boolean bVertical = !(nPointIndex % 2 == 1);

			int nIndexBefore = GetPrevPointIndex(nPointIndex);
			if(nIndexBefore != -1)
			{
				ptAdjusted = m_Link.m_Points.GetView(nIndexBefore);

				ptAdjusted = new PointF(bVertical ? ptOriginal.X : ptAdjusted.X, bVertical ? ptAdjusted.Y : ptOriginal.Y);

				m_Link.m_Points.SetView(nIndexBefore, ptAdjusted);
			}

			int nIndexAfter = GetNextPointIndex(nPointIndex);
			if(nIndexAfter != -1)
			{
				ptAdjusted = m_Link.m_Points.GetView(nIndexAfter);

				ptAdjusted = new PointF(bVertical ? ptAdjusted.X : ptOriginal.X, bVertical ? ptOriginal.Y : ptAdjusted.Y);

				m_Link.m_Points.SetView(nIndexAfter, ptAdjusted);
			}
		}
	}
}
