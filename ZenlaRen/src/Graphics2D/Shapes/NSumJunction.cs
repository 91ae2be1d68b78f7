/*
 * Draws an ellipse that fills the bounds, plus two diagonal lines forming an X, each in its own
 * path of a three-path array. Link endpoints come from the ellipse intersection routine.
 */
namespace ZenlaRen.Graphics2D.Shapes
{
    /// <summary>
    /// NSumJunction
    /// Summary description for NSumJunction.
    /// </summary>
    internal class NSumJunction : NRotatableShape
    {
        public NSumJunction(NGraphicsDeviceGDI device) : base(device)
        {
        }


        public override void GeneratePaths(NPathArray arrPaths, System.Drawing.RectangleF rect)
        {
            arrPaths.Prepare(3);
            arrPaths[0].AddEllipse(rect);

            float fCenterX = rect.Left + rect.Width / 2;
            float fCenterY = rect.Top + rect.Height / 2;

            // The offsets are the ellipse's 45-degree parametric point, so each line end lies on
            // the ellipse. For 100 by 60 bounds they are about 35.36 and 21.21 from the center,
            // and (35.36 / 50)² + (21.21 / 30)² = 1.
            float fDiffX = (float)System.Math.Cos(System.Math.PI / 4) * (rect.Width / 2);
            float fDiffY = (float)System.Math.Sin(System.Math.PI / 4) * (rect.Height / 2);

            arrPaths[1].AddLine(fCenterX - fDiffX, fCenterY - fDiffY, fCenterX + fDiffX, fCenterY + fDiffY);
            arrPaths[2].AddLine(fCenterX - fDiffX, fCenterY + fDiffY, fCenterX + fDiffX, fCenterY - fDiffY);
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
