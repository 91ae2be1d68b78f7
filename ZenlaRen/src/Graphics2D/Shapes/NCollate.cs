/*
 * Outlines an hourglass of two triangles, one hanging from the top edge and one standing on the
 * bottom edge, with their tips meeting at the rectangle's center.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D.Shapes
{
    internal class NCollate : NAsymmetricShape
    {
        #region Constructors
        public NCollate(NGraphicsDeviceGDI device)
            : base(device)
        {
        }
        #endregion


        public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
        {
            float cx = rect.X + rect.Width / 2f;
            float cy = rect.Y + rect.Height / 2f;

            PointF[] pts = new PointF[6];
            pts[0] = new PointF(rect.Left,rect.Top);
            pts[1] = new PointF(rect.Right,rect.Top);
            // The center is visited twice, once after the top edge and once after the bottom edge.
            // The closing segment from the second visit back to the top-left corner supplies the
            // upper triangle's left side.
            pts[2] = new PointF(cx, cy);
            pts[3] = new PointF(rect.Right, rect.Bottom);
            pts[4] = new PointF(rect.Left, rect.Bottom);
            pts[5] = new PointF(cx, cy);

            arrPaths.Prepare(1);
            GraphicsPath path = arrPaths[0];

            path.AddLines(pts);
            path.CloseAllFigures();
        }
    }
}
