/*
 * Builds a double-headed horizontal arrow as one closed ten-point outline. The heads span the full
 * height at each end, and a shaft covers the middle half of the height between a quarter and three
 * quarters of the width. The outline is concave, so link endpoints use the concave routine, and
 * the shadow goes through the base routine for non-linear paths.
 */
namespace ZenlaRen.Graphics2D.Shapes
{
    /// <summary>
    /// NTransport
    /// Summary description for NTransport.
    /// </summary>
    internal class NTransport : NAsymmetricShape
    {
        public NTransport(NGraphicsDeviceGDI device) : base(device)
        {
        }


        /// <summary>
        /// GeneratePaths - generate one GraphicsPath
        /// </summary>
        public override void GeneratePaths(NPathArray arrPaths, System.Drawing.RectangleF rect)
        {
            float fCenterY = rect.Top + rect.Height / 2;

            float fX1_2 = rect.Left + 0.25f * rect.Width;
            float fX3_4 = rect.Left + 0.75f * rect.Width;

            // With bounds (0, 0, 100, 40), fY1 is 10 and fY2 is 30, marking the shaft's top and
            // bottom.
            float fY1 = rect.Top + 0.25f * rect.Height;
            float fY2 = rect.Top + 0.75f * rect.Height;

            System.Drawing.PointF[] pts = new System.Drawing.PointF[10];

            // The points run clockwise from the left tip (0, 20): up the left head to (25, 0), in
            // to (25, 10), along the shaft to (75, 10), out to (75, 0), to the right tip (100,
            // 20), then back through (75, 40), (75, 30), (25, 30) and (25, 40).
            pts[0] = new System.Drawing.PointF(rect.Left, fCenterY);
            pts[1] = new System.Drawing.PointF(fX1_2, rect.Top);
            pts[2] = new System.Drawing.PointF(fX1_2, fY1);
            pts[3] = new System.Drawing.PointF(fX3_4, fY1);
            pts[4] = new System.Drawing.PointF(fX3_4, rect.Top);
            pts[5] = new System.Drawing.PointF(rect.Right, fCenterY);
            pts[6] = new System.Drawing.PointF(fX3_4, rect.Bottom);
            pts[7] = new System.Drawing.PointF(fX3_4, fY2);
            pts[8] = new System.Drawing.PointF(fX1_2, fY2);
            pts[9] = new System.Drawing.PointF(fX1_2, rect.Bottom);

            arrPaths.Prepare(1);
            System.Drawing.Drawing2D.GraphicsPath path = arrPaths[0];

            path.AddLines(pts);
            // Closing adds the last head edge, from (25, 40) to the left tip.
            path.CloseAllFigures();
        }


		///<Summary>
		/// GetIntersectPoint
		///</Summary>
		public override System.Drawing.PointF GetIntersectPoint(System.Drawing.PointF pt, System.Drawing.Drawing2D.GraphicsPath path, ZenlaRen.Geometry.NGRectangle rect)
		{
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
