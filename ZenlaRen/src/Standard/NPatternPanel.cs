/*
 * Renders one hatch-pattern swatch for the selector, rebuilding its bitmap on request from the
 * stored pattern type and its two colors.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using ZenlaRen;
using ZenlaRen.Graphics2D;
using ZenlaRen.GraphicsCore;


namespace ZenlaRen.Standard
{
	internal class NPatternPanel : NBitmapPanel
	{
		protected HatchStyle m_nPatternType;
		protected Color m_BeginColor;
		protected Color m_EndColor;

		public NPatternPanel( NImageSelector imageSelector, 
			int nDistanceFromBorder, HatchStyle nPatternType, Color beginColor, Color endColor ) :
			base( imageSelector, nDistanceFromBorder )
		{
			m_nPatternType = nPatternType;
			m_BeginColor = beginColor;
			m_EndColor = endColor;
		}

		protected override void OnRequestBitmap( Size szBitmapSize )
		{
			if( m_Bitmap != null )
				m_Bitmap.Dispose();
			// The preview path is taken only when the alpha channel is enabled and at least one
			// color is not fully opaque; otherwise both colors are forced to alpha 255 and drawn
			// into a 32-bit ARGB bitmap.
			if( m_bEnableAlphaChannel && (m_BeginColor.A != 255 || m_EndColor.A != 255) )
			{
				NPatternFill pattern = new
					NPatternFill( m_nPatternType, m_BeginColor, m_EndColor );
				m_Bitmap = pattern.CreatePreviewBitmap( szBitmapSize, false );
			}
			else
			{
				NPatternFill pattern = new NPatternFill( m_nPatternType, 
					Color.FromArgb(255,m_BeginColor), Color.FromArgb(255,m_EndColor) );
				m_Bitmap = pattern.GetBitmap(szBitmapSize, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			}
		}

		public override object Clone()
		{
			NPatternPanel clone;

			clone = (NPatternPanel)this.MemberwiseClone();
			// The memberwise copy would otherwise point at this panel's bitmap, so the clone
			// starts without one.
			if( clone.m_Bitmap != null )
				clone.m_Bitmap = null;
			return clone;
		}

		public override void SetAlpha( int nAlpha )
		{
			m_BeginColor = Color.FromArgb( nAlpha, m_BeginColor );
			m_EndColor = Color.FromArgb( nAlpha, m_EndColor );
			Clear();
		}
	}
}
