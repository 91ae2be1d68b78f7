/*
 * Builds a right triangle as one closed three-point outline, with the right angle at the
 * bottom-left corner of the bounds. Link endpoints use the convex intersection routine.
 */
namespace ZenlaRen.Graphics2D.Shapes
{
    /// <summary>
    /// NTriangleRectangle
    /// Summary description for NTriangleRectangle.
    /// </summary>
    internal class NTriangleRectangle : NAsymmetricShape
    {
        public NTriangleRectangle(NGraphicsDeviceGDI device) : base(device)
        {
        }


        /// <summary>
        /// GeneratePaths - generate one GraphicsPath
        /// </summary>
        public override void GeneratePaths(NPathArray arrPaths, System.Drawing.RectangleF rect)
        {
            System.Drawing.PointF[] points = new System.Drawing.PointF[3];

            // For bounds (0, 0, 60, 30) the points are (60, 30), (0, 30), (0, 0).
            points[0] = new System.Drawing.PointF(rect.Right, rect.Bottom);
            points[1] = new System.Drawing.PointF(rect.Left, rect.Bottom);
            points[2] = new System.Drawing.PointF(rect.Left, rect.Top);

            arrPaths.Prepare(1);
            System.Drawing.Drawing2D.GraphicsPath path = arrPaths[0];

            path.AddLines(points);
            // Closing draws the hypotenuse, from the top-left corner back to the bottom-right
            // corner.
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
