/*
 * Converts geometry between the layout's vertical working frame and the chosen orientation, and
 * works out where a parent sits relative to its children along the cross axis. The rectangle, size
 * and point transforms return their input unchanged for TopToBottom and BottomToTop, and swap the
 * two axes for any other orientation. The parent and children offset methods read the same
 * m_ParentAlign and m_ParentOrigin fields and mirror each other's signs. The parent version also
 * takes an accumulated offset and adds spacing for Left and Right origins.
 */
namespace ZenlaRen.Diagram.Format
{
    using System.Drawing;
    using ZenlaRen.Geometry;

    /// <summary>
    /// Holds the flow direction and parent alignment; for horizontal flows it swaps X and Y so the
    /// layout code can always work as if the flow were vertical.
    /// </summary>
    internal class NLayoutContext
    {
        /// <summary>
        /// Defaults to TopToBottom; any value other than the two vertical flows makes the
        /// transforms swap axes.
        /// </summary>
        internal LayoutOrientation m_Orientation;

        /// <summary>
        /// Read only by the two offset methods, together with m_ParentAlign; Center and unmatched
        /// values fall to the branches that add nothing or the half-difference.
        /// </summary>
        internal ParentOrigin m_ParentOrigin;

        internal ParentAlign m_ParentAlign;

        internal ParentSize m_ParentSize;

        /// <summary>
        /// 保存计算子图显示的图形最小还是最大
        /// </summary>
        internal bool m_bIsMinCoverage;


        public NLayoutContext()
        {
            // 确定 节点布局方式
            m_Orientation = LayoutOrientation.TopToBottom;

            // parent 与 container 的布局方式
            m_ParentOrigin = ParentOrigin.Center;

            m_ParentAlign = ParentAlign.Center;

            m_ParentSize = ParentSize.Default;

            // Default
            m_bIsMinCoverage = true;
        }


        #region Public Methods

        /// <summary>
        /// 转换到矩形框
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public NGRectangle GetTransformRect(NGRectangle rect)
        {
            // Every orientation other than the two vertical ones is treated as horizontal and
            // mapped by swapping.
            switch (m_Orientation)
            {
                case LayoutOrientation.TopToBottom:
                case LayoutOrientation.BottomToTop:
                    {
                        return rect;
                    }
                default:
                    {
                        // Both the size and the location are swapped, matching
                        // GetTransformPoint, which swaps X and Y.
                        NGRectangle pbRect = new NGRectangle();
                        // Example: a rectangle at (10, 20) sized 30 x 40 becomes one at (20, 10)
                        // sized 40 x 30.
                        pbRect.RectF.Location = new PointF(rect.RectF.Y, rect.RectF.X);
                        pbRect.RectF.Width = rect.RectF.Height;
                        pbRect.RectF.Height = rect.RectF.Width;
                        return pbRect;
                    }
            }
        }

        /// <summary>
        /// transform the board of image
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public SizeF GetTransformSize(SizeF size)
        {
            switch (m_Orientation)
            {
                case LayoutOrientation.TopToBottom:
                case LayoutOrientation.BottomToTop:
                    {
                        return size;
                    }
                default:
                    {
                        // Example: 100 x 50 becomes 50 x 100, consistent with the rectangle and
                        // point swaps.
                        SizeF sizeTemp = new SizeF();
                        sizeTemp.Width = size.Height;
                        sizeTemp.Height = size.Width;
                        return sizeTemp;
                    }
            }
        }

        public PointF GetTransformPoint(PointF pt)
        {
            switch (m_Orientation)
            {
                case LayoutOrientation.TopToBottom:
                case LayoutOrientation.BottomToTop:
                    {
                        return pt;
                    }
                default:
                    {
                        // Swapping is its own inverse, so the same call maps a point into the
                        // vertical frame and back out again.
                        return new PointF(pt.Y, pt.X);
                    }
            }
        }

        /// <summary>
        /// Reversed flows (bottom-to-top, right-to-left) place the level after totalHeight plus
        /// spacing; the other flows use topHeight unchanged.
        /// </summary>
        public float GetTransformHeight(float topHeight, float YSpacing, float totalHeight)
        {
            switch (m_Orientation)
            {
                case LayoutOrientation.BottomToTop:
                case LayoutOrientation.RightToLeft:
                    {
                        // Example: topHeight 15, YSpacing 10 and totalHeight 200 give 225.
                        return totalHeight + YSpacing + topHeight;

                    }
                default:
                    {
                        return topHeight;
                    }
            }
        }

        public bool IsVertical()
        {
            // True exactly for the orientations whose transforms pass values through unchanged.
            if ((m_Orientation == LayoutOrientation.TopToBottom || m_Orientation == LayoutOrientation.BottomToTop))
            {
                return true;
            }

            return false;
        }

        public bool IsLeftToRightOrTopToButtom()
        {
            // True for the two orientations that GetTransformHeight leaves unchanged.
            if ((m_Orientation == LayoutOrientation.LeftToRight || m_Orientation == LayoutOrientation.TopToBottom))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Offset of the parent along the cross axis relative to its children. Example: Center
        /// origin and Center align, children 100 wide, parent 40 wide: accumOffset + 30.
        /// </summary>
        public float CalculateTransformParentOffset(float accumOffset, float boundsWidth, float
            childrenWidth, SizeF spacing)
        {
            // dOffsetLeft comes from the alignment and dOffsetRight from the origin; both stay 0
            // when no case matches.
            float dOffsetLeft = 0;
            float dOffsetRight = 0;

            // 两边的偏移
            switch (m_ParentAlign)
            {
                case ParentAlign.Left:
                    {
                        // Left alignment moves the parent left by half its own width, and Right
                        // alignment moves it right by the same amount.
                        dOffsetLeft = -boundsWidth / 2;
                        break;
                    }
                case ParentAlign.Right:
                    {
                        dOffsetLeft = boundsWidth / 2;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // 依赖关系
            switch (m_ParentOrigin)
            {
                case ParentOrigin.Left:
                    {
                        // Example: parent 40 wide with spacing 10 gives -30, one spacing before
                        // the children's start.
                        dOffsetRight = -boundsWidth / 2 - spacing.Width;
                        break;
                    }
                case ParentOrigin.Center:
                    {
                        dOffsetRight = (childrenWidth - boundsWidth) / 2;
                        break;
                    }
                case ParentOrigin.Right:
                    {
                        // Example: children 100 wide, parent 40 wide, spacing 10 gives 100 - 20 +
                        // 10 = 90.
                        dOffsetRight = childrenWidth - boundsWidth / 2 + spacing.Width;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            return accumOffset + dOffsetLeft + dOffsetRight;
        }

        /// <summary>
        /// 与CalculateTransformParentOffset具有一致性
        /// </summary>
        /// <param name="boundsWidth"></param>
        /// <param name="childrenWidth"></param>
        /// <returns></returns>
        public float CalculateTransformChildrenOffset(float boundsWidth, float childrenWidth)
        {
            float dOffsetLeft = 0;
            float dOffsetRight = 0;

            // this == parent if the 'this' has the children!
            switch (m_ParentAlign)
            {
                // The alignment signs are the opposite of those in CalculateTransformParentOffset.
                case ParentAlign.Left:
                    {
                        dOffsetLeft = boundsWidth / 2;
                        break;
                    }
                case ParentAlign.Right:
                    {
                        dOffsetLeft = -boundsWidth / 2;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            switch (m_ParentOrigin)
            {
                case ParentOrigin.Left:
                    {
                        // Unlike the parent's Left case, no spacing is subtracted here.
                        dOffsetRight = boundsWidth / 2;
                        break;
                    }
                case ParentOrigin.Center:
                    {
                        // Example: parent 40 wide and children 100 wide give -30, the negative of
                        // the parent's +30.
                        dOffsetRight = (boundsWidth - childrenWidth) / 2;
                        break;
                    }
                case ParentOrigin.Right:
                    {
                        // Example: parent 40 wide and children 100 wide give 20 - 100 = -80; the
                        // parent's Right case also adds spacing.
                        dOffsetRight = boundsWidth / 2 - childrenWidth;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // No accumulated offset is taken, so the caller must add this result to its own
            // running position.
            return dOffsetLeft + dOffsetRight;
        }

        #endregion Public Methods
    }
}
