/*
 * Outlines a display symbol as one closed path: a rounded right end joined to a pointed left end.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D.Shapes
{
    internal class NDisplay : NAsymmetricShape
    {
        #region Constructors
        public NDisplay(NGraphicsDeviceGDI device)
            : base(device)
        {
        }
        #endregion


        public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
        {
            arrPaths.Prepare(1);
            // A zero width or height returns before any arc or line is added.
            if (rect.Width == 0f || rect.Height == 0f)
            {
                return;
            }

            float left = rect.Left + 0.25f * rect.Width;
            // The arc's ellipse is the right half of the rectangle, centered at three quarters of
            // the width. For a 100x40 rectangle at the origin, the arc goes from (75,0) around x
            // 100 to (75,40). The lines then reach (25,40), the tip (0,20) and (25,0), and closing
            // returns to (75,0).
            RectangleF r = new RectangleF(rect.Left + rect.Width/2f, rect.Top, rect.Width/2f, rect.Height);

            PointF[] pts = new PointF[3];

            pts[0] = new PointF(left, rect.Bottom);
            pts[1] = new PointF(rect.Left, rect.Top + rect.Height / 2f);
            pts[2] = new PointF(left, rect.Top);

            GraphicsPath path = arrPaths[0];

            path.AddArc(r, -90f, 180f);
            path.AddLines(pts);
            path.CloseAllFigures();
        }

        public override PointF GetIntersectPoint(PointF pt, GraphicsPath path, NGRectangle rect)
        {
            return ConvexIntersect(pt, path, rect, true);
        }
    }
}
