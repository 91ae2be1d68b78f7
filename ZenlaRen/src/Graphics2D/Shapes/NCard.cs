/*
 * Outlines a rectangle with its top-left corner cut off diagonally as one closed path, and finds
 * edge crossings with the convex intersection routine.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D.Shapes
{
    internal class NCard : NAsymmetricShape
    {
        #region Constructors
        public NCard(NGraphicsDeviceGDI device)
            : base(device)
        {
        }
        #endregion


        public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
        {
            PointF[] pts = new PointF[5];
            // The cut spans one sixth of the width and of the height. For a 100x60 rectangle at
            // the origin it runs from (16.67,0) to (0,10). CloseAllFigures draws that diagonal
            // from the last point back to the first.
            pts[0] = new PointF(rect.Left + rect.Width / 6f, rect.Top);
            pts[1] = new PointF(rect.Right, rect.Top);
            pts[2] = new PointF(rect.Right, rect.Bottom);
            pts[3] = new PointF(rect.Left, rect.Bottom);
            pts[4] = new PointF(rect.Left, rect.Top + rect.Height / 6f);

            arrPaths.Prepare(1);
            GraphicsPath path = arrPaths[0];

            path.AddLines(pts);
            path.CloseAllFigures();
        }

        public override PointF GetIntersectPoint(PointF pt, GraphicsPath path, NGRectangle rect)
        {
            return ConvexIntersect(pt, path, rect, false);
        }
    }
}
