namespace ZenlaRen.GraphicsCore
{
	using System;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using System.Drawing.Printing;
	using ZenlaRen.Utility;
	using System.Drawing.Imaging;

	/// <summary>
	/// GIF format description; its constructor sets 8 bpp, which GetPixelFormat turns into 16 bpp
	/// RGB565.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class NGIFDescription : NImageDescription
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NGIFDescription"/> class.
		/// </summary>
		public NGIFDescription()
		{
			m_nBitsPerPixel = 8;
		}

		/// <summary>
		/// Gets the mime type.
		/// </summary>
		/// <returns></returns>
		public override string GetMimeType()
		{
			return "image/gif";
		}

		/// <summary>
		/// Gets the extension.
		/// </summary>
		/// <returns></returns>
		public override string GetExtension()
		{
			return ".gif";
		}

		/// <summary>
		/// Gets the type of the image.
		/// </summary>
		/// <returns></returns>
		public override ImageType  GetImageType()
		{
			return ImageType.GIF;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		/// <summary>
		/// Gets the size of this image.
		/// </summary>
		/// <returns></returns>
		public override string GetImageDescription()
		{
			string strToReturn;
			// For example, 8 bpp gives "GIF [8bpp]".
			strToReturn = "GIF [" + base.GetImageDescription() + "]";

			return strToReturn;
		}

	}
}
