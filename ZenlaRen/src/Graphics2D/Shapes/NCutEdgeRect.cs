/*
 * Draws a rectangle with all four corners cut off at 45 degrees, with the cut sized as a
 * percentage of the shorter side. The GDI render methods and GeneratePaths fall back to a plain
 * rectangle at zero percent. Otherwise they share GetPath, which takes the cut length from
 * CalcEdgeRectSize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D.Shapes
{
   /// <summary>
   /// 
   /// /// 
   /// see also: NRotatableShape
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Never)]
   // ReSharper disable once InconsistentNaming
   public class NCutEdgeRect : NRotatableShape
   {
      /// <summary>
      /// Cut size in percent, 25 by default. CalcEdgeRectSize treats values above 50 as 50, the
      /// point where the cuts on the shorter sides meet.
      /// </summary>
      public float m_fEdgePercent;

      [EditorBrowsable(EditorBrowsableState.Never)]
      public NCutEdgeRect(NGraphicsDeviceGDI device)
         : base(device)
      {
         m_fEdgePercent = 25.0f;
      }

      protected internal override void RenderFilling(ref NPaintInfo pi)
      {
         if (m_fEdgePercent == 0)
         {
            m_pDevice.m_Graphics.FillRectangle(pi.PaintBrush, m_Rect);
            return;
         }

         using (var path = new GraphicsPath())
         {
            GetPath(path, m_Rect);
            m_pDevice.m_Graphics.FillPath(pi.PaintBrush, path);
         }
      }

      protected internal override void RenderLines()
      {
         if (m_fEdgePercent == 0)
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

      [EditorBrowsable(EditorBrowsableState.Never)]
      public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
      {
         arrPaths.Prepare(1);

         // An empty rectangle leaves the prepared path empty.
         if (rect.Width == 0 || rect.Height == 0)
            return;

         if (m_fEdgePercent == 0)
         {
            arrPaths[0].AddRectangle(rect);
            return;
         }

         GetPath(arrPaths[0], rect);
      }

      #region utility/internal

      private void GetPath(GraphicsPath path, RectangleF rect)
      {
         // Each corner cut is half of CalcEdgeRectSize along both axes. For a 200 by 80 rectangle
         // at 25 percent the span is 80 * 0.5 = 40, so each cut is 20. At 50 percent each cut is
         // 40, and the cuts on the 80-high sides meet in the middle.
         float fSize = 0.5f * this.CalcEdgeRectSize(rect.Width, rect.Height);

         float fLeftRight = rect.X + fSize;
         float fRightLeft = rect.Right - fSize;
         float fTopBottom = rect.Y + fSize;
         float fBottomTop = rect.Bottom - fSize;

         // Lines run bottom right, bottom left, top left, top right. The path joins them into the
         // straight edges, and CloseAllFigures adds the right side.
         path.AddLine(rect.Right, fBottomTop, fRightLeft, rect.Bottom);
         path.AddLine(fLeftRight, rect.Bottom, rect.Left, fBottomTop);
         path.AddLine(rect.Left, fTopBottom, fLeftRight, rect.Top);
         path.AddLine(fRightLeft, rect.Top, rect.Right, fTopBottom);
         path.CloseAllFigures();
      }

      /// <summary>
      /// Returns the full cut span, scaling the shorter side from zero at 0 percent up to its whole
      /// length at 50 percent and beyond.
      /// </summary>
      internal float CalcEdgeRectSize(float fWidth, float fHeight)
      {
         float fPercent = Math.Min(50, m_fEdgePercent);
         return Math.Min(fWidth, fHeight) * (fPercent / 50);
      }

      #endregion
   }

}
