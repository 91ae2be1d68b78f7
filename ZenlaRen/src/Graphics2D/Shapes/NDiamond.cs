/*
 * Draws a diamond whose four corners are the midpoints of the rectangle's sides. GDI fill and
 * stroke and SVG output use the point array from GetPolygonPoints, while GeneratePaths builds the
 * same outline from two line segments. Because the outline is convex, intersection points come
 * from ConvexIntersect.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using ZenlaRen.Geometry;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D.Shapes
{
   /// <summary>
   ///  renders a diamond. For special shapes which are not point symmetric
   ///  the rendering is done with GetTransformedPaths.
   /// /// 
   /// see also: NSimpleShape, NAsymmetricShape, NRotatableShape,
   ///           NRectangle, NEllipse, NIsocelesTriangle, NRightTriangle, 
   ///           NPentagon, NHexagon, NOctagon
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Never)]
   public class NDiamond : NRotatableShape
   {
      public NDiamond(NGraphicsDeviceGDI device)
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
         float centerX = rect.X + rect.Width / 2;
         float centerY = rect.Y + rect.Height / 2;

         arrPaths.Prepare(1);
         GraphicsPath path = arrPaths[0];
         // Two segments run top to right and bottom to left. GraphicsPath connects the right
         // corner to the bottom one between the calls, and CloseAllFigures adds the left-to-top
         // edge. For a 100 by 60 box at the origin the corners are (50,0), (100,30), (50,60) and
         // (0,30).
         path.AddLine(centerX, rect.Top, rect.Right, centerY);
         path.AddLine(centerX, rect.Bottom, rect.Left, centerY);
         path.CloseAllFigures();
      }

      public override PointF GetIntersectPoint(PointF pt, GraphicsPath path, NGRectangle rect)
      {
         return ConvexIntersect(pt, path, rect, false);
      }

      protected PointF[] GetPolygonPoints(RectangleF rect)
      {
         PointF[] pts = new PointF[4];
         // These are half sizes, not coordinates; rect.X and rect.Y are added for each point
         // below.
         float centerX = rect.Width / 2;
         float centerY = rect.Height / 2;

         // Points run top, right, bottom, left, which is clockwise on a y-down surface.
         pts[0] = new PointF(rect.X + centerX, rect.Y);
         pts[1] = new PointF(rect.Right, rect.Y + centerY);
         pts[2] = new PointF(rect.X + centerX, rect.Bottom);
         pts[3] = new PointF(rect.X, rect.Y + centerY);
         return pts;
      }
   }

}
