/*
 * Exercises the point helpers, the orthogonal polygon outline builder, the NBitmap pixel and
 * filter routines, and the SVG and bitmap rendering of small test devices. Each test builds its
 * own objects. The bitmap tests lock bits before touching pixels through NBitmap and unlock them
 * before reading the GDI+ bitmap directly. The SVG tests subclass NGraphicsDeviceGDI and override
 * OnRender to activate a fill and a line before rendering a rectangle, then inspect the text that
 * RenderSVGContent appends. The frame test renders through Draw, which runs the device's init,
 * attach, render and detach sequence on a 100 by 100 bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using ZenlaRen.Geometry;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;
using Xunit;

namespace ZenlaRen.Tests {
	public class GeometryTests {
		[Fact]
		public void PointHelpersRotateBoundAndPickTheNearest() {
			PointF[] pts = { new PointF(1, 0) };
			// Rotating (1, 0) by a quarter turn about the origin gives (0, 1); the asserts allow
			// four decimals because float sine and cosine leave rounding noise.
			NGeometryObject.RotatePointsAt(pts, (float)(Math.PI / 2), new PointF(0, 0));
			Assert.Equal(0, pts[0].X, 4);
			Assert.Equal(1, pts[0].Y, 4);

			// odd and even counts take different scan paths
			Assert.Equal(new RectangleF(-2, -1, 7, 5), NGeometryObject.GetBoundsFromPoints(new[] { new PointF(3, 4), new PointF(-2, 0), new PointF(5, -1) }).RectF);
			// The four points reach the same extremes, so both scan paths must agree on that
			// rectangle.
			Assert.Equal(new RectangleF(-2, -1, 7, 5), NGeometryObject.GetBoundsFromPoints(new[] { new PointF(5, 4), new PointF(3, -1), new PointF(-2, 0), new PointF(0, 1) }).RectF);

			// Both candidates lie 2 units from the origin, and the tie is expected to go to the
			// second one.
			Assert.Equal(new PointF(2, 0), NGeometryObject.NearestPoint(new PointF(0, 0), new PointF(-2, 0), new PointF(2, 0)));
			// A 3-4-5 triangle: the distance from (0, 0) to (3, 4) is 5.
			Assert.Equal(5, NGeometryObject.DistanceBetweenPoints(new PointF(0, 0), new PointF(3, 4)), 4);
		}

		[Fact]
		public void OrthogonalPolygonManagerJoinsTouchingRectanglesIntoOneOutline() {
			NOrthogonalPolygonManager manager = new NOrthogonalPolygonManager();
			manager.AddRectangle(new Rectangle(0, 0, 10, 10));
			manager.AddRectangle(new Rectangle(5, -10, 10, 10));	// sits on the first one's top edge
			manager.AddRectangle(new Rectangle(100, 100, 5, 5));	// apart from both
			// The first two rectangles share the stretch x 5 to 10 along y 0 and become one
			// polygon, while the third stays separate, giving two.
			Assert.Equal(2, manager.m_arrPolygons.Count);
			NGOrthogonalPolygon joined = (NGOrthogonalPolygon)manager.m_arrPolygons[0];
			// The joined outline has eight vertices: it goes up at x 5 to the second rectangle's
			// top at y -10, comes down at x 15, and steps back at x 10 to the first rectangle's
			// right side.
			Assert.Equal("<AREA SHAPE=\"poly\" COORDS=\"0 0, 5 0, 5 -10, 15 -10, 15 0, 10 0, 10 10, 0 10\"", joined.GetHTMLDescription());
			// a point at 0 is written as 0
			Assert.StartsWith("<path d=\"M0 0L5 0, L5 -10", joined.GetSVGDescription());
		}

		[Fact]
		public void TranslatedEllipseMovesByTheOffset() {
			// The 4 by 2 ellipse is centred at (2, 1), so moving it by (10, 5) puts the centre at
			// (12, 6).
			NGEllipse moved = new NGEllipse(new RectangleF(0, 0, 4, 2)).GetTranslatedEllipse(10, 5);
			Assert.Equal(new PointF(12, 6), moved.CenterPoint);
		}
	}

	public class BitmapAndSvgTests {
		[Fact]
		public void NBitmapPixelsReadBackAsWritten() {
			NBitmap bitmap = new NBitmap(new Size(3, 2), PixelFormat.Format32bppArgb);
			// Pixel access goes through the locked bits, so LockBits comes before SetPixel and
			// GetPixel, and the last assert reads the GDI+ bitmap only after UnlockBits.
			bitmap.LockBits(PixelFormat.Format32bppArgb);
			bitmap.SetPixel(0, 0, Color.FromArgb(255, 10, 20, 30));
			NInternalColor color = new NInternalColor();
			// NInternalColor holds its channels as floats, so the read-back is compared as floats.
			color.R = 200; color.G = 100; color.B = 50; color.A = 255;
			bitmap.SetPixelFC(2, 1, color);
			Color c0 = bitmap.GetPixel(0, 0);
			NInternalColor c1 = bitmap.GetPixelFC(2, 1);
			bitmap.UnlockBits();

			Assert.Equal(Color.FromArgb(255, 10, 20, 30), c0);
			Assert.Equal(new[] { 200f, 100f, 50f, 255f }, new[] { c1.R, c1.G, c1.B, c1.A });
			Assert.Equal(Color.FromArgb(255, 200, 100, 50).ToArgb(), bitmap.Bitmap.GetPixel(2, 1).ToArgb());
		}

		[Fact]
		public void A24BitBitmapWithPaddedRowsReadsItsSecondRow() {
			// A 5-pixel row of 24-bit pixels is 15 bytes, which GDI+ pads to a 16-byte stride, so
			// reading row 1 must step by the stride rather than by width times three.
			NBitmap bitmap = new NBitmap(new Size(5, 2), PixelFormat.Format24bppRgb);
			// The pixel is written through GDI+ before locking, so the lock is what makes it
			// visible to GetPixel.
			bitmap.Bitmap.SetPixel(1, 1, Color.FromArgb(255, 200, 100, 50));
			bitmap.LockBits(PixelFormat.Format24bppRgb);
			Color c = bitmap.GetPixel(1, 1);
			bitmap.UnlockBits();
			Assert.Equal(new[] { 200, 100, 50 }, new int[] { c.R, c.G, c.B });
		}

		[Fact]
		public void ScalingTheRedChannelScalesRedOnly() {
			NBitmap bitmap = new NBitmap(new Size(1, 1), PixelFormat.Format32bppArgb);
			bitmap.Bitmap.SetPixel(0, 0, Color.FromArgb(255, 200, 100, 50));
			// A factor of 128 halves the channel: red 200 * 128 / 256 = 100, while green 100 and
			// blue 50 stay as they were.
			bitmap.ScaleImageColorChannel(ColorChannel.Red, 128);
			Assert.Equal(Color.FromArgb(255, 100, 100, 50).ToArgb(), bitmap.Bitmap.GetPixel(0, 0).ToArgb());
		}

		[Fact]
		public void HorizontalAlphaBlurStoresIntoAReusedBuffer() {
			NBitmap bitmap = new NBitmap(new Size(3, 1), PixelFormat.Format32bppArgb);
			bitmap.LockBits(PixelFormat.Format32bppArgb);
			for (int x = 0; x < 3; x++) bitmap.SetPixel(x, 0, Color.FromArgb(200, 0, 0, 0));
			NConvMatrix filter = new NConvMatrix(1, 1);
			filter.Data[0] = 1;
			// A 1 by 1 kernel with weight 1 copies each alpha of 200; the buffer starts at 100 so
			// the result shows which entries the pass wrote, and only the first two are expected
			// to change.
			byte[] alpha = { 100, 100, 100 };
			Rectangle rect = new Rectangle(0, 0, 3, 1);
			bitmap.ApplyHorzConvolutionToAlphaChannel(filter, alpha, ref rect);
			bitmap.UnlockBits();
			Assert.Equal(new byte[] { 200, 200, 100 }, alpha);
		}

		/// <summary>
		/// Draws one 30 by 40 rectangle at (10, 20) with a red fill and a 1 pixel blue outline,
		/// activated before Render so the SVG groups carry them.
		/// </summary>
		class RectangleDevice : NGraphicsDeviceGDI {
			public override void OnRender() {
				ActivateFillEffect(new NFillEffectBase(Color.Red));
				ActivateLineProperties(new NLinePropertiesBase(1, Color.Blue), 0);
				Rectangle.m_Rect = new RectangleF(10, 20, 30, 40);
				Rectangle.Render();
			}
		}

		[Fact]
		public void SvgOfARectangleCarriesItsFillAndOutline() {
			StringBuilder svg = new StringBuilder();
			// The SVG text is appended to the builder passed by reference, and the fill group,
			// stroke group and rect element are checked separately.
			new RectangleDevice().RenderSVGContent(new Size(100, 100), new NSVGRenderSettings(), ref svg);
			string s = svg.ToString();
			Assert.Contains("<g fill='#FF0000' >", s);
			Assert.Contains("<g stroke='#0000FF' stroke-width='1px' >", s);
			Assert.Contains("<rect x = '10' y = '20' width = '30' height = '40'/>", s);
		}

		/// <summary>
		/// Draws the same rectangle with a fractional x and half- and quarter-transparent colours,
		/// so decimal numbers appear in the SVG.
		/// </summary>
		class HalfTransparentDevice : NGraphicsDeviceGDI {
			public override void OnRender() {
				ActivateFillEffect(new NFillEffectBase(Color.FromArgb(128, Color.Red)));
				ActivateLineProperties(new NLinePropertiesBase(1, Color.FromArgb(64, Color.Blue)), 0);
				Rectangle.m_Rect = new RectangleF(10.5f, 20, 30, 40);
				Rectangle.Render();
			}
		}

		[Fact]
		public void SvgNumbersKeepTheDecimalPointUnderTheProgramsGermanCulture() {
			System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			// de-DE writes 10.5 as 10,5, so these asserts fail if SVG numbers follow the thread
			// culture.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try {
				StringBuilder svg = new StringBuilder();
				new HalfTransparentDevice().RenderSVGContent(new Size(100, 100), new NSVGRenderSettings(), ref svg);
				string s = svg.ToString();
				Assert.Contains("<rect x = '10.5' y = '20' width = '30' height = '40'/>", s);
				// Alpha 128 of 255 is about 0.502 and 64 of 255 about 0.251, so only the leading
				// digits are matched.
				Assert.Contains("fill-opacity='0.5", s);
				Assert.Contains("stroke-opacity='0.25", s);
			} finally {
				// Restoring the culture keeps later tests on this thread on their original
				// culture.
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		class FrameDevice : NGraphicsDeviceGDI {
			public NImageFrameBase Frame = new NImageFrameBase();
			public override void OnRender() {
				BackgroundRenderer.RenderBackground(new NFillEffectBase(Color.White), Frame);
			}
		}

		[Fact]
		public void ImageFrameFillsItsRingAndRoundsItsOuterCorners() {
			FrameDevice device = new FrameDevice();
			device.Frame.m_FillEffect = new NFillEffectBase(Color.Red);
			device.Frame.m_BackgroundColor = Color.Lime;
			// Light effect, border and edge rounding are zeroed so only the red ring shows around
			// the white inside; the second render sets only the outer edge to 100 percent.
			device.Frame.m_nLightEffectSize = 0;
			device.Frame.m_Border.m_nWidth = 0;
			device.Frame.m_fOuterEdgePercent = 0;
			device.Frame.m_fInnerEdgePercent = 0;
			Bitmap square = Draw(device);
			device.Frame.m_fOuterEdgePercent = 100;
			Bitmap rounded = Draw(device);
			// Both renders must paint the same ring and inside; only the corner pixel at (2, 2)
			// differs, red when square and the lime background colour when rounded.
			foreach (Bitmap b in new[] { square, rounded }) {
				Assert.Equal(Color.Red.ToArgb(), b.GetPixel(7, 50).ToArgb());	// left tube
				Assert.Equal(Color.Red.ToArgb(), b.GetPixel(50, 10).ToArgb());	// top tube
				Assert.Equal(Color.White.ToArgb(), b.GetPixel(50, 50).ToArgb());	// inside the frame
			}
			Assert.Equal(Color.Red.ToArgb(), square.GetPixel(2, 2).ToArgb());
			Assert.Equal(Color.Lime.ToArgb(), rounded.GetPixel(2, 2).ToArgb());
		}

		/// <summary>
		/// Renders the device once into a new 100 by 100 ARGB bitmap: primitives are initialised
		/// before the surface attaches, and the surface detaches once Render returns.
		/// </summary>
		static Bitmap Draw(NGraphicsDeviceGDI device) {
			device.InitPrimitives();
			Bitmap bitmap = new Bitmap(100, 100, PixelFormat.Format32bppArgb);
			NBitmapRenderSurface surface = new NBitmapRenderSurface(device);
			surface.InitFromBitmap(null, bitmap);
			surface.AttachToDevice(device);
			device.Render();
			surface.DetachFromDevice();
			return bitmap;
		}
	}
}
