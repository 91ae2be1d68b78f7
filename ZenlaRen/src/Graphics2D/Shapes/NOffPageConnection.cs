/*
 * Builds the off-page connector as one closed five-point polygon: a rectangle on the left half,
 * with the right half narrowing to a point at the middle of the right edge. The shape is convex,
 * so link endpoints use the convex intersection routine.
 */
namespace ZenlaRen.Graphics2D.Shapes
{
    /// <summary>
    /// NOffPageConnection
    /// Summary description for NOffPageConnection.
    /// </summary>
    internal class NOffPageConnection : NAsymmetricShape
    {
        public NOffPageConnection(NGraphicsDeviceGDI device) : base(device)
        {
        }


        /// <summary>
        /// GeneratePaths - generate one GraphicsPath
        /// </summary>
        public override void GeneratePaths(NPathArray arrPaths, System.Drawing.RectangleF rect)
        {
            System.Drawing.PointF[] points = new System.Drawing.PointF[5];
            // For bounds (0, 0, 100, 60) the points run (50, 0), (100, 30), (50, 60), (0, 60), (0,
            // 0).
            points[0] = new System.Drawing.PointF(rect.Left + rect.Width / 2, rect.Top);
            points[1] = new System.Drawing.PointF(rect.Right, rect.Top + rect.Height / 2);
            points[2] = new System.Drawing.PointF(rect.Left + rect.Width / 2, rect.Bottom);
            points[3] = new System.Drawing.PointF(rect.Left, rect.Bottom);
            points[4] = new System.Drawing.PointF(rect.Left, rect.Top);

            arrPaths.Prepare(1);
            System.Drawing.Drawing2D.GraphicsPath path = arrPaths[0];

            path.AddLines(points);
            // Closing adds the last edge, from the top-left corner back to the top-middle start
            // point.
            path.CloseAllFigures();
        }

		
		///<Summary>
		/// GetIntersectPoint
		///</Summary>
		public override System.Drawing.PointF GetIntersectPoint(System.Drawing.PointF pt, System.Drawing.Drawing2D.GraphicsPath path, ZenlaRen.Geometry.NGRectangle rect)
		{
			return ConvexIntersect(pt, path, rect, false);
		}
    }
}
