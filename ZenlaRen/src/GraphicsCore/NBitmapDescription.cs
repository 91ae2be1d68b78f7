namespace ZenlaRen.GraphicsCore
{
	using System;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using System.Drawing.Printing;
	using ZenlaRen.Utility;
	using System.Drawing.Imaging;

	/// <summary>
	/// BMP format description; its constructor sets 4 bpp, which GetPixelFormat turns into 16 bpp
	/// RGB565.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class NBitmapDescription : NImageDescription
	{		
		/// <summary>
		/// Initializes a new instance of the <see cref="NBitmapDescription"/> class.
		/// </summary>
		public NBitmapDescription()
		{
			m_nBitsPerPixel = 4;
		}

		/// <summary>
		/// Gets the mime type.
		/// </summary>
		/// <returns></returns>
		public override string GetMimeType()
		{
			return "image/bmp";
		}

		/// <summary>
		/// Gets the extension.
		/// </summary>
		/// <returns></returns>
		public override string GetExtension()
		{
			return ".bmp";
		}

		/// <summary>
		/// Gets the type of the image.
		/// </summary>
		/// <returns></returns>
		public override ImageType  GetImageType()
		{
			return ImageType.BMP;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		/// <summary>
		/// Gets the size of this image.
		/// </summary>
		/// <returns></returns>
		public override string GetImageDescription()
		{
			string strToReturn;
			// For example, 4 bpp gives "Bitmap [4bpp]".
			strToReturn = "Bitmap [" + base.GetImageDescription() + "]";

			return strToReturn;
		}

	}
}
