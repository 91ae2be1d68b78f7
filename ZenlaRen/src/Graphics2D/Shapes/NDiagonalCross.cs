/*
 * Draws an X-shaped cross as a twelve-corner polygon laid on a quarter grid of the rectangle.
 * GetPolygonPoints feeds GDI fill and stroke, SVG output and GeneratePaths, so all of them produce
 * the same outline. Because the shape is concave, intersection points come from ConcaveIntersect.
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
   /// see also: NAsymmetricShape, NRotatableShape, NCross
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Never)]
   public class NDiagonalCross : NRotatableShape
   {
      public NDiagonalCross(NGraphicsDeviceGDI device)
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

      public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
      {
         arrPaths.Prepare(1);
         arrPaths[0].AddPolygon(GetPolygonPoints(rect));
      }

      public override PointF GetIntersectPoint(PointF pt, GraphicsPath path, NGRectangle rect)
      {
         // The concave variant is used because a line toward the center can cross the notched
         // outline more than once.
         return ConcaveIntersect(pt, path, rect, false);
      }

      private PointF[] GetPolygonPoints(RectangleF rect)
      {
         // Quarter and half lines of the box: for a 100 by 100 box at the origin, left, center and
         // right are 25, 50 and 75, and top, middle and bottom are the same values.
         float left = rect.X + 0.25f * rect.Width;
         float center = rect.X + 0.5f * rect.Width;
         float right = rect.X + 0.75f * rect.Width;

         float top = rect.Y + 0.25f * rect.Height;
         float middle = rect.Y + 0.5f * rect.Height;
         float bottom = rect.Y + 0.75f * rect.Height;

         // Each group of three is one side: two arm ends on the border with a notch reaching
         // inward between them. On a 100 by 100 box the inward points (50,25), (75,50), (50,75)
         // and (25,50) form the small diamond where the arms cross. Each arm ends in a diagonal
         // edge across a corner, for example from (75,0) to (100,25).
         return new[]
                   {
                      new PointF(left, rect.Y),
                      new PointF(center, top),
                      new PointF(right, rect.Y),

                      new PointF(rect.Right, top),
                      new PointF(right, middle),
                      new PointF(rect.Right, bottom),

                      new PointF(right, rect.Bottom),
                      new PointF(center, bottom),
                      new PointF(left, rect.Bottom),

                      new PointF(rect.X, bottom),
                      new PointF(left, middle),
                      new PointF(rect.X, top)
                   };
      }

   }

}
