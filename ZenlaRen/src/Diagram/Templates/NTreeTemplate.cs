/*
 * Builds a sample tree of shape nodes joined by line links, then arranges it with a tree layout.
 * CreateInitialTree adds a root and, level by level, m_nBranchItems children under each node of
 * the previous level, all placed at the same initial rectangle. One of three layout types, chosen
 * by the sub-template, then positions them. CreateTemplate wraps the build in StartUpdate and
 * EndUpdate, while Update builds straight into the panel's document. Levels and BranchItems reject
 * values below 1.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;

using System.Windows.Forms;

using ZenlaRen.Utility;
using ZenlaRen.UIControls;
using ZenlaRen.Geometry;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.Diagram.Interactivity;
using ZenlaRen.Diagram.Format;
using ZenlaRen.Diagram.Trackers;
using ZenlaRen.Diagram.Templates;

namespace ZenlaRen.Diagram.Templates
{
	public class NTreeTemplate : ZenlaRenTemplateBase 
	{
		/// <summary>
		/// Kept in step with the base index through both the SubTemplate and the SubTemplateIndex
		/// setters.
		/// </summary>
		internal TreeSubTemplates 		m_SubStyle;
		internal LayoutOrientation		m_LayoutOrientation;
		/// <summary>
		/// Tree depth counting the root, and children per node.
		/// </summary>
		internal int m_nLevels, m_nBranchItems;
		internal string m_sLinkText;

		/// <summary>
		/// Style of every generated link; fixed at polyline and not exposed by any property.
		/// </summary>
		private LineLinkStyle m_LinkStyle;

		public NTreeTemplate()
		{
			m_SubStyle = TreeSubTemplates.SimpleTree;
			m_LayoutOrientation = LayoutOrientation.TopToBottom;
			m_nBranchItems = 2;
			m_nLevels = 3;
			m_sLinkText = "";
			m_LinkStyle = LineLinkStyle.Polyline;
		}

		#region public members
		internal override int SubTemplateIndex
		{
			get{return m_nSubTemplateIndex;}
			set 
			{
				m_nSubTemplateIndex = value;
				// Cast straight to the enum with no range check. A value outside the three cases
				// makes Update and CreateTemplate build nothing and GetDescription return null.
				m_SubStyle = (TreeSubTemplates)value;
			}
		}

		public TreeSubTemplates SubTemplate
		{
			get {return m_SubStyle;}
			set 
			{
				m_SubStyle = value; 
				m_nSubTemplateIndex = (int)value;
			}
		}

		public int BranchItems
		{
			get {return m_nBranchItems;}
			set {
					if (value<1) 
					{
						throw new System.ArgumentOutOfRangeException ("The value must be > 0.");
					}
				m_nBranchItems = value;
			}
		}

		public int Levels
		{
			get {return m_nLevels;}
			set {
					if (value<1)
					{
						throw new System.ArgumentOutOfRangeException ("The value must be > 0.");
					}
				m_nLevels = value;
			}
		}

		public string LinkText
		{
			get{return m_sLinkText;}
			set{m_sLinkText = value;}
		}

		public LayoutOrientation Orientation
		{
			get {return m_LayoutOrientation;}
			set{m_LayoutOrientation = value;}
		}
		#endregion public members

		#region private methods
		/// <summary>
		/// Builds the tree breadth-first. rightNodes holds the previous level; each level copies it
		/// into leftNodes and then refills it with the new children. Child i (1-based) is linked
		/// from parent (i−1)/branchItems. Example: 3 levels and 2 branches give 2 nodes under the
		/// root, then 4 on level three, with nodes 1–2 under the first and 3–4 under the second: 7
		/// shapes.
		/// </summary>
		ArrayList CreateInitialTree(NDocument document)
		{	
			ArrayList listShapes = new ArrayList();
			System.Drawing.RectangleF Bounds;
			NShapeNode Shape;
			NLineLink link;

			ArrayList leftNodes = new ArrayList();
			ArrayList rightNodes = new ArrayList();
			
			//first
			Bounds = new System.Drawing.RectangleF (new PointF(10, 10), m_NodeSize);
			// Every shape starts at (10,10) with m_NodeSize; the layout applied afterwards spreads
			// them out.
			Shape = document.Nodes.AddShape (Bounds);
			listShapes.Add(Shape);
			rightNodes.Add (Shape);

			//then
			for (int level = 2; level <= m_nLevels; level++)
			{
				// branchItems to the power level−1 nodes on this level, computed in double and
				// cast to int, so large inputs can exceed int range.
				int paths_level	= (int)Math.Pow ((double)m_nBranchItems, level -1);
				leftNodes.Clear();
				leftNodes.AddRange (rightNodes);
				rightNodes.Clear();
				
				for (int i = 1; i <= paths_level; i++) 
				{
					NNode LeftNode = (NNode)leftNodes[(i -1)/m_nBranchItems];
					Shape = document.Nodes.AddShape (Bounds);
					listShapes.Add(Shape);
					link = document.Links.AddLine (m_LinkStyle, LeftNode, Shape);
					link.Text = m_sLinkText;
					// With select-all, each link is selected as it is made and all shapes once at
					// the end.
					if (m_bSelectAll)
						document.m_Selection.Select(link, true);
					rightNodes.Add (Shape);
				} 
			}

			if (m_bSelectAll)
				document.m_Selection.SelectVisualObjects(listShapes);

			return listShapes;
		}

		void CreateSimpleTreeChart(NDocument document)
		{
			// The three builders differ only in the TreeType given to the layout.
			ArrayList listShapes = CreateInitialTree(document);

			NTreeLayout LayoutH = new NTreeLayout();
			// Spacing and start position come from the base template; the position is set on the
			// layout and also passed to Apply.
			LayoutH.Spacing = m_Spacing;
			LayoutH.m_InitialPosition = this.m_InitialPosition;
			LayoutH.TreeType = TreeLayoutType.Simple;
			LayoutH.Orientation = m_LayoutOrientation;
			LayoutH.Apply(listShapes, this.m_InitialPosition);
		}

		void CreateContainmentTree (NDocument document)
		{
			ArrayList listShapes = CreateInitialTree (document);

			NTreeLayout LayoutH = new NTreeLayout();
			LayoutH.Spacing = m_Spacing;
			LayoutH.m_InitialPosition = this.m_InitialPosition;
			LayoutH.TreeType = TreeLayoutType.Containment;
			LayoutH.Orientation = m_LayoutOrientation;
			LayoutH.Apply(listShapes, this.m_InitialPosition);
		}

		void CreateExplorerTree (NDocument document)
		{
			ArrayList listShapes = CreateInitialTree (document);

			NTreeLayout LayoutH = new NTreeLayout();
			LayoutH.Spacing = m_Spacing;
			LayoutH.m_InitialPosition = this.m_InitialPosition;
			LayoutH.TreeType = TreeLayoutType.Explorer;
			LayoutH.Orientation = m_LayoutOrientation;
			LayoutH.Apply(listShapes, this.m_InitialPosition);
		}
		#endregion private methods

		#region implemented abstract methods
		internal override void Update(ZenlaRenPanel control)
		{
			// Unlike CreateTemplate, this builds without the StartUpdate/EndUpdate wrapper.
			switch (m_SubStyle)
			{
				case TreeSubTemplates.SimpleTree: 
					CreateSimpleTreeChart(control.m_Manager.m_Document);
					break;
				case TreeSubTemplates.ContainmentTree: 
					CreateContainmentTree (control.m_Manager.m_Document);
					break;
				case TreeSubTemplates.ExplorerTree: 
					CreateExplorerTree (control.m_Manager.m_Document);
					break;
			}
		}

		public override string GetDescription()
		{
			string Description = null;
			switch (m_SubStyle)
			{
				case TreeSubTemplates.SimpleTree: 
					Description = "Simple tree with " + m_nLevels.ToString() + " levels and " + m_nBranchItems.ToString()
						+	" child nodes for each branch.";
					break;
				case TreeSubTemplates.ContainmentTree: 
					Description = "Containment tree with " + m_nLevels.ToString() + " levels and " + m_nBranchItems.ToString()
						+	" child nodes for each branch. Every branch spans to contain all descendants.";
					break;
				case TreeSubTemplates.ExplorerTree: 
					Description = "Explorer tree with " + m_nLevels.ToString() + " levels and " + m_nBranchItems.ToString()
						+	" items for each branch.";
					break;
			}
			return Description;
		}

		public override void CreateTemplate(NDocument document)
		{
			StartUpdate(document);

			switch (m_SubStyle)
			{
				case TreeSubTemplates.SimpleTree: 
					CreateSimpleTreeChart(document);
					break;
				case TreeSubTemplates.ContainmentTree: 
					CreateContainmentTree (document);
					break;
				case TreeSubTemplates.ExplorerTree: 
					CreateExplorerTree (document);
					break;
			}
			
			EndUpdate(document);	
		}
		#endregion implemented methods

		#region internal static members
		/// <summary>
		/// Sum of branchItems^(level−1) over all levels, the number of shapes CreateInitialTree
		/// adds. Example: 3 levels and 3 branches give 1+3+9=13.
		/// </summary>
		internal static int CalculateTotalShapesCount (int levels, int branchItems)
		{
			int totalShapes=0;
			for (int level = 1; level <= levels; level++) 
			{
				int paths_level	= (int)Math.Pow (branchItems, level -1);
				totalShapes += paths_level;
			}
			return totalShapes;
		}
		#endregion internal static members

	}
}
