/*
 * Builds one closed six-point outline with a V-shaped notch cut into the left side and a point at
 * the middle of the right side. The notch makes the shape concave, so link endpoints use the
 * concave intersection routine.
 */
namespace ZenlaRen.Graphics2D.Shapes
{
    /// <summary>
    /// NProcessIso9000 - PerspectiveMaster Shape
    /// Summary description for NProcessIso9000.
    /// </summary>
    internal class NProcessIso9000 : NAsymmetricShape
    {
        public NProcessIso9000(NGraphicsDeviceGDI device) : base(device)
        {
        }


        /// <summary>
        /// GeneratePaths - generate one GraphicsPath
        /// </summary>
        public override void GeneratePaths(NPathArray arrPaths, System.Drawing.RectangleF rect)
        {
            System.Drawing.PointF[] points = new System.Drawing.PointF[6];
            points[0] = new System.Drawing.PointF(rect.Left, rect.Top);
            // The notch apex sits a quarter of the width in, at half height. The right point is
            // reached from three quarters of the width on the top and bottom edges. For bounds (0,
            // 0, 100, 40) the points are (0, 0), (25, 20), (0, 40), (75, 40), (100, 20), (75, 0).
            points[1] = new System.Drawing.PointF(rect.Left + 0.25f * rect.Width, rect.Top + rect.Height / 2);
            points[2] = new System.Drawing.PointF(rect.Left, rect.Bottom);
            points[3] = new System.Drawing.PointF(rect.Left + 0.75f * rect.Width, rect.Bottom);
            points[4] = new System.Drawing.PointF(rect.Right, rect.Top + rect.Height / 2);
            points[5] = new System.Drawing.PointF(rect.Left + 0.75f * rect.Width, rect.Top);

            arrPaths.Prepare(1);
            System.Drawing.Drawing2D.GraphicsPath path = arrPaths[0];

            path.AddLines(points);
            // Closing joins (75, 0) back to the top-left corner to finish the top edge.
            path.CloseAllFigures();
        }

		
		///<Summary>
		/// GetIntersectPoint
		///</Summary>
		public override System.Drawing.PointF GetIntersectPoint(System.Drawing.PointF pt, System.Drawing.Drawing2D.GraphicsPath path, ZenlaRen.Geometry.NGRectangle rect)
		{
			return ConcaveIntersect(pt, path, rect, false);
		}
    }
}
