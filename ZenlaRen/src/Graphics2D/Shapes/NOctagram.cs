/*
 * Defines an eight-pointed star shape. GeneratePaths fills an NGramInfo with eight edges, a zero
 * start angle and inner extents scaled from the bounds, then lets the base CreateNGramPath build
 * the single outline. Link endpoints use the concave intersection routine.
 */
namespace ZenlaRen.Graphics2D.Shapes
{
    /// <summary>
    /// NOctagram - SMART Master Shape
    /// Summary description for NOctagram.
    /// </summary>
    internal class NOctagram : NBaseNGram
    {
        public NOctagram(NGraphicsDeviceGDI device) : base(device)
        {
        }


        /// <summary>
        /// GeneratePaths - generate one GraphicsPath
        /// </summary>
        public override void GeneratePaths(NPathArray arrPaths, System.Drawing.RectangleF rect)
        {
            NGramInfo oInfo = new NGramInfo();
            oInfo.nEdgeCount = 8;
            oInfo.fStartAngle = 0;
            // (5 - 3√2) / 3 is about 0.2525, so 100 by 60 bounds give 25.2 and 15.1. Width and
            // height scale separately, so non-square bounds stretch the star.
            oInfo.fInnerRX = (float)((5 - 3 * System.Math.Sqrt(2)) / 3) * rect.Width;
            oInfo.fInnerRY = (float)((5 - 3 * System.Math.Sqrt(2)) / 3) * rect.Height;

            arrPaths.Prepare(1);
            CreateNGramPath(arrPaths[0], ref rect, ref oInfo);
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
