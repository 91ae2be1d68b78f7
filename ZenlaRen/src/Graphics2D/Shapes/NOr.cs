/*
 * Draws an ellipse that fills the bounds, plus a horizontal and a vertical diameter, each in its
 * own path of a three-path array. Link endpoints come from the ellipse intersection routine.
 */
namespace ZenlaRen.Graphics2D.Shapes
{
    /// <summary>
    /// NOr
    /// Summary description for NOr.
    /// </summary>
    internal class NOr : NRotatableShape
    {
        public NOr(NGraphicsDeviceGDI device) : base (device)
        {
        }


        public override void GeneratePaths(NPathArray arrPaths, System.Drawing.RectangleF rect)
        {
            arrPaths.Prepare(3);
            arrPaths[0].AddEllipse(rect);

            float fCenterX = rect.Left + rect.Width / 2;
            float fCenterY = rect.Top + rect.Height / 2;

            // Both lines cross at the center. For bounds (0, 0, 80, 40) they run from (0, 20) to
            // (80, 20) and from (40, 0) to (40, 40).
            arrPaths[1].AddLine(rect.Left, fCenterY, rect.Right, fCenterY);
            arrPaths[2].AddLine(fCenterX, rect.Top, fCenterX, rect.Bottom);
        }


		///<Summary>
		/// GetIntersectPoint
		///</Summary>
		public override System.Drawing.PointF GetIntersectPoint(System.Drawing.PointF pt, System.Drawing.Drawing2D.GraphicsPath path, ZenlaRen.Geometry.NGRectangle rect)
		{
			return EllipseIntersect(pt, path, rect);
		}
    }
}
