using System;
using System.Drawing;
using ZenlaRen.Diagram;

namespace Melleren.Facade.Diagram
{
	/// <summary>
	/// Gives a new link a right-angled route. Each end leaves its shape the way the shape asks
	/// for: an end on a top or bottom anchor leaves vertically, one on a left or right anchor
	/// horizontally; any other end along the larger distance between the two ends.
	/// </summary>
	public class AutoRouter
	{
		private PlantDiagram m_PlantDiagram;

		public AutoRouter(PlantDiagram diagram)
		{
			m_PlantDiagram = diagram;
		}

		public void Route(NLineLink link)
		{
			if (link == null || link.GetFromConnector() == null || link.GetToConnector() == null)
				return;

			PointF from = link.GetFromConnector().GetPoint();
			PointF to = link.GetToConnector().GetPoint();
			bool defaultHorizontal = Math.Abs(to.X - from.X) >= Math.Abs(to.Y - from.Y);

			bool startHorizontal = IsHorizontal(link.GetFromNode(), defaultHorizontal);
			bool endHorizontal = IsHorizontal(link.GetToNode(), defaultHorizontal);

			LineLinkStyle style;
			if (startHorizontal)
				style = endHorizontal ? LineLinkStyle.HVH : LineLinkStyle.HV;
			else
				style = endHorizontal ? LineLinkStyle.VH : LineLinkStyle.VHV;

			if (link.Style != style)
				link.Style = style;
		}

		private bool IsHorizontal(NNode node, bool defaultHorizontal)
		{
			Anchor anchor = m_PlantDiagram.m_PlantSymbols.FindAnchor(node);
			if (anchor == null)
				return defaultHorizontal;

			switch (anchor.Alignment)
			{
				case AnchorAlignment.Top:
				case AnchorAlignment.Bottom:
					return false;
				case AnchorAlignment.Left:
				case AnchorAlignment.Right:
					return true;
				default:
					return defaultHorizontal;
			}
		}
	}
}
