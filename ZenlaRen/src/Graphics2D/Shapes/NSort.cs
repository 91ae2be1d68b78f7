/*
 * Builds a diamond that touches the middle of each side of the bounds, plus a second path holding
 * a horizontal line through its left and right corners. Link endpoints use the convex intersection
 * routine.
 */
namespace ZenlaRen.Graphics2D.Shapes
{
    /// <summary>
    /// NSort
    /// Summary description for NSort.
    /// </summary>
    internal class NSort : NAsymmetricShape
    {
        public NSort(NGraphicsDeviceGDI device) : base(device)
        {
        }


        public override void GeneratePaths(NPathArray arrPaths, System.Drawing.RectangleF rect)
        {
            float fCenterX = rect.Left + rect.Width / 2;
            float fCenterY = rect.Top + rect.Height / 2;

            System.Drawing.PointF[] points = new System.Drawing.PointF[4];
            // For bounds (0, 0, 80, 40) the corners are (0, 20), (40, 0), (80, 20), (40, 40).
            points[0] = new System.Drawing.PointF(rect.Left, fCenterY);
            points[1] = new System.Drawing.PointF(fCenterX, rect.Top);
            points[2] = new System.Drawing.PointF(rect.Right, fCenterY);
            points[3] = new System.Drawing.PointF(fCenterX, rect.Bottom);

            arrPaths.Prepare(2);
            System.Drawing.Drawing2D.GraphicsPath path = arrPaths[0];

            path.AddLines(points);
            path.CloseAllFigures();

            // points[0] and points[2] are the left and right corners, so the dividing line spans
            // the full width.
            arrPaths[1].AddLine(points[0], points[2]);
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
