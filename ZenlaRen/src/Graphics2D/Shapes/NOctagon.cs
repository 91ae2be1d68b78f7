/*
 * Outlines an octagon inscribed in the bounding rectangle's ellipse, using the inherited n-gon
 * helper.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D.Shapes
{
    internal class NOctagon : NBaseNGon
    {
        #region Constructors
        public NOctagon(NGraphicsDeviceGDI device)
            : base(device)
        {
        }
        #endregion


        public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
        {
            NGonInfo info;
            info.nEdgeCount = 8;
            // Vertices fall at 45-degree steps from 0. For a 100x100 rectangle at the origin, that
            // puts them on the side middles and on the diagonals, such as (85.36,85.36).
            info.fStartAngle = 0;

            arrPaths.Prepare(1);
            CreateNGonPath(arrPaths[0], ref rect, ref info);
        }

        public override PointF GetIntersectPoint(PointF pt, GraphicsPath path, NGRectangle rect)
        {
            return ConvexIntersect(pt, path, rect, false);
        }
    }
}
