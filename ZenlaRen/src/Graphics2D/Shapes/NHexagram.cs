/*
 * Outlines a six-pointed star through the inherited n-gram helper. Because the outline has inward
 * corners, edge crossings are found with the concave intersection routine.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D.Shapes
{
    internal class NHexagram : NBaseNGram
    {
        #region Constructors
        public NHexagram(NGraphicsDeviceGDI device)
            : base(device)
        {
        }
        #endregion


        public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
        {
            // helper = sqrt(3)/6
            NGramInfo info = new NGramInfo();
            info.nEdgeCount = 6;
            info.fStartAngle = 0;
            // The inner radii are 1/sqrt(3) of each half-dimension, about 0.2887 of the full size.
            // For a 120x60 rectangle they are 34.64 and 17.32.
            info.fInnerRX = (float)(Math.Sqrt(3)/6 * rect.Width);
            info.fInnerRY = (float)(Math.Sqrt(3)/6 * rect.Height);

            arrPaths.Prepare(1);
            CreateNGramPath(arrPaths[0], ref rect, ref info);
        }

        public override PointF GetIntersectPoint(PointF pt, GraphicsPath path, NGRectangle rect)
        {
            return ConcaveIntersect(pt, path, rect, false);
        }
    }
}
