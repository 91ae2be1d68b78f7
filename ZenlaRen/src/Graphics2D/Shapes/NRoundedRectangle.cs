/*
 * Builds a rectangle with rounded corners as one closed path of four quarter arcs. The arc
 * diameter is twice m_fRoundRatio, capped by the shorter side of the bounds. Link endpoints use
 * the concave intersection routine with its flag set.
 */
namespace ZenlaRen.Graphics2D.Shapes
{
    /// <summary>
    /// NRoundedRectangle
    /// </summary>
    internal class NRoundedRectangle : NRotatableShape
    {
        /// <summary>
        /// radius of the rounded corners
        /// </summary>
        public float m_fRoundRatio;


        public NRoundedRectangle(NGraphicsDeviceGDI device) : base (device)
        {
            // The default corner radius is 10, which gives a diameter of 20 unless the bounds are
            // smaller.
            m_fRoundRatio = 10f;
        }


        public override void GeneratePaths(NPathArray arrPaths, System.Drawing.RectangleF rect)
        {
            arrPaths.Prepare(1);

            // Degenerate bounds leave the prepared path with no figure. Without this return, the
            // diameter would clamp to zero below.
            if (rect.Width == 0 || rect.Height == 0)
            {
                return;
            }

            float fDiameter = 2 * m_fRoundRatio;

            float fMinSide = System.Math.Min(rect.Width, rect.Height);
            // Capping keeps opposite arcs from overlapping. For example, bounds of 100 by 15 cut
            // the diameter from 20 to 15, so the short sides become full half-circles.
            if (fDiameter > fMinSide)
            {
                fDiameter = fMinSide;
            }

            float fRight = rect.Right - fDiameter;
            float fBottom = rect.Bottom - fDiameter;

            System.Drawing.Drawing2D.GraphicsPath path = arrPaths[0];

            // The arcs run bottom-right, bottom-left, top-left, top-right, in angle order from 0
            // to 360. The path joins each arc's end to the next arc's start with a straight edge,
            // and closing adds the final right edge.
            path.AddArc(fRight, fBottom, fDiameter, fDiameter, 0, 90);
            path.AddArc(rect.Left, fBottom, fDiameter, fDiameter, 90, 90);
            path.AddArc(rect.Left, rect.Top, fDiameter, fDiameter, 180, 90);
            path.AddArc(fRight, rect.Top, fDiameter, fDiameter, 270, 90);

            path.CloseAllFigures();
        }


		
		///<Summary>
		/// GetIntersectPoint
		///</Summary>
		public override System.Drawing.PointF GetIntersectPoint(System.Drawing.PointF pt, System.Drawing.Drawing2D.GraphicsPath path, ZenlaRen.Geometry.NGRectangle rect)
		{
			return ConcaveIntersect(pt, path, rect, true);
		}
    }
}
