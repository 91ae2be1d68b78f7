/*
 * Lays out and draws one straight edge of an image frame between two corner components.
 * RepositionEdge sizes the edge's m_Rect to fill the gap between its near and far corners, so the
 * corners must be placed first. Draw then uses that rect to paint Colonial-style columns or a
 * bevelled bottom bar. DrawShading stretches an 8-pixel strip of a shading bitmap across the gap
 * left between the corner rects of an NShadingDrawContext. Which rects are read and which strip is
 * taken depend only on the edge type fixed at construction.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using ZenlaRen.Utility;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D.Shapes.ImageBorders
{   
    [EditorBrowsable( EditorBrowsableState.Never )]
    public class NImageFrameEdge : NImageFrameComponent
    {
        public bool m_bDrawLightEffect;

        /// <summary>
        /// The corner where the edge starts, as RepositionEdge reads it: the lower corner for Left,
        /// the left one for Top, the upper one for Right and the right one for Bottom.
        /// </summary>
        protected NImageFrameCorner m_nearCorner;
        
        /// <summary>
        /// The opposite end of the edge. RepositionEdge measures from one corner's inner side to
        /// the other's, so swapping near and far yields a negative length.
        /// </summary>
        protected NImageFrameCorner m_farCorner;
        
        /// <summary>
        /// Selects the branch in every switch below. A value outside the four names matches no
        /// case, so nothing is drawn, the shading rects stay empty and m_Rect is left unchanged.
        /// </summary>
        protected ImageFrameEdgeType m_nType;

        public NImageFrameEdge( ImageFrameEdgeType nType, NImageFrameCorner nearCorner, NImageFrameCorner farCorner )
        {
            m_nType = nType;
            m_nearCorner = nearCorner;
            m_farCorner = farCorner;
            m_bDrawLightEffect = true;
        }

        public override void Draw( NGraphicsDeviceGDI device, ZenlaRen.GraphicsCore.NImageFrameBase imageFrameProperties )
        {
            // Only Colonial frames have edge artwork; any other frame type draws nothing here.
            if ( imageFrameProperties.m_nType != ZenlaRen.GraphicsCore.ImageFrameType.Colonial )
                return;

            switch ( m_nType )
            {
                case ImageFrameEdgeType.Left:
                {
                    // Column thickness is a fifth of the edge width and is also kept as a margin
                    // at both ends. For a 50 x 200 rect that is 10, giving a 180-long column whose
                    // start point is 10 in from the left and the top.
                    float fEdgeWidth = m_Rect.Width / 5;
                    float fPillarLength = m_Rect.Height - fEdgeWidth*2;
                    this.DrawColumn( device, 
                        new PointF(m_Rect.Left + fEdgeWidth,m_Rect.Top + fEdgeWidth),  
                        new SizeF(fEdgeWidth,0),  
                        fPillarLength , 
                        0f ,
                        imageFrameProperties );
                    break;
                }
                case ImageFrameEdgeType.Right:
                {
                    float fEdgeWidth = m_Rect.Width / 5;
                    float fPillarLength = m_Rect.Height - fEdgeWidth * 2;
                    // The start point sits three thicknesses in from the right side: with width 50
                    // it is 30 left of Right and 10 below Top.
                    this.DrawColumn( device, 
                        new PointF(m_Rect.Right - 3*fEdgeWidth,m_Rect.Top + fEdgeWidth),  
                        new SizeF(fEdgeWidth , 0 ),  
                        fPillarLength , 
                        0f ,
                        imageFrameProperties );
                    break;
                }
                case ImageFrameEdgeType.Bottom:
                {
                    DrawBottomEdgeColonial( device, imageFrameProperties );
                    break;
                }
                // Top edges draw nothing for Colonial frames.
                case ImageFrameEdgeType.Top:
                    break;
            }
        }

        public override void DrawShading( NGraphicsDeviceBase device, Bitmap bitmapShading, ref NShadingDrawContext shadingDrawContext )
        {
            RectangleF rcDrawRect = new RectangleF();
            RectangleF rcSrcRect = new RectangleF();

            //This is a special version, where we have clip a piece off the bitmap to
            //avoid distortion
            GetShadowDrawRectsClipped( ref shadingDrawContext , ref rcDrawRect , ref rcSrcRect );

            // Strips under half a pixel in either rect are skipped, because there is no gap to
            // fill or no source to stretch from. Otherwise the device must be the GDI
            // implementation, or the cast below throws, and DrawImage scales the small source
            // strip to fill the whole gap.
            if ( rcSrcRect.Width <= 0.5f || rcSrcRect.Height <= 0.5f ||
                 rcDrawRect.Width <= 0.5f || rcDrawRect.Height <= 0.5f )
                return ;

            ((NGraphicsDeviceGDI)device).m_Graphics.DrawImage( bitmapShading , rcDrawRect, rcSrcRect , GraphicsUnit.Pixel );
        }

        /// <summary>
        /// m_Rect will be changed here.
        /// </summary>
        public override void RepositionEdge()
        {
            // Reads the corner rects, which must already be positioned. The edge spans from one
            // corner's inner side to the other's and takes its thickness from the near corner. For
            // Top, a near corner at (0,0,20,20) and a far corner at (180,0,20,20) give an edge of
            // (20,0,160,20).
            RectangleF rcNearCorner = m_nearCorner.m_Rect;
            RectangleF rcFarCorner = m_farCorner.m_Rect;

            switch ( m_nType )
            {
                case ImageFrameEdgeType.Left:
                {
                    // Starts at the far corner's bottom and ends at the near corner's top, so the
                    // far corner is the upper one.
                    m_Rect = new RectangleF( rcFarCorner.Left, 
                                            rcFarCorner.Bottom,
                                            rcNearCorner.Width,
                                            rcNearCorner.Top  - rcFarCorner.Bottom
                        );
                    break;
                }
                case ImageFrameEdgeType.Top:
                {
                    m_Rect = new RectangleF( rcNearCorner.Right,
                                            rcNearCorner.Top,
                                            rcFarCorner.Left - rcNearCorner.Right,
                                            rcNearCorner.Height
                        );
                    break;
                }
                case ImageFrameEdgeType.Right:
                {
                    // Runs down from the bottom of the near (upper) corner to the top of the far
                    // one.
                    m_Rect = new RectangleF( rcNearCorner.Left,
                                            rcNearCorner.Bottom,
                                            rcNearCorner.Width,
                                            rcFarCorner.Top - rcNearCorner.Bottom
                        );
                    break;
                }
                case ImageFrameEdgeType.Bottom:
                {
                    // Runs from the far (left) corner's right side to the near corner's left side.
                    m_Rect = new RectangleF( rcFarCorner.Right,
                                            rcFarCorner.Top,
                                            rcNearCorner.Left - rcFarCorner.Right,
                                            rcNearCorner.Height
                        );
                    break;
                }
            }
        }

        /// <summary>
        /// Chooses, per edge type, a destination that is the gap between two corner draw rects and
        /// a source that is the 8-pixel strip lying just past one corner's source rect in the
        /// shading bitmap. This is the same strip CalculateShadowBitmapSize reserves between
        /// corners, and only that slice is stretched across the gap.
        /// </summary>
        protected void GetShadowDrawRectsClipped( ref NShadingDrawContext shadowContext, ref RectangleF rcDrawRect, ref RectangleF rcSrcRect )
        {
            switch ( m_nType )
            {
                case ImageFrameEdgeType.Left:
                {
                    RectangleF rcLeftTopOriginalSrcRect = shadowContext.m_rcLeftTopCornerSrcRect;
                    RectangleF rcLeftBottomDrawRect = shadowContext.m_rcLeftBottomCornerDrawRect;
                    RectangleF rcLeftTopDrawRect = shadowContext.m_rcLeftTopCornerDrawRect;
                    
                    // The vertical gap below the top-left corner, as wide as the bottom-left
                    // corner.
                    rcDrawRect = new RectangleF( rcLeftTopDrawRect.Left,
                                                rcLeftTopDrawRect.Bottom,
                                                rcLeftBottomDrawRect.Width,
                                                rcLeftBottomDrawRect.Top - rcLeftTopDrawRect.Bottom );
                    
                    // An 8-pixel-tall strip directly below the top-left corner's source, at the
                    // full corner width.
                    rcSrcRect = new RectangleF( rcLeftTopOriginalSrcRect.Left,
                                                rcLeftTopOriginalSrcRect.Bottom,
                                                rcLeftTopOriginalSrcRect.Width,
                                                8.0f );
                    break;
                }
                case ImageFrameEdgeType.Top:
                {
                    RectangleF rcLeftTopOriginalSrcRect = shadowContext.m_rcLeftTopCornerSrcRect;
                    RectangleF rcLeftTopCornerDrawRect = shadowContext.m_rcLeftTopCornerDrawRect;
                    RectangleF rcRightTopCornerDrawRect = shadowContext.m_rcRightTopCornerDrawRect;

                    // The horizontal gap between the two top corners, as tall as the top-left
                    // corner.
                    rcDrawRect = new RectangleF( rcLeftTopCornerDrawRect.Right,
                                                rcLeftTopCornerDrawRect.Top,
                                                rcRightTopCornerDrawRect.Left - rcLeftTopCornerDrawRect.Right,
                                                rcLeftTopCornerDrawRect.Height );
                    // An 8-pixel-wide strip directly right of the top-left corner's source.
                    rcSrcRect = new RectangleF( rcLeftTopOriginalSrcRect.Right,
                                                rcLeftTopOriginalSrcRect.Top,
                                                8.0f,
                                                rcLeftTopOriginalSrcRect.Height );
                    break;
                }
                case ImageFrameEdgeType.Right:
                {
                    RectangleF rcRightTopOriginalSrcRect = shadowContext.m_rcRightTopCornerSrcRect;
                    RectangleF rcRightTopCornerDrawRect = shadowContext.m_rcRightTopCornerDrawRect;
                    RectangleF rcRightBottomCornerDrawRect = shadowContext.m_rcRightBottomCornerDrawRect;

                    rcDrawRect = new RectangleF( rcRightTopCornerDrawRect.Left,
                                                rcRightTopCornerDrawRect.Bottom,
                                                rcRightTopCornerDrawRect.Width,
                                                rcRightBottomCornerDrawRect.Top - rcRightTopCornerDrawRect.Bottom );
                    // Taken directly below the top-right corner's source, matching the draw rect
                    // that hangs below that corner.
                    rcSrcRect = new RectangleF( rcRightTopOriginalSrcRect.Left,
                                                rcRightTopOriginalSrcRect.Bottom,
                                                rcRightTopOriginalSrcRect.Width,
                                                8.0f );
                    break;
                }
                case ImageFrameEdgeType.Bottom:
                {
                    RectangleF rcLeftBottomOriginalSrcRect = shadowContext.m_rcLeftBottomCornerSrcRect;
                    RectangleF rcRightBottomCornerDrawRect = shadowContext.m_rcRightBottomCornerDrawRect;
                    RectangleF rcLeftBottomCornerDrawRect = shadowContext.m_rcLeftBottomCornerDrawRect;

                    rcDrawRect = new RectangleF( rcLeftBottomCornerDrawRect.Right,
                                                rcLeftBottomCornerDrawRect.Top,
                                                rcRightBottomCornerDrawRect.Left - rcLeftBottomCornerDrawRect.Right,
                                                rcLeftBottomCornerDrawRect.Height );
                    // Taken right of the bottom-left corner's source; the bottom-right source rect
                    // is not read.
                    rcSrcRect = new RectangleF( rcLeftBottomOriginalSrcRect.Right,
                                                rcLeftBottomOriginalSrcRect.Top,
                                                8.0f,
                                                rcLeftBottomOriginalSrcRect.Height );
                    break;
                }
            }
        }

        /// <summary>
        /// Renders the bottom edge as a raised bevel in the frame's light and dark border colours.
        /// It works through the device's FrameRectangle, setting that object's rect and frame
        /// properties on every call.
        /// </summary>
        protected void DrawBottomEdgeColonial( NGraphicsDeviceGDI device, ZenlaRen.GraphicsCore.NImageFrameBase imageFrameProperties )
        {
            ZenlaRen.GraphicsCore.NStandardFrameBase standardFrameProperty = new ZenlaRen.GraphicsCore.NStandardFrameBase();
            NFrameRectangle frameRect = device.FrameRectangle;

            standardFrameProperty.m_nOuterStyle = ZenlaRen.GraphicsCore.FrameBevelStyle.Raised;
            standardFrameProperty.m_OuterLight = imageFrameProperties.m_BorderLight.m_Color;
            standardFrameProperty.m_OuterDark = imageFrameProperties.m_BorderDark.m_Color;

            frameRect.m_Rect = this.m_Rect;
            // Shrinks the rect by a fifth of its height at top and bottom, truncated to int: a
            // 25-tall edge loses 5 on each side and keeps 15.
            frameRect.m_Rect.Inflate( 0 , (int)(-m_Rect.Height/5) );
            frameRect.m_FrameProperties = standardFrameProperty;
            frameRect.RenderLines();
        }
    }
}
