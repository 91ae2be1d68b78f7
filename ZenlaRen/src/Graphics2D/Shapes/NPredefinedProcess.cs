/*
 * Builds the predefined-process shape as three paths: the full bounding rectangle and two vertical
 * lines across it. Link endpoints come from the rectangle intersection routine, which takes only
 * the rectangle and not the path.
 */
namespace ZenlaRen.Graphics2D.Shapes
{
    /// <summary>
    /// NPredefinedProcess
    /// Summary description for NPredefinedProcess.
    /// </summary>
    internal class NPredefinedProcess : NAsymmetricShape
    {
        public NPredefinedProcess(NGraphicsDeviceGDI device) : base(device)
        {
        }


        /// <summary>
        /// GeneratePaths - generate one GraphicsPath
        /// </summary>
        public override void GeneratePaths(NPathArray arrPaths, System.Drawing.RectangleF rect)
        {
            // The lines sit at one eighth and seven eighths of the width. For bounds starting at x
            // 0 with width 80, they fall at x 10 and x 70.
            float fLineX1 = rect.Left + 0.125f * rect.Width;
            float fLineX2 = rect.Left + 0.875f * rect.Width;

            arrPaths.Prepare(3);

            arrPaths[0].AddRectangle(rect);
            arrPaths[1].AddLine(fLineX1, rect.Top, fLineX1, rect.Bottom);
            arrPaths[2].AddLine(fLineX2, rect.Top, fLineX2, rect.Bottom);
        }

		
		///<Summary>
		/// GetIntersectPoint
		///</Summary>
		public override System.Drawing.PointF GetIntersectPoint(System.Drawing.PointF pt, System.Drawing.Drawing2D.GraphicsPath path, ZenlaRen.Geometry.NGRectangle rect)
		{
			return RectangleIntersect(pt, rect);
		}
    }
}
