/*
 * Builds one closed outline whose top and bottom edges are wavy curves and whose sides are
 * straight. The dip and peak of each wave swap when m_Orientation is one of the two Y-reflected
 * orientations.
 */
namespace ZenlaRen.Graphics2D.Shapes
{
    /// <summary>
    /// NPunchedTape - PerspectiveMaster Shape
    /// Summary description for NPunchedTape.
    /// </summary>
    internal class NPunchedTape : NAsymmetricShape
    {
        public NPunchedTape(NGraphicsDeviceGDI device) : base(device)
        {
        }


        /// <summary>
        /// Generate paths
        /// </summary>
        public override void GeneratePaths(NPathArray arrPaths, System.Drawing.RectangleF rect)
        {
            arrPaths.Prepare(1);

            System.Drawing.Drawing2D.GraphicsPath path = arrPaths[0];

            float fX1_2 = rect.Left + 0.25f * rect.Width;
            float fX3_4 = rect.Left + 0.75f * rect.Width;

            // With top 0 and height 140, fY1 through fY4 are 10, 20, 120 and 130.
            float fY1 = rect.Top + 0.071428575f * rect.Height;   // 1/14
            float fY2 = rect.Top + 0.14285715f * rect.Height;    // 2/14

            float fY3 = rect.Top + 0.85714287f * rect.Height;   // 12/14
            float fY4 = rect.Top + 0.9285714f * rect.Height;    // 13/14

            float fYa1 = fY2, fYa2 = rect.Top;
            float fYb1 = fY3, fYb2 = rect.Bottom;

            // By default the top wave passes fY2 at a quarter of the width and the top edge at
            // three quarters. The bottom wave passes fY3 and then the bottom edge. Both
            // Y-reflected orientations swap each pair, so the waves flip vertically.
            if (m_Orientation == ShapeOrientation.YReflected_ClockWise ||
                m_Orientation == ShapeOrientation.YReflected)
            {
                fYa1 = rect.Top; fYa2 = fY2;
                fYb1 = rect.Bottom; fYb2 = fY3;
            }

            int count = 4;
            System.Drawing.PointF[] pts = new System.Drawing.PointF[count];

            pts[0] = new System.Drawing.PointF(rect.Left, fY1);
            pts[1] = new System.Drawing.PointF(fX1_2, fYa1);
            pts[2] = new System.Drawing.PointF(fX3_4, fYa2);
            pts[3] = new System.Drawing.PointF(rect.Right, fY1);

            // AddCurve draws a cardinal spline through all four points, so the wave's ends sit at
            // fY1 on the left and right edges.
            path.AddCurve(pts);

            pts[0] = new System.Drawing.PointF(rect.Right, fY4);
            pts[1] = new System.Drawing.PointF(fX3_4, fYb1);
            pts[2] = new System.Drawing.PointF(fX1_2, fYb2);
            pts[3] = new System.Drawing.PointF(rect.Left, fY4);

            // The bottom curve runs right to left, so within the same figure a straight segment
            // joins (right, fY1) to (right, fY4). Closing then adds the left side, from (left,
            // fY4) back to (left, fY1).
            path.AddCurve(pts);

            path.CloseAllFigures();
        }
    }
}
