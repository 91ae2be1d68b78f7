/*
 * Adds a colored glow inside or around the opaque parts of a 32-bit image by blurring its alpha
 * channel and blending the glow color over the source according to that blur. The constructor and
 * the Depth and BlurType setters rebuild a horizontal and a vertical blur kernel, which
 * ApplyFilter runs one after the other over the source alpha into a byte buffer. ApplyFilter then
 * hands that buffer to the inner or the outer blending routine, and each writes the destination
 * bitmap over the output rectangle grown by Depth on every side. OriginalOpacity fades the source
 * pixels in both routines, while Color only sets the glow's tint and strength.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Represents an image filter that adds a glow effect.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class NGlowFilter : NFilter
	{
		/// <summary>
		/// Selects ApplyInnerGlow or ApplyOuterGlow; changing it needs no kernel rebuild.
		/// </summary>
		protected GlowType m_nGlowType;
		/// <summary>
		/// Glow reach in pixels: it sets the kernel radius, the margin processed around the output
		/// rectangle and the extra bitmap size requested; zero or negative gives single-tap
		/// kernels.
		/// </summary>
		protected int m_nDepth;
		protected BlurType m_nBlurType;
		/// <summary>
		/// Percentage 0 to 100 applied to the source alpha in both blend routines, kept in range by
		/// the property setter.
		/// </summary>
		protected int m_nOriginalOpacity;
		/// <summary>
		/// Its alpha scales glow strength and its RGB is blended in as the glow tint.
		/// </summary>
		protected Color m_Color;

		/// <summary>
		/// Kernels are excluded from serialization, so after deserialization they stay null until
		/// CreateNonSerializedObjects rebuilds them through UpdateMatrices.
		/// </summary>
		[NonSerialized]
		protected NConvMatrix m_HorzConv;
		[NonSerialized]
		protected NConvMatrix m_VertConv;

		/// <summary>
		/// Public constructor.
		/// </summary>
		public NGlowFilter()
		{
			m_nGlowType       = GlowType.Outer;
			m_nDepth          = 10;
			m_nBlurType       = BlurType.Linear;
			m_nOriginalOpacity    = 100;
			m_Color           = Color.Yellow;
			// Kernels must exist before the first ApplyFilter, so they are built from these
			// defaults here; with depth 10 each has 21 taps.
			UpdateMatrices();
		}

		/// <summary>
		/// Gets or sets the glow effect type of the image filter.
		/// </summary>
		[Category("Appearance")]
		[Description("The type of glow effect.")]
		public GlowType GlowType
		{
			get { return m_nGlowType; }
			set { m_nGlowType = value; }
		}

		/// <summary>
		/// Gets or sets the depth of the glow in pixels.
		/// </summary>
		[Category("Blur")]
		[Description("The depth of the glow effect in pixels.")]
		public int Depth
		{
			get { return m_nDepth; }
			set
			{
				m_nDepth = value;
				// Rebuild so the kernel length follows the new depth.
				UpdateMatrices();
			}
		}

		/// <summary>
		/// Gets or sets the type of the blur to use.
		/// </summary>
		[Category("Blur")]
		[Description("The type of the blur to use.")]
		public BlurType BlurType
		{
			get { return m_nBlurType; }
			set
			{
				m_nBlurType = value;
				// Rebuild so the kernel weights follow the new blur type.
				UpdateMatrices();
			}
		}

		/// <summary>
		/// Gets or sets the opacity of the original image. 0 - 100.
		/// </summary>
		[Category("Appearance")]
		[Description("Fades out the original image leaving only the glow effect.")]
		public int OriginalOpacity
		{
			get { return m_nOriginalOpacity; }
			set
			{
				// Out-of-range values are clamped rather than rejected: 150 becomes 100 and -5
				// becomes 0.
				m_nOriginalOpacity = value; 
				if (m_nOriginalOpacity > 100)
				{
					m_nOriginalOpacity = 100;
				}
				if (m_nOriginalOpacity < 0)
				{
					m_nOriginalOpacity = 0;
				}
			}

		}

		/// <summary>
		/// Gets or sets the color of the glow.
		/// </summary>
		[Category("Appearance")]
		[Description("The color of the glow effect.")]
		public Color Color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		/// <summary>
		/// This method is used internally and it is not intended to be used from the user code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void CreateNonSerializedObjects()
		{
			UpdateMatrices();
		}

		/// <summary>
		/// This method is used internally and it is not intended to be used from the user code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Size GetRequiredExtraBitmapSize()
		{
			// Example: depth 10 asks for 42 by 42 extra pixels.
			return new Size(m_nDepth * 4 + 2, m_nDepth * 4 + 2);
		}

		/// <summary>
		/// This method is used internally and it is not intended to be used from the user code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void ApplyFilter(NFilterContext fc)
		{
			// Both buffers hold one alpha byte per pixel of the operational rectangle, and the
			// blend routines step through them using that rectangle's width as row length.
			byte[] bBlur = new byte[fc.OperationalRect.Width * fc.OperationalRect.Height];
			byte[] bAdditionalBlur = new byte[fc.OperationalRect.Width * fc.OperationalRect.Height];

			// The horizontal pass writes into bBlur and the vertical pass reads bBlur into
			// bAdditionalBlur; the blend routines read only the second buffer.
			fc.SrcBitmap.ApplyHorzConvolutionToAlphaChannel(m_HorzConv, bBlur, ref fc.OperationalRect);
			NBitmap.ApplyVertConvolutionToAlphaChannel(m_VertConv, bBlur, bAdditionalBlur, ref fc.OperationalRect);

			if (m_nGlowType == GlowType.Inner)
			{
				ApplyInnerGlow(fc.SrcBitmap, fc.DstBitmap, fc.OperationalRect, fc.OutputRect, bAdditionalBlur);
			}
			else
			{
				ApplyOuterGlow(fc.SrcBitmap, fc.DstBitmap, fc.OperationalRect, fc.OutputRect, bAdditionalBlur);
			}

			// Called only once DstBitmap holds the full result of the blend routine.
			fc.Swap();
		}

		/// <summary>
		/// This method is used internally and it is not intended to be used from the user code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override ImageFilterType GetFilterType()
		{
			return ImageFilterType.Glow;
		}

		/// <summary>
		/// This method is used internally and it is not intended to be used from the user code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool Equals(NFilter filter)
		{
			// Exact type comparison, so an instance of a derived class never compares equal here
			// even with identical settings.
			if (filter.GetType() != typeof(NGlowFilter))
			{
				return false;
			}
			NGlowFilter glowFilter = (NGlowFilter)filter;
			return m_nGlowType == glowFilter.m_nGlowType && 
				m_nDepth == glowFilter.m_nDepth &&
				m_nBlurType == glowFilter.m_nBlurType &&
				m_nOriginalOpacity == glowFilter.m_nOriginalOpacity &&
				m_Color == glowFilter.m_Color;
		}


		unsafe protected void ApplyInnerGlow(NBitmap srcBitmap, NBitmap dstBitmap, Rectangle rectBounds, Rectangle rectOutputRect, byte[] pSrcBlur)
		{
			// Pins the blur buffer so the raw pointer stays valid through the loops; an
			// operational rectangle of zero area gives an empty buffer, and the element access
			// then throws.
			fixed(byte* pBlur = &pSrcBlur[0])
			{
				int nStride = srcBitmap.m_BitmapData.Stride;

				byte* pDesPixels         = (byte*)(void*)dstBitmap.m_BitmapData.Scan0;
				byte* pSourceImagePixels = (byte*)(void*)srcBitmap.m_BitmapData.Scan0;

				// Covers the output rectangle plus a margin of Depth on each side, e.g. a 100 by
				// 50 output with depth 10 spans 120 by 70 pixels.
				int imageWidth    = rectOutputRect.Width + m_nDepth * 2;
				int imageHeight   = rectOutputRect.Height + m_nDepth * 2;
				int deltaX        = 1;

				byte* curDesPixels;
				byte* curSourceImagePixels;
				byte* curValue;

				int x, y;
				byte* pBlur2 = pBlur;

				int nWidth = rectBounds.Width;

				// Moves to the top-left of that margin area: four bytes per pixel and nStride per
				// row in the bitmaps, one byte per pixel and nWidth per row in the blur buffer.
				pSourceImagePixels += (rectOutputRect.Top - m_nDepth) * nStride + (rectOutputRect.Left - m_nDepth) * 4;
				pDesPixels         += (rectOutputRect.Top - m_nDepth) * nStride + (rectOutputRect.Left - m_nDepth) * 4;
				pBlur2             += (rectOutputRect.Top - m_nDepth) * nWidth + (rectOutputRect.Left - m_nDepth);

				int glowColorA = m_Color.A;
				int glowColorR = m_Color.R;
				int glowColorG = m_Color.G;
				int glowColorB = m_Color.B;
				
				int nOpacity;

				for(y = 0; y < imageHeight; y++)
				{
					curDesPixels         = pDesPixels;
					curSourceImagePixels = pSourceImagePixels;
					curValue             = pBlur2;

					for(x = 0; x < imageWidth; x++)
					{
						// Inverted blur: deep inside an opaque area the blurred alpha is 255 and
						// nOpacity is 0, so the pixel is only copied; toward edges the blur drops
						// and glow strength rises.
						nOpacity = 255 - *curValue;

						if (nOpacity != 0) 
						{
							int sourceAlpha, desAlpha, desFinalAlpha;

							// The glow takes its share out of the source alpha, which cannot go
							// below 0.
							sourceAlpha = curSourceImagePixels[3] - nOpacity;

							if (sourceAlpha < 0)
							{
								sourceAlpha = 0;
							}

							// Example: source alpha 255, blur 155, glow alpha 255 and opacity 100
							// give nOpacity 100, desAlpha 100, sourceAlpha 155 and a total of 255,
							// so each channel becomes (155 * source + 100 * glow) / 255.
							desAlpha = (int)(curSourceImagePixels[3]/255.0f * (nOpacity * glowColorA) / 255.0f);
							sourceAlpha = (int)(sourceAlpha * m_nOriginalOpacity/100.0f);

							desFinalAlpha = desAlpha + sourceAlpha;

							// Channels are a weighted average of source and glow by their alphas,
							// in blue, green, red, alpha byte order. When both weights are 0, as
							// for a fully transparent source pixel, only alpha is written and the
							// color bytes keep whatever the destination held.
							if (desFinalAlpha != 0)
							{
								*(curDesPixels) = (byte)((sourceAlpha * *curSourceImagePixels + desAlpha * glowColorB) / desFinalAlpha);
								*(curDesPixels + 1) = (byte)((sourceAlpha * *(curSourceImagePixels + 1) + desAlpha * glowColorG) / desFinalAlpha);
								*(curDesPixels + 2) = (byte)((sourceAlpha * *(curSourceImagePixels + 2) + desAlpha * glowColorR) / desFinalAlpha);

								// Caps the sum to fit the alpha byte; the color channels above
								// already divided by the uncapped sum.
								if (desFinalAlpha > 255)
								{
									desFinalAlpha = 255;
								}

								*(curDesPixels + 3) = (byte)desFinalAlpha;
							}
							else
							{
								*(curDesPixels + 3) = (byte)0;
							}
						}
						else
						{
							*(curDesPixels)     = *(curSourceImagePixels);
							*(curDesPixels + 1) = *(curSourceImagePixels + 1);
							*(curDesPixels + 2) = *(curSourceImagePixels + 2);

							*(curDesPixels + 3) = (byte)(*(curSourceImagePixels + 3) * m_nOriginalOpacity/100.0f);
						}

						// Advance one pixel: four bytes in each bitmap, one byte in the blur
						// buffer.
						curSourceImagePixels += 4;
						curDesPixels         += 4;
						curValue             += deltaX;
					}

					// Rows advance by the bitmap stride and by the blur buffer's own width, which
					// in general differ.
					pDesPixels += nStride;
					pSourceImagePixels += nStride;
					pBlur2 += nWidth;
				}
			}
		}


		unsafe protected void ApplyOuterGlow(NBitmap srcBitmap, NBitmap dstBitmap, Rectangle rectBounds, Rectangle rectOutputRect, byte[] pSrcBlur)
		{
			fixed(byte* pBlur = &pSrcBlur[0])
			{
				int nStride = srcBitmap.m_BitmapData.Stride;

				byte* pDesPixels         = (byte*)(void*)dstBitmap.m_BitmapData.Scan0;
				byte* pSourceImagePixels = (byte*)(void*)srcBitmap.m_BitmapData.Scan0;

				int imageWidth    = rectOutputRect.Width + m_nDepth * 2;
				int imageHeight   = rectOutputRect.Height + m_nDepth * 2;
				int deltaX        = 1;

				byte* curDesPixels;
				byte* curSourceImagePixels;
				byte* curValue;

				int x, y;
				byte* pBlur2 = pBlur;

				int nWidth = rectBounds.Width;

				pSourceImagePixels += (rectOutputRect.Top - m_nDepth) * nStride + (rectOutputRect.Left - m_nDepth) * 4;
				pDesPixels         += (rectOutputRect.Top - m_nDepth) * nStride + (rectOutputRect.Left - m_nDepth) * 4;
				pBlur2             += (rectOutputRect.Top - m_nDepth) * nWidth + (rectOutputRect.Left - m_nDepth);

				int glowColorA = m_Color.A;
				int glowColorR = m_Color.R;
				int glowColorG = m_Color.G;
				int glowColorB = m_Color.B;

				for(y = 0; y < imageHeight; y++)
				{
					curDesPixels         = pDesPixels;
					curSourceImagePixels = pSourceImagePixels;
					curValue             = pBlur2;

					for(x = 0; x < imageWidth; x++)
					{
						// Fully opaque source pixels get no glow and are copied with alpha scaled
						// by OriginalOpacity; any other pixel can receive glow.
						if (*(curSourceImagePixels + 3) != 255) 
						{
							int sourceAlpha, desAlpha, desFinalAlpha;

							// Glow grows with both the blur spreading out from the shape and the
							// transparency of the source pixel. Example: source alpha 0, blur 128
							// and glow alpha 255 give desAlpha 128 and sourceAlpha 0, so the pixel
							// becomes the glow color at alpha 128.
							desAlpha = (int)((255 - *(curSourceImagePixels + 3))/255.0f * (*curValue * glowColorA) / 255.0f);
							sourceAlpha = *(curSourceImagePixels + 3);
							// Integer arithmetic truncates, e.g. alpha 200 at opacity 33 gives 66.
							sourceAlpha = (sourceAlpha * m_nOriginalOpacity/100);

							desFinalAlpha = desAlpha + sourceAlpha;

							// Same blend and capping as the inner routine; a zero total writes
							// only a transparent alpha.
							if (desFinalAlpha != 0)
							{
								*(curDesPixels) = (byte)((sourceAlpha * *curSourceImagePixels + desAlpha * glowColorB) / desFinalAlpha);
								*(curDesPixels + 1) = (byte)((sourceAlpha * *(curSourceImagePixels + 1) + desAlpha * glowColorG) / desFinalAlpha);
								*(curDesPixels + 2) = (byte)((sourceAlpha * *(curSourceImagePixels + 2) + desAlpha * glowColorR) / desFinalAlpha);

								if (desFinalAlpha > 255)
								{
									desFinalAlpha = 255;
								}

								*(curDesPixels + 3) = (byte)desFinalAlpha;
							}
							else
							{
								*(curDesPixels + 3) = (byte)0;
							}
						}
						else
						{
							*(curDesPixels)     = *(curSourceImagePixels);
							*(curDesPixels + 1) = *(curSourceImagePixels + 1);
							*(curDesPixels + 2) = *(curSourceImagePixels + 2);

							*(curDesPixels + 3) = (byte)(*(curSourceImagePixels + 3) * m_nOriginalOpacity/100.0f);
						}

						curSourceImagePixels += 4;
						curDesPixels         += 4;
						curValue             += deltaX;
					}

					pDesPixels += nStride;
					pSourceImagePixels += nStride;
					pBlur2 += nWidth;
				}
			}
		}


		protected override void UpdateMatrices()
		{
			// Kernel length is 2 * Depth + 1, e.g. 21 taps for depth 10.
			if (m_nDepth > 0)
			{
				int nSize = m_nDepth * 2 + 1;

				m_HorzConv = new NConvMatrix(nSize, 1);
				ContructBlurMatrix(m_nBlurType, m_nDepth, true, true, ref m_HorzConv);

				m_VertConv = new NConvMatrix(1, nSize);
				ContructBlurMatrix(m_nBlurType, m_nDepth, true, true, ref m_VertConv);
			}
			else
			{
				// Zero or negative depth gets single-tap kernels with weight 1, so the alpha
				// passes through both convolutions unblurred.
				m_HorzConv        = new NConvMatrix(1, 1);
				m_HorzConv.Data[0] = 1.0f;
				m_VertConv        = new NConvMatrix(1, 1);
				m_VertConv.Data[0] = 1.0f;

			}
		}
	}
}
