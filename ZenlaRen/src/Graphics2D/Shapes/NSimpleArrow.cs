/*
 * Builds a right-pointing block arrow as one closed seven-point outline. A shaft covers the middle
 * half of the height on the left, and a head spans the full height from half the width to a tip at
 * the middle of the right edge. The shadow goes through the base routine for non-linear paths.
 */
namespace ZenlaRen.Graphics2D.Shapes
{
    internal class NSimpleArrow : NAsymmetricShape
    {
        public NSimpleArrow(NGraphicsDeviceGDI device) : base(device)
        {
        }


        /// <summary>
        /// GeneratePaths
        /// </summary>
        public override void GeneratePaths(NPathArray arrPaths, System.Drawing.RectangleF rect)
        {
            System.Drawing.PointF[] points = new System.Drawing.PointF[7];
            // For bounds (0, 0, 100, 40) the points are (0, 30), (0, 10), (50, 10), (50, 0), (100,
            // 20), (50, 40), (50, 30). The shaft's top and bottom reuse points[1].Y and
            // points[0].Y.
            points[0] = new System.Drawing.PointF(rect.Left, rect.Top + 0.75f * rect.Height);
            points[1] = new System.Drawing.PointF(rect.Left, rect.Top + 0.25f * rect.Height);
            points[2] = new System.Drawing.PointF(rect.Left + rect.Width / 2, points[1].Y);
            points[3] = new System.Drawing.PointF(rect.Left + rect.Width / 2, rect.Top);
            points[4] = new System.Drawing.PointF(rect.Right, rect.Top + rect.Height / 2);
            points[5] = new System.Drawing.PointF(rect.Left + rect.Width / 2, rect.Bottom);
            points[6] = new System.Drawing.PointF(rect.Left + rect.Width / 2, points[0].Y);

            arrPaths.Prepare(1);
            System.Drawing.Drawing2D.GraphicsPath path = arrPaths[0];

            path.AddLines(points);
            // Closing adds the shaft's bottom edge, from (50, 30) back to (0, 30).
            path.CloseAllFigures();
        }


		///<Summary>
		/// GetIntersectPoint
		///</Summary>
		public override System.Drawing.PointF GetIntersectPoint(System.Drawing.PointF pt, System.Drawing.Drawing2D.GraphicsPath path, ZenlaRen.Geometry.NGRectangle rect)
		{
			// The inner corners where the shaft meets the head make the outline concave, which is
			// why the concave routine is used.
			return ConcaveIntersect(pt, path, rect, false);
		}
        
        
        /// <summary>
        /// new RenderPathShadow
        /// </summary>
		public override void RenderPathShadow(System.Drawing.Drawing2D.GraphicsPath path, ShapeOrientation nShapeOrientation, bool bInflatePath)
        {
            RenderPathShadowNoLinearPath(path, nShapeOrientation);
        }
    }
}
