/*
 * Outlines a trapezoid that has full height on the left and narrows to 20%..80% of the height on
 * the right.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D.Shapes
{
    internal class NManOperation : NAsymmetricShape
    {
        #region Constructors
        public NManOperation(NGraphicsDeviceGDI device)
            : base(device)
        {
        }
        #endregion


        public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
        {
            PointF[] pts = new PointF[4];
            // For a 100x50 rectangle at the origin the right side runs from (100,10) to (100,40).
            // Closing from (0,0) back to (100,10) draws the sloped top.
            pts[0] = new PointF(rect.Right, rect.Top + 0.2f * rect.Height);
            pts[1] = new PointF(rect.Right, rect.Top + 0.8f * rect.Height);
            pts[2] = new PointF(rect.Left, rect.Bottom);
            pts[3] = new PointF(rect.Left, rect.Top);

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
