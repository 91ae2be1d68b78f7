/*
 * Draws a rectangle and then layers a frame inside its bounds: an outer bevel, a gap band, an
 * inner bevel and a border line, each optional and set through m_FrameProperties. Render chooses
 * the GDI or SVG routine by the device render mode, and both walk the same steps on a shrinking
 * rectangle. Each band's size is clamped with NSystem.ClampSizeToRect, the band is drawn, and the
 * rectangle is inset by that size so the next band lies inside it. Bevels are built from one-pixel
 * lines, light along the top and left edges and dark along the bottom and right.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using ZenlaRen.Utility;
using ZenlaRen.GraphicsCore;


namespace ZenlaRen.Graphics2D.Shapes
{
   /// <summary>
   /// 
   /// /// 
   /// see also: NRectangle, NStandardFrame
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Never)]
   public class NFrameRectangle : NRectangle
   {
      /// <summary>
      /// Frame settings read by both render routines; they must be assigned before Render runs with
      /// a positive-size rectangle.
      /// </summary>
      public NStandardFrameBase m_FrameProperties;

      public NFrameRectangle(NGraphicsDeviceGDI device)
         : base(device)
      { }

      public override void Render()
      {
         // The frame is drawn after base.Render, so it lies over what that call draws. A rectangle
         // with zero or negative width or height stops after the base drawing.
         base.Render();

         if (m_Rect.Width <= 0 || m_Rect.Height <= 0)
            return;

         // Render modes other than GDI and SVG draw no frame.
         switch (m_pDevice.m_nRenderMode)
         {
            case DeviceRenderMode.GDI:
               RenderGDI();
               break;
            case DeviceRenderMode.SVG:
               RenderSVG();
               break;
         }
      }

      internal void RenderGDI()
      {
         // rcBounds is a struct copy that shrinks band by band; m_Rect itself is never changed.
         RectangleF rcBounds = m_Rect;
         Color ColorLight = new Color();
         Color ColorDark = new Color();
         int nSize;

         if (m_FrameProperties.m_nOuterStyle != FrameBevelStyle.NoFrameBevel)
         {
            nSize = NSystem.ClampSizeToRect(m_FrameProperties.m_nBevelWidth, ref rcBounds);
            // The style getter fills dark then light, while RenderBevel takes light then dark;
            // keep this argument order when editing.
            m_FrameProperties.GetColorsFromOuterStyle(ref ColorDark, ref ColorLight);
            this.RenderBevel(ref rcBounds, nSize, ref ColorLight, ref ColorDark);
            // A negative Inflate insets all four sides: a 100 by 80 rectangle with a 3-pixel bevel
            // becomes 94 by 74, shifted 3 right and 3 down.
            rcBounds.Inflate(-nSize, -nSize);
         }

         if (m_FrameProperties.m_nBevelDistance != 0)
         {
            nSize = NSystem.ClampSizeToRect(m_FrameProperties.m_nBevelDistance, ref rcBounds);
            // The gap band is activated as a solid line of its own width in m_BevelDistanceColor.
            // This must happen before RenderFrameSize, which draws with the active pen.
            m_pDevice.ActivateLineProperties(m_FrameProperties.m_BevelDistanceColor, nSize, (int)LinePattern.Solid, 1, 0);
            this.RenderFrameSize(rcBounds, nSize);
            rcBounds.Inflate(-nSize, -nSize);
         }

         if (m_FrameProperties.m_nInnerStyle != FrameBevelStyle.NoFrameBevel)
         {
            nSize = NSystem.ClampSizeToRect(m_FrameProperties.m_nBevelWidth, ref rcBounds);
            m_FrameProperties.GetColorsFromInnerStyle(ref ColorDark, ref ColorLight);
            this.RenderBevel(ref rcBounds, nSize, ref ColorLight, ref ColorDark);
            rcBounds.Inflate(-nSize, -nSize);
         }

         // The border is the last band, so the rectangle is not inset after it.
         if (m_FrameProperties.m_Border.m_nWidth != 0)
         {
            nSize = NSystem.ClampSizeToRect(m_FrameProperties.m_Border.m_nWidth, ref rcBounds);
            m_pDevice.ActivateLineProperties(m_FrameProperties.m_Border, 0);
            this.RenderFrameSize(rcBounds, nSize);
         }
      }

      internal void RenderBevel(ref RectangleF rcBounds, int nSize, ref Color ColorLight, ref Color ColorDark)
      {
         // Light pass: p1, p2 and p3 start at bottom-left, top-left and top-right. Each step draws
         // the left and top lines, then moves all three points one pixel inward, p2 diagonally.
         // After nSize steps the light edge is nSize pixels thick, with mitred ends.
         PointF p1 = new PointF(rcBounds.Left, rcBounds.Bottom);
         PointF p2 = new PointF(rcBounds.Left, rcBounds.Top);
         PointF p3 = new PointF(rcBounds.Right, rcBounds.Top);

         // The pen is created for this pass and disposed after its loop, as is the dark pen below.
         Pen cpBevel = new Pen(ColorLight);

         for (int i = 0; i < nSize; ++i)
         {
            m_pDevice.m_Graphics.DrawLine(cpBevel, p1, p2);
            m_pDevice.m_Graphics.DrawLine(cpBevel, p3, p2);

            p1.X = p1.X + 1; p1.Y = p1.Y - 1;
            p2.X = p2.X + 1; p2.Y = p2.Y + 1;
            p3.X = p3.X - 1; p3.Y = p3.Y + 1;
         }
         cpBevel.Dispose();

         p1 = new PointF(rcBounds.Left, rcBounds.Bottom);
         p2 = new PointF(rcBounds.Right, rcBounds.Bottom);
         // The right line starts one pixel below the top, so the dark pass leaves the top-right
         // pixel of the light top line in place.
         p3 = new PointF(rcBounds.Right, rcBounds.Top + 1);

         cpBevel = new Pen(ColorDark);

         for (int i = 0; i < nSize; ++i)
         {
            m_pDevice.m_Graphics.DrawLine(cpBevel, p1, p2);
            m_pDevice.m_Graphics.DrawLine(cpBevel, p3, p2);

            p1.X = p1.X + 1; p1.Y = p1.Y - 1;
            p2.X = p2.X - 1; p2.Y = p2.Y - 1;
            p3.X = p3.X - 1; p3.Y = p3.Y + 1;
         }
         cpBevel.Dispose();
      }

      internal void RenderFrameSize(RectangleF rcBounds, int nWidth)
      {
         // Need to offset rect from upper left 1/2 width so the final rect
         // will be centered on the boundary and need 1 extra pell to
         // fill the whole rect, because the painted width of a 1 wide
         // Colors is Actually just 1/2 integer.

         float fHalfWidth = -(nWidth / 2);
         // For width 3, fHalfWidth is -1 (integer division) and fHalfOnePixel is 0. For width 4
         // they are -2 and 1, so even widths get one extra pixel in width and height.
         float fHalfOnePixel = 1 - (nWidth % 2);

         // Insetting by half the pen width keeps the centered stroke inside the band. The
         // rectangle parameter is a struct copy, so the caller's rectangle is unchanged.
         rcBounds.Inflate(fHalfWidth, fHalfWidth);

         // Nothing is drawn unless the active pen reports IsValid(0).
         if (m_pDevice.m_ActivePen.IsValid(0))
         {
            m_pDevice.m_Graphics.DrawRectangle(m_pDevice.m_ActivePen.PrimaryPen, rcBounds.Left, rcBounds.Top, rcBounds.Width + fHalfOnePixel, rcBounds.Height + fHalfOnePixel);
         }
      }

      internal void RenderSVG()
      {
         RectangleF rcBounds = m_Rect;
         Color ColorLight = new Color();
         Color ColorDark = new Color();
         // SVG drawing calls take no pen argument, so every change of line properties here is
         // followed by ApplyStyle before anything is drawn.
         m_pDevice.m_ActiveStyleCollection.ApplyStyle();

         int nSize;

         if (m_FrameProperties.m_nOuterStyle != FrameBevelStyle.NoFrameBevel)
         {
            nSize = NSystem.ClampSizeToRect(m_FrameProperties.m_nBevelWidth, ref rcBounds);
            m_FrameProperties.GetColorsFromOuterStyle(ref ColorDark, ref ColorLight);
            this.RenderBevelSVG(ref rcBounds, nSize, ref ColorLight, ref ColorDark);
            rcBounds.Inflate(-nSize, -nSize);
         }

         if (m_FrameProperties.m_nBevelDistance != 0)
         {
            nSize = NSystem.ClampSizeToRect(m_FrameProperties.m_nBevelDistance, ref rcBounds);
            // The gap band becomes a line-properties object with its width and colour, activated
            // and applied like the GDI pen.
            NLinePropertiesBase lprop = new NLinePropertiesBase(nSize, m_FrameProperties.m_BevelDistanceColor);
            m_pDevice.ActivateLineProperties(lprop, 0);
            m_pDevice.m_ActiveStyleCollection.ApplyStyle();
            this.RenderFrameSizeSVG(rcBounds, nSize);
            rcBounds.Inflate(-nSize, -nSize);
         }

         if (m_FrameProperties.m_nInnerStyle != FrameBevelStyle.NoFrameBevel)
         {
            nSize = NSystem.ClampSizeToRect(m_FrameProperties.m_nBevelWidth, ref rcBounds);
            m_FrameProperties.GetColorsFromInnerStyle(ref ColorDark, ref ColorLight);
            this.RenderBevelSVG(ref rcBounds, nSize, ref ColorLight, ref ColorDark);
            rcBounds.Inflate(-nSize, -nSize);
         }

         if (m_FrameProperties.m_Border.m_nWidth != 0)
         {
            nSize = NSystem.ClampSizeToRect(m_FrameProperties.m_Border.m_nWidth, ref rcBounds);
            m_pDevice.ActivateLineProperties(m_FrameProperties.m_Border, 0);
            m_pDevice.m_ActiveStyleCollection.ApplyStyle();
            this.RenderFrameSizeSVG(rcBounds, nSize);
         }
      }

      internal void RenderBevelSVG(ref RectangleF rcBounds, int nSize, ref Color ColorLight, ref Color ColorDark)
      {
         PointF p1 = new PointF(rcBounds.Left, rcBounds.Bottom);
         PointF p2 = new PointF(rcBounds.Left, rcBounds.Top);
         PointF p3 = new PointF(rcBounds.Right, rcBounds.Top);

         // Each bevel pass activates a one-pixel line in its colour and applies it once before its
         // loop. The point stepping matches RenderBevel, including the right line starting one
         // pixel below the top.
         NLinePropertiesBase lprop = new NLinePropertiesBase(1, ColorLight);
         m_pDevice.ActivateLineProperties(lprop, 0);
         m_pDevice.m_ActiveStyleCollection.ApplyStyle();

         for (int i = 0; i < nSize; ++i)
         {
            m_pDevice.m_GraphicsSVG.DrawLine(p1, p2);
            m_pDevice.m_GraphicsSVG.DrawLine(p3, p2);

            p1.X = p1.X + 1; p1.Y = p1.Y - 1;
            p2.X = p2.X + 1; p2.Y = p2.Y + 1;
            p3.X = p3.X - 1; p3.Y = p3.Y + 1;
         }

         p1 = new PointF(rcBounds.Left, rcBounds.Bottom);
         p2 = new PointF(rcBounds.Right, rcBounds.Bottom);
         p3 = new PointF(rcBounds.Right, rcBounds.Top + 1);

         lprop = new NLinePropertiesBase(1, ColorDark);
         m_pDevice.ActivateLineProperties(lprop, 0);
         m_pDevice.m_ActiveStyleCollection.ApplyStyle();

         for (int i = 0; i < nSize; ++i)
         {
            m_pDevice.m_GraphicsSVG.DrawLine (p1, p2);
            m_pDevice.m_GraphicsSVG.DrawLine(p3, p2);

            p1.X = p1.X + 1; p1.Y = p1.Y - 1;
            p2.X = p2.X - 1; p2.Y = p2.Y - 1;
            p3.X = p3.X - 1; p3.Y = p3.Y + 1;
         }
      }

      internal void RenderFrameSizeSVG(RectangleF rcBounds, int nWidth)
      {
         // Need to offset rect from upper left 1/2 width so the final rect
         // will be centered on the boundary and need 1 extra pell to
         // fill the whole rect, because the painted width of a 1 wide
         // Colors is Actually just 1/2 integer.

         float fHalfWidth = -(nWidth / 2);
         float fHalfOnePixel = 1 - (nWidth % 2);

         rcBounds.Inflate(fHalfWidth, fHalfWidth);

         // The frame is drawn only when stroke style slot 0 is marked valid, mirroring the pen
         // check in RenderFrameSize.
         if (m_pDevice.m_ActiveStrokeStyleSVG.m_arrStrokeStyleValid[0])
         {
            this.m_pDevice.m_GraphicsSVG.DrawRectangle(rcBounds.Left, rcBounds.Top, rcBounds.Width + fHalfOnePixel, rcBounds.Height + fHalfOnePixel);
         }
      }
   }

}
