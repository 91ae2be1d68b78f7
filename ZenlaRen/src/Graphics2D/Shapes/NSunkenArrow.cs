/*
 * Builds one closed four-point arrowhead that points right, with a notch cut into its back. Link
 * endpoints use the concave intersection routine.
 */
namespace ZenlaRen.Graphics2D.Shapes
{
    /// <summary>
    /// NSunkenArrow
    /// Summary description for NSunkenArrow.
    /// </summary>
    internal class NSunkenArrow : NAsymmetricShape
    {
        public NSunkenArrow(NGraphicsDeviceGDI device) : base(device)
        {
        }


        /// <summary>
        /// GeneratePaths - generate one GraphicsPath
        /// </summary>
        public override void GeneratePaths(NPathArray arrPaths, System.Drawing.RectangleF rect)
        {
            System.Drawing.PointF[] points = new System.Drawing.PointF[4];
            points[0] = new System.Drawing.PointF(rect.Left, rect.Top);
            // The notch apex sits a quarter of the width in, at half height, and points[3] reuses
            // its Y so the tip is level with it. For bounds (0, 0, 80, 40) the points are (0, 0),
            // (20, 20), (0, 40), (80, 20).
            points[1] = new System.Drawing.PointF(rect.Left + rect.Width / 4, rect.Top + rect.Height / 2);
            points[2] = new System.Drawing.PointF(rect.Left, rect.Bottom);
            points[3] = new System.Drawing.PointF(rect.Right, points[1].Y);
            
            arrPaths.Prepare(1);
            System.Drawing.Drawing2D.GraphicsPath path = arrPaths[0];

            path.AddLines(points);
            // Closing adds the top edge, from the tip back to the top-left corner.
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
