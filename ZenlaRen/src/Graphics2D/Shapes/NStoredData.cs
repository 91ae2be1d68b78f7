/*
 * Builds one closed outline with a convex right side and a concave left side, both half-ellipses.
 * Its shadow is drawn through the base routine for non-linear paths.
 */
namespace ZenlaRen.Graphics2D.Shapes
{
    /// <summary>
    /// NStoredData
    /// Summary description for NStoredData.
    /// </summary>
    internal class NStoredData : NAsymmetricShape
    {
        public NStoredData(NGraphicsDeviceGDI device) : base(device)
        {
        }


        /// <summary>
        /// GeneratePaths - generate one GraphicsPath
        /// </summary>
        public override void GeneratePaths(NPathArray arrPaths, System.Drawing.RectangleF rect)
        {
            arrPaths.Prepare(1);

            if (rect.Width == 0 || rect.Height == 0)
            {
                return;
            }

            // rect1 is centered on the left edge and reaches a quarter of the width outside it.
            // With left 0 and width 100, rect1 spans x -25 to 25, while rect2 spans 50 to 100.
            System.Drawing.RectangleF rect1 = new System.Drawing.RectangleF(
                rect.Left - rect.Width / 4, rect.Top,
                rect.Width / 2, rect.Height);

            System.Drawing.RectangleF rect2 = new System.Drawing.RectangleF(
                rect.Left + rect.Width / 2, rect.Top,
                rect.Width / 2, rect.Height);

            System.Drawing.Drawing2D.GraphicsPath path = arrPaths[0];

            // Sweeps clockwise from the top of rect2's ellipse, through the right edge, to its
            // bottom.
            path.AddArc(rect2, -90, 180);
            // The negative sweep goes from the bottom, through x = Left + Width / 4, to the top,
            // so the left side curves inward. The path joins the two arcs with straight top and
            // bottom edges.
            path.AddArc(rect1, 90, -180);
            path.CloseAllFigures();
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
