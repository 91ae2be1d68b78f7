/*
 * Holds the spacing, starting point and document size shared by layouts, plus helpers that measure
 * a group of nodes, place groups left to right in rows that wrap at the document width, and
 * flatten connected regions into one list. ArrangeRegion calls chain: each returned origin and the
 * updated maxHeight feed the next call. The two Apply methods are virtual hooks whose bodies here
 * are empty.
 */
namespace ZenlaRen.Diagram.Format
{
    using System;
    using System.Drawing;
    using System.Collections;
    using ZenlaRen.Geometry;
    using System.ComponentModel;

    public class NLayoutBase
    {
        /// <summary>
        /// Gap added after each placed group, horizontally and vertically.
        /// </summary>
        internal SizeF m_Spacing;

        /// <summary>
        /// Start of the first row, and the x where each wrapped row begins.
        /// </summary>
        internal PointF m_InitialPosition;

        /// <summary>
        /// Only its width is read, as the right limit of a row; the constructor does not set it.
        /// </summary>
        internal SizeF m_DocumentSize;

        public NLayoutBase()
        {
            m_InitialPosition = new PointF(5, 5);
            m_Spacing = new SizeF(10, 10);
        }

        #region common operations

        /// <summary>
        /// 得到节点最大的宽度和节点最大的高度,MaxValue,MinValue
        /// </summary>
        internal NGRectangle GetNodesBounds(ArrayList nodes)
        {
            // Starts at opposite extremes so that the first node sets both corners; with no nodes
            // the result is built from (Single.MaxValue, Single.MaxValue) and (Single.MinValue,
            // Single.MinValue).
            PointF sizeMax = new PointF(Single.MinValue, Single.MinValue);
            PointF sizeMin = new PointF(Single.MaxValue, Single.MaxValue);
            foreach (NNode node in nodes)
            {
                NGRectangle region = node.m_Bounds.m_Model;
                sizeMax.X = Math.Max(sizeMax.X, region.RightBottom.X);
                sizeMax.Y = Math.Max(sizeMax.Y, region.RightBottom.Y);
                sizeMin.X = Math.Min(sizeMin.X, region.RectF.X);
                sizeMin.Y = Math.Min(sizeMin.Y, region.RectF.Y);
            }

            return new NGRectangle(sizeMin, sizeMax);
        }

        /// <summary>
        /// Shifts every node of region by one offset so that the group's bounding box top-left
        /// lands at the next slot, and returns where the following group starts. maxHeight carries
        /// the y where a new row would begin.
        /// </summary>
        internal PointF ArrangeRegion(ArrayList region, PointF origin, ref float maxHeight)
        {
            NGRectangle Bound = GetNodesBounds(region);

            // The right edge the group would reach on the current row,
            // including spacing.
            float fRightEdge = origin.X + Bound.RectF.Width + m_Spacing.Width;
            PointF ptNextOrigin = new PointF();
            SizeF offset = new SizeF();
            // Example: origin (5, 5), a 100 × 50 group at (200, 300), spacing 10 and a document
            // 500 wide. Since 115 < 500, the offset is (-195, -295), the next origin is (115, 5)
            // and maxHeight becomes at least 65.
            if (fRightEdge < m_DocumentSize.Width)
            {
                offset.Width = origin.X - Bound.RectF.X;
                offset.Height = origin.Y - Bound.RectF.Y;
                ptNextOrigin.X = origin.X + Bound.RectF.Width + m_Spacing.Width;
                ptNextOrigin.Y = origin.Y;
                maxHeight = Math.Max(maxHeight, origin.Y + Bound.RectF.Height + m_Spacing.Height);
            }
            else
            {
                // Wrapping starts a new row at InitialPosition.X and the previous maxHeight;
                // maxHeight is then set, not maxed, to this group's bottom plus spacing.
                offset.Width = m_InitialPosition.X - Bound.RectF.X;
                offset.Height = maxHeight - Bound.RectF.Y;
                ptNextOrigin.X = m_InitialPosition.X + Bound.RectF.Width + m_Spacing.Width;
                ptNextOrigin.Y = maxHeight;
                maxHeight = ptNextOrigin.Y + Bound.RectF.Height + m_Spacing.Height;
            }

            foreach (NNode node in region)
            {
                node.Translate(offset);
            }

            return ptNextOrigin;
        }

        internal ArrayList GetConnectedNodes(ArrayList nodes)
        {
            ArrayList array = new ArrayList();
            NGraphLogic logic = new NGraphLogic();

            ArrayList regions_Array = logic.GetConnectedRegions(nodes);
            // Nodes come out grouped region by region, in the order GetConnectedRegions returns
            // the regions.
            foreach (ArrayList region in regions_Array)
            {
                array.AddRange(region);
            }

            return array;
        }

        #endregion common operations

        #region Public Methods

        #region interface

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void Apply(NDocument document, LayoutTarget target)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void Apply(ArrayList nodes, PointF origin)
        {
        }

        #endregion interface

        /// <summary>
        /// 两个节点之间的距离属性
        /// </summary>
        public SizeF Spacing
        {
            set
            {
                m_Spacing = value;
            }

            get
            {
                return m_Spacing;
            }
        }

        public PointF InitialPosition
        {
            set
            {
                m_InitialPosition = value;
            }

            get
            {
                return m_InitialPosition;
            }
        }

        #endregion Public Methods
    }
}
