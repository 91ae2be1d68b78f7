using System;
using System.ComponentModel;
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
	/// Creates an organization chart diagram.
	/// </summary>
	/// <remarks>
	/// An organization chart diagram is a diagram that represents a supervisory structure of a company or an entity. The
	/// NOrganizationChartTemplate class supports three predefined organization chart diagram structures.
	/// </remarks>
	public class NOrganizationChartTemplate : ZenlaRenTemplateBase
	{
		/// <summary>
		/// Selected chart layout; SubTemplate and SubTemplateIndex keep this and
		/// m_nSubTemplateIndex in step.
		/// </summary>
		internal OrganizationChartSubTemplates m_SubStyle = OrganizationChartSubTemplates.VariablePersonsAtLevel;
		internal DataTable m_DataTable;
		internal int m_nLevels = 4;
		internal int m_nCountOfNodes = 3;
		internal ParentAlign m_ParentAlign = ParentAlign.Center;
		internal ParentOrigin m_ParentOrigin = ParentOrigin.Center;
		internal bool m_bLeftLinkOrigin = true;
		/// <summary>
		/// Default constructor.
		/// </summary>
		public NOrganizationChartTemplate()
		{
			m_nCountOfNodes = 3;
			m_SubStyle = OrganizationChartSubTemplates.VariablePersonsAtLevel;
			
			m_ParentAlign = ParentAlign.Center;
			m_ParentOrigin = ParentOrigin.Center;
			m_bLeftLinkOrigin = true;
			m_DataTable = null;
			m_nLevels = 4;

			// Going through the property rather than the field builds the per-level DataTable. The
			// field assignments above leave it null.
			Levels = 4;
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
				m_SubStyle = (OrganizationChartSubTemplates)value;
			}
		}

		/// <summary>
		/// Gets or set the type of the diagram layout.
		/// </summary>
		public OrganizationChartSubTemplates SubTemplate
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
		/// Gets or sets the number of levels of the diagram (variable persons at level organization chart only).
		/// </summary>
		/// <remarks>
		/// This property resets the table returned by the DataTable property.
		/// </remarks>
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

				// Every call replaces the table, so counts, styles and texts set earlier through
				// SetLevel* are lost.
				m_DataTable = new DataTable("DataTable");

				DataColumn col1 = new DataColumn("Level", typeof(int));
				col1.AutoIncrementSeed = 1;
				col1.ReadOnly = true;
				// Column indices 1, 2 and 3 are read and written by position elsewhere in this
				// class, so the column order must stay as it is.
				DataColumn col2 = new DataColumn("Shapes Count", typeof(int));
				col2.DefaultValue = 3;
				DataColumn col3 = new DataColumn("Shapes Style", typeof(ShapeStyle));
				col3.DefaultValue = ShapeStyle.RoundedRectangle;
				DataColumn col4 = new DataColumn("Shapes Text", typeof(string));
				col4.DefaultValue = "";
				m_DataTable.Columns.Add(col1);
				m_DataTable.Columns.Add(col2);
				m_DataTable.Columns.Add(col3);
				m_DataTable.Columns.Add(col4);

				DataRow row;
				// Adds one row per level, each filled with the column defaults: 3 shapes, rounded
				// rectangle, empty text.
				for(int i = 1; i <= m_nLevels; i++)
				{
					row = m_DataTable.NewRow();
					m_DataTable.Rows.Add(row);
				}
			}
		}

		/// <summary>
		/// Gets or sets the alignment of the parent node relative to the child nodes (single parent horizontal and vertical organization charts only).
		/// </summary>
		public ParentAlign ParentAlign
		{
			get
			{
				return m_ParentAlign;
			}
			set
			{
				m_ParentAlign = value;
			}
		}

		/// <summary>
		/// Gets or sets the origin of the parent node relative to the child nodes (single parent horizontal and vertical organization charts only).
		/// </summary>
		public ParentOrigin ParentOrigin
		{
			get
			{
				return m_ParentOrigin;
			}
			set
			{
				m_ParentOrigin = value;
			}
		}
		/// <summary>
		/// Gets or sets if the links will be connected to the left or the right parent node side (single parent horizontal and vertical organization charts only).
		/// </summary>
		public bool LinksOnLeft
		{
			get
			{
				return m_bLeftLinkOrigin;
			}
			set
			{
				m_bLeftLinkOrigin = value;
			}
		}
		#endregion Properties

		/// <summary>
		/// Computes the X shift of the superior for the vertical chart from the combination of
		/// origin and alignment. For example, Right origin with Right alignment gives 1.5 node
		/// widths plus the initial X. When links are on the right side, the shift is always 0.
		/// </summary>
		private float GetHorizontalOffset()
		{
			float treeX = m_InitialPosition.X;//tree root positions
			float x = 0;
			if(m_bLeftLinkOrigin == true)
			{
				switch(m_ParentOrigin)
				{
					case ParentOrigin.Left:
						switch(m_ParentAlign)
						{
							case ParentAlign.Left:
								x = 0;
								break;
							case ParentAlign.Center:
								x = treeX;
								break;
							case ParentAlign.Right:
								x = m_NodeSize.Width / 2 + treeX;
								break;
							default:
								break;
						}
						break;
					case ParentOrigin.Center:
						switch(m_ParentAlign)
						{
							case ParentAlign.Left:
								x = treeX;
								break;
							case ParentAlign.Center:
								x = m_NodeSize.Width / 2 + treeX;
								break;
							case ParentAlign.Right:
								x = m_NodeSize.Width + treeX;
								break;
							default:
								break;
						}
						break;
					case ParentOrigin.Right:
						switch(m_ParentAlign)
						{
							case ParentAlign.Left:
								x = m_NodeSize.Width / 2 + treeX;
								break;
							case ParentAlign.Center:
								x = m_NodeSize.Width + treeX;
								break;
							case ParentAlign.Right:
								x = m_NodeSize.Width * 1.5f + treeX;
								break;
							default:
								break;
						}
						break;
					default:
						break;
				}
			}
			else
			{
				x = 0;
			}
			return x;
		}

		/// <summary>
		/// Creates one superior plus m_nCountOfNodes employees, all at the same rectangle and each
		/// linked from the superior. The callers position them afterwards. The superior is always
		/// element 0 of the returned list.
		/// </summary>
		private System.Collections.ArrayList CreateInitialDiagram(NDocument document)
		{
			PointF location = m_InitialPosition;
			RectangleF rect = new RectangleF(location, m_NodeSize);

			NNode node = document.Nodes.AddShape(rect);
			System.Collections.ArrayList nodes = new System.Collections.ArrayList();
			nodes.Add(node);
			for(int i = 0; i < m_nCountOfNodes; i++)
			{
				NNode nodeChild = document.Nodes.AddShape(rect);
				NLink link = document.Links.AddLine(LineLinkStyle.VHV, node, nodeChild);
				if(m_bSelectAll == true)
				{
					document.m_Selection.Select(link, true);
				}
				nodes.Add(nodeChild);
			}

			return nodes;
		}

		private void CreateVariablePersonsAtLevelOrganizationChart(NDocument document)
		{
			if(m_DataTable == null)
			{
				return;
			}

			System.Collections.ArrayList previousNodes = new System.Collections.ArrayList();
			System.Collections.ArrayList currentNodes = new System.Collections.ArrayList();

			int maxNodeCount = 0;
			foreach(DataRow row in m_DataTable.Rows)
			{
				// The widest level sets the total width, so that every narrower level can be
				// centred against it.
				maxNodeCount = Math.Max(maxNodeCount, (int)(row[1]));
			}

			// n nodes have n - 1 gaps between them. Three nodes of width 40 with spacing 20 give
			// 3*40 + 2*20 = 160.
			float maxLevelWidth = maxNodeCount * m_NodeSize.Width + ((maxNodeCount - 1) * m_Spacing.Width);

			PointF location = m_InitialPosition;
			PointF intLinkPoint4 = new PointF();
			PointF intLinkPoint5 = new PointF();
			// All links between levels pass through a shared vertical line at the horizontal
			// centre of the widest level.
			intLinkPoint5.X = intLinkPoint4.X = maxLevelWidth / 2 + m_InitialPosition.X;
			RectangleF rect = new RectangleF(location, m_NodeSize);

			for(int i = 1; i <= m_nLevels; i++)
			{
				// The loop runs to m_nLevels and reads row i - 1. This relies on the table having
				// exactly m_nLevels rows, as the Levels setter creates.
				DataRow row = m_DataTable.Rows[i-1];

				int count = (int)(row[1]);
				ShapeStyle nodeStyle = (ShapeStyle)(row[2]);
				string nodeText = (string)(row[3]);

				float currentLevelWidth = count * m_NodeSize.Width + ((count - 1) * m_Spacing.Width);
				location.X = (maxLevelWidth - currentLevelWidth) / 2 + m_InitialPosition.X;

				previousNodes.Clear();
				previousNodes.AddRange(currentNodes);
				currentNodes.Clear();
				for(int j = 1; j <= count; j++)
				{
					rect.Location = location;
					NShapeNode node = document.Nodes.AddShape(nodeStyle, rect);
					node.Text = nodeText;
					if(m_bSelectAll == true)
					{
						document.m_Selection.Select(node, true);
					}

					location.X += (m_NodeSize.Width + m_Spacing.Width);
					currentNodes.Add(node);

					// The two bend points sit one third and two thirds of the spacing above the
					// current row's top edge, so they fall inside the gap between levels.
					float linkOffset = m_Spacing.Height / 3;
					intLinkPoint4.Y = location.Y - linkOffset;
					intLinkPoint5.Y = intLinkPoint4.Y - linkOffset;
					// Every node of the previous level is linked to every node of this level. Two
					// levels of 3 nodes each therefore produce 9 links.
					foreach(NNode t in previousNodes)
					{
						NLineLink link = document.Links.AddLine(LineLinkStyle.VHVHV, t, node);
						if(m_bSelectAll == true)
						{
							document.m_Selection.Select(link, true);
						}
						// The bend points are set only when the link allows it, so they are
						// applied conditionally.
						if(link.Points.CanModifyPoint(2)==true && link.Points.CanModifyPoint(3) == true)
						{
							// Point 3 is the lower bend and point 2 the upper one, on the centre
							// line.
							link.Points[3] = intLinkPoint4;
							link.Points[2] = intLinkPoint5;
						}
					}
				}

				location.Y += (m_NodeSize.Height + m_Spacing.Height);
			}
		}

		private void CreateSingleParentHorizontalOrganizationChart(NDocument document)
		{
			System.Collections.ArrayList nodes = CreateInitialDiagram(document);

			// The tree layout uses the same alignment and origin settings that are exposed on this
			// template.
			NTreeLayout arr = new NTreeLayout();
			
			arr.m_InitialPosition = m_InitialPosition;
			arr.Spacing = m_Spacing;
			arr.TreeType = TreeLayoutType.Simple;
			arr.ParentAlign = m_ParentAlign;
			arr.ParentOrigin = m_ParentOrigin;
			arr.Apply(nodes, m_InitialPosition);

			NBatchLinkFormatter formatter = new NBatchLinkFormatter();
			NGraphLogic util = new NGraphLogic();
			System.Collections.ArrayList links = util.GetLinksFromNodes(nodes);
			formatter.ChangeLinksStyles(links, LineLinkStyle.VHV, false);

			if(m_bSelectAll == true)
			{
				document.m_Selection.SelectVisualObjects(nodes);
			}
		}

		private void CreateSingleParentVerticalOrganizationChart(NDocument document)
		{
			System.Collections.ArrayList nodes = CreateInitialDiagram(document);

			// CreateInitialDiagram always adds the superior, so the list is never empty when it
			// comes from there.
			if(nodes.Count == 0)
			{
				return;
			}

			PointF location = m_InitialPosition;

			location.X += GetHorizontalOffset();
			NNode superior = (NNode)nodes[0];
			superior.SetLocation(location);

			NLayoutContext layoutContext = new NLayoutContext();
			layoutContext.m_ParentAlign = m_ParentAlign;
			layoutContext.m_ParentOrigin = m_ParentOrigin;
			// Offset from the superior to the column of employees, based on the same origin and
			// alignment rules as the layout.
			float treeOffsetX = layoutContext.CalculateTransformChildrenOffset(m_NodeSize.Width, m_NodeSize.Width);
			location.X += treeOffsetX;//tree subnodes positions

			// Employees are stacked below the superior one node height plus one spacing apart.
			// After the loop, location holds the position of the last employee.
			for(int i = 1; i < nodes.Count; i++)
			{
				NNode node = (NNode)nodes[i];
				location.Y += (m_NodeSize.Height + m_Spacing.Height);
				node.SetLocation(location);
			}

			NGraphLogic util = new NGraphLogic();
			System.Collections.ArrayList links = util.GetLinksFromNodes(nodes);

			NBatchLinkFormatter formatter = new NBatchLinkFormatter();
			formatter.ChangeLinksStyles(links, LineLinkStyle.VHVH, false);

			PointF p2 = new PointF();
			PointF p1 = new PointF();
			// Every link bends at half the spacing below the superior's bottom edge. p1.X is under
			// the superior's centre.
			p2.Y = p1.Y = superior.m_Bounds.m_Model.RightBottom.Y + m_Spacing.Height/2;
			p1.X = superior.m_Bounds.m_Model.RightBottom.X - m_NodeSize.Width / 2;
			// The vertical segment runs half a node width left of the employee column, or half a
			// node width right of the employee's right edge when links are on the right side.
			p2.X = m_bLeftLinkOrigin == true ? (location.X - m_NodeSize.Width / 2) : (location.X + m_NodeSize.Width * 1.5f);
			foreach(NLink link in links)
			{
				if(link.Points.CanModifyPoint(1)==true&&link.Points.CanModifyPoint(2)==true)
				{
					link.Points[1] = p1;
					link.Points[2] = p2;
				}
			}

			if(m_bSelectAll == true)
			{
				document.m_Selection.SelectVisualObjects(nodes);
			}
		}

		/// <summary>
		///	Sets the number of shapes for the specified level (variable persons at level organization chart only).
		/// </summary>
		/// <param name="level">The level index.</param>
		/// <param name="count">The shapes count.</param>
		/// <remarks>
		/// Use this method after the Levels property is set and before creating the diagram.
		/// </remarks>
		public void SetLevelNodeCount(int level, int count)
		{
			if(level < 1 || level > m_nLevels)
			{
				throw new ArgumentOutOfRangeException("The level argument is out of range.");
			}
			if(count < 1)
			{
				throw new System.ArgumentOutOfRangeException("The count argument must be larger or equal to 1.");
			}
			// Index 1 is the "Shapes Count" column, set up by the Levels setter.
			m_DataTable.Rows[level - 1][1] = count;
		}
		/// <summary>
		/// Sets the shape style for the specified level (variable persons at level organization chart only).
		/// </summary>
		/// <param name="level">The level index.</param>
		/// <param name="style">The shape style.</param>
		/// <remarks>
		/// Use this method after the Levels property is set and before creating the diagram.
		/// </remarks>
		public void SetLevelNodeStyle(int level, ShapeStyle style)
		{
			if(level < 1 || level > m_nLevels)
			{
				throw new ArgumentOutOfRangeException("The level argument is out of range.");
			}
			// Index 2 is the "Shapes Style" column.
			m_DataTable.Rows[level - 1][2] = style;
		}
		/// <summary>
		/// Sets the text for shapes in the specified level (variable persons at level organization chart only).
		/// </summary>
		/// <param name="level">The level index.</param>
		/// <param name="text">The shape text.</param>
		/// <remarks>
		/// Use this method after the Levels property is set and before creating the diagram.
		/// </remarks>
		public void SetLevelNodeText(int level, string text)
		{
			if(level < 1 || level > m_nLevels)
			{
				throw new ArgumentOutOfRangeException("The argument is out of range.");
			}
			// Index 3 is the "Shapes Text" column.
			m_DataTable.Rows[level - 1][3] = text;
		}

		internal override void Update(ZenlaRenPanel control)
		{
			switch(m_SubStyle)
			{
				case OrganizationChartSubTemplates.VariablePersonsAtLevel:
					CreateVariablePersonsAtLevelOrganizationChart(control.m_Manager.m_Document);
					break;
				case OrganizationChartSubTemplates.SingleParentHorizontal:
					CreateSingleParentHorizontalOrganizationChart(control.m_Manager.m_Document);
					break;
				case OrganizationChartSubTemplates.SingleParentVertical:
					CreateSingleParentVerticalOrganizationChart(control.m_Manager.m_Document);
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
			string description = null;
			switch(m_SubStyle)
			{
				case OrganizationChartSubTemplates.VariablePersonsAtLevel:
					description = "Organization Chart with variable count of persons at each level. Persons count, default shape and default text are controlled on a per level basis.";
					break;
				case OrganizationChartSubTemplates.SingleParentHorizontal:
					description = "Organization Chart with a single superior and " + m_nCountOfNodes.ToString() + " horizontally ordered employees. Represents a small organization in which all employees are controlled by a single superior.";
					break;
				case OrganizationChartSubTemplates.SingleParentVertical:
					description = "Organization Chart with a single superior and " + m_nCountOfNodes.ToString() + " vertically ordered employees. Represents a small organization in which all employees are controlled by a single superior.";
					break;
			}
			// Returns null for any sub-template value not handled above.
			return description;
		}
		/// <summary>
		///	Creates the diagram structure.
		/// </summary>
		/// <param name="document">The document that will hold the diagram.</param>
		public override void CreateTemplate(NDocument document)
		{	
			StartUpdate(document);

			switch(m_SubStyle)
			{
				case OrganizationChartSubTemplates.VariablePersonsAtLevel:
					CreateVariablePersonsAtLevelOrganizationChart(document);
					break;
				case OrganizationChartSubTemplates.SingleParentHorizontal:
					CreateSingleParentHorizontalOrganizationChart(document);
					break;
				case OrganizationChartSubTemplates.SingleParentVertical:
					CreateSingleParentVerticalOrganizationChart(document);
					break;
			}

			EndUpdate(document);
		}
	}
}
