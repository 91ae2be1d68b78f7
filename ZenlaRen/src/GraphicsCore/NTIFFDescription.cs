namespace ZenlaRen.GraphicsCore
{
	using System;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using System.Drawing.Printing;
	using ZenlaRen.Utility;
	using System.Drawing.Imaging;

	/// <summary>
	/// TIFF format description; it keeps the base default of 24 bpp.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class NTIFFDescription : NImageDescription
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NTIFFDescription"/> class.
		/// </summary>
		public NTIFFDescription()
		{
		}

		/// <summary>
		/// Gets the mime type.
		/// </summary>
		/// <returns></returns>
		public override string GetMimeType()
		{
			// The encoder lookup compares mime types exactly and case-sensitively, so this value
			// must match the installed encoder's MimeType as written.
			return "image/tiff";
		}

		/// <summary>
		/// Gets the extension.
		/// </summary>
		/// <returns></returns>
		public override string GetExtension()
		{
			return ".tif";
		}

		/// <summary>
		/// Gets the type of the image.
		/// </summary>
		/// <returns></returns>
		public override ImageType  GetImageType()
		{
			return ImageType.TIFF;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		/// <summary>
		/// Gets the size of this image.
		/// </summary>
		/// <returns></returns>
		public override string GetImageDescription()
		{
			string strToReturn;
			strToReturn = "TIFF [" + base.GetImageDescription() + "]";

			return strToReturn;
		}
	}
}
