namespace ZenlaRen.GraphicsCore
{
	using System;
	using System.Xml;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using System.Drawing;
	using ZenlaRen.Utility;

	/// <summary>
	/// JPEG format description. It is the only one that passes encoder parameters, here a quality
	/// value that defaults to 100.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class NJPEGDescription : NImageDescription
	{
		protected int m_nQuality;

		/// <summary>
		/// Initializes a new instance of the <see cref="NJPEGDescription"/> class.
		/// </summary>
		public NJPEGDescription()
		{
			m_nQuality = NJPEGDescription.c_nDefaultQuality;
		}

		/// <summary>
		/// Gets or sets the quality. Jpeg only
		/// </summary>
		/// <value>The quality.</value>
		[XmlAttribute]
		public int Quality
		{
			set
			{
				// No range check is done here; the value goes unchanged to the encoder's Quality
				// parameter.
				m_nQuality = value;

				return;
			}
			get
			{
				return m_nQuality;
			}
		}

		/// <summary>
		/// Gets the mime type.
		/// </summary>
		/// <returns></returns>
		public override string GetMimeType()
		{
			return "image/jpeg";
		}

		/// <summary>
		/// Gets the extension.
		/// </summary>
		/// <returns></returns>
		public override string GetExtension()
		{
			return ".jpg";
		}

		/// <summary>
		/// Gets the type of the image.
		/// </summary>
		/// <returns></returns>
		public override ImageType  GetImageType()
		{
			return ImageType.JPEG;
		}


		protected static string c_sQuality = "quality";
		protected static int c_nDefaultQuality = 100;

		[EditorBrowsable(EditorBrowsableState.Never)]
		/// <summary>
		/// Gets the size of this image.
		/// </summary>
		/// <returns></returns>
		public override string GetImageDescription()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// For example, quality 100 at 24 bpp gives "JPEG [Quality: 100, 24bpp]".
			sb.AppendFormat("JPEG [Quality: {0}, ", m_nQuality);
			sb.Append( base.GetImageDescription());
			sb.Append("]");
			return sb.ToString();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		/// <summary>
		/// Save this image to a file
		/// </summary>
		/// <param name="bitmap">The bitmap to convert and save</param>
		/// <param name="sFullFileName">Path to save the image to. Extension must comply with ImageType enum.</param>
		public override void SaveImage(Bitmap bitmap, string sFullFileName)
		{
			System.Drawing.Imaging.ImageCodecInfo imageCodecInfo = this.GetImageCodecInfo();
			System.Drawing.Imaging.EncoderParameters parameters = this.GetEncoderParameters(imageCodecInfo);
			// The parameters are disposed only after Save returns; if Save throws, they are not
			// disposed.
			bitmap.Save(sFullFileName, imageCodecInfo, parameters);
			if (parameters!=null)
				parameters.Dispose();
			return;
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		/// <summary>
		/// Writes the bitmap to an output stream.
		/// </summary>
		/// <param name="bitmap">The bitmap.</param>
		/// <param name="outputStream">The output stream.</param>
		public override void StreamImage(Bitmap bitmap, System.IO.Stream outputStream)
		{
			System.Drawing.Imaging.ImageCodecInfo imageCodecInfo = this.GetImageCodecInfo();
			System.Drawing.Imaging.EncoderParameters parameters = this.GetEncoderParameters(imageCodecInfo);

			bitmap.Save(outputStream, imageCodecInfo, parameters);
			if (parameters!=null)
				parameters.Dispose();
			return;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		/// <summary>
		/// Returns a set of encoder parameters, given the current properties of this file format description.
		/// </summary>
		/// <param name="imageCodecInfo">The image codec info.</param>
		/// <returns></returns>
		public override System.Drawing.Imaging.EncoderParameters GetEncoderParameters(System.Drawing.Imaging.ImageCodecInfo imageCodecInfo)
		{
			System.Drawing.Imaging.EncoderParameters codecParameters = new System.Drawing.Imaging.EncoderParameters(1);
			// The encoder expects the Quality value as a long, hence the cast from int.
			System.Drawing.Imaging.EncoderParameter param1 = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality ,(long)m_nQuality);
			codecParameters.Param[0] = param1;

			return codecParameters;
		}
	}
}
