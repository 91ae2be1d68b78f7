/*
 * Outlines a quadrilateral whose top edge slopes up from a point one fifth down the left side to
 * the top-right corner.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D.Shapes
{
    internal class NManInput : NAsymmetricShape
    {
        #region Constructors
        public NManInput(NGraphicsDeviceGDI device)
            : base(device)
        {
        }
        #endregion


        public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
        {
            PointF[] pts = new PointF[4];
            pts[0] = new PointF(rect.Right, rect.Top);
            pts[1] = new PointF(rect.Right, rect.Bottom);
            pts[2] = new PointF(rect.Left, rect.Bottom);
            // For a 100x50 rectangle at the origin the points are (100,0), (100,50), (0,50) and
            // (0,10). CloseAllFigures adds the slanted edge back to (100,0).
            pts[3] = new PointF(rect.Left, rect.Top + rect.Height / 5f);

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
