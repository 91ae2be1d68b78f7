/*
 * Outlines a rectangle plus two open strokes, one horizontal and one vertical, each in its own
 * path beside the closed outline.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D.Shapes
{
    internal class NInternalStorage : NAsymmetricShape
    {
        #region Constructors
        public NInternalStorage(NGraphicsDeviceGDI device)
            : base(device)
        {
        }
        #endregion


        public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
        {
            // Both inner lines sit one eighth in from the top-left. For an 80x40 rectangle at the
            // origin, the horizontal line lies at y 5 and the vertical line at x 10.
            float l = rect.Left + rect.Width / 8f;
            float t = rect.Top + rect.Height / 8f;

            arrPaths.Prepare(3);
            arrPaths[0].AddRectangle(rect);
            arrPaths[1].AddLine(rect.Left, t, rect.Right, t);
            arrPaths[2].AddLine(l, rect.Top, l, rect.Bottom);
        }

        public override PointF GetIntersectPoint(PointF pt, GraphicsPath path, NGRectangle rect)
        {
            // Intersections use only the bounding rectangle, since the outline is that rectangle.
            return RectangleIntersect(pt, rect);
        }
    }
}
