using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D.Shapes.ImageBorders
{
    /// <summary>
    /// One corner of a picture frame: a box in a corner of the frame bounds, through which the
    /// outer outline and, a tube width further in, the inner outline turn by a right angle. The
    /// outer turn is rounded by m_fTopEdgePercent and the inner turn by m_fBottomEdgePercent of
    /// the room they have.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    public class NImageFrameCorner : NImageFrameComponent
    {
        /// <summary>The corner beside this one on the same horizontal side.</summary>
        public NImageFrameCorner m_HorzCorner;

        /// <summary>The corner beside this one on the same vertical side.</summary>
        public NImageFrameCorner m_VertCorner;

        /// <summary>Width of the vertical tube and height of the horizontal tube at this corner.</summary>
        public SizeF m_TubeSize;

        /// <summary>Rounding of the outer turn, in percent of the smaller corner side.</summary>
        public float m_fTopEdgePercent;

        /// <summary>Rounding of the inner turn, in percent of the room inside the tubes.</summary>
        public float m_fBottomEdgePercent;

        protected ImageFrameCornerType m_nType;

        protected SizeF m_CornerSize;

        public NImageFrameCorner( ImageFrameCornerType nType, SizeF cornerSize, SizeF tubeSize )
        {
            m_nType = nType;
            m_CornerSize = cornerSize;
            m_TubeSize = tubeSize;
        }

        /// <summary>
        /// Places the corner box in its corner of rcBounds. When this corner and its neighbour on
        /// a side do not both fit, they share that side in the ratio of their sizes.
        /// </summary>
        public override void RepositionCorner( ref RectangleF rcBounds )
        {
            float fWidth = m_CornerSize.Width;
            float fHeight = m_CornerSize.Height;

            if ( m_HorzCorner != null && fWidth + m_HorzCorner.m_CornerSize.Width > rcBounds.Width )
                fWidth = ShareSide( rcBounds.Width, fWidth, m_HorzCorner.m_CornerSize.Width );

            if ( m_VertCorner != null && fHeight + m_VertCorner.m_CornerSize.Height > rcBounds.Height )
                fHeight = ShareSide( rcBounds.Height, fHeight, m_VertCorner.m_CornerSize.Height );

            switch ( m_nType )
            {
                case ImageFrameCornerType.LeftTop:
                    m_Rect = new RectangleF( rcBounds.Left, rcBounds.Top, fWidth, fHeight );
                    break;
                case ImageFrameCornerType.RightTop:
                    m_Rect = new RectangleF( rcBounds.Right - fWidth, rcBounds.Top, fWidth, fHeight );
                    break;
                case ImageFrameCornerType.RightBottom:
                    m_Rect = new RectangleF( rcBounds.Right - fWidth, rcBounds.Bottom - fHeight, fWidth, fHeight );
                    break;
                case ImageFrameCornerType.LeftBottom:
                    m_Rect = new RectangleF( rcBounds.Left, rcBounds.Bottom - fHeight, fWidth, fHeight );
                    break;
            }
        }

        /// <summary>
        /// Grows the corner box outwards, away from the frame centre.
        /// </summary>
        public override void Inflate( SizeF size )
        {
            switch ( m_nType )
            {
                case ImageFrameCornerType.LeftTop:
                    m_Rect = new RectangleF( m_Rect.Left - size.Width, m_Rect.Top - size.Height, m_Rect.Width + size.Width, m_Rect.Height + size.Height );
                    break;
                case ImageFrameCornerType.RightTop:
                    m_Rect = new RectangleF( m_Rect.Left, m_Rect.Top - size.Height, m_Rect.Width + size.Width, m_Rect.Height + size.Height );
                    break;
                case ImageFrameCornerType.RightBottom:
                    m_Rect = new RectangleF( m_Rect.Left, m_Rect.Top, m_Rect.Width + size.Width, m_Rect.Height + size.Height );
                    break;
                case ImageFrameCornerType.LeftBottom:
                    m_Rect = new RectangleF( m_Rect.Left - size.Width, m_Rect.Top, m_Rect.Width + size.Width, m_Rect.Height + size.Height );
                    break;
            }
        }

        /// <summary>
        /// Adds the outer outline through this corner, clockwise around the frame.
        /// </summary>
        public override void CreateOuterPaths( NPathArray arrPaths, NGraphicsDeviceGDI device )
        {
            GraphicsPath path = arrPaths[arrPaths.Count - 1];
            RectangleF rc = m_Rect;
            float fRadius = Math.Min( rc.Width, rc.Height ) * m_fTopEdgePercent / 100;

            switch ( m_nType )
            {
                case ImageFrameCornerType.LeftTop:
                    AddTurn( path, new PointF( rc.Left, rc.Bottom ), new PointF( rc.Left, rc.Top ), new PointF( rc.Right, rc.Top ), fRadius );
                    break;
                case ImageFrameCornerType.RightTop:
                    AddTurn( path, new PointF( rc.Left, rc.Top ), new PointF( rc.Right, rc.Top ), new PointF( rc.Right, rc.Bottom ), fRadius );
                    break;
                case ImageFrameCornerType.RightBottom:
                    AddTurn( path, new PointF( rc.Right, rc.Top ), new PointF( rc.Right, rc.Bottom ), new PointF( rc.Left, rc.Bottom ), fRadius );
                    break;
                case ImageFrameCornerType.LeftBottom:
                    AddTurn( path, new PointF( rc.Right, rc.Bottom ), new PointF( rc.Left, rc.Bottom ), new PointF( rc.Left, rc.Top ), fRadius );
                    break;
            }
        }

        /// <summary>
        /// Adds the inner outline through this corner, counterclockwise around the frame, a tube
        /// width inside the outer one.
        /// </summary>
        public override void CreateInnerPaths( NPathArray arrPaths, NGraphicsDeviceGDI device )
        {
            GraphicsPath path = arrPaths[arrPaths.Count - 1];
            RectangleF rc = m_Rect;
            float fTubeWidth = Math.Min( m_TubeSize.Width, rc.Width );
            float fTubeHeight = Math.Min( m_TubeSize.Height, rc.Height );
            float fRadius = Math.Min( rc.Width - fTubeWidth, rc.Height - fTubeHeight ) * m_fBottomEdgePercent / 100;

            switch ( m_nType )
            {
                case ImageFrameCornerType.LeftTop:
                    AddTurn( path, new PointF( rc.Right, rc.Top + fTubeHeight ), new PointF( rc.Left + fTubeWidth, rc.Top + fTubeHeight ), new PointF( rc.Left + fTubeWidth, rc.Bottom ), fRadius );
                    break;
                case ImageFrameCornerType.RightTop:
                    AddTurn( path, new PointF( rc.Right - fTubeWidth, rc.Bottom ), new PointF( rc.Right - fTubeWidth, rc.Top + fTubeHeight ), new PointF( rc.Left, rc.Top + fTubeHeight ), fRadius );
                    break;
                case ImageFrameCornerType.RightBottom:
                    AddTurn( path, new PointF( rc.Left, rc.Bottom - fTubeHeight ), new PointF( rc.Right - fTubeWidth, rc.Bottom - fTubeHeight ), new PointF( rc.Right - fTubeWidth, rc.Top ), fRadius );
                    break;
                case ImageFrameCornerType.LeftBottom:
                    AddTurn( path, new PointF( rc.Left + fTubeWidth, rc.Top ), new PointF( rc.Left + fTubeWidth, rc.Bottom - fTubeHeight ), new PointF( rc.Right, rc.Bottom - fTubeHeight ), fRadius );
                    break;
            }
        }

        /// <summary>
        /// The rectangle the shadow of this corner covers: the corner box grown evenly to the
        /// buffer size the context gives for it.
        /// </summary>
        public void GetShadowDrawRect( NShadingDrawContext shadowContext, ref RectangleF rcDrawRect )
        {
            SizeF bufferSize = shadowContext.GetBufferSizeNoOffset( m_Rect.Size );

            rcDrawRect = m_Rect;
            rcDrawRect.Inflate( ( bufferSize.Width - m_Rect.Width ) / 2, ( bufferSize.Height - m_Rect.Height ) / 2 );
        }

        /// <summary>
        /// The part of the shadow bitmap that belongs to this corner: the draw rect's size, in the
        /// bitmap's corner of the same name.
        /// </summary>
        public void GetShadowSrcRect( ref RectangleF rcDrawRect, ref Size szBitmapSize, ref RectangleF rcSrcRect )
        {
            float fLeft = 0;
            float fTop = 0;

            if ( m_nType == ImageFrameCornerType.RightTop || m_nType == ImageFrameCornerType.RightBottom )
                fLeft = szBitmapSize.Width - rcDrawRect.Width;

            if ( m_nType == ImageFrameCornerType.LeftBottom || m_nType == ImageFrameCornerType.RightBottom )
                fTop = szBitmapSize.Height - rcDrawRect.Height;

            rcSrcRect = new RectangleF( fLeft, fTop, rcDrawRect.Width, rcDrawRect.Height );
        }

        /// <summary>
        /// Draws this corner's part of the shading bitmap.
        /// </summary>
        public override void DrawShading( NGraphicsDeviceBase device, Bitmap bitmapShading, ref NShadingDrawContext shadingDrawContext )
        {
            RectangleF rcDrawRect;
            RectangleF rcSrcRect;

            switch ( m_nType )
            {
                case ImageFrameCornerType.LeftTop:
                    rcDrawRect = shadingDrawContext.m_rcLeftTopCornerDrawRect;
                    rcSrcRect = shadingDrawContext.m_rcLeftTopCornerSrcRect;
                    break;
                case ImageFrameCornerType.RightTop:
                    rcDrawRect = shadingDrawContext.m_rcRightTopCornerDrawRect;
                    rcSrcRect = shadingDrawContext.m_rcRightTopCornerSrcRect;
                    break;
                case ImageFrameCornerType.RightBottom:
                    rcDrawRect = shadingDrawContext.m_rcRightBottomCornerDrawRect;
                    rcSrcRect = shadingDrawContext.m_rcRightBottomCornerSrcRect;
                    break;
                default:
                    rcDrawRect = shadingDrawContext.m_rcLeftBottomCornerDrawRect;
                    rcSrcRect = shadingDrawContext.m_rcLeftBottomCornerSrcRect;
                    break;
            }

            // As for the edges, a rectangle under half a pixel is skipped.
            if ( rcSrcRect.Width <= 0.5f || rcSrcRect.Height <= 0.5f ||
                 rcDrawRect.Width <= 0.5f || rcDrawRect.Height <= 0.5f )
                return;

            ((NGraphicsDeviceGDI)device).m_Graphics.DrawImage( bitmapShading, rcDrawRect, rcSrcRect, GraphicsUnit.Pixel );
        }

        /// <summary>
        /// The share of a side of length fSide that a corner of size fSize gets beside a corner of
        /// size fOtherSize.
        /// </summary>
        protected static float ShareSide( float fSide, float fSize, float fOtherSize )
        {
            if ( fSide <= 0 || fSize + fOtherSize <= 0 )
                return 0;

            return fSide * fSize / ( fSize + fOtherSize );
        }

        /// <summary>
        /// Adds a line from ptFrom to the right-angle vertex ptVertex and on to ptTo, the turn
        /// rounded by a quarter circle of radius fRadius.
        /// </summary>
        protected static void AddTurn( GraphicsPath path, PointF ptFrom, PointF ptVertex, PointF ptTo, float fRadius )
        {
            float fIn = Distance( ptFrom, ptVertex );
            float fOut = Distance( ptVertex, ptTo );

            fRadius = Math.Min( fRadius, Math.Min( fIn, fOut ) );

            if ( fRadius <= 0 )
            {
                path.AddLine( ptFrom, ptVertex );
                path.AddLine( ptVertex, ptTo );
                return;
            }

            // unit directions into and out of the vertex
            PointF dirIn = new PointF( ( ptVertex.X - ptFrom.X ) / fIn, ( ptVertex.Y - ptFrom.Y ) / fIn );
            PointF dirOut = new PointF( ( ptTo.X - ptVertex.X ) / fOut, ( ptTo.Y - ptVertex.Y ) / fOut );

            PointF ptArcStart = new PointF( ptVertex.X - dirIn.X * fRadius, ptVertex.Y - dirIn.Y * fRadius );
            PointF ptCenter = new PointF( ptArcStart.X + dirOut.X * fRadius, ptArcStart.Y + dirOut.Y * fRadius );

            // GDI+ angles run clockwise on screen, so atan2 of the screen offsets gives them.
            float fStartAngle = (float)( Math.Atan2( ptArcStart.Y - ptCenter.Y, ptArcStart.X - ptCenter.X ) * 180 / Math.PI );
            float fCross = dirIn.X * dirOut.Y - dirIn.Y * dirOut.X;
            float fSweep = fCross > 0 ? 90 : -90;

            path.AddLine( ptFrom, ptArcStart );
            path.AddArc( ptCenter.X - fRadius, ptCenter.Y - fRadius, 2 * fRadius, 2 * fRadius, fStartAngle, fSweep );
            path.AddLine( new PointF( ptVertex.X + dirOut.X * fRadius, ptVertex.Y + dirOut.Y * fRadius ), ptTo );
        }

        private static float Distance( PointF pt1, PointF pt2 )
        {
            float dx = pt2.X - pt1.X;
            float dy = pt2.Y - pt1.Y;
            return (float)Math.Sqrt( dx * dx + dy * dy );
        }
    }
}
