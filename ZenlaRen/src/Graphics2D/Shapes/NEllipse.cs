/*
 * Draws an ellipse filling the shape rectangle through the GDI and SVG ellipse calls, adds the
 * same ellipse as an outline path, and finds intersection points with EllipseIntersect. GetBumpMap
 * builds an elevation map matching the rendered size. It computes one quarter with an elliptic arc
 * and produces the other three quarters by copying with flips.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using ZenlaRen.Geometry;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D.Shapes
{
   /// <summary>
   ///  renders an ellipse. For special shapes which are not point symmetric
   /// /// 
   /// see also: NSimpleShape, NAsymmetricShape, NRotatableShape,
   ///           NRectangle, NIsocelesTriangle, NRightTriangle, NDiamond,
   ///           NPentagon, NHexagon, NOctagon
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Never)]
   public class NEllipse : NRotatableShape
   {
      public NEllipse(NGraphicsDeviceGDI device)
         : base(device)
      { }

      protected internal override void RenderFilling(ref NPaintInfo pi)
      {
         m_pDevice.m_Graphics.FillEllipse(pi.PaintBrush, m_Rect);
      }

      protected internal override void RenderLines()
      {
         m_pDevice.m_Graphics.DrawEllipse(m_pDevice.m_ActivePen.PrimaryPen, m_Rect);
      }

      protected internal override void RenderFillingSVG(ref NPaintInfo pi)
      {
         m_pDevice.m_GraphicsSVG.DrawEllipse(m_Rect);
      }

      public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
      {
         arrPaths.Prepare(1);
         arrPaths[0].AddEllipse(rect);
      }

      internal override NBumpMap GetBumpMap(ref NShapeRenderInfo info)
      {
         // Sizes are rounded half up: 100.5 by 40.4 gives 101 by 40.
         int fw     = (int)(info.w + 0.5f);
         int fh     = (int)(info.h + 0.5f);
         var fmap   = new NBumpMap(fw, fh);
         // hw and hh are half sizes. nux and nuy are 1 for an odd dimension, so the right and
         // lower quarters take the middle column or row. For 101 by 40 this gives hw 50, hh 20,
         // nux 1 and nuy 0.
         int hw     = fw / 2;
         int hh     = fh / 2;
         int nux    = fw % 2;
         int nuy    = fh % 2;
         int x      = (int)(m_fElevation + 0.5f);

         if (hw > hh)
         {
            if (x > hh)
               x = hh;
         }
         else
         {
            if (x > hw)
               x = hw;
         }

         // Rectangle takes x, y, width and height, so this is the lower-right quarter: for 101 by
         // 40 it starts at (50,20) and is 51 by 20.
         var rcEllipsis = new Rectangle(hw, hh, hw + nux, hh + nuy);

         // Only this quarter is computed from the arc; the three calls below fill the rest of the
         // map by copying.
         fmap.FillRectWithEllipticArc(m_fElevation, rcEllipsis);

         // The lower-right quarter goes X-flipped to (0, hh). Then the lower-left block, hw + nux
         // wide, goes Y-flipped to the top. Finally the top-left block goes X-flipped to (hw, 0).
         fmap.CopyFlipXRect(rcEllipsis, new Point(0, hh), true);

         rcEllipsis = new Rectangle(0, fh - hh, hw + nux, hh);
         fmap.CopyFlipYRect(rcEllipsis, new Point(0, 0), true);

         rcEllipsis = new Rectangle(0, 0, hw + nux, hh);
         fmap.CopyFlipXRect(rcEllipsis, new Point(hw, 0), true);

         return fmap;
      }

      public override PointF GetIntersectPoint(PointF pt, GraphicsPath path, NGRectangle rect)
      {
         return EllipseIntersect(pt, path, rect);
      }
   }

}
