/*
 * Builds the closed star outline shared by the n-gram subclasses. CreateNGramPath places the outer
 * tips on the ellipse inscribed in the given rectangle and the inner corners on a smaller ellipse
 * with radii fInnerRX and fInnerRY. It then joins tip, inner corner, next tip all the way around.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D.Shapes
{
   /// <summary>
   /// base class for n-gram shapes
   /// /// 
   /// see also: NPentagram, NHexagram, NOctagram
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Never)]
   // ReSharper disable once InconsistentNaming
   public class NBaseNGram : NAsymmetricShape
   {
      public NBaseNGram(NGraphicsDeviceGDI device)
         : base(device)
      { }

      protected void CreateNGramPath(GraphicsPath path, ref RectangleF rect, ref NGramInfo info)
      {
         int i;
         float a;

         float width = rect.Width / 2;
         float height = rect.Height / 2;
         float centerX = rect.Left + width;
         float centerY = rect.Top + height;

         // ra is the angle in radians between neighbouring tips and ri is half of it, so each
         // inner corner sits midway between two tips; for a count of 5, ra is 72 degrees and ri 36
         // degrees.
         float ra = (float)(2 * Math.PI / info.nEdgeCount);
         float ri = (float)(Math.PI / info.nEdgeCount);

         PointF[] pts = new PointF[info.nEdgeCount];
         PointF[] ptsInner = new PointF[info.nEdgeCount];

         for (i = 0; i < info.nEdgeCount; ++i)
         {
            // Angles start at fStartAngle and grow in the positive direction, which on a y-down
            // surface runs clockwise.
            a = info.fStartAngle + i * ra;

            // Coordinates are rounded to one decimal place before they go into the path.
            pts[i].X = (float)Math.Round(centerX + Math.Cos(a) * width, 1);
            pts[i].Y = (float)Math.Round(centerY + Math.Sin(a) * height, 1);

            a += ri;

            ptsInner[i].X = (float)Math.Round(centerX + Math.Cos(a) * info.fInnerRX, 1);
            ptsInner[i].Y = (float)Math.Round(centerY + Math.Sin(a) * info.fInnerRY, 1);
         }

         // The loop stops one short so it never reads pts[i + 1] past the end. Afterwards i is
         // nEdgeCount - 1, the next line adds the last tip's edge to its inner corner, and
         // CloseAllFigures draws the final edge back to the first tip.
         for (i = 0; i < info.nEdgeCount - 1; ++i)
         {
            path.AddLine(pts[i], ptsInner[i]);
            path.AddLine(ptsInner[i], pts[i + 1]);
         }
         path.AddLine(pts[i], ptsInner[i]);

         path.CloseAllFigures();
      }

   }

}
