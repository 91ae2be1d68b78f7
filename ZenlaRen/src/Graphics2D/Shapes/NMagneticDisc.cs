/*
 * Outlines a cylinder as a closed outer path of two half-ellipses joined by straight sides. A
 * separate arc draws the lower rim of the top ellipse.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D.Shapes
{
    internal class NMagneticDisc : NAsymmetricShape
    {
        #region Constructors
        public NMagneticDisc(NGraphicsDeviceGDI device)
            : base(device)
        {
        }
        #endregion


        public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
        {
            arrPaths.Prepare(2);
            if (rect.Width == 0f || rect.Height == 0f)
            {
                return;
            }

            // Each end ellipse is a quarter of the height tall, and the lower one starts at 75% of
            // the height. A 100-high rectangle gets ellipses at y 0..25 and 75..100.
            float ellipseH = rect.Height/4f;

            RectangleF r1 = new RectangleF(rect.Left, rect.Top, rect.Width, ellipseH);
            RectangleF r2 = new RectangleF(rect.Left, rect.Top + 0.75f*rect.Height, rect.Width, ellipseH);

            GraphicsPath path0 = arrPaths[0];
            // The path sweeps over the top of r1 and then under r2. GraphicsPath links the arcs
            // with the right side, and closing adds the left side.
            path0.AddArc(r1, 180f, 180f);
            path0.AddArc(r2, 0f, 180f);
            path0.CloseAllFigures();

            arrPaths[1].AddArc(r1, 0f, 180f);
        }

        public override PointF GetIntersectPoint(PointF pt, GraphicsPath path, NGRectangle rect)
        {
            return ConvexIntersect(pt, path, rect, true);
        }
    }
}
