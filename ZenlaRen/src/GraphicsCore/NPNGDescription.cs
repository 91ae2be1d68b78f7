namespace ZenlaRen.GraphicsCore
{
	using System;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using ZenlaRen.Utility;

	/// <summary>
	/// PNG format description; it keeps the base default of 24 bpp.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class NPNGDescription : NImageDescription
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NPNGDescription"/> class.
		/// </summary>
		public NPNGDescription()
		{
		}

		/// <summary>
		/// Gets the mime type.
		/// </summary>
		/// <returns></returns>
		public override string GetMimeType()
		{
			return "image/png";
		}

		/// <summary>
		/// Gets the extension.
		/// </summary>
		/// <returns></returns>
		public override string GetExtension()
		{
			return ".png";
		}

		/// <summary>
		/// Gets the type of the image.
		/// </summary>
		/// <returns></returns>
		public override ImageType  GetImageType()
		{
			return ImageType.PNG;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		/// <summary>
		/// Gets the size of this image.
		/// </summary>
		/// <returns></returns>
		public override string GetImageDescription()
		{
			string strToReturn;
			// For example, 24 bpp gives "PNG [24bpp]".
			strToReturn = "PNG [" + base.GetImageDescription() + "]";

			return strToReturn;
		}
	}
}
