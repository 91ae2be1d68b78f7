/*
 * Arranges nodes that form trees into layered tree layouts, then reroutes or restyles the links
 * among them. Apply(document, target) either lays out every node through Apply(nodes, origin),
 * which splits the nodes into connected regions, finds one root per region and places the regions
 * one after another, or lays out the tree under the last selected node and moves it back to where
 * its root was. Each tree goes through BuildLevelMap (breadth-first levels and level heights),
 * CorrectYCoordinates (stacks the levels) and CorrectXCoordinates (packs subtrees across each
 * level using per-level right-edge offsets). Every coordinate is read and written through
 * m_LayoutContext's transform calls, and m_Spacing is swapped for its transformed value while one
 * tree is laid out.
 */
using System.Drawing;
using System.Collections;
using ZenlaRen.Geometry;

namespace ZenlaRen.Diagram.Format
{
	public class NTreeLayout : NLayoutBase
	{
		/// <summary>
		/// Shared by the property setters and every layout step: holds the orientation, the parent
		/// align, origin and size settings, and the min-coverage flag.
		/// </summary>
		private NLayoutContext m_LayoutContext;
		/// <summary>
		/// Link style used in Auto link mode; it is recomputed only by the Orientation setter.
		/// </summary>
		private LineLinkStyle m_LineStyle;

		internal TreeLayoutType m_TreeLayoutType;
		internal LinkModifyMode m_LinkModifyMode;
		internal LineLinkStyle m_CustomLineStyle;

		public NTreeLayout()
		{
			m_LayoutContext = new NLayoutContext();
			// Assigning through the property fills the context's parent settings for the default
			// type and, through the Orientation setter, m_LineStyle.
			TreeType = TreeLayoutType.MinCoverage;
			m_LineStyle = LineLinkStyle.Polyline;
			m_CustomLineStyle = LineLinkStyle.Polyline;
			m_LinkModifyMode = LinkModifyMode.Auto;
		}

		/// <summary>
		/// The setter overwrites ParentAlign, ParentOrigin, ParentSize and IsWithMinCoverage with
		/// presets for the chosen type, so individual tweaks must be made after TreeType is set; a
		/// value outside the four cases leaves the context unchanged.
		/// </summary>
		public TreeLayoutType TreeType
		{
			get
			{
				return m_TreeLayoutType;
			}
			set
			{
				m_TreeLayoutType = value;
				switch (m_TreeLayoutType)
				{
					case TreeLayoutType.Simple:
						m_LayoutContext.m_ParentAlign = ParentAlign.Center;
						m_LayoutContext.m_ParentOrigin = ParentOrigin.Center;
						m_LayoutContext.m_ParentSize = ParentSize.Default;
						m_LayoutContext.m_bIsMinCoverage = false;
						break;
					case TreeLayoutType.MinCoverage:
						m_LayoutContext.m_ParentAlign = ParentAlign.Center;
						m_LayoutContext.m_ParentOrigin = ParentOrigin.Center;
						m_LayoutContext.m_ParentSize = ParentSize.Default;
						m_LayoutContext.m_bIsMinCoverage = true;
						break;
					case TreeLayoutType.Containment:
						m_LayoutContext.m_ParentAlign = ParentAlign.Center;
						m_LayoutContext.m_ParentOrigin = ParentOrigin.Center;
						m_LayoutContext.m_ParentSize = ParentSize.ContainChildren;
						m_LayoutContext.m_bIsMinCoverage = false;
						break;
					case TreeLayoutType.Explorer:
						m_LayoutContext.m_ParentAlign = ParentAlign.Left;
						m_LayoutContext.m_ParentOrigin = ParentOrigin.Left;
						m_LayoutContext.m_ParentSize = ParentSize.Default;
						m_LayoutContext.m_bIsMinCoverage = false;
						break;
				}
				// Re-assigns the current orientation only to rerun the Orientation setter, because
				// the Auto link style depends on both orientation and tree type.
				Orientation = m_LayoutContext.m_Orientation;
			}
		}

		/// <summary>
		/// For Explorer trees the setter picks HV for top-to-bottom and bottom-to-top and VH for
		/// the two horizontal orientations; every other tree type gets Polyline.
		/// </summary>
		public LayoutOrientation Orientation
		{
			get
			{
				return m_LayoutContext.m_Orientation;
			}
			set
			{
				m_LayoutContext.m_Orientation = value;
				if (m_TreeLayoutType == TreeLayoutType.Explorer)
				{
					switch (m_LayoutContext.m_Orientation)
					{
						case LayoutOrientation.TopToBottom:
							m_LineStyle = LineLinkStyle.HV;
							break;
						case LayoutOrientation.LeftToRight:
							m_LineStyle = LineLinkStyle.VH;
							break;
						case LayoutOrientation.BottomToTop:
							m_LineStyle = LineLinkStyle.HV;
							break;
						case LayoutOrientation.RightToLeft:
							m_LineStyle = LineLinkStyle.VH;
							break;
					}
				}
				else
				{
					switch (m_LayoutContext.m_Orientation)
					{
						case LayoutOrientation.TopToBottom:
							m_LineStyle = LineLinkStyle.Polyline;
							break;
						case LayoutOrientation.LeftToRight:
							m_LineStyle = LineLinkStyle.Polyline;
							break;
						case LayoutOrientation.BottomToTop:
							m_LineStyle = LineLinkStyle.Polyline;
							break;
						case LayoutOrientation.RightToLeft:
							m_LineStyle = LineLinkStyle.Polyline;
							break;
					}
				}
			}
		}

		public ParentOrigin ParentOrigin
		{
			get
			{
				return m_LayoutContext.m_ParentOrigin;
			}
			set
			{
				m_LayoutContext.m_ParentOrigin = value;
			}
		}

		public ParentAlign ParentAlign
		{
			get
			{
				return m_LayoutContext.m_ParentAlign;
			}
			set
			{
				m_LayoutContext.m_ParentAlign = value;
			}
		}

		public ParentSize ParentSize
		{
			get
			{
				return m_LayoutContext.m_ParentSize;
			}
			set
			{
				m_LayoutContext.m_ParentSize = value;
			}
		}

		public bool IsWithMinCoverage
		{
			get
			{
				return m_LayoutContext.m_bIsMinCoverage;
			}
			set
			{
				m_LayoutContext.m_bIsMinCoverage = value;
			}
		}

		/// <summary>
		/// Chooses what happens to links after layout: Reroute reroutes them, Auto applies
		/// m_LineStyle, Custom applies CustomLinkStyle; any other value leaves them untouched.
		/// </summary>
		public LinkModifyMode LinkModifyMode
		{
			get
			{
				return m_LinkModifyMode;
			}
			set
			{
				m_LinkModifyMode = value;
			}
		}

		public LineLinkStyle CustomLinkStyle
		{
			get
			{
				return m_CustomLineStyle;
			}
			set
			{
				m_CustomLineStyle = value;
			}
		}
		
		#region private functions (core)

		
		/// <summary>
		/// Each level gets a band as tall as its tallest node, and each node is centred in its
		/// band: with a band of 40, a node of 20 and a band start of 10, the node's level-axis
		/// coordinate becomes 10 + 10 = 20. In forward orientations the band start advances after a
		/// level is placed; otherwise it is decreased before placing, so levels stack the other
		/// way. Transformed X is kept as is, and the level count is returned.
		/// </summary>
		private int CorrectYCoordinates(ArrayList levelMap, ArrayList arrMaxHeightOfLevel,
			float totalHeight, float topHeight)
		{
			float fAccumHeight = m_LayoutContext.GetTransformHeight(topHeight, m_Spacing.Height, totalHeight);
			int order = m_LayoutContext.IsLeftToRightOrTopToButtom() ? 1 : -1;

			for (int i = 0; i < levelMap.Count; i++)
			{
				ArrayList arrNodes = (ArrayList)levelMap[i];
				float fMaxHeight = (float)arrMaxHeightOfLevel[i];
				if (order == -1)
					fAccumHeight += order * (fMaxHeight + m_Spacing.Height);

				foreach (NNode node in arrNodes)
				{
					NGRectangle rcModelSize = m_LayoutContext.GetTransformRect(node.m_Bounds.m_Model);
					float fHeightMargin = (fMaxHeight - rcModelSize.RectF.Height)/2;
					float fCurrX = rcModelSize.RectF.X;
					float fCurrY = fAccumHeight + fHeightMargin;
					PointF ptLocation = m_LayoutContext.GetTransformPoint(new PointF(fCurrX,fCurrY));
					node.SetLocation(ptLocation);
				}

				if (order == 1)
					fAccumHeight += order * (fMaxHeight + m_Spacing.Height);
			}

			return levelMap.Count;
		}

		/// <summary>
		/// Walks breadth-first from rootNode; each entry of the result is the list of nodes at one
		/// depth, and arrMaxHeightOfLevel receives one maximum height per entry, so the caller must
		/// pass it empty. totalHeight starts at minus one spacing so only the gaps between levels
		/// count: heights 30 and 20 with spacing 10 give -10 + 40 + 30 = 60.
		/// </summary>
		private ArrayList BuildLevelMap(NNode rootNode, ref ArrayList arrMaxHeightOfLevel, ref float totalHeight)
		{
			ArrayList outputLevelMap = new ArrayList();
			ArrayList arrLevelNodes  = new ArrayList() {rootNode};
			ArrayList arrTemp        = new ArrayList();
			totalHeight = 0 - m_Spacing.Height;

			// The loop body runs at least once, so a root without children still yields one level.
			do {
				arrTemp.Clear();
				float fMaxHeight = 0;
				foreach (NNode parentNode in arrLevelNodes) {
					ArrayList childrenNodes = parentNode.GetChildNodes();
					arrTemp.AddRange(childrenNodes);
					float fHeight = m_LayoutContext.GetTransformRect(parentNode.m_Bounds.m_Model).RectF.Height;
					fMaxHeight = System.Math.Max(fMaxHeight, fHeight);
				}
				
				totalHeight += fMaxHeight + m_Spacing.Height;
				arrMaxHeightOfLevel.Add(fMaxHeight);
				outputLevelMap.Add(arrLevelNodes);
				// A new list is needed each pass because outputLevelMap keeps a reference to the
				// previous one; clearing it would empty the stored level.
				arrLevelNodes = new ArrayList();
				arrLevelNodes.AddRange(arrTemp);
			} while (arrTemp.Count != 0);
		
			return outputLevelMap;
		}

		/// <summary>
		/// Post-order packing of one subtree: each child subtree is laid out first with its own
		/// zeroed offsets, then slid right along the level axis until it clears the siblings
		/// already placed, whose right edges per level are tracked in levelOffsetMap. The parent is
		/// then placed against its children's span, and finally the whole subtree is moved so that
		/// no node lies left of arrLevelOffsets on its level, plus m_InitialPosition.X.
		/// </summary>
		private void CorrectXCoordinates(NNode rootNode, int nLevel, int nTotalLevels, ArrayList arrLevelOffsets)
		{
			NGRectangle rcModelSize = m_LayoutContext.GetTransformRect(rootNode.m_Bounds.m_Model);
			PointF ptLocation  = m_LayoutContext.GetTransformPoint(new PointF(0, rcModelSize.RectF.Y));
			rootNode.SetLocation(ptLocation);
			ArrayList arrChildren = rootNode.GetChildNodes();

			// A leaf stays at transformed X = 0; its caller moves it into place.
			if (arrChildren.Count == 0)
				return;

			ArrayList levelOffsetMap = GetLevelOffsetMap(nTotalLevels);

			foreach (NNode child in arrChildren)
			{
				// A fresh map per child lets the child's subtree be packed on its own before it is
				// measured against its earlier siblings.
				ArrayList arrLocalLevelOffsets = GetLevelOffsetMap(nTotalLevels);	
				CorrectXCoordinates(child, nLevel + 1, nTotalLevels, arrLocalLevelOffsets);
				// The returned shift puts every node of the child subtree at least one spacing
				// right of the sibling edge on its level, for example an edge of 100 and a node at
				// 0 with spacing 20 give a shift of 120.
				float fRightMargin = GetMaxOffsetFromCurrentOffsetLevels(child, nLevel + 1, levelOffsetMap);
					

				SizeF offset = m_LayoutContext.GetTransformSize(new SizeF(fRightMargin, 0));
				child.TranslateWithSuccessors(offset);
				UpdateLevelOffsets(child, nLevel + 1, levelOffsetMap);
			}

			float fAccumOffset = (float) arrLevelOffsets[nLevel];
			ptLocation  = m_LayoutContext.GetTransformPoint(((NNode)arrChildren[0]).m_Bounds.Model.Location);

			// Center the node between it's first and last children

			float fChildrenWidth = 0;		
			float fFirstChildLeft = 0;
			GetChildrenWidthAndOffset(arrChildren, ref fChildrenWidth, ref fFirstChildLeft);
		
			float fChildrenOffset = 0;
		

			// Parent placement is measured from the left edge of the leftmost child.
			fAccumOffset += fFirstChildLeft;
			AlignParent(rootNode, rcModelSize.RectF, fChildrenWidth, fAccumOffset, ref fChildrenOffset);

			// Only the parent moves here; fChildrenOffset stays 0 unless the parent is wider than
			// its children's span.
			SizeF aOffset = new SizeF(-fChildrenOffset, 0);
			aOffset = m_LayoutContext.GetTransformSize(aOffset);
			rootNode.Translate(aOffset);

			float fMaxOffset = GetMaxOffsetFromCurrentOffsetLevels(rootNode, nLevel, arrLevelOffsets);			
			// Subtracting one spacing means this shift lets nodes start exactly at the recorded
			// offset instead of one spacing past it.
			aOffset = m_LayoutContext.GetTransformSize(new SizeF(fMaxOffset - m_Spacing.Width + m_InitialPosition.X, 0));

			rootNode.TranslateWithSuccessors(aOffset);
			UpdateLevelOffsets(rootNode, nLevel, arrLevelOffsets);
		}

		/// <summary>
		/// Measures the span from the smallest transformed left edge to the largest transformed
		/// right edge: children at 0..30 and 40..70 give width 70 and left 0. The list must not be
		/// empty, which the early return in CorrectXCoordinates ensures.
		/// </summary>
		private void GetChildrenWidthAndOffset(ArrayList arrNodes, ref float fChildrenWidth, ref float fFirstChildLeft)
		{
			float fMin = float.MaxValue;
			float fMax = float.MinValue;
			foreach (NNode child in arrNodes)
			{
				PointF ptChildLeftTop  = m_LayoutContext.GetTransformPoint(child.m_Bounds.Model.Location);
				PointF ptChildRightBottom = m_LayoutContext.GetTransformPoint(child.m_Bounds.m_Model.RightBottom);

				if (ptChildLeftTop.X < fMin)
					fMin = ptChildLeftTop.X;
				if (ptChildRightBottom.X > fMax)
					fMax = ptChildRightBottom.X;
			}

			fChildrenWidth = fMax - fMin;
			fFirstChildLeft = fMin;
		}

		/// <summary>
		/// When the parent is wider than its children, it is set at fAccumOffset and the children
		/// offset is computed; otherwise only the parent's position is derived from the offset,
		/// both widths and spacing.
		/// </summary>
		private void AlignParent(NNode rootNode, RectangleF rcBounds, float fChildrenWidth, float fAccumOffset, ref float fChildrenOffset)
		{
			if (rcBounds.Width > fChildrenWidth)
			{
				// Move children to accomodate for parent
				PointF ptLocation = new PointF(fAccumOffset, rcBounds.Y);
				PointF ptTransform = m_LayoutContext.GetTransformPoint(ptLocation);
				rootNode.SetLocation(ptTransform);

				fChildrenOffset = m_LayoutContext.CalculateTransformChildrenOffset(rcBounds.Width, fChildrenWidth);
			}
			else
			{
				// Extend the parent node's left
				float fParentX = m_LayoutContext.CalculateTransformParentOffset(fAccumOffset, rcBounds.Width, fChildrenWidth, m_Spacing);

				PointF ptParentLocation = new PointF(fParentX, rcBounds.Y);
				PointF ptTransform = m_LayoutContext.GetTransformPoint(ptParentLocation);
				rootNode.SetLocation(ptTransform);
			}
		}

		/// <summary>
		/// Raises each level's entry, starting at nStartLevel and going down the subtree
		/// breadth-first, to the largest transformed right edge found on that level; entries are
		/// never lowered.
		/// </summary>
		private void UpdateLevelOffsets(NNode rootNode, int nStartLevel, ArrayList arrLevelOffsets)
		{
			ArrayList arrTemp1 = new ArrayList();
			ArrayList arrTemp2 = new ArrayList();
			arrTemp1.Add(rootNode);
			int nCurrLevel = nStartLevel;

			while (arrTemp1.Count != 0)
			{
			
				foreach (NNode node in arrTemp1)
				{
					PointF tempF   = m_LayoutContext.GetTransformPoint(node.m_Bounds.m_Model.RightBottom);
					float fCurrX   = tempF.X;
					// The level index stays in range because every map is sized to the tree's full
					// level count from BuildLevelMap.
					if ((float)arrLevelOffsets[nCurrLevel] < fCurrX)
						arrLevelOffsets[nCurrLevel] = fCurrX;
					arrTemp2.AddRange(node.GetChildNodes());
				}

				arrTemp1.Clear();
				arrTemp1.AddRange(arrTemp2);
				arrTemp2.Clear();
				nCurrLevel++;
			}

			// Without min coverage, all entries from nStartLevel on are flattened to their
			// maximum, floored at 0, so later subtrees cannot tuck under shallower ones: [50, 120,
			// 80] from level 0 becomes [120, 120, 120].
			if (!m_LayoutContext.m_bIsMinCoverage)
			{
				// uniformicy
				float fMaxOffset = 0;
				for (int i = nStartLevel; i < arrLevelOffsets.Count; i++)
				{
					if (fMaxOffset < (float) arrLevelOffsets[i])
						fMaxOffset = (float) arrLevelOffsets[i];
				}
				for (int i = nStartLevel; i < arrLevelOffsets.Count; i++)
				{
					arrLevelOffsets[i] = fMaxOffset;
				}
			}
		}

		/// <summary>
		/// Breadth-first over the subtree, computing for each node on depth d the value offset[d] -
		/// x + spacing; the largest is returned, never below 0, and is the shift that places the
		/// subtree one spacing past the recorded edges.
		/// </summary>
		private float GetMaxOffsetFromCurrentOffsetLevels(NNode rootNode, int nLevel, 
			ArrayList arrLevelOffsets)
		{
			float fMaxChildSize	= 0, fComparer;
			ArrayList arrTemp1 = new ArrayList(); // NNode
			ArrayList arrTemp2 = new ArrayList(); // NNode
			arrTemp1.Add(rootNode);

			do {			
				foreach (NNode node in arrTemp1)
				{
					PointF tempF = m_LayoutContext.GetTransformPoint(node.m_Bounds.Model.Location);
					float fCurrX = tempF.X;
					fComparer = (float)arrLevelOffsets[nLevel] - fCurrX + m_Spacing.Width;
					if (fMaxChildSize < fComparer)
						fMaxChildSize = fComparer;
					arrTemp2.AddRange(node.GetChildNodes());
				}
			
				arrTemp1.Clear();
				arrTemp1.AddRange(arrTemp2);
				arrTemp2.Clear();
				nLevel++;
			} while (arrTemp1.Count != 0);

			return fMaxChildSize;
		}


		/// <summary>
		/// Returns the largest offset in the map, or 0 when the map is empty or holds no positive
		/// value.
		/// </summary>
		private float CalculateChildrenWidth(ArrayList arrLevelOffsets)
		{
			float fMax = 0;
			for (int i = 0; i < arrLevelOffsets.Count; i++)
			{
				if (fMax < (float) arrLevelOffsets[i])
					fMax = (float) arrLevelOffsets[i];
			}

			return fMax;
		}

		/// <summary>
		/// Entries must be boxed floats, because every reader unboxes with (float) and unboxing a
		/// boxed int that way throws.
		/// </summary>
		private ArrayList GetLevelOffsetMap(int nLevelCount)
		{
			ArrayList arrOutput = new ArrayList();
			for (int i = 0; i < nLevelCount; i++)
				arrOutput.Add( (float) 0);
			return arrOutput;
		}

		#endregion

		#region bounds customization functions

		/// <summary>
		/// Used for containment trees: walks levels bottom-up from the second-to-last, so child
		/// sizes are final before a parent reads them. A parent's width becomes its children's
		/// widths plus spacing between them: 30 and 40 with spacing 10 give -10 + 40 + 50 = 80;
		/// nodes without children keep their size.
		/// </summary>
		private void CorrectNodesWidth(ArrayList levelMap)
		{
			for (int i = levelMap.Count - 2; i >= 0; i--)
			{
				ArrayList arrNodes = (ArrayList)levelMap[i];
				
				foreach (NNode node in arrNodes)
				{
					ArrayList arrChildren = node.GetChildNodes();
					float fWidth = -m_Spacing.Width;
					foreach (NNode child in arrChildren)
					{
						NGRectangle rcModelSize = m_LayoutContext.GetTransformRect(child.m_Bounds.m_Model);
						fWidth += rcModelSize.RectF.Width + m_Spacing.Width;
					}

					if (fWidth != -m_Spacing.Width)
					{
						RectangleF rcOldBounds = node.Bounds;
						// Widths are measured in the transformed frame, so the real Width is
						// written for vertical orientations and Height otherwise.
						if (m_LayoutContext.IsVertical())
							rcOldBounds.Width = fWidth;
						else
							rcOldBounds.Height = fWidth;
						node.Bounds = rcOldBounds;
					}
				}
			}
		}
		#endregion

		#region private functions (tree validation)

		/// <summary>
		/// Returns the single node with no incoming link, or null when any node has more than one
		/// incoming link, when two nodes have none, or when no node has none.
		/// </summary>
		private NNode IsRegionTree(ArrayList arrNodes)
		{
			NNode nodeRoot = null;

			foreach (NNode node in arrNodes)
			{
				int nInCount = node.GetIncomingLinksCount();

				// Multigraph
				if (nInCount > 1)
					return null;

				// More than one root
				if (nInCount == 0 && nodeRoot != null)
					return null;
				
				if (nInCount != 1)
					nodeRoot = node;
			}

			return nodeRoot;
		}

		/// <summary>
		/// Walks down from root breadth-first and fails when some descendant has more than one
		/// incoming link or a level's children include root itself; root's own incoming links are
		/// not checked.
		/// </summary>
		private bool IsNodeRootOfTree(NNode root)
		{
			ArrayList arrLevelNodes = root.GetChildNodes();
			ArrayList arrTemp = new ArrayList();
			arrTemp.AddRange(arrLevelNodes);

			while (arrTemp.Count != 0)
			{
				arrLevelNodes.Clear();
				arrLevelNodes.AddRange(arrTemp);
				arrTemp.Clear();
			
				foreach (NNode node in arrLevelNodes)
				{
					int nInLinksCount = node.GetIncomingLinksCount();
					arrTemp.AddRange(node.GetChildNodes());
				
					if (arrTemp.Contains(root))
						return false; // creates a cycle
					if (nInLinksCount > 1)
						return false;
				}
			}

			return true;
		}
		#endregion

		#region private functions (tree layout)

		/// <summary>
		/// regions is filled before any check and lines up index by index with the returned roots;
		/// null is returned as soon as one region has no valid root.
		/// </summary>
		private ArrayList GetRootNodes(ArrayList nodes, out ArrayList regions)
		{
			ArrayList arrRoots = new ArrayList();
			NGraphLogic graphLogic = new NGraphLogic();
			regions = graphLogic.GetConnectedRegions(nodes);

			foreach (ArrayList connRegion in regions)
			{
				NNode root = IsRegionTree(connRegion);
				
				if (root == null)
					return null;
				arrRoots.Add(root);
			}

			return arrRoots;
		}
	
		/// <summary>
		/// Order matters: levels and heights come first, the containment size fix precedes both
		/// coordinate passes because they read node sizes, and the Y pass precedes the X pass
		/// because CorrectXCoordinates keeps each node's transformed Y.
		/// </summary>
		private void TreeLayoutByRootNode(NNode node)
		{
			SizeF originalSpacing = m_Spacing;
			m_Spacing = m_LayoutContext.GetTransformSize(m_Spacing);
			ArrayList arrNodeHeight = new ArrayList();
			float totalHeight = 0;
			ArrayList levelMapVertical = BuildLevelMap(node, ref arrNodeHeight, ref totalHeight);
			
			if (m_LayoutContext.m_ParentSize == ParentSize.ContainChildren)
				CorrectNodesWidth(levelMapVertical);

			int nLevelCount = CorrectYCoordinates(levelMapVertical, arrNodeHeight, totalHeight, m_InitialPosition.Y);

			ArrayList levelOffsets = GetLevelOffsetMap(nLevelCount);		
			CorrectXCoordinates(node, 0, nLevelCount, levelOffsets);
			
			m_Spacing = originalSpacing;
		}

		/// <summary>
		/// After layout, ArrangeRegion places the region relative to origin and updates maxHeight;
		/// the returned point becomes the origin for the next region.
		/// </summary>
		private PointF TreeLayoutByRootNode(NNode node, ArrayList connectedRegion, PointF origin, ref float maxHeight)
		{
			TreeLayoutByRootNode(node);

			return ArrangeRegion(connectedRegion, origin, ref maxHeight);
		}

		/// <summary>
		/// A missing selection or a non-root selection shows a message and returns before any
		/// history batch opens.
		/// </summary>
		private void TreeLayoutToSelection(NDocument document)
		{
			NNode selectedNode = (NNode)document.m_Selection.GetLastSelected(VisualObjectMask.Node);
			if (selectedNode == null)
			{
				System.Windows.Forms.MessageBox.Show("You have to select a node first.", "No selected node",
					System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}
			if (!IsNodeRootOfTree(selectedNode))
			{
				System.Windows.Forms.MessageBox.Show("The selected node is not the root of a tree structure.", 
					"Node is not tree root", System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}

			document.m_History.StartBatch(NDocumentHistory.s_sTreeLayout);

			// The root's bounds location before layout, used to shift the laid-out tree back so
			// the root stays where it was.
			PointF ptOldCenter = selectedNode.m_Bounds.m_Model.RectF.Location;
			TreeLayoutByRootNode(selectedNode);
			PointF ptNewCenter = selectedNode.m_Bounds.m_Model.RectF.Location;

			float dX = ptOldCenter.X - ptNewCenter.X;
			float dY = ptOldCenter.Y - ptNewCenter.Y;
			SizeF offset = new SizeF(dX, dY);
			selectedNode.TranslateWithSuccessors(offset);

			// Only links among the root's successors are restyled or rerouted.
			ArrayList arrCurrTreeNodes = selectedNode.GetSuccessors();
			NGraphLogic graphLogic = new NGraphLogic();
			ArrayList arrLinks = graphLogic.GetLinksFromNodes(arrCurrTreeNodes);

			NBatchLinkFormatter batchFormatter = new NBatchLinkFormatter();
			switch (m_LinkModifyMode)
			{
				case LinkModifyMode.Reroute:
					batchFormatter.RerouteLinks(arrLinks);
					break;
				case LinkModifyMode.Auto:
					batchFormatter.ChangeLinksStyles(arrLinks, m_LineStyle, true);
					break;
				case LinkModifyMode.Custom:
					batchFormatter.ChangeLinksStyles(arrLinks, m_CustomLineStyle, true);
					break;
			}

			document.m_History.EndBatch();
		}

		/// <summary>
		/// Does nothing for an empty list. All regions and the link pass share one history batch,
		/// opened on the document of the first node.
		/// </summary>
		internal override void Apply(ArrayList nodes, PointF origin)
		{
			if (nodes.Count == 0)
				return;

			ArrayList arrConnectedRegions;
			ArrayList arrRoots = GetRootNodes(nodes, out arrConnectedRegions);
			// Rejects the whole layout if any single region lacks a valid root, before anything is
			// moved.
			if (arrRoots == null) // Ensure that each region has a correct tree structure
			{
				System.Windows.Forms.MessageBox.Show("Each connected part of the graph must be a tree.", 
					"All connected regions must be trees", System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}

			// Layout the connected regions as trees each time putting them at the right-most position
			PointF ptOrigin = origin;
			// Carried by reference through every region so each ArrangeRegion call sees the height
			// reached so far.
			float maxHeight = origin.Y;
			NDocument document = ((NNode)nodes[0]).m_Document;
			document.m_History.StartBatch(NDocumentHistory.s_sTreeLayout);
			for (int i = 0; i < arrRoots.Count; i++)
			{
				NNode root = (NNode)arrRoots[i];
				ptOrigin = TreeLayoutByRootNode(root, (ArrayList)arrConnectedRegions[i], ptOrigin, ref maxHeight);
			}

			NGraphLogic graphLogic = new NGraphLogic();
			ArrayList arrLinks = graphLogic.GetLinksFromNodes(nodes);
			NBatchLinkFormatter batchFormatter = new NBatchLinkFormatter();
			switch (m_LinkModifyMode)
			{
				case LinkModifyMode.Reroute:
					batchFormatter.RerouteLinks(arrLinks);
					break;
				case LinkModifyMode.Auto:
					batchFormatter.ChangeLinksStyles(arrLinks, m_LineStyle, true);
					break;
				case LinkModifyMode.Custom:
					batchFormatter.ChangeLinksStyles(arrLinks, m_CustomLineStyle, true);
					break;
			}

			document.m_History.EndBatch();
		}

		/// <summary>
		/// Shows the wait cursor and locks refresh for the whole layout, and records the document
		/// size in m_DocumentSize first. An exception clears the document's history and shows its
		/// message; the finally block unlocks refresh and restores the cursor in every case.
		/// </summary>
		public override void Apply(NDocument document, LayoutTarget target)
		{
			System.Windows.Forms.Cursor cursorPrevious = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			
			try
			{			
				document.m_Manager.LockRefresh = true;
				m_DocumentSize = document.Bounds.Size;
				switch (target)
				{
					case LayoutTarget.Document:
						ArrayList arrAllNodes = document.GetObjects(VisualObjectMask.Node);
						Apply(arrAllNodes, m_InitialPosition);
						break;
					case LayoutTarget.Selection:
						TreeLayoutToSelection(document);
						break;
				}
				
				// Runs only when layout finished without throwing.
				document.EnforceBoundsMode();
			}
			catch(System.Exception ex)
			{
				document.m_History.Clear();
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
			finally
			{
				document.m_Manager.LockRefresh = false;
				System.Windows.Forms.Cursor.Current = cursorPrevious;
			}

		}

		#endregion
	}
}
