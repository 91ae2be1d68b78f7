/*
 * Draws a plus-shaped cross as a twelve-corner polygon cut from a rectangle by its thirds.
 * GetPolygonPoints is the single source of the outline for GDI fill and stroke, SVG output and
 * GeneratePaths. The render methods pass the shape's own m_Rect, while GeneratePaths passes the
 * rectangle it is given. Because the outline is concave, intersection points are found with
 * ConcaveIntersect.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using ZenlaRen.Geometry;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D.Shapes
{
   /// <summary>
   /// 
   /// /// 
   /// see also: NAsymmetricShape, NRotatableShape, NDiagonalCross
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Never)]
   public class NCross : NRotatableShape
   {
      [EditorBrowsable(EditorBrowsableState.Never)]
      public NCross(NGraphicsDeviceGDI device)
         : base(device)
      { }

      protected internal override void RenderFilling(ref NPaintInfo pi)
      {
         PointF[] pts = GetPolygonPoints(m_Rect);
         m_pDevice.m_Graphics.FillPolygon(pi.PaintBrush, pts);
      }

      protected internal override void RenderLines()
      {
         PointF[] pts = GetPolygonPoints(m_Rect);
         m_pDevice.m_Graphics.DrawPolygon(m_pDevice.m_ActivePen.PrimaryPen, pts);
      }

      protected internal override void RenderFillingSVG(ref NPaintInfo pi)
      {
         PointF[] pts = GetPolygonPoints(m_Rect);
         m_pDevice.m_GraphicsSVG.DrawPolygon(pts);
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
      {
         // One path is requested, and the whole polygon goes into its first slot.
         arrPaths.Prepare(1);
         arrPaths[0].AddPolygon(GetPolygonPoints(rect));
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      public override PointF GetIntersectPoint(PointF pt, GraphicsPath path,NGRectangle rect)
      {
         // The concave variant is needed because a ray toward the center can cross the cross
         // outline more than once.
         return ConcaveIntersect(pt, path, rect, false);
      }

      private PointF[] GetPolygonPoints(RectangleF rect)
      {
         // The two column cuts and two row cuts split the box into a 3 by 3 grid. For a 90 by 60
         // rectangle at the origin, the cuts lie at x 30 and 60 and y 20 and 40, so each arm is 30
         // wide or 20 tall.
         float right1 = rect.X + 0.33333334f * rect.Width;
         float right2 = rect.X + 0.6666667f * rect.Width;
         float top1 = rect.Y + 0.33333334f * rect.Height;
         float top2 = rect.Y + 0.6666667f * rect.Height;

         // Corners run clockwise on a y-down surface, starting at the left end of the top arm and
         // going around the top, right, bottom and left arms. This order keeps the outline from
         // crossing itself.
         return new[]
                   {
                      new PointF(right1, rect.Y),
                      new PointF(right2, rect.Y),
                      new PointF(right2, top1),
                      new PointF(rect.Right, top1),
                      new PointF(rect.Right, top2),
                      new PointF(right2, top2),
                      new PointF(right2, rect.Bottom),
                      new PointF(right1, rect.Bottom),
                      new PointF(right1, top2),
                      new PointF(rect.X, top2),
                      new PointF(rect.X, top1),
                      new PointF(right1, top1),
                   };
      }

   }
}
