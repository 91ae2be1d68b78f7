using System;
using System.Drawing;
using System.Drawing.Imaging;

using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Panel showing an advanced gradient, with the alias shown for it and whether it is kept in
	/// the stored gallery.
	/// </summary>
	internal class NAdvancedGradientPanel : NBitmapPanel
	{
		protected NAdvancedGradientFill m_AdvancedGradient;
		protected string m_sAlias;
		protected bool m_bStoreInGallery;

		public NAdvancedGradientPanel(NImageSelector imageSelector, int nDistanceFromBorder, NAdvancedGradientFill advancedGradient)
			: base(imageSelector, nDistanceFromBorder)
		{
			m_AdvancedGradient = advancedGradient;
			m_sAlias = "";
			m_bStoreInGallery = false;
		}

		/// <summary>
		/// Setting a new gradient drops the cached bitmap so the panel is drawn again.
		/// </summary>
		public NAdvancedGradientFill AdvancedGradientDescription
		{
			get { return m_AdvancedGradient; }
			set
			{
				m_AdvancedGradient = value;
				Clear();
				Invalidate();
			}
		}

		public string Alias
		{
			get { return m_sAlias; }
			set { m_sAlias = value; }
		}

		public bool StoreInGallery
		{
			get { return m_bStoreInGallery; }
			set { m_bStoreInGallery = value; }
		}

		protected override void OnRequestBitmap(Size szBitmapSize)
		{
			Clear();
			if (m_AdvancedGradient == null || szBitmapSize.Width <= 0 || szBitmapSize.Height <= 0)
				return;

			// With the alpha channel enabled a translucent gradient is shown over a checkerboard.
			if (m_bEnableAlphaChannel)
				m_Bitmap = m_AdvancedGradient.CreatePreviewBitmap(szBitmapSize, false);
			else
				m_Bitmap = m_AdvancedGradient.GetBitmap(szBitmapSize, PixelFormat.Format32bppArgb);
		}

		/// <summary>
		/// The clone gets its own copy of the gradient and draws its own bitmap, so the alpha set
		/// on a preview copy does not change the gallery panel.
		/// </summary>
		public override object Clone()
		{
			NAdvancedGradientPanel panel = (NAdvancedGradientPanel)MemberwiseClone();
			panel.m_Bitmap = null;
			if (m_AdvancedGradient != null)
				panel.m_AdvancedGradient = (NAdvancedGradientFill)m_AdvancedGradient.Clone();
			return panel;
		}

		/// <summary>
		/// Applies one alpha to the background and every point colour and redraws.
		/// </summary>
		public override void SetAlpha(int nAlpha)
		{
			if (m_AdvancedGradient == null)
				return;
			m_AdvancedGradient.BackgroundColor = Color.FromArgb(nAlpha, m_AdvancedGradient.BackgroundColor);
			foreach (NAdvancedGradientPoint point in m_AdvancedGradient.Points)
			{
				point.Color = Color.FromArgb(nAlpha, point.Color);
			}
			Clear();
		}
	}
}
