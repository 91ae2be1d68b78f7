/*
 * A selector panel that draws a gradient preview of one style and variant, building its bitmap on
 * request from the stored colors.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Standard
{
	internal class NGradientPanel : NBitmapPanel
	{
		#region Fields
		protected GradientStyle m_nGradientStyle;
		protected GradientVariant m_nGradientVariant;
		protected Color m_BeginColor;
		protected Color m_EndColor;
		#endregion

		#region Constructor and destructor
		public NGradientPanel(NImageSelector imageSelector, int nDistanceFromBorder, GradientStyle gradientStyle, 
				GradientVariant gradientVariant, Color beginColor, Color endColor) 
				: base(imageSelector, nDistanceFromBorder)
		{
			m_nGradientStyle = gradientStyle;
			m_nGradientVariant = gradientVariant;
			m_BeginColor = beginColor;
			m_EndColor = endColor;
		}
		#endregion

		#region Protected methods
		protected override void OnRequestBitmap(System.Drawing.Size szBitmapSize)
		{
			if (m_Bitmap != null)
				m_Bitmap.Dispose();

			NGradientFill gradient;

			// The translucent preview is used only when the alpha channel is enabled and at least
			// one color has alpha below 255; otherwise both colors are forced opaque.
			if (m_bEnableAlphaChannel)
			{
				// maskable with alpha channel
				if (m_BeginColor.A != 255 || m_EndColor.A != 255)
				{
					gradient = new NGradientFill(m_nGradientStyle, m_nGradientVariant, m_BeginColor, m_EndColor); 
					m_Bitmap = gradient.CreatePreviewBitmap(szBitmapSize, true);
					return;
				}
			}
			// not maskable or no alpha channel support
			gradient = new NGradientFill(m_nGradientStyle, m_nGradientVariant, Color.FromArgb(255, m_BeginColor), 
				Color.FromArgb(255, m_EndColor)); 

			m_Bitmap = (Bitmap)gradient.GetBitmap(szBitmapSize, PixelFormat.Format32bppArgb);
		}
		#endregion

		#region ICloneable Members
		public override object Clone()
		{
			NGradientPanel panel = (NGradientPanel)this.MemberwiseClone();

			// MemberwiseClone copies the Bitmap reference; clearing it stops the copy from sharing
			// the original's bitmap and from later disposing it in OnRequestBitmap.
			if (panel.m_Bitmap != null)
				panel.m_Bitmap = null;

			return panel;
		}
		#endregion
		#region Public Methods
		public override void SetAlpha(int nAlpha)
		{
			// For example, SetAlpha(128) turns an opaque red into (128, 255, 0, 0), so the next
			// bitmap takes the translucent path if the alpha channel is enabled.
			m_BeginColor = Color.FromArgb(nAlpha, m_BeginColor);
			m_EndColor = Color.FromArgb(nAlpha, m_EndColor);
			Clear();
		}
		#endregion
	}
}
