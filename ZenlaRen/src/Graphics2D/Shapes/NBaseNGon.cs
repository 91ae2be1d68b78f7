/*
 * Builds closed regular-polygon outlines for derived shapes. It spreads a vertex count evenly,
 * starting at a given angle, around the ellipse inscribed in the bounding rectangle, so each
 * polygon stretches with the rectangle.
 */
using System;
using System.Drawing.Drawing2D;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D.Shapes
{
    /// <summary>
    /// Base class for shapes wish need to draw n-gons
    /// </summary>
    internal class NBaseNGon : NAsymmetricShape
    {
        #region Constructors
        public NBaseNGon(NGraphicsDeviceGDI device)
            : base(device)
        {
        }
        #endregion


        #region internal helper functions
        protected struct NGonInfo
        {
            internal int nEdgeCount;
            internal float fStartAngle;
        }


        protected void CreateNGonPath(GraphicsPath path, ref System.Drawing.RectangleF rect, ref NGonInfo info)
        {
            float a;
            float rx = rect.Width / 2f;
            float ry = rect.Height / 2f;
            float cx = rect.X + rx;
            float cy = rect.Y + ry;

            // Vertex i sits at fStartAngle + i*2π/n radians. For a 0,0,100,60 rectangle with six
            // edges, vertex 0 is (100,30) and vertex 1 is (75,55.98). GDI+ y grows downward, so
            // the vertices advance clockwise on screen.
            float step = (float)(2 * Math.PI / info.nEdgeCount);
            System.Drawing.PointF[] pts = new System.Drawing.PointF[info.nEdgeCount];

            for (int i = 0; i < info.nEdgeCount; i++)
            {
                a = info.fStartAngle + i * step;
                pts[i].X = cx + (float)Math.Cos(a) * rx;
                pts[i].Y = cy + (float)Math.Sin(a) * ry;
            }
            path.AddLines(pts);
            path.CloseAllFigures();
        }

        #endregion

    }
}
