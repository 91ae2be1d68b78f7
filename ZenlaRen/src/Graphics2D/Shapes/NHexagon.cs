/*
 * Outlines a hexagon inscribed in the bounding rectangle's ellipse, using the inherited n-gon
 * helper.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Graphics2D;
using ZenlaRen.Geometry;

namespace ZenlaRen.Graphics2D.Shapes
{
    internal class NHexagon : NBaseNGon
    {
        #region Constructors
        public NHexagon(NGraphicsDeviceGDI device)
            : base(device)
        {
        }
        #endregion


        public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
        {
            NGonInfo info;
            info.nEdgeCount = 6;
            // A start angle of 0 puts vertices at the left and right middles and leaves flat top
            // and bottom edges. A 100x60 rectangle at the origin gets vertices at (100,30) and
            // (0,30).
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
