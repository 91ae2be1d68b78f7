namespace ZenlaRen.GraphicsCore
{
	using System;
	using System.IO;
	using System.Xml;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using System.Drawing;
	using ZenlaRen.Utility;
	using System.Drawing.Imaging;
	using ZenlaRen.GraphicsCore;

	/// <summary>
	/// Base description for an output image format, holding the bits-per-pixel setting. Subclasses
	/// supply the mime type, extension and ImageType; the XmlInclude list lets XML serialization
	/// restore any of the shown subclasses through a base-typed reference.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[XmlInclude(typeof(NBitmapDescription))]
	[XmlInclude(typeof(NGIFDescription))]
	[XmlInclude(typeof(NJPEGDescription))]
	[XmlInclude(typeof(NPNGDescription))]
	[XmlInclude(typeof(NTIFFDescription))]
	public class NImageDescription : ICloneable
	{
		protected int m_nBitsPerPixel;

		/// <summary>
		/// Initializes a new instance of the <see cref="NImageDescription"/> class.
		/// </summary>
		public NImageDescription()
		{
			// 24 bpp is the base default; the BMP and GIF constructors replace it with their own
			// value.
			m_nBitsPerPixel = 24;
		}

		/// <summary>
		/// Gets or sets the number of bits per pixel.
		/// </summary>
		[XmlAttribute]
		public int BitsPerPixel
		{
			set
			{
				m_nBitsPerPixel = value;
			}
			get
			{
				return m_nBitsPerPixel;
			}
		}

		/// <summary>
		/// Gets the mime type.
		/// </summary>
		/// <returns></returns>
		public virtual string GetMimeType()
		{
			// An empty mime type matches no installed encoder, so GetImageCodecInfo returns null
			// for a plain base instance.
			return "";
		}

		/// <summary>
		/// Gets the extension.
		/// </summary>
		/// <returns></returns>
		public virtual string GetExtension()
		{
			return "";
		}

		/// <summary>
		/// Gets the type of the image.
		/// </summary>
		/// <returns></returns>
		public virtual ImageType  GetImageType()
		{
			return ImageType.PNG;
		}

		/// <summary>
		/// Creates a copy of the current instance.
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// MemberwiseClone is a shallow copy; every field shown here is a value or an immutable
			// string, so the copy is independent.
			return this.MemberwiseClone();
		}
		protected static string c_sBitsPerPixel = "bitsPerPixel";
		public static string c_sImageType = "imageType";

		[EditorBrowsable(EditorBrowsableState.Never)]
		/// <summary>
		/// Gets the size of this image.
		/// </summary>
		/// <returns>String representing the size of this image.</returns>
		public virtual string GetImageDescription()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// For example, 24 bpp gives "24bpp".
			sb.AppendFormat("{0}bpp", m_nBitsPerPixel);
			return sb.ToString();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		/// <summary>
		/// Creates an image description using the given ImageType
		/// </summary>
		/// <param name="imageType"></param>
		/// <returns></returns>
		public static NImageDescription CreateImageDescription(ImageType imageType)
		{
			NImageDescription description;

			// Any value not listed falls back to PNG, so the result is never null.
			switch(imageType)
			{
				case ImageType.BMP:
					description = new NBitmapDescription();
					break;
				case ImageType.JPEG:
					description = new NJPEGDescription();
					break;
				case ImageType.GIF:
					description = new NGIFDescription();
					break;
				case ImageType.TIFF: 
					description = new NTIFFDescription();
					break;
				case ImageType.PNG: 
					description = new NPNGDescription();
					break;
				default:
					description = new NPNGDescription();
					break;
			}
			return description;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		/// <summary>
		/// Save this image to a file
		/// </summary>
		/// <param name="bitmap">The bitmap to convert and save</param>
		/// <param name="sFullFileName">Path to save the image to. Extension must comply with ImageType enum.</param>
		public virtual void SaveImage(Bitmap bitmap, string sFullFileName)
		{
			// Saves with the format for GetImageType alone, without encoder parameters; the file
			// extension is not checked against the format.
			bitmap.Save(sFullFileName, ImageFormatFromImageType( this.GetImageType()));
			return ;
		}

		private System.Drawing.Imaging.ImageFormat ImageFormatFromImageType( ImageType nImageType)
		{
			// PNG is the fallback for any ImageType not listed below.
			System.Drawing.Imaging.ImageFormat imageFormat = System.Drawing.Imaging.ImageFormat.Png;
			switch(nImageType)
			{
				case ImageType.BMP:
					imageFormat = System.Drawing.Imaging.ImageFormat.Bmp;
					break;
				case ImageType.JPEG:
					imageFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
					break;
				case ImageType.PNG:
					imageFormat = System.Drawing.Imaging.ImageFormat.Png;
					break;
				case ImageType.GIF:
					imageFormat = System.Drawing.Imaging.ImageFormat.Gif;
					break;
				case ImageType.TIFF:
					imageFormat = System.Drawing.Imaging.ImageFormat.Tiff;
					break;
			}			
			return imageFormat;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		/// <summary>
		/// Writes the bitmap to an output stream.
		/// </summary>
		/// <param name="bitmap">The bitmap.</param>
		/// <param name="outputStream">The output stream.</param>
		public virtual void StreamImage(Bitmap bitmap, System.IO.Stream outputStream)
		{
			System.Drawing.Imaging.ImageCodecInfo imageCodecInfo = this.GetImageCodecInfo();
			// If GetImageCodecInfo found no encoder for the mime type, the codec passed here is
			// null and Save fails.
			bitmap.Save(outputStream, imageCodecInfo, this.GetEncoderParameters(imageCodecInfo));
			return;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		/// <summary>
		/// Returns a set of encoder parameters, given the current properties of this file format description.
		/// </summary>
		/// <param name="imageCodecInfo">The image codec info.</param>
		/// <returns></returns>
		public virtual System.Drawing.Imaging.EncoderParameters GetEncoderParameters(System.Drawing.Imaging.ImageCodecInfo imageCodecInfo)
		{
			return null;
		}
		/// <summary>
		/// Support for the GetEncoderParameters call.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual System.Drawing.Imaging.ImageCodecInfo GetImageCodecInfo()
		{
			string imageMimeType = this.GetMimeType();
			System.Drawing.Imaging.ImageCodecInfo[] imageCodecInfos = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();

			// Mime types are compared exactly and case-sensitively, so the string each subclass
			// returns must match the encoder's MimeType as written.
			foreach(System.Drawing.Imaging.ImageCodecInfo infoIt in imageCodecInfos)
			{
				if (infoIt.MimeType == imageMimeType)
					return infoIt;
			}
			return null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal virtual PixelFormat GetPixelFormat()
		{
			PixelFormat pixelFormat ;
			// Depths of 1, 4 and 8 all map to 16 bpp RGB565, so no indexed format is ever
			// produced. Any value not listed gives 24 bpp.
			switch (m_nBitsPerPixel)
			{				
				case 1: pixelFormat = PixelFormat.Format16bppRgb565;
					break;
				case 4: pixelFormat = PixelFormat.Format16bppRgb565;
					break;
				case 8: pixelFormat = PixelFormat.Format16bppRgb565;
					break;
				case 16: pixelFormat = PixelFormat.Format16bppRgb565;
					break;
				case 24: pixelFormat = PixelFormat.Format24bppRgb;
					break;
				case 32: pixelFormat = PixelFormat.Format32bppRgb;
					break;
				default: pixelFormat = PixelFormat.Format24bppRgb;
					break;
			}
			return pixelFormat;
		}


	}
}
