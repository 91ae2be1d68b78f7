/*
 * Implements the arrange commands for the selected nodes: snapping and sizing to the grid,
 * aligning edges or centres to a reference node, matching sizes, changing the gaps between nodes
 * along one axis, and centring the selection in the document. Each public command reads the
 * selected nodes and records every move or resize in one history batch, so the whole command
 * undoes as a single step. It calls EnforceBoundsMode only after that batch is closed. Commands
 * that need a reference use the last-selected node, whose own bounds do not change. The spacing
 * commands sort a copy of the selection by position, work outward from their reference, and read
 * each node's bounds again after moving it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Utility;
using ZenlaRen.Diagram;

using ZenlaRen.Standard;
using ZenlaRen.Geometry;
using ZenlaRen.Comparers;

namespace ZenlaRen.Diagram.Format
{
  /// <summary>
  /// NFormatter
  /// </summary>
  public class NLayoutFormatter : NLayoutBase
  {
    /// <summary>
    /// NFormatter
    /// </summary>
    public NLayoutFormatter()
    {
    }

    /// <summary>
    /// Returns one SizeF for each adjacent pair in the sorted list, so n nodes give n-1 entries.
    /// Entry i is the gap from node i to node i+1: Width is the next node's left minus the previous
    /// node's right, and Height is the next node's top minus the previous node's bottom. A gap is
    /// negative where the pair overlaps; for example, a node spanning X 0..50 followed by one at X
    /// 70 gives Width 20. Callers take these values before moving anything, so the entries hold the
    /// original gaps.
    /// </summary>
    private ArrayList CalculateDistancesBetweenSortedNodes(ArrayList sortedNodes)
    {
      ArrayList distances = new ArrayList();

      NNode node1 = (NNode) sortedNodes[0];
      for (int i=1;i<sortedNodes.Count;i++)
      {
        NNode node2 = (NNode) sortedNodes[i];
        float offsetH = node2.m_Bounds.Model.X - node1.m_Bounds.Model.Right;
        float offsetV = node2.m_Bounds.Model.Y - node1.m_Bounds.Model.Bottom;
        SizeF offset = new SizeF(offsetH,offsetV);
        distances.Add(offset);
        node1 = node2;
      }
      return distances;
    }

    #region Align to Grid

    /// <summary>
    /// AlignToGrid
    /// </summary>
    /// <param name="document"></param>
    public void AlignToGrid(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);

      // Every SetLocation below is recorded in one batch, so the whole command undoes as a single
      // step.
      document.m_History.StartBatch(NDocumentHistory.s_sAlignToGrid);

      NGrid oGrid = document.Grid;
      bool bSnap = oGrid.Snap;
      // Snap is forced on so SnapModelPoint snaps even when snapping is turned off; the previous
      // setting is restored after the loop.
      oGrid.Snap = true;

      foreach (NNode node in objects)
      {
        // Only the top-left corner is snapped and sizes are unchanged, so right and bottom edges
        // can still fall between grid lines.
        PointF modelLocation = node.m_Bounds.m_Model.LeftTop;
        modelLocation = oGrid.SnapModelPoint(modelLocation);
        node.SetLocation(modelLocation);
      }
      oGrid.Snap = bSnap;

      document.m_History.EndBatch();

      // Runs after the batch is closed, once every node is at its final position.
      document.EnforceBoundsMode();
    }

    #endregion Align to Grid

    #region Align Boxes

    #region Align Lefts

    /// <summary>
    /// AlignLefts
    /// </summary>
    /// <param name="document"></param>
    public void AlignLefts(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);
      // The last-selected node is the reference that every other node is aligned to; it is also in
      // the selection and gets its own left edge back.
      NNode last = (NNode) document.m_Selection.GetLastSelected(VisualObjectMask.Node);

      // With fewer than two selected nodes there is nothing to align, so the command returns
      // before opening a history batch.
      if (objects.Count < 2)
        return;

      float targetX = last.m_Bounds.Model.X;

      document.m_History.StartBatch(NDocumentHistory.s_sAlignLefts);

      foreach (NNode node in objects)
      {
        float y = node.m_Bounds.Model.Y;
        PointF modelLocation = new PointF(targetX,y);

        node.SetLocation(modelLocation);
      }

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Align Lefts

    #region Align Rights

    /// <summary>
    /// AlignRights
    /// </summary>
    /// <param name="document"></param>
    public void AlignRights(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);
      NNode last = (NNode) document.m_Selection.GetLastSelected(VisualObjectMask.Node);

      if (objects.Count < 2)
        return;

      float targetR = last.m_Bounds.Model.Right;

      document.m_History.StartBatch(NDocumentHistory.s_sAlignRights);

      foreach (NNode node in objects)
      {
        float y = node.m_Bounds.Model.Y;
        float w = node.m_Bounds.Model.Width;
        // Setting the left edge to targetR minus the node's own width puts its right edge on the
        // reference's; for example, reference Right 300 and a node 80 wide give X 220.
        PointF modelLocation = new PointF(targetR - w,y);

        node.SetLocation(modelLocation);
      }

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Align Rights

    #region Align Tops

    /// <summary>
    /// AlignTops
    /// </summary>
    /// <param name="document"></param>
    public void AlignTops(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);
      NNode last = (NNode) document.m_Selection.GetLastSelected(VisualObjectMask.Node);

      if (objects.Count < 2)
        return;

      float targetY = last.m_Bounds.Model.Y;

      document.m_History.StartBatch(NDocumentHistory.s_sAlignTops);

      foreach (NNode node in objects)
      {
        float x = node.m_Bounds.Model.X;
        // Only Y is replaced; each node keeps its X.
        PointF modelLocation = new PointF(x,targetY);

        node.SetLocation(modelLocation);
      }

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Align Tops

    #region Align Bottoms

    /// <summary>
    /// AlignBottoms
    /// </summary>
    /// <param name="document"></param>
    public void AlignBottoms(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);
      NNode last = (NNode) document.m_Selection.GetLastSelected(VisualObjectMask.Node);

      if (objects.Count < 2)
        return;

      float targetB = last.m_Bounds.Model.Bottom;

      document.m_History.StartBatch(NDocumentHistory.s_sAlignBottoms);

      foreach (NNode node in objects)
      {
        float x = node.m_Bounds.Model.X;
        float h = node.m_Bounds.Model.Height;
        // targetB - h puts the node's bottom on the reference's bottom; for example, bottom 400
        // and height 30 give Y 370.
        PointF modelLocation = new PointF(x,targetB - h);

        node.SetLocation(modelLocation);
      }

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Align Bottoms

    #region Align Centers

    /// <summary>
    /// AlignCenters
    /// </summary>
    /// <param name="document"></param>
    public void AlignCenters(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);
      NNode last = (NNode) document.m_Selection.GetLastSelected(VisualObjectMask.Node);

      if (objects.Count < 2)
        return;

      // The reference's left edge and width are kept instead of its centre; the centre match is
      // worked out for each node below.
      float targetCX = last.m_Bounds.Model.X;
      float targetCW = last.m_Bounds.Model.Width;

      document.m_History.StartBatch(NDocumentHistory.s_sAlignCenters);

      foreach (NNode node in objects)
      {
        float y = node.m_Bounds.Model.Y;
        float w = node.m_Bounds.Model.Width;
        // Half the width difference offsets the node from the reference's left edge so the two
        // centres match. For example, reference X 100 and width 60 with a node 20 wide give dw 20,
        // X 120 and centre 130 = 100 + 60/2. A node wider than the reference gets a negative dw
        // and starts left of it.
        float dw = (targetCW-w)/2F;

        PointF modelLocation = new PointF(targetCX + dw,y);

        node.SetLocation(modelLocation);
      }

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Align Centers

    #region Align Middles

    /// <summary>
    /// AlignMiddles
    /// </summary>
    /// <param name="document"></param>
    public void AlignMiddles(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);
      NNode last = (NNode) document.m_Selection.GetLastSelected(VisualObjectMask.Node);

      if (objects.Count < 2)
        return;

      float targetMY = last.m_Bounds.Model.Y;
      float targetMH = last.m_Bounds.Model.Height;

      document.m_History.StartBatch(NDocumentHistory.s_sAlignMiddles);

      foreach (NNode node in objects)
      {
        float x = node.m_Bounds.Model.X;
        // The same halving as in AlignCenters
        // centres the node vertically on the reference.
        float h = node.m_Bounds.Model.Height;
        // A node taller than the reference gets a negative dh and starts above the reference's
        // top; for example, reference Y 50 and height 20 with a node 40 high give dh -10 and Y 40,
        // so both centres are at 60.
        float dh = (targetMH-h)/2F;
        PointF modelLocation = new PointF(x,targetMY + dh);

        node.SetLocation(modelLocation);
      }

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Align Middles

    #endregion Align Boxes

    #region Size Boxes

    #region Size to Grid

    /// <summary>
    /// SizeToGrid
    /// </summary>
    /// <param name="document"></param>
    public void SizeToGrid(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);

      document.m_History.StartBatch(NDocumentHistory.s_sSizeToGrid);

      NGrid oGrid = document.Grid;
      bool bSnap = oGrid.Snap;
      // As in AlignToGrid, Snap is forced on while the corners are snapped and restored
      // afterwards.
      oGrid.Snap = true;

      foreach (NNode node in objects)
      {
        // Each corner is snapped on its own, so the new size follows from where the two corners
        // land.
        PointF modelLocation = node.m_Bounds.Model.Location;
        PointF modelRightBottom = node.m_Bounds.m_Model.RightBottom;

        modelLocation = oGrid.SnapModelPoint(modelLocation);
        modelRightBottom = oGrid.SnapModelPoint(modelRightBottom);

        // If both corners snap to the same line or cross, the width would be zero or negative, so
        // it is widened to one cell. For example, with 10-unit cells and both X values snapping to
        // 20, the right edge becomes 30. The height check below works the same way.
        if (modelRightBottom.X - modelLocation.X < oGrid.CellSize.Width)
          modelRightBottom.X = modelLocation.X + oGrid.CellSize.Width;

        if (modelRightBottom.Y - modelLocation.Y < oGrid.CellSize.Height)
          modelRightBottom.Y = modelLocation.Y + oGrid.CellSize.Height;

        NGRectangle modelBounds = new NGRectangle(modelLocation,modelRightBottom);
        // The bounds are replaced in one step from the two corners, which moves and resizes the
        // node together.
        node.Bounds = modelBounds.RectF;
      }
      oGrid.Snap = bSnap;

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Size to Grid

    #region Make Same Width

    /// <summary>
    /// MakeSameWidth
    /// </summary>
    /// <param name="document"></param>
    public void MakeSameWidth(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);
      NNode last = (NNode) document.m_Selection.GetLastSelected(VisualObjectMask.Node);

      if (objects.Count < 2)
        return;

      // Only the reference's width is copied; each node passes its own current height back to
      // SetSize.
      float width = last.m_Bounds.m_Model.RectF.Width;

      document.m_History.StartBatch(NDocumentHistory.s_sMakeSameWidth);

      foreach (NNode node in objects)
      {
        float height = node.m_Bounds.m_Model.RectF.Height;
        SizeF modelSize= new SizeF(width,height);

        node.SetSize(modelSize);
      }

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Make Same Width

    #region Make Same Height

    /// <summary>
    /// MakeSameHeight
    /// </summary>
    /// <param name="document"></param>
    public void MakeSameHeight(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);
      NNode last = (NNode) document.m_Selection.GetLastSelected(VisualObjectMask.Node);

      if (objects.Count < 2)
        return;

      // Mirror of MakeSameWidth: each node gets the reference's height and keeps its own width.
      float height = last.m_Bounds.m_Model.RectF.Height;

      document.m_History.StartBatch(NDocumentHistory.s_sMakeSameHeight);

      foreach (NNode node in objects)
      {
        float width = node.m_Bounds.m_Model.RectF.Width;
        SizeF modelSize= new SizeF(width,height);

        node.SetSize(modelSize);
      }

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Make Same Height

    #region Make Same Size

    /// <summary>
    /// MakeSameSize
    /// </summary>
    /// <param name="document"></param>
    public void MakeSameSize(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);
      NNode last = (NNode) document.m_Selection.GetLastSelected(VisualObjectMask.Node);

      if (objects.Count < 2)
        return;

      // Both dimensions come from the reference, and one SizeF is shared by every node.
      float height = last.m_Bounds.m_Model.RectF.Height;
      float width = last.m_Bounds.m_Model.RectF.Width;
      SizeF modelSize= new SizeF(width,height);

      document.m_History.StartBatch(NDocumentHistory.s_sMakeSameSize);

      foreach (NNode node in objects)
      {
        node.SetSize(modelSize);
      }

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Make Same Size

    #endregion Size Boxes

    #region Horizontal Spacing

    #region Make Horizontal Spacing Equal

    /// <summary>
    /// MakeHorizontalSpacingEqual
    /// </summary>
    /// <param name="document"></param>
    public void MakeHorizontalSpacingEqual(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);

      // With two nodes there are no inner gaps to balance, so at least three are needed; the first
      // and last nodes mark the ends of the range.
      if(objects.Count<3)
        return;

      // The selection is copied before sorting, so the sort does not reorder the list that
      // GetSelected returned.
      ArrayList sortedNodes = new ArrayList();
      sortedNodes.AddRange(objects);
      NComparerShapesXPosition sortComparer = new NComparerShapesXPosition();
      sortedNodes.Sort(sortComparer);

      NNode firstNode = (NNode)sortedNodes[0];
      // totalSpan is the free distance from the first node's right edge to the last node's left
      // edge; totalInnerSpace sums the widths of the nodes strictly between them.
      float totalSpan = ((NNode) sortedNodes[sortedNodes.Count-1]).m_Bounds.Model.X -
        firstNode.m_Bounds.Model.Right;
      float totalInnerSpace = 0;
      for (int i=1;i<sortedNodes.Count-1;i++)
      {
        NNode node = (NNode)sortedNodes[i];
        totalInnerSpace += node.m_Bounds.Model.Width;
      }

      float targetIncrement=0;
      // When the inner nodes do not fit in the span, the gap stays 0 and the nodes are packed edge
      // to edge from the first node, which then pushes the last node right.
      if (totalSpan>totalInnerSpace)
      {
        int count = sortedNodes.Count-1;
        // The leftover space is split over count = n-1 gaps. For example, first Right 100, last X
        // 300 and inner widths 40 and 60 give span 200, inner 100 and gap 100/3 ≈ 33.3. The inner
        // nodes then start at about 133.3 and 206.7, and the last node stays at 300.
        targetIncrement = (totalSpan-totalInnerSpace)/count;
      }
      NNode previous = firstNode;

      document.m_History.StartBatch(NDocumentHistory.s_sHorizontalSpacingEqual);

      // The first node never moves; the loop also repositions the last node, which lands back on
      // its own left edge when the gap is positive.
      for (int i=1;i<sortedNodes.Count;i++)
      {
        NNode current = (NNode)sortedNodes[i];

        float y = current.m_Bounds.Model.Y;
        // previous's Right is read after its SetLocation in the prior iteration, so each gap is
        // measured from the moved position.
        float x = previous.m_Bounds.Model.Right + targetIncrement;

        PointF modelLocation = new PointF(x,y);
        current.SetLocation(modelLocation);

        // We need update position al times
        previous = current;
      }
      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Make Horizontal Spacing Equal

    #region Increase Horizontal Spacing

    /// <summary>
    /// IncreaseHorizontalSpacing
    /// </summary>
    /// <param name="document"></param>
    public void IncreaseHorizontalSpacing(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);
      NNode last = (NNode) document.m_Selection.GetLastSelected(VisualObjectMask.Node);

      // Unlike the equal-spacing commands, two nodes are enough here, because the reference stays
      // fixed and gaps change relative to it.
      if (objects.Count<2)
        return;

      ArrayList sortedNodes = new ArrayList();
      sortedNodes.AddRange(objects);
      NComparerShapesXPosition sortComparer = new NComparerShapesXPosition();
      sortedNodes.Sort(sortComparer);

      // The step is one model unit, or one grid cell width when snapping is on.
      float increment = 1;

      if (document.Grid.Snap)
        increment = document.Grid.CellSize.Width;

      // Index of the reference in sorted order: nodes after it are pushed right and nodes before
      // it are pushed left.
      int targetIndex = sortedNodes.IndexOf(last);

      // Store distances between nodes
      ArrayList distances = CalculateDistancesBetweenSortedNodes(sortedNodes);

      // The gaps were captured before any move, so each node keeps its old gap plus one increment
      // to the neighbour on the reference side.
      float next = last.m_Bounds.Model.Right;

      document.m_History.StartBatch(NDocumentHistory.s_sIncreaseHorizontalSpacing);
      // Walks outward to the right; distances[i-1] is the old gap between node i-1 and node i.
      // next takes each moved node's new right edge, so the shifts add up: the k-th node after the
      // reference moves by k increments. For example, increment 10, reference Right 100 and old
      // gap 20 put the next node at X 130.
      for (int i=targetIndex+1;i<sortedNodes.Count;i++)
      {
        NNode node = (NNode) sortedNodes[i];
        SizeF offset = (SizeF) distances[i-1];

        float displacement = offset.Width;
        float x = next + increment + displacement;
        float y = node.m_Bounds.Model.Y; // Y does not change

        PointF modelLocation = new PointF(x,y);
        node.SetLocation(modelLocation);

        // We need update position al times
        next = node.m_Bounds.Model.Right;
      }

      next = last.m_Bounds.Model.X;
      // Walks outward to the left; distances[i] is the old gap between node i and node i+1. Each
      // node is placed so its right edge sits that gap plus one increment left of next. For
      // example, reference X 200, a node 50 wide, old gap 5 and increment 10 give X = 200 - 50 -
      // 10 - 5 = 135, with right edge 185.
      for (int i=targetIndex-1;i>=0;i--)
      {
        NNode node = (NNode) sortedNodes[i];
        SizeF offset = (SizeF) distances[i];

        float displacement = offset.Width;
        float x = next - node.m_Bounds.Model.Width - increment - displacement;
        float y = node.m_Bounds.Model.Y; // Y does not change

        PointF modelLocation = new PointF(x,y);
        node.SetLocation(modelLocation);

        // We need to update position al times
        next = node.m_Bounds.Model.X;
      }

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Increase Horizontal Spacing

    #region Decrease Horizontal Spacing

    /// <summary>
    /// DecreaseHorizontalSpacing
    /// </summary>
    /// <param name="document"></param>
    public void DecreaseHorizontalSpacing(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);
      NNode last = (NNode) document.m_Selection.GetLastSelected(VisualObjectMask.Node);

      if (objects.Count < 2)
        return;

      ArrayList sortedNodes = new ArrayList();
      sortedNodes.AddRange(objects);
      NComparerShapesXPosition sortComparer = new NComparerShapesXPosition();
      sortedNodes.Sort(sortComparer);

      float increment = 1;

      if (document.Grid.Snap)
        increment = document.Grid.CellSize.Width;

      int targetIndex = sortedNodes.IndexOf(last);

      // Store distances between nodes
      ArrayList distances = CalculateDistancesBetweenSortedNodes(sortedNodes);

      float next = last.m_Bounds.Model.Right;

      document.m_History.StartBatch(NDocumentHistory.s_sDecreaseHorizontalSpacing);
      for (int i=targetIndex+1;i<sortedNodes.Count;i++)
      {
        NNode node = (NNode) sortedNodes[i];
        SizeF offset = (SizeF) distances[i-1];

        float displacement = offset.Width;
        // The gap to the left-hand neighbour shrinks by one increment and can go negative, making
        // the nodes overlap, because only the clamp below limits the move.
        float x = next - increment + displacement;
        // No node after the reference may start left of the reference's left edge.
        x = Math.Max(last.m_Bounds.Model.X,x);
        float y = node.m_Bounds.Model.Y; // Y does not change

        PointF modelLocation = new PointF(x,y);
        node.SetLocation(modelLocation);

        // We need update position al times
        next = node.m_Bounds.Model.Right;
      }

      next = last.m_Bounds.Model.X;
      for (int i=targetIndex-1;i>=0;i--)
      {
        NNode node = (NNode) sortedNodes[i];
        SizeF offset = (SizeF) distances[i];

        float displacement = offset.Width;
        // Mirror of the right-hand loop: the node's right edge moves one increment closer to next
        // than its old gap.
        float x = next - node.m_Bounds.Model.Width + increment - displacement;
        // The clamp limits only the left edge, keeping it at or left of the reference's X. For
        // example, reference X 200, width 50, gap 5 and increment 10 give X 155, which passes the
        // clamp while the node's right edge at 205 overlaps the reference by 5.
        x = Math.Min(last.m_Bounds.Model.X,x);
        float y = node.m_Bounds.Model.Y; // Y does not change

        PointF modelLocation = new PointF(x,y);
        node.SetLocation(modelLocation);

        // We need update position al times
        next = node.m_Bounds.Model.X;
      }

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Decrease Horizontal Spacing

    #region Remove Horizontal Spacing

    /// <summary>
    /// RemoveHorizontalSpacing
    /// </summary>
    /// <param name="document"></param>
    public void RemoveHorizontalSpacing(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);
      NNode last = (NNode) document.m_Selection.GetLastSelected(VisualObjectMask.Node);

      if (objects.Count < 2)
        return;

      ArrayList sortedNodes = new ArrayList();
      sortedNodes.AddRange(objects);
      NComparerShapesXPosition sortComparer = new NComparerShapesXPosition();
      sortedNodes.Sort(sortComparer);

      int targetIndex = sortedNodes.IndexOf(last);

      float next = last.m_Bounds.Model.Right;

      document.m_History.StartBatch(NDocumentHistory.s_sRemoveHorizontalSpacing);
      // Each node to the right gets its left edge on its neighbour's new right edge, so the run is
      // packed against the reference with no gaps.
      for (int i=targetIndex+1;i<sortedNodes.Count;i++)
      {
        NNode node = (NNode) sortedNodes[i];

        float x = next;
        float y = node.m_Bounds.Model.Y; // Y does not change

        PointF modelLocation = new PointF(x,y);
        node.SetLocation(modelLocation);

        // We need update position al times
        next = node.m_Bounds.Model.Right;
      }

      next = last.m_Bounds.Model.X;
      for (int i=targetIndex-1;i>=0;i--)
      {
        NNode node = (NNode) sortedNodes[i];

        // On the left side the node's right edge goes on next, which is the left edge of the node
        // just moved or of the reference.
        float x = next - node.m_Bounds.Model.Width;
        float y = node.m_Bounds.Model.Y; // Y does not change

        PointF modelLocation = new PointF(x,y);
        node.SetLocation(modelLocation);

        // We need update position al times
        next = node.m_Bounds.Model.X;
      }

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Remove Horizontal Spacing

    #endregion Horizontal Spacing

    #region Vertical Spacing

    #region Make Vertical Spacing Equal

    /// <summary>
    /// MakeVerticalSpacingEqual
    /// </summary>
    /// <param name="document"></param>
    public void MakeVerticalSpacingEqual(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);

      // Same method as MakeHorizontalSpacingEqual, applied to the tops, bottoms and heights of
      // nodes sorted by the Y comparer.
      if(objects.Count<3)
        return;

      ArrayList sortedNodes = new ArrayList();
      sortedNodes.AddRange(objects);
      NComparerShapesYPosition sortComparer = new NComparerShapesYPosition();
      sortedNodes.Sort(sortComparer);

      NNode firstNode = (NNode)sortedNodes[0];
      float totalSpan = ((NNode) sortedNodes[sortedNodes.Count-1]).m_Bounds.Model.Y -
        firstNode.m_Bounds.Model.Bottom;
      float totalInnerSpace = 0;
      for (int i=1;i<sortedNodes.Count-1;i++)
      {
        NNode node = (NNode)sortedNodes[i];
        totalInnerSpace += node.m_Bounds.Model.Height;
      }

      float targetIncrement=0;
      if (totalSpan>totalInnerSpace)
      {
        int count = sortedNodes.Count-1;
        // For example, first Bottom 50, last Y 250 and one inner node 40 high give span 200, inner
        // 40 and two gaps of 80, so the inner node moves to Y 130.
        targetIncrement = (totalSpan-totalInnerSpace)/count;
      }
      NNode previous = firstNode;

      document.m_History.StartBatch(NDocumentHistory.s_sVerticalSpacingEqual);

      for (int i=1;i<sortedNodes.Count;i++)
      {
        NNode current = (NNode)sortedNodes[i];

        float x = current.m_Bounds.Model.X;
        float y = previous.m_Bounds.Model.Bottom + targetIncrement;

        PointF modelLocation = new PointF(x,y);
        current.SetLocation(modelLocation);

        // We need update position al times
        previous = current;
      }

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Make Vertical Spacing Equal

    #region Increase Vertical Spacing

    /// <summary>
    /// IncreaseVerticalSpacing
    /// </summary>
    /// <param name="document"></param>
    public void IncreaseVerticalSpacing(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);
      NNode last = (NNode) document.m_Selection.GetLastSelected(VisualObjectMask.Node);

      if (objects.Count<2)
        return;

      ArrayList sortedNodes = new ArrayList();
      sortedNodes.AddRange(objects);
      NComparerShapesYPosition sortComparer = new NComparerShapesYPosition();
      sortedNodes.Sort(sortComparer);

      float increment = 1;

      if (document.Grid.Snap)
        increment = document.Grid.CellSize.Height;

      // Vertical counterpart of IncreaseHorizontalSpacing: the step is one unit or the cell
      // height, and the distances entries are read by Height.
      int targetIndex = sortedNodes.IndexOf(last);

      // Store distances between nodes
      ArrayList distances = CalculateDistancesBetweenSortedNodes(sortedNodes);

      float next = last.m_Bounds.Model.Bottom;

      document.m_History.StartBatch(NDocumentHistory.s_sIncreaseVerticalSpacing);
      for (int i=targetIndex+1;i<sortedNodes.Count;i++)
      {
        NNode node = (NNode) sortedNodes[i];
        SizeF offset = (SizeF) distances[i-1];

        float displacement = offset.Height;
        float y = next + increment + displacement;
        float x = node.m_Bounds.Model.X; // X does not change

        PointF modelLocation = new PointF(x,y);
        node.SetLocation(modelLocation);

        // We need update position al times
        next = node.m_Bounds.Model.Bottom;
      }

      next = last.m_Bounds.Model.Y;
      for (int i=targetIndex-1;i>=0;i--)
      {
        NNode node = (NNode) sortedNodes[i];
        SizeF offset = (SizeF) distances[i];

        float displacement = offset.Height;
        // For example, reference Y 300, a node 40 high, old gap 10 and increment 1 give Y = 300 -
        // 40 - 1 - 10 = 249.
        float y = next - node.m_Bounds.Model.Height - increment - displacement;
        float x = node.m_Bounds.Model.X; // X does not change

        PointF modelLocation = new PointF(x,y);
        node.SetLocation(modelLocation);

        // We need to update position al times
        next = node.m_Bounds.Model.Y;
      }

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Increase Vertical Spacing

    #region Decrease Vertical Spacing

    /// <summary>
    /// DecreaseVerticalSpacing
    /// </summary>
    /// <param name="document"></param>
    public void DecreaseVerticalSpacing(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);
      NNode last = (NNode) document.m_Selection.GetLastSelected(VisualObjectMask.Node);

      if (objects.Count<2)
        return;

      ArrayList sortedNodes = new ArrayList();
      sortedNodes.AddRange(objects);
      NComparerShapesYPosition sortComparer = new NComparerShapesYPosition();
      sortedNodes.Sort(sortComparer);

      float increment = 1;

      if (document.Grid.Snap)
        increment = document.Grid.CellSize.Height;

      int targetIndex = sortedNodes.IndexOf(last);

      // Store distances between nodes
      ArrayList distances = CalculateDistancesBetweenSortedNodes(sortedNodes);

      float next = last.m_Bounds.Model.Bottom;

      document.m_History.StartBatch(NDocumentHistory.s_sDecreaseVerticalSpacing);
      for (int i=targetIndex+1;i<sortedNodes.Count;i++)
      {
        NNode node = (NNode) sortedNodes[i];
        SizeF offset = (SizeF) distances[i-1];

        float displacement = offset.Height;
        float y = next - increment + displacement;
        // Nodes below the reference cannot start above the reference's top.
        y = Math.Max(last.m_Bounds.Model.Y,y);
        float x = node.m_Bounds.Model.X; // X does not change

        PointF modelLocation = new PointF(x,y);
        node.SetLocation(modelLocation);

        // We need update position al times
        next = node.m_Bounds.Model.Bottom;
      }

      next = last.m_Bounds.Model.Y;
      for (int i=targetIndex-1;i>=0;i--)
      {
        NNode node = (NNode) sortedNodes[i];
        SizeF offset = (SizeF) distances[i];

        float displacement = offset.Height;
        float y = next - node.m_Bounds.Model.Height + increment - displacement;
        // Nodes above the reference keep their top at or above the reference's top; as in the
        // horizontal case, the bottom edge is not clamped.
        y = Math.Min(last.m_Bounds.Model.Y,y);
        float x = node.m_Bounds.Model.X; // X does not change

        PointF modelLocation = new PointF(x,y);
        node.SetLocation(modelLocation);

        // We need update position all times
        next = node.m_Bounds.Model.Y;
      }

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Decrease Vertical Spacing

    #region Remove Vertical Spacing

    /// <summary>
    /// RemoveVerticalSpacing
    /// </summary>
    /// <param name="document"></param>
    public void RemoveVerticalSpacing(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);
      NNode last = (NNode) document.m_Selection.GetLastSelected(VisualObjectMask.Node);

      if (objects.Count < 2)
        return;

      ArrayList sortedNodes = new ArrayList();
      sortedNodes.AddRange(objects);
      NComparerShapesYPosition sortComparer = new NComparerShapesYPosition();
      sortedNodes.Sort(sortComparer);

      int targetIndex = sortedNodes.IndexOf(last);

      float next = last.m_Bounds.Model.Bottom;

      document.m_History.StartBatch(NDocumentHistory.s_sRemoveVerticalSpacing);
      for (int i=targetIndex+1;i<sortedNodes.Count;i++)
      {
        NNode node = (NNode) sortedNodes[i];

        // Stacks the nodes below the reference downward with no gaps.
        float y = next;
        float x = node.m_Bounds.Model.X; // X does not change

        PointF modelLocation = new PointF(x,y);
        node.SetLocation(modelLocation);

        // We need update position al times
        next = node.m_Bounds.Model.Bottom;
      }

      next = last.m_Bounds.Model.Y;
      for (int i=targetIndex-1;i>=0;i--)
      {
        NNode node = (NNode) sortedNodes[i];

        // Stacks the nodes above the reference upward, so each bottom meets the top of the node
        // below it.
        float y = next - node.m_Bounds.Model.Height;
        float x = node.m_Bounds.Model.X; // X does not change

        PointF modelLocation = new PointF(x,y);
        node.SetLocation(modelLocation);

        // We need update position al times
        next = node.m_Bounds.Model.Y;
      }

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Remove Vertical Spacing

    #endregion Vertical Spacing

    #region Center Diagram

    #region Center Horizontally

    /// <summary>
    /// CenterHorizontally
    /// </summary>
    /// <param name="document"></param>
    public void CenterHorizontally(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);

      // The selection is centred within the full width of the document's Bounds.
      float width = document.Bounds.Width;

      document.m_History.StartBatch(NDocumentHistory.s_sCenterHorizontally);

      // GetNodesBounds gives one rectangle for the selection, which is centred as a block; every
      // node gets the same offset, so their layout relative to each other is kept.
      NGRectangle bounds  = GetNodesBounds(objects);

      SizeF offset = new SizeF();
      // The offset is the target left edge minus the current left edge, where the target is
      // (document width - block width)/2. Height stays 0, so nodes move only horizontally. For
      // example, document width 1000 and block X 100, width 200 give offset 300, and the block
      // moves to 400..600.
      offset.Width = ((width-bounds.RectF.Width)/2) - bounds.RectF.X;

      foreach (NNode node in objects)
      {
        node.Translate(offset);
      }

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Center Horizontally

    #region Center Vertically

    /// <summary>
    /// CenterVertically
    /// </summary>
    /// <param name="document"></param>
    public void CenterVertically(NDocument document)
    {
      ArrayList objects = document.m_Selection.GetSelected(VisualObjectMask.Node);

      float height = document.Bounds.Height;

      document.m_History.StartBatch(NDocumentHistory.s_sCenterVertically);

      NGRectangle bounds = GetNodesBounds(objects);

      SizeF offset = new SizeF();
      // Vertical counterpart with only Height set; for example, document height 800 and block Y
      // 50, height 100 give offset 300 and new Y 350.
      offset.Height = ((height-bounds.RectF.Height)/2) - bounds.RectF.Y;

      foreach (NNode node in objects)
      {
        node.Translate(offset);
      }

      document.m_History.EndBatch();

      document.EnforceBoundsMode();
    }

    #endregion Center Vertically

    #endregion Center Diagram
  }
}
