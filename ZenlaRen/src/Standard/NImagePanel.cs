using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Panel of the image gallery showing an image file scaled into its paint rectangle, with the
	/// alias shown for it and whether it is kept in the stored gallery.
	/// </summary>
	internal class NImagePanel : NBitmapPanel
	{
		protected string m_sFileName;
		protected string m_sAlias;
		protected bool m_bStoreInGallery;

		public NImagePanel(NImageSelector imageSelector, int nDistanceFromBorder, string sFileName, string sAlias, bool bStoreInGallery)
			: base(imageSelector, nDistanceFromBorder)
		{
			m_sFileName = sFileName;
			m_sAlias = sAlias;
			m_bStoreInGallery = bStoreInGallery;
		}

		public string FileName
		{
			get { return m_sFileName; }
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

		/// <summary>
		/// Loads the file and scales it to the requested size; a file that cannot be read leaves
		/// the panel without a bitmap, so only its outline is drawn.
		/// </summary>
		protected override void OnRequestBitmap(Size szBitmapSize)
		{
			Clear();
			if (szBitmapSize.Width <= 0 || szBitmapSize.Height <= 0)
				return;
			try
			{
				using (Image image = Image.FromFile(m_sFileName))
				{
					Bitmap bitmap = new Bitmap(szBitmapSize.Width, szBitmapSize.Height, PixelFormat.Format32bppArgb);
					using (Graphics g = Graphics.FromImage(bitmap))
					{
						g.DrawImage(image, new Rectangle(0, 0, szBitmapSize.Width, szBitmapSize.Height));
					}
					m_Bitmap = bitmap;
				}
			}
			catch (Exception)
			{
				m_Bitmap = null;
			}
		}
	}
}
