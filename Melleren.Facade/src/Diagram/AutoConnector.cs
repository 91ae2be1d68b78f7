using System;
using System.Collections.Generic;
using System.Drawing;
using ZenlaRen.Diagram;

namespace Melleren.Facade.Diagram
{
	/// <summary>
	/// Connects free link ends to the nearest connectable shape within a distance (in the
	/// diagram's units): after a link is added, after a link end is dragged and after a symbol is
	/// added, moved or resized. Anchors are shapes too, so an end beside an anchor goes to it.
	/// </summary>
	public class AutoConnector
	{
		private NDocument m_Document;
		private float m_fDistance;

		public AutoConnector(NDocument document, float distance)
		{
			m_Document = document;
			m_fDistance = distance;
		}

		/// <summary>
		/// Connects both ends of the link, where they are free.
		/// </summary>
		public void AutoConnect(NLink link)
		{
			AutoConnect(link.GetFromConnector());
			AutoConnect(link.GetToConnector());
		}

		/// <summary>
		/// Connects a free link end to the nearest connectable shape in reach, not to the shape
		/// that the other end of the link already holds.
		/// </summary>
		public void AutoConnect(NConnector connector)
		{
			if (connector == null || connector.GetNode() != null || connector.GetLink() == null)
				return;

			NNode otherNode = OtherNode(connector);
			List<NNode> candidates = new List<NNode>();
			foreach (NNode node in m_Document.Nodes)
			{
				if (node != otherNode)
					candidates.Add(node);
			}

			NNode nearest = FindNearest(ModelPoint(connector), candidates);
			if (nearest != null)
				connector.AttachToNode(nearest);
		}

		/// <summary>
		/// Connects the free link ends in reach of the symbol (or its sub shapes) to it.
		/// </summary>
		public void AutoConnect(PlantSymbolBase symbol)
		{
			List<NNode> nodes = new List<NNode>();
			nodes.Add(symbol.ShapeNode);
			foreach (NShapeNode subShape in symbol.GetSubShapes())
				nodes.Add(subShape);

			foreach (NLink link in m_Document.Links)
			{
				foreach (NConnector connector in new NConnector[] { link.GetFromConnector(), link.GetToConnector() })
				{
					if (connector == null || connector.GetNode() != null)
						continue;

					List<NNode> candidates = new List<NNode>(nodes);
					candidates.Remove(OtherNode(connector));
					NNode nearest = FindNearest(ModelPoint(connector), candidates);
					if (nearest != null)
						connector.AttachToNode(nearest);
				}
			}
		}

		/// <summary>
		/// The link end in model units (the units of the distance and of the nodes' Bounds).
		/// </summary>
		private PointF ModelPoint(NConnector connector)
		{
			return m_Document.Mapper.View2Model(connector.GetPoint());
		}

		private static NNode OtherNode(NConnector connector)
		{
			NLink link = connector.GetLink();
			if (link == null)
				return null;
			return (link.GetFromConnector() == connector) ? link.GetToNode() : link.GetFromNode();
		}

		/// <summary>
		/// The visible connectable node nearest to the point, at most the distance away from its
		/// bounds (0 inside); of equally near nodes the smaller one wins (an anchor on its symbol).
		/// </summary>
		private NNode FindNearest(PointF pt, List<NNode> nodes)
		{
			NNode result = null;
			float bestDistance = float.MaxValue;
			float bestArea = float.MaxValue;

			foreach (NNode node in nodes)
			{
				if (node == null || !node.Connectable || !node.Visible)
					continue;

				RectangleF rc = node.Bounds;
				float dx = Math.Max(0, Math.Max(rc.Left - pt.X, pt.X - rc.Right));
				float dy = Math.Max(0, Math.Max(rc.Top - pt.Y, pt.Y - rc.Bottom));
				float distance = (float)Math.Sqrt(dx * dx + dy * dy);
				float area = rc.Width * rc.Height;

				if (distance > m_fDistance)
					continue;
				if (distance < bestDistance || (distance == bestDistance && area < bestArea))
				{
					result = node;
					bestDistance = distance;
					bestArea = area;
				}
			}

			return result;
		}
	}
}
