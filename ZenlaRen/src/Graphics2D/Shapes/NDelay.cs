/*
 * Outlines a D shape: a straight left edge plus a half-ellipse that spans the whole rectangle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D.Shapes
{
    internal class NDelay : NAsymmetricShape
    {
        #region Constructors
        public NDelay(NGraphicsDeviceGDI device)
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
            GraphicsPath path = arrPaths[0];

            // The arc runs from the top center (-90 degrees) clockwise through the right edge to
            // the bottom center. The line then goes from bottom-left up to top-left.
            path.AddArc(rect, -90f, 180f);
            path.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Top);
            path.CloseAllFigures();
        }

        public override PointF GetIntersectPoint(PointF pt, GraphicsPath path, NGRectangle rect)
        {
            return ConvexIntersect(pt, path, rect, true);
        }
    }
}
