/*
 * Renders a regular five-sided polygon through the base CreateNGonPath helper. RenderFilling and
 * RenderLines each rebuild the outline from m_Rect into a temporary path. They fill it with the
 * paint brush or stroke it with the device's primary pen, then dispose it. GeneratePaths builds
 * the same outline for a given rectangle into the caller's array. Link endpoints use the convex
 * intersection routine.
 */
namespace ZenlaRen.Graphics2D.Shapes
{
    /// <summary>
    /// NPentagon - SMART Master Shape
    /// Summary description for NPentagon.
    /// </summary>
    internal class NPentagon : NBaseNGon
    {
        public NPentagon(NGraphicsDeviceGDI device) : base(device)
        {
        }


        /// <summary>
        /// RenderFilling
        /// </summary>
        protected internal override void RenderFilling(ref NPaintInfo pi)
        {
            NGonInfo oInfo = new NGonInfo();
            oInfo.nEdgeCount = 5;
            // All three methods use five edges and a start angle of -π/2 radians. Keep these
            // values equal, or the fill, the outline and the generated path will not line up.
            oInfo.fStartAngle = -(float)System.Math.PI / 2;

            // The using block disposes the temporary path after each fill, since a GraphicsPath
            // holds a GDI+ handle.
            using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
            {
                CreateNGonPath(path, ref m_Rect, ref oInfo);

                m_pDevice.m_Graphics.FillPath(pi.PaintBrush, path);
            }
        }


        /// <summary>
        /// RenderLines
        /// </summary>
        protected internal override void RenderLines()
        {
            NGonInfo oInfo = new NGonInfo();
            oInfo.nEdgeCount = 5;
            oInfo.fStartAngle = -(float)System.Math.PI / 2;

            using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
            {
                CreateNGonPath(path, ref m_Rect, ref oInfo);

                m_pDevice.m_Graphics.DrawPath(m_pDevice.m_ActivePen.PrimaryPen, path);
            }
        }


        /// <summary>
        /// GeneratePaths - generate one GraphicsPath
        /// </summary>
        public override void GeneratePaths(NPathArray arrPaths, System.Drawing.RectangleF rect)
        {
            // Unlike the render methods, this one writes into the caller's array, so the path
            // outlives the call.
            NGonInfo oInfo;
            oInfo.nEdgeCount = 5;
            oInfo.fStartAngle = -(float)System.Math.PI / 2;

            arrPaths.Prepare(1);
            CreateNGonPath(arrPaths[0], ref rect, ref oInfo);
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
