/*
 * Outlines a document symbol: a straight top edge and a wavy bottom edge drawn as a spline through
 * four points.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D.Shapes
{
    internal class NDocument : NAsymmetricShape
    {
        #region Constructors
        public NDocument(NGraphicsDeviceGDI device)
            : base(device)
        {
        }
        #endregion


        public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
        {
            PointF[] pts = new PointF[4];
            // The spline runs right to left at 0.93, 0.86, 1.0 and 0.93 of the height. The path
            // then joins its end to the top-left corner, draws the top edge, and closing drops
            // from the top-right corner to the spline's start.
            pts[0] = new PointF(rect.Right, rect.Top + 0.9285714f * rect.Height);
            pts[1] = new PointF(rect.Left + 0.75f * rect.Width, rect.Top + 0.85714287f * rect.Height);
            pts[2] = new PointF(rect.Left + 0.25f * rect.Width, rect.Bottom);
            pts[3] = new PointF(rect.Left, pts[0].Y);

            arrPaths.Prepare(1);
            GraphicsPath path = arrPaths[0];

            path.AddCurve(pts);
            path.AddLine(rect.Left, rect.Top, rect.Right, rect.Top);
            path.CloseAllFigures();
        }
    }
}
