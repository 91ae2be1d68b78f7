/*
 * Outlines three stacked pages. One closed path traces the stepped silhouette with a spline
 * bottom. Two open paths draw the top and right edges of the front and middle pages where they
 * overlap the pages behind.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D.Shapes
{
    internal class NMultiDocument : NAsymmetricShape
    {
        #region Constructors
        public NMultiDocument(NGraphicsDeviceGDI device)
            : base(device)
        {
        }
        #endregion

        public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
        {
            // With an 80x80 rectangle at the origin these give l 10, L 20, r 60, R 70, t 10, T 20,
            // b 60 and B 70. The front, middle and back pages then span x 0..60, 10..70, 20..80
            // and y 20..80, 10..70, 0..60.
            float l = (float)(rect.Left + 0.125f * rect.Width);
            float L = (float)(rect.Left + 0.25f * rect.Width);
            float r = (float)(rect.Left + 0.75f * rect.Width);
            float R = (float)(rect.Left + 0.875f * rect.Width);
            float t = (float)(rect.Top + 0.125f * rect.Height);
            float T = (float)(rect.Top + 0.25f * rect.Height);
            float b = (float)(rect.Top + 0.75f * rect.Height);
            float B = (float)(rect.Top + 0.875f * rect.Height);

            float ca = (float)(rect.Left + 0.5625f * rect.Width);
            float ra = (float)(rect.Left + 0.1875f * rect.Width);
            // tcb equals B, and the spline heights are offsets below it. In the 80x80 example ta
            // is 75.5, ba 71.5 and tb 79.5.
            float tcb = rect.Top + 0.875f*rect.Height;
            float ta = (float)(tcb + 0.06875f * rect.Height);
            float ba = (float)(tcb + 0.01875f * rect.Height);
            float tb = (float)(tcb + 0.11875f * rect.Height);

            PointF[] curve = new PointF[4];
            curve[0] = new PointF(r, ta);
            curve[1] = new PointF(ca, ba);
            curve[2] = new PointF(ra, tb);
            curve[3] = new PointF(rect.Left, ta);

            PointF[] pts = new PointF[11];
            // The polyline starts on the spline's last point, so the outline continues from the
            // spline without a gap. Closing then runs from (r,B) down to the spline's start at
            // (r,ta).
            pts[0] = curve[3];
            pts[1] = new PointF(rect.Left, T);
            pts[2] = new PointF(l, T);
            pts[3] = new PointF(l, t);
            pts[4] = new PointF(L, t);
            pts[5] = new PointF(L, rect.Top);
            pts[6] = new PointF(rect.Right, rect.Top);
            pts[7] = new PointF(rect.Right, b);
            pts[8] = new PointF(R, b);
            pts[9] = new PointF(R, B);
            pts[10] = new PointF(r, B);

            PointF[] pt0 = new PointF[3];
            pt0[0] = new PointF(l, T);
            pt0[1] = new PointF(r, T);
            pt0[2] = new PointF(r, B);

            PointF[] pt1 = new PointF[3];
            pt1[0] = new PointF(L, t);
            pt1[1] = new PointF(R, t);
            pt1[2] = new PointF(R, b);

            arrPaths.Prepare(3);
            GraphicsPath path = arrPaths[0];

            path.AddCurve(curve);
            path.AddLines(pts);
            path.CloseAllFigures();
            
            arrPaths[1].AddLines(pt0);
            arrPaths[2].AddLines(pt1);
        }
    }
}
