/*
 * Outlines a parallelogram slanted by a quarter of the width, and mirrors the slant when the
 * orientation is ro90 or ro180.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D.Shapes
{
    internal class NData : NAsymmetricShape
    {
        #region Constructors
        public NData(NGraphicsDeviceGDI device)
            : base(device)
        {
        }
        #endregion


        public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
        {
            float l = rect.Left + 0.25f * rect.Width;
            float r = rect.Left + 0.75f * rect.Width;
            
            arrPaths.Prepare(1);
            GraphicsPath path = arrPaths[0];

            // Under ro90 or ro180 the top edge is shortened at its right end and the bottom edge
            // at its left end, which flips the slant. By default, for a 100-wide rectangle at x 0,
            // the top spans 25..100 and the bottom 75..0. The slanted sides come from the path
            // joining the two lines and from closing.
            if (m_Orientation == ShapeOrientation.ro90 || m_Orientation == ShapeOrientation.ro180)
            {
                path.AddLine(rect.Left, rect.Top, r, rect.Top);
                path.AddLine(rect.Right, rect.Bottom, l, rect.Bottom);
            }
            else
            {
                path.AddLine(l, rect.Top, rect.Right, rect.Top);
                path.AddLine(r, rect.Bottom, rect.Left, rect.Bottom);
            }
            path.CloseAllFigures();
        }

        public override PointF GetIntersectPoint(PointF pt, GraphicsPath path, NGRectangle rect)
        {
            return ConvexIntersect(pt, path, rect, false);
        }
    }
}
