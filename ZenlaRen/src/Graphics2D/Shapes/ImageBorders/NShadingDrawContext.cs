/*
 * Carries the corner geometry for drawing a frame's shading bitmap: a destination rect on the
 * device and a source rect inside the bitmap for each corner. It also holds the inflate and scale
 * used to size buffers. Edges read these rects to stretch 8-pixel middle strips between corners,
 * and CalculateShadowBitmapSize reserves room for those strips.
 */
using System.Drawing;
using System.ComponentModel;


namespace ZenlaRen.Graphics2D.Shapes.ImageBorders
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct NShadingDrawContext
    {
        public RectangleF m_rcLeftTopCornerDrawRect;
        public RectangleF m_rcRightTopCornerDrawRect;
        public RectangleF m_rcRightBottomCornerDrawRect;
        public RectangleF m_rcLeftBottomCornerDrawRect;
        public RectangleF m_rcLeftTopCornerSrcRect;
        public RectangleF m_rcRightTopCornerSrcRect;
        public RectangleF m_rcRightBottomCornerSrcRect;
        public RectangleF m_rcLeftBottomCornerSrcRect;

        /// <summary>
        /// Added to both sides of the scaled path size in GetBufferSizeNoOffset.
        /// </summary>
        public SizeF m_Inflate;

        /// <summary>
        /// Multiplier on the path size; any component below 1 is raised to 1 before use.
        /// </summary>
        public SizeF m_Scale;

        /// <summary>
        /// Size of the bitmap
        /// </summary>
        public Size m_szBitmapSize;

        /// <summary>
        /// Get the middle rect where the path will be painted
        /// </summary>
        /// <returns></returns>
        public RectangleF GetInnerPaintRectangle()
        {
            // Spans from the inner corner of the top-left rect to that of the bottom-right rect:
            // corners at (0,0,20,20) and (80,60,20,20) give (20,20,60,40).
            RectangleF rect = new RectangleF();
            rect.X = m_rcLeftTopCornerDrawRect.Right;
            rect.Y = m_rcLeftTopCornerDrawRect.Bottom;
            rect.Width = m_rcRightBottomCornerDrawRect.Left - m_rcLeftTopCornerDrawRect.Right;
            rect.Height = m_rcRightBottomCornerDrawRect.Top - m_rcLeftTopCornerDrawRect.Bottom;

            return rect;
        }
        
        public void CalculateShadowBitmapSize()
        {
            // Sums the corner sizes and adds an 8-pixel strip per axis only when the corners leave
            // a gap. Left-top and right-top corners 30 wide with a gap give 68; fractions are
            // truncated.
            float fWidth = m_rcLeftTopCornerDrawRect.Width + m_rcRightTopCornerDrawRect.Width;
            float fHeight = m_rcLeftTopCornerDrawRect.Height + m_rcLeftBottomCornerDrawRect.Height;

            if ( m_rcRightTopCornerDrawRect.Left - m_rcLeftTopCornerDrawRect.Right > 0 )
                fWidth += 8.0f; //a middle strip of 8 pixels

            if ( m_rcLeftBottomCornerDrawRect.Top - m_rcLeftTopCornerDrawRect.Bottom > 0 )
                fHeight += 8.0f; //a middle strip of 8 pixels

            this.m_szBitmapSize = new Size( (int)fWidth , (int)fHeight );
        }

        public void Offset( ref PointF ptPoint )
        {
            // Only the draw rects move; the source rects address bitmap pixels and stay where they
            // are.
            m_rcLeftTopCornerDrawRect.Offset( ptPoint );
            m_rcRightTopCornerDrawRect.Offset( ptPoint );
            m_rcRightBottomCornerDrawRect.Offset( ptPoint );
            m_rcLeftBottomCornerDrawRect.Offset( ptPoint );
        }

        public SizeF GetBufferSizeNoOffset( SizeF pathSize )
        {
            //
            // Note:
            //  Because sometimes the pen might be smaller then 1, 
            //  therefore the shadow's inflated width will also be
            //  smaller than 1, which will cause a tremendous distortion
            //
            float fScaleWidth = m_Scale.Width , fScaleHeight = m_Scale.Height;
            // With a path of 100 x 50, scale 0.5 and inflate 4, the scale becomes 1 and the result
            // is 108 x 58. A negative inflate larger than half the path clamps that side to 0.
            if ( fScaleWidth < 1 )
                fScaleWidth = 1;
            if ( fScaleHeight < 1 )
                fScaleHeight = 1;

            float fWidth = ( pathSize.Width * fScaleWidth + 2 * m_Inflate.Width ) ;
            float fHeight = ( pathSize.Height * fScaleHeight + 2 * m_Inflate.Height ) ;

            if ( fWidth < 0 )
                fWidth = 0;
            if ( fHeight < 0 )
                fHeight = 0;
             
            return new SizeF( fWidth , fHeight );
        }
    }
}
