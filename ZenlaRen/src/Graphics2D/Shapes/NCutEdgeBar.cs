/*
 * Draws a bar whose left and right corners are cut off diagonally on the bottom, the top or both,
 * with the cut length taken as a percentage of the width. Each render method and GeneratePaths
 * first checks for a zero percentage or both cuts switched off and in that case uses a plain
 * rectangle. Otherwise GetPath builds the cut outline. The three public fields are read on every
 * call, so changing them affects the next render.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D.Shapes
{
   /// <summary>
   ///  renders a rectangle with both cut-out left and right edges.
   ///  inner height of the shape is not shortened by the part of the cut-out.
   ///  The cutting percent can be adjusted by m_fEdgePercent.
   /// /// 
   /// see also: NAsymmetricShape, NRotatableShape
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Never)]
   // ReSharper disable once InconsistentNaming
   public class NCutEdgeBar : NRotatableShape
   {
      /// <summary>
      /// m_bHasTopEdge and m_bHasBottomEdge switch the cuts on the top corners and the bottom
      /// corners on or off; both are on by default.
      /// </summary>
      public bool m_bHasTopEdge;
      public bool m_bHasBottomEdge;
      /// <summary>
      /// Cut length in percent of the bar width, 25 by default. GetPath caps it at 50, where the
      /// two cuts on one edge meet in the middle.
      /// </summary>
      public float m_fEdgePercent;

      [EditorBrowsable(EditorBrowsableState.Never)]
      public NCutEdgeBar(NGraphicsDeviceGDI device)
         : base(device)
      {
         m_fEdgePercent = 25.0f;
         m_bHasTopEdge = true;
         m_bHasBottomEdge = true;
      }

      protected internal override void RenderFilling(ref NPaintInfo pi)
      {
         // The same plain-rectangle condition appears in all three render methods and in
         // GeneratePaths; keep the four copies in step.
         if (m_fEdgePercent == 0 || (!m_bHasTopEdge && !m_bHasBottomEdge))
         {
            m_pDevice.m_Graphics.FillRectangle(pi.PaintBrush, m_Rect);
            return;
         }

         // GetPath only fills the path; this method owns it, and the path is disposed right after
         // drawing.
         using (var path = new GraphicsPath())
         {
            GetPath(path, m_Rect);
            m_pDevice.m_Graphics.FillPath(pi.PaintBrush, path);
         }
      }

      protected internal override void RenderLines()
      {
         if (m_fEdgePercent == 0 || (!m_bHasTopEdge && !m_bHasBottomEdge))
         {
            m_pDevice.m_Graphics.DrawRectangle(m_pDevice.m_ActivePen.PrimaryPen, m_Rect.X, m_Rect.Y, m_Rect.Width, m_Rect.Height);
            return;
         }

         using (var path = new GraphicsPath())
         {
            GetPath(path, m_Rect);
            m_pDevice.m_Graphics.DrawPath(m_pDevice.m_ActivePen.PrimaryPen, path);
         }
      }

      protected internal override void RenderFillingSVG(ref NPaintInfo pi)
      {
         if (m_fEdgePercent == 0 || (!m_bHasTopEdge && !m_bHasBottomEdge))
         {
            m_pDevice.m_GraphicsSVG.DrawRectangle(m_Rect.X, m_Rect.Y, m_Rect.Width, m_Rect.Height);
            return;
         }

         using (var path = new GraphicsPath())
         {
            GetPath(path, m_Rect);
            m_pDevice.m_GraphicsSVG.DrawPath(path);
         }
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
      {
         arrPaths.Prepare(1);

         // An empty rectangle leaves the prepared path empty instead of adding a degenerate
         // figure.
         if (rect.Width == 0 || rect.Height == 0)
            return;

         if (m_fEdgePercent == 0 || (!m_bHasTopEdge && !m_bHasBottomEdge))
         {
            arrPaths[0].AddRectangle(rect);
            return;
         }

         GetPath(arrPaths[0], rect);
      }

      #region utility/internal

      private void GetPath(GraphicsPath path, RectangleF rect)
      {
         // Horizontal cut length: a width of 200 at 25 percent gives 50, and at 80 percent the cap
         // gives 100, half the width.
         float fSizeH = (rect.Width * Math.Min(m_fEdgePercent, 50) / 100);
         // The vertical cut equals the horizontal one, giving 45-degree corners, or is zero on a
         // side that has no cut.
         float fSizeVT = m_bHasTopEdge ? fSizeH : 0;
         float fSizeVB = m_bHasBottomEdge ? fSizeH : 0;

         // Cuts taller than the bar are shrunk to fit: a single cut takes the full height, and two
         // cuts take half each. For example, width 200 at 25 percent with height 60 would need 50
         // + 50 = 100 > 60, so each becomes 30 while fSizeH stays 50, and the corners are no
         // longer 45 degrees.
         if ((fSizeVT + fSizeVB) > rect.Height)
         {
            if (fSizeVT == 0)
               fSizeVB = rect.Height;
            else if (fSizeVB == 0)
               fSizeVT = rect.Height;
            else
               fSizeVB = fSizeVT = rect.Height / 2;
         }

         float left = rect.Left;
         float right = rect.Right;
         float top = rect.Top;
         float bottom = rect.Bottom;

         float fInnerLeft = left + fSizeH;
         float fInnerRight = right - fSizeH;
         float fInnerTop = top + fSizeVT;
         float fInnerBottom = bottom - fSizeVB;

         // Segments are added bottom right, bottom left, top left, top right. GraphicsPath joins
         // consecutive lines within a figure, so the straight edges between the cuts come from
         // these joins, and CloseAllFigures adds the last side.
         if (m_bHasBottomEdge)
         {
            path.AddLine(right, fInnerBottom, fInnerRight, bottom);
            path.AddLine(fInnerLeft, bottom, left, fInnerBottom);
         }
         else
         {
            // Without bottom cuts, the bottom is one full-width line drawn right to left, keeping
            // the same direction of travel as the cut version.
            path.AddLine(right, bottom, left, bottom);
         }

         if (m_bHasTopEdge)
         {
            path.AddLine(left, fInnerTop, fInnerLeft, top);
            path.AddLine(fInnerRight, top, right, fInnerTop);
         }
         else
         {
            path.AddLine(left, top, right, top);
         }
         
         path.CloseAllFigures();
      }

      #endregion
   }

}
