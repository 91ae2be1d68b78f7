/*
 * Enumerates the four corners and four edges of an image frame. Edge components take an
 * ImageFrameEdgeType to choose their layout and drawing.
 */
namespace ZenlaRen.Graphics2D
{
    [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
    public enum ImageFrameCornerType : int
    {
         LeftTop 
        ,RightTop
        ,LeftBottom
        ,RightBottom
    }

    [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
    public enum ImageFrameEdgeType : int
    {
         Left
        ,Top
        ,Right
        ,Bottom
    }
}
