using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using ZenlaRen.GraphicsCore.SVG;

namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Establishes an image fill: an image, read from a file or given as a bitmap, stretched over
	/// the fill area with a constant alpha.
	/// </summary>
	[
		EditorBrowsable(EditorBrowsableState.Never),	
	]
	public class NImageFill : NFillType
	{
		// Members
		protected Image					m_Image;
		protected bool					m_bOwnsImage;
		protected byte					m_nAlpha;

		// Constructors
		/// <summary>
		/// Reads the image from a file; a file that is missing or no image leaves the fill
		/// transparent. bOwnsImage disposes the image with the fill.
		/// </summary>
		public NImageFill( string sImageFileName, bool bOwnsImage, byte nAlpha )
		{
			m_bOwnsImage = bOwnsImage;
			m_nAlpha = nAlpha;

			if( sImageFileName != null && sImageFileName.Length > 0 && File.Exists( sImageFileName ) )
			{
				try
				{
					m_Image = Image.FromFile( sImageFileName );
				}
				catch( System.OutOfMemoryException )
				{
					// GDI+ reports a file that is no image this way.
					m_Image = null;
				}
			}
		}

		/// <summary>
		/// Uses the given image; with bOwnsImage false the caller keeps it and disposes it.
		/// </summary>
		public NImageFill( Image image, bool bOwnsImage, byte nAlpha )
		{
			m_Image = image;
			m_bOwnsImage = bOwnsImage;
			m_nAlpha = nAlpha;
		}

		// Methods
		public override void Dispose()
		{
			if( m_bOwnsImage && m_Image != null )
			{
				m_Image.Dispose();
			}
			m_Image = null;
		}

		/// <summary>
		/// Draws the image stretched to the requested size, its alpha multiplied by the fill alpha.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Bitmap GetBitmap( Size size, PixelFormat pixelFormat )
		{
			// The caller owns the returned bitmap and must dispose it.
			Bitmap bitmap = new Bitmap( size.Width, size.Height, pixelFormat );

			if( m_Image == null )
				return bitmap;

			Graphics graphics = Graphics.FromImage( bitmap );
			ImageAttributes attributes = new ImageAttributes();

			if( m_nAlpha != 255 )
			{
				ColorMatrix colorMatrix = new ColorMatrix();
				colorMatrix.Matrix33 = m_nAlpha / 255.0f;
				attributes.SetColorMatrix( colorMatrix );
			}

			graphics.DrawImage( m_Image, new Rectangle( 0, 0, size.Width, size.Height ), 0, 0, m_Image.Width, m_Image.Height, GraphicsUnit.Pixel, attributes );

			attributes.Dispose();
			graphics.Dispose();

			return bitmap;
		}

		/// <summary>
		/// The image in its own size.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Size GetBestSize()
		{
			if( m_Image == null )
				return c_szDefaultSize;

			return m_Image.Size;
		}

		/// <summary>
		/// The image is embedded as a raster image stretched over the object bounding box.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string GetSVGDefinition( string sId, NSVGRenderSettings svgRenderSettings )
		{
			string sDef = "";

			SVGPatternElement.OpenTag( ref sDef );
			SVGElement.AddIdAttribute( ref sDef, sId );
			SVGElement.AddDimensionsAttributes( ref sDef, 0, 0, 1, 1 );
			SVGPatternElement.AddPatternContentUnitsAttribute( ref sDef, SVGPatternContentUnits.objectBoundingBox );
			SVGElement.CloseOpenTag( ref sDef );

			Bitmap bitmapFill = GetBitmap( GetBestSize(), PixelFormat.Format32bppArgb );
			string sEncodedImage = EncodeImage( svgRenderSettings, bitmapFill );
			SVGImageElement.AddImageElement( ref sDef, 0, 0, 1, 1, ref sEncodedImage );

			SVGPatternElement.CloseTag( ref sDef );

			bitmapFill.Dispose();

			return sDef;
		}
	}
}
