/*
 * Builds a stadium outline from two half-ellipses on the left and right halves of the bounds,
 * joined by straight top and bottom edges. Link endpoints use the convex intersection routine with
 * its flag set.
 */
namespace ZenlaRen.Graphics2D.Shapes
{
    /// <summary>
    /// NTermination
    /// Summary description for NTermination.
    /// </summary>
    internal class NTermination : NAsymmetricShape
    {
        public NTermination(NGraphicsDeviceGDI device) : base(device)
        {
        }


        /// <summary>
        /// GeneratePaths - generate one GraphicsPath
        /// </summary>
        public override void GeneratePaths(NPathArray arrPaths, System.Drawing.RectangleF rect)
        {
            arrPaths.Prepare(1);

            // Zero width or height leaves the prepared path empty, so no arcs are built on
            // zero-size ellipses.
            if (rect.Width == 0 || rect.Height == 0)
            {
                return;
            }

            System.Drawing.RectangleF rect1 = new System.Drawing.RectangleF(
                rect.Left, rect.Top, rect.Width / 2, rect.Height);

            System.Drawing.RectangleF rect2 = new System.Drawing.RectangleF(
                rect.Left + rect.Width / 2, rect.Top, rect.Width / 2, rect.Height);

            System.Drawing.Drawing2D.GraphicsPath path = arrPaths[0];

            // The left arc runs from the bottom, through the left edge, to the top; the right arc
            // runs from the top, through the right edge, to the bottom. With width 100, the path
            // joins (25, top) to (75, top), and closing joins (75, bottom) back to (25, bottom).
            path.AddArc(rect1, 90, 180);
            path.AddArc(rect2, 270, 180);
            path.CloseAllFigures();
        }


		///<Summary>
		/// GetIntersectPoint
		///</Summary>
		public override System.Drawing.PointF GetIntersectPoint(System.Drawing.PointF pt, System.Drawing.Drawing2D.GraphicsPath path, ZenlaRen.Geometry.NGRectangle rect)
		{
			return ConvexIntersect(pt, path, rect, true);
		}
    }
}
