using System;
using System.Drawing;
using System.Windows.Forms;

using ZenlaRen.History;
using ZenlaRen.Utility;
using ZenlaRen.Geometry;

namespace ZenlaRen.Diagram
{
  //! Controls smart paint logic - when to repaint paint all, when to repaint by dirty rect.
  //! Dirty rect means a rect what will be invalidated so it will be repainted
  //! by the next call to OnPaint.
  internal class NSmartPaintController
  {//class beg
    //! When changes come from different sources, they may "accumulate"
    //! their invalidated rects - unless they suspend accumulation.
    [NonSerialized] internal int m_nSuspendAccumulation;

    //! The ambient correction of the invalid rect.
    [NonSerialized] internal SizeF m_AmbientInflate;

    //! The accumulated invalidation rect.
    [NonSerialized] internal NGRectangle m_InvalidRect;

    //! Specifies whether InvalidRect is empty
    [NonSerialized] internal bool m_bEmptyInvalidRect;

    //! Specifies whether paint operation should use SmartPaint or full paint.
    [NonSerialized] internal bool m_bRequestSmartPaint;

    public NSmartPaintController()
    {
      m_nSuspendAccumulation = 0;
      m_InvalidRect = new NGRectangle();
      ResetCorrections();
      Reset();
    }

    //! Invalidate the accumulated rect
    public void Reset()
    {
      m_InvalidRect.RectF = RectangleF.Empty;
      m_bEmptyInvalidRect = true;
      m_bRequestSmartPaint = false;
    }

    //! Reset to the default correction of the invalidated area.
    public void ResetCorrections()
    {
      // A default 10x10 inflate covers rounding errors at the edges of the repaint area.
      m_AmbientInflate = new SizeF(10, 10);
    }

    //! Accumulate rect.
    public void DirectAccumulateRect( RectangleF invalidRect )
    {//DirectAccumulateRect beg
      // Only a rect whose width and height are both zero is ignored. A zero-width line segment
      // with some height is still accumulated. This overload ignores the suspend counter.
      if( invalidRect.Width == 0.0F && invalidRect.Height == 0.0F )
        return;

      if( m_bEmptyInvalidRect )
      {
        m_InvalidRect = new NGRectangle( invalidRect );
        m_bEmptyInvalidRect = false;
      }
      else
        m_InvalidRect.RectF = RectangleF.Union( m_InvalidRect.RectF, invalidRect );
    }//DirectAccumulateRect end

    //! Accumulate rect.
    public void AccumulateRect( NGRectangle invalidRect )
    {//AccumulateRect beg
      // Any nonzero suspend count drops the rect, so suspensions can nest.
      if( m_nSuspendAccumulation != 0 )
        return;

      if( invalidRect.RectF.Width == 0.0F && invalidRect.RectF.Height == 0.0F )
        return;

      if( m_bEmptyInvalidRect )
      {
        // The first rect is copied into a new object rather than kept, so later unions do not
        // change the caller's rectangle.
        m_InvalidRect = new NGRectangle( invalidRect.RectF );
        m_bEmptyInvalidRect = false;
      }
      else
        m_InvalidRect.Union( invalidRect );
    }//AccumulateRect end

    //! Accumulate rect.
    public void AccumulateRect( RectangleF invalidRect )
    {//AccumulateRect beg
      if( m_nSuspendAccumulation != 0 )
        return;

      if( invalidRect.Width == 0.0F && invalidRect.Height == 0.0F )
        return;

      if( m_bEmptyInvalidRect )
      {
        m_InvalidRect.RectF = invalidRect;
        m_bEmptyInvalidRect = false;
      }
      else
        m_InvalidRect.RectF = RectangleF.Union( m_InvalidRect.RectF, invalidRect );
    }//AccumulateRect end

    //! Call this once before repainting. Corrects the invalidation rect considering a lack of precision due to rounding errors.
    //! This is suitable where the thickness of lines is being changed but the wrong repaint happens.
    public void CorrectInvalidRect()
    {//CorrectInvalidareRect beg
      // The empty flag is recomputed from the rect itself before the inflate, so a rect that was
      // never accumulated stays empty and does not trigger a smart paint.
      m_bEmptyInvalidRect = ( m_InvalidRect.RectF.Width == 0.0F && m_InvalidRect.RectF.Height == 0.0F );

      if( m_bEmptyInvalidRect )
        return;

      // Calling this twice inflates the rect twice. It is meant to run once per repaint.
      m_InvalidRect.Inflate( m_AmbientInflate.Width, m_AmbientInflate.Height );

      m_bRequestSmartPaint = true;
    }//CorrectInvalidareRect end

  }//class end
}
