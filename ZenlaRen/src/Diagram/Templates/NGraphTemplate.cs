/*
 * Builds one of five graph shapes in a diagram document: a ring, a ring with a hub, a complete
 * graph, a rectangular grid or a triangular grid. The shape is chosen by m_SubStyle, which the
 * SubTemplateIndex and SubTemplate setters keep in step with m_nSubTemplateIndex. CreateTemplate
 * wraps the chosen builder in StartUpdate and EndUpdate, while Update runs the same builder
 * directly on a panel's document. The three circular builders first place nodes with
 * CreateInitialCircleDiagram, then link them and pass them to NForceDirectedBase.ArrangeRegion.
 * When m_bSelectAll is set, every builder selects the links and nodes it adds.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Collections.Generic;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.Format;

namespace ZenlaRen.Diagram.Templates
{
	/// <summary>
	/// Creates a graph diagram.
	/// </summary>
	/// <remarks>
	/// A graph diagram is a data visualization diagram based on a graph that has relations between the graph nodes. The
	/// NGraphTemplate class supports several predefined graph diagram structures.
	/// </remarks>
	public class NGraphTemplate : ZenlaRenTemplateBase
	{
		/// <summary>
		/// Settings read by the builders; m_fRadius only seeds the first circular placement, before
		/// the force-directed arrangement moves the nodes.
		/// </summary>
		internal GraphSubTemplates m_SubStyle = GraphSubTemplates.Circle;
		internal int m_nNodeCount = 6;
		internal float m_fRadius = 50;
		internal int m_nColumns = 5;
		internal int m_nRows = 4;
		internal int m_nLevels = 5;
		/// <summary>
		/// These flags decide whether the grid builders add any links, and they also change the
		/// text that GetDescription returns.
		/// </summary>
		internal bool m_bRectConnected = true;
		internal bool m_bTriangleConnected = true;
		/// <summary>
		/// Default constructor.
		/// </summary>
		public NGraphTemplate()
		{
		}

		#region Properties

		internal override int SubTemplateIndex
		{
			get
			{
				return m_nSubTemplateIndex;
			}
			set
			{
				m_nSubTemplateIndex = value;
				// The integer is cast to the enum without a range check; a value with no matching
				// case makes Update return and CreateTemplate build nothing between StartUpdate
				// and EndUpdate.
				m_SubStyle = (GraphSubTemplates)value;
			}
		}

		/// <summary>
		/// Gets or set the type of the diagram layout.
		/// </summary>
		public GraphSubTemplates SubTemplate
		{
			get
			{
				return m_SubStyle;
			}
			set
			{
				m_SubStyle = value;
				m_nSubTemplateIndex = (int)value;
			}
		}
		/// <summary>
		/// Gets or set the number of the nodes on the circumference (circular diagrams only).
		/// </summary>
		public int NodesOnTheCircumference
		{
			get
			{
				return m_nNodeCount;
			}
			set
			{
				// Fewer than three nodes would make the ring degenerate: with 2 the closing link
				// repeats the link 0-1, and with 1 it joins the node to itself.
				if(value < 3)
				{
					throw new System.ArgumentOutOfRangeException("The value must be > 2.");
				}
				m_nNodeCount = value;

			}
		}
		/// <summary>
		/// Gets or set the radius (circular diagrams only).
		/// </summary>
		public float Radius
		{
			get
			{
				return m_fRadius;
			}
			set
			{
				if(value <= 0)
				{
					throw new System.ArgumentOutOfRangeException("The value must be > 0.");
				}
				m_fRadius = value;
			}
		}

		/// <summary>
		/// Gets or sets the number of columns of the rectangular grid graph (rectangular grid graph only).
		/// </summary>
		public int Columns
		{
			get
			{
				return m_nColumns;
			}
			set
			{
				if(value < 1)
				{
					throw new System.ArgumentOutOfRangeException("The value must be > 0.");
				}
				m_nColumns = value;
			}
		}

		/// <summary>
		///Gets or sets the number of rows of the rectangular grid graph (rectangular grid graph only).
		/// </summary>
		public int Rows
		{
			get
			{
				return m_nRows;
			}
			set
			{
				if(value < 1)
				{
					throw new System.ArgumentOutOfRangeException("The value must be > 0.");
				}
				m_nRows = value;
			}
		}

		/// <summary>
		/// Gets or sets the number of levels of the triangular grid graph (triangular grid graph only).
		/// </summary>
		public int Levels
		{
			get
			{
				return m_nLevels;
			}
			set
			{
				if(value < 1)
				{
					throw new System.ArgumentOutOfRangeException("The value must be > 0.");
				}
				m_nLevels = value;
			}
		}

		#endregion Properties

		/// <summary>
		/// Spaces count nodes at equal angles around the origin, not around m_InitialPosition. For
		/// example, with count 4 and radius 50 the angles are 0, 90, 180 and 270 degrees, which
		/// gives corners near (50,0), (0,50), (-50,0) and (0,-50). With count 0 the loop never runs
		/// and the list comes back empty.
		/// </summary>
		private System.Collections.ArrayList CreateInitialCircleDiagram(NDocument document, int count)
		{
			System.Collections.ArrayList nodes = new System.Collections.ArrayList();

			float fAngle;
			float fAngleStep = 360.0f / count;
			for(int i = 0; i < count; i++)
			{
				fAngle = i * fAngleStep;
				// Math.Cos and Math.Sin take radians, so the step in degrees is converted first.
				fAngle *= (float)(Math.PI / 180);

				float fX = m_fRadius * (float)Math.Cos(fAngle);
				float fY = m_fRadius * (float)Math.Sin(fAngle);
				PointF location = new PointF(fX, fY);
				// The point becomes the rectangle's top-left corner, so the circle passes through
				// node corners rather than node centres.
				RectangleF rect = new RectangleF(location, m_NodeSize);
				NNode node = document.Nodes.AddShape(rect);
				nodes.Add(node);
			}

			return nodes;
		}

		/// <summary>
		/// Joins each node to the next in list order, then closes the ring. With 6 nodes the loop
		/// adds 5 links and the closing step adds 1, for 6 in total. CreateInitialCircleDiagram
		/// needs at least one node, because nodes[0] is read without a check.
		/// </summary>
		private void CreateCircle(NDocument document)
		{
			System.Collections.ArrayList nodes = CreateInitialCircleDiagram(document, m_nNodeCount);

			NNode node1 = (NNode)nodes[0];
			NNode node2 = node1;
			NLink link;
			for(int i = 1; i < nodes.Count; i++)
			{
				node2 = (NNode)nodes[i];
				link = document.Links.AddLine(LineLinkStyle.Polyline, node1, node2);
				if(m_bSelectAll == true)
				{
					document.m_Selection.Select(link, true);
				}
				node1 = node2;
			}

			// After the loop node1 holds the last node, so this link runs from the first node to
			// the last and closes the ring.
			node2 = (NNode)nodes[0];
			link = document.Links.AddLine(LineLinkStyle.Polyline, node2,node1);
			if(m_bSelectAll == true)
			{
				document.m_Selection.Select(link, true);
			}

			// The arranger starts from m_InitialPosition and is given the document's size; it
			// repositions the nodes that were first placed on the circle.
			NForceDirectedBase arr = new NForceDirectedBase();
			float offsetY = m_InitialPosition.Y;
			arr.m_InitialPosition = m_InitialPosition;
			arr.m_DocumentSize = document.m_Bounds.Size;
			arr.ArrangeRegion(nodes, m_InitialPosition, ref offsetY);
			
			if(m_bSelectAll == true)
			{
				document.m_Selection.SelectVisualObjects(nodes);
			}
		}

		/// <summary>
		/// Builds the same ring as CreateCircle, then adds a hub node at the origin with one spoke
		/// to each ring node. With 6 ring nodes this gives 7 nodes and 12 links.
		/// </summary>
		private void CreateCircleWithCenter(NDocument document)
		{
			System.Collections.ArrayList nodes = CreateInitialCircleDiagram(document, m_nNodeCount);

			NNode node1 = (NNode)nodes[0];
			NNode node2 = node1;
			NLink link;
			for(int i = 1; i < nodes.Count; i++)
			{
				node2 = (NNode)nodes[i];
				link = document.Links.AddLine(LineLinkStyle.Polyline, node1, node2);
				if(m_bSelectAll == true)
				{
					document.m_Selection.Select(link, true);
				}
				node1 = node2;
			}

			node2 = (NNode)nodes[0];
			link = document.Links.AddLine(LineLinkStyle.Polyline, node2,node1);
			if(m_bSelectAll == true)
			{
				document.m_Selection.Select(link, true);
			}

			RectangleF rect = new RectangleF(new PointF(0, 0), m_NodeSize);
			NNode nodeCenter = document.Nodes.AddShape(rect);
			foreach(NNode node in nodes)
			{
				link = document.Links.AddLine(LineLinkStyle.Polyline, nodeCenter, node);
				if(m_bSelectAll == true)
				{
					document.m_Selection.Select(link, true);
				}
			}
			// The hub joins the list only after the spokes are drawn, so no spoke links the hub to
			// itself; being in the list lets the hub be selected and arranged with the ring.
			nodes.Add(nodeCenter);

			// Unlike CreateCircle, selection here happens before the arrangement runs.
			if(m_bSelectAll == true)
			{
				document.m_Selection.SelectVisualObjects(nodes);
			}

			NForceDirectedBase arr = new NForceDirectedBase();
			float offsetY = m_InitialPosition.Y;
			arr.m_InitialPosition = m_InitialPosition;
			arr.m_DocumentSize = document.m_Bounds.Size;
			arr.ArrangeRegion(nodes, m_InitialPosition, ref offsetY);
		}

		/// <summary>
		/// Links every unordered pair exactly once, because j starts at i + 1, which gives n(n-1)/2
		/// links; 6 nodes give 15.
		/// </summary>
		private void CreateCompleteGraph(NDocument document)
		{
			System.Collections.ArrayList nodes = CreateInitialCircleDiagram(document, m_nNodeCount);

			NNode node2;
			NNode node1;
			NLink link;
			int count = nodes.Count;
			for (int i = 0; i < count - 1; i++)
			{
				node1 = (NNode)nodes[i];
				for(int j = i + 1; j < count; j++)
				{
					node2 = (NNode)nodes[j];
					link = document.Links.AddLine(LineLinkStyle.Polyline, node1, node2);
					if(m_bSelectAll == true)
					{
						document.m_Selection.Select(link, true);
					}
				}
			}

			NForceDirectedBase arr = new NForceDirectedBase();
			float offsetY = m_InitialPosition.Y;
			arr.m_InitialPosition = m_InitialPosition;
			arr.m_DocumentSize = document.m_Bounds.Size;
			arr.ArrangeRegion(nodes, m_InitialPosition, ref offsetY);

			if(m_bSelectAll == true)
			{
				document.m_Selection.SelectVisualObjects(nodes);
			}
		}

		/// <summary>
		/// The outer loop advances Y and the inner loop advances X. Each group of m_nColumns nodes is
		/// therefore laid out horizontally, and m_nRows such groups are stacked vertically. No
		/// force-directed arrangement runs, so the grid positions are final.
		/// </summary>
		private void CreateRectangularGrid(NDocument document)
		{
			// The grid starts at m_InitialPosition itself, and each step moves by node size plus
			// spacing. For example, width 40 with spacing 20 puts the columns 60 apart.
			PointF location = m_InitialPosition;
			RectangleF rect = new RectangleF(location, m_NodeSize);

			System.Collections.ArrayList previousNodes = new System.Collections.ArrayList();
			System.Collections.ArrayList currentNodes = new System.Collections.ArrayList();
			NNode prevSiblingNode = null;

			for(int i = 0; i < m_nRows; i++)
			{
				for(int j = 0; j < m_nColumns; j++)
				{
					NNode node = document.Nodes.AddShape(rect);
					currentNodes.Add(node);
					if(m_bRectConnected == true)
					{
						// prevSiblingNode still holds the last node of the previous group when j
						// is 0; skipping j = 0 keeps that node from being linked to the first node
						// of the next group.
						if(j != 0)
						{
							NLink link = document.Links.AddLine(LineLinkStyle.Polyline, prevSiblingNode, node);
							if(m_bSelectAll == true)
							{
								document.m_Selection.Select(link, true);
							}
						}
						if(i != 0)
						{
							// Links the node to the node at the same index in the previous group.
							// previousNodes holds exactly m_nColumns entries from the last pass.
							NNode prevParentNode = (NNode)previousNodes[j];

							NLink link = document.Links.AddLine(LineLinkStyle.Polyline, prevParentNode, node);
							if(m_bSelectAll == true)
							{
								document.m_Selection.Select(link, true);
							}
						}
					}
					if(m_bSelectAll == true)
					{
						document.m_Selection.Select(node, true);
					}

					location.X += (m_NodeSize.Width + m_Spacing.Width);
					rect = new RectangleF(location, m_NodeSize);
					prevSiblingNode = node;
				}
				// Returns X to the start of the row and moves Y down one node height plus spacing
				// for the next group.
				location.X = m_InitialPosition.X;
				location.Y += (m_NodeSize.Height + m_Spacing.Height);
				rect = new RectangleF(location, m_NodeSize);
				// The group just built becomes previousNodes, so the next pass can index it by
				// column.
				previousNodes.Clear();
				previousNodes.AddRange(currentNodes);
				currentNodes.Clear();
			}
		}

		/// <summary>
		/// Level i holds i + 1 nodes, so L levels give L(L+1)/2 nodes; 5 levels give 15. Each level
		/// is also linked in a chain, and each parent j is linked to children j and j + 1.
		/// </summary>
		private void CreateTriangularGrid(NDocument document)
		{
			System.Collections.ArrayList allNodes = new System.Collections.ArrayList();
			// Positions start at the origin; the arrangement at the end places the whole triangle
			// at m_InitialPosition.
			PointF location = new PointF(0, 0);
			RectangleF rect = new RectangleF(location, m_NodeSize);

			System.Collections.ArrayList previousNodes = new System.Collections.ArrayList();
			System.Collections.ArrayList currentNodes = new System.Collections.ArrayList();
			NNode prevSiblingNode = null;

			for(int i = 0; i < m_nLevels; i++)
			{
				for(int j = 0; j < (i + 1); j++)
				{
					NNode node = document.Nodes.AddShape(rect);
					currentNodes.Add(node);
					if(m_bSelectAll == true)
					{
						document.m_Selection.Select(node, true);
					}
					allNodes.Add(node);
					location.X += (m_NodeSize.Width + m_Spacing.Width);
					rect = new RectangleF(location, m_NodeSize);

					if(j != 0 && m_bTriangleConnected == true)
					{
						NLink link = document.Links.AddLine(LineLinkStyle.Polyline, prevSiblingNode, node);
						if(m_bSelectAll == true)
						{
							document.m_Selection.Select(link, true);
						}
					}
					prevSiblingNode = node;
				}
				if(m_bTriangleConnected == true)
				{
					// Level i has i parents and i + 1 children, so currentNodes[j + 1] never goes
					// past the end; level 0 has no parents and skips this loop.
					for(int j = 0; j < i; j++)
					{
						NNode leftParent = (NNode)previousNodes[j];
						NNode leftChild = (NNode)currentNodes[j];
						NNode rightChild = (NNode)currentNodes[j + 1];

						NLink link = document.Links.AddLine(LineLinkStyle.Polyline, leftParent, leftChild);
						if(m_bSelectAll == true)
						{
							document.m_Selection.Select(link, true);
						}
						link = document.Links.AddLine(LineLinkStyle.Polyline, leftParent, rightChild);
						if(m_bSelectAll == true)
						{
							document.m_Selection.Select(link, true);
						}
					}
				}

				// Each new level starts half a node-plus-spacing further left, so every row stays
				// centred under the top node. For example, with width 40 and spacing 20, level 0
				// starts at 0 (centre 20), while level 1 starts at -30 with centres -10 and 50,
				// whose midpoint is again 20.
				location.X = -((float)1 + i) * (m_NodeSize.Width / 2 + m_Spacing.Width / 2);
				location.Y += (m_NodeSize.Height + m_Spacing.Height);
				rect = new RectangleF(location, m_NodeSize);
				previousNodes.Clear();
				previousNodes.AddRange(currentNodes);
				currentNodes.Clear();
			}

			NForceDirectedBase arr = new NForceDirectedBase();
			// Unlike the circular builders, the arranger's m_InitialPosition is not set; the
			// initial position reaches it only through the ArrangeRegion argument.
			float offsetY = 0;
			arr.m_DocumentSize = document.m_Bounds.Size;
			arr.ArrangeRegion(allNodes, m_InitialPosition, ref offsetY);
		}

		/// <summary>
		/// Runs the selected builder on the panel's document without the StartUpdate and EndUpdate
		/// bracket that CreateTemplate adds.
		/// </summary>
		internal override void Update(ZenlaRenPanel control)
		{
			switch(m_SubStyle)
			{
				case GraphSubTemplates.Circle:
					CreateCircle(control.m_Manager.m_Document);
					break;
				case GraphSubTemplates.CircleWithCenter:
					CreateCircleWithCenter(control.m_Manager.m_Document);
					break;
				case GraphSubTemplates.CompleteGraph:
					CreateCompleteGraph(control.m_Manager.m_Document);
					break;
				case GraphSubTemplates.RectangularGrid:
					CreateRectangularGrid(control.m_Manager.m_Document);
					break;
				case GraphSubTemplates.TriangularGrid:
					CreateTriangularGrid(control.m_Manager.m_Document);
					break;
				default:
					return;
			}
		}

		/// <summary>
		///	Gets the description of the diagram that will be created.
		/// </summary>
		/// <returns>The description text.</returns>
		public override string GetDescription()
		{
			// The text is built from the current counts and flags, so it changes whenever they do.
			string description = null;
			switch(m_SubStyle)
			{
				case GraphSubTemplates.Circle:
					description = "A circular graph without a center node and " + m_nNodeCount.ToString() + " nodes on the circumference.";
					break;
				case GraphSubTemplates.CircleWithCenter:
					description = "A circular graph with a center node and " + m_nNodeCount.ToString() + " nodes on the circumference.";
					break;
				case GraphSubTemplates.CompleteGraph:
					description = "A circular graph without a center node and " + m_nNodeCount.ToString() + " nodes on the circumference. Each node is connected with the all others.";
					break;
				case GraphSubTemplates.RectangularGrid:
					description = "Rectangular grid graph with " + m_nColumns.ToString() + " columns and " + m_nRows.ToString() + " rows.";
					if(m_bRectConnected == true)
					{
						description += " Each cell is connected with the horizontally and vertically adjacent cells.";
					}
					break;
				case GraphSubTemplates.TriangularGrid:
					description = "Triangular grid graph with " + m_nLevels.ToString() +  " levels.";
					if(m_bTriangleConnected == true)
					{
						description += " Each cell has two child cells and is connected with them as well as with the adjacent cells from the same level.";
					}
					break;
				default:
					description = "Write some description!!!";
					break;
			}

			return description;
		}

		/// <summary>
		///	Creates the diagram structure.
		/// </summary>
		/// <param name="document">The document that will hold the diagram.</param>
		public override void CreateTemplate(NDocument document)
		{	

			// Every builder runs between StartUpdate and EndUpdate; a sub-style with no matching
			// case leaves the bracket empty.
			StartUpdate(document);

			switch(m_SubStyle)
			{
				case GraphSubTemplates.Circle:
					CreateCircle(document);
					break;
				case GraphSubTemplates.CircleWithCenter:
					CreateCircleWithCenter(document);
					break;
				case GraphSubTemplates.CompleteGraph:
					CreateCompleteGraph(document);
					break;
				case GraphSubTemplates.RectangularGrid:
					CreateRectangularGrid(document);
					break;
				case GraphSubTemplates.TriangularGrid:
					CreateTriangularGrid(document);
					break;
			}

			EndUpdate(document);
		}

	}
}
