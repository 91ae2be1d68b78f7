using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// 비트맵을 조작하기 위해 NBitmap 클래스는 GDI+와 함께 사용할 수 있습니다.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NBitmap : IDisposable, ICloneable
	{
		//--------------------------------------------------------------------------
		// Protected data members

		// 비트맵 데이타의 스캔 순서에 대한 오프셋.
		protected System.Drawing.Point m_ptOffset;					
		// 각 픽셀이 메모리에서 차지하는 바이트 수.
		protected int m_nBytesPerPixel;		
		// 스캔 순서당 바이트	
		protected int m_nBytesPerScanline;					
		// 스캔 순서에 대한 데이터의 최초 포인터.
		protected IntPtr m_pFirstScanLine;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public System.Drawing.Imaging.BitmapData m_BitmapData;
		protected Bitmap m_Bitmap;


		//--------------------------------------------------------------------------
		// Public member functions

		/// <summary>
		/// NBitmap 컨스트럭터
		/// </summary>
		public NBitmap() { Init(); }

		/// <summary>
		/// NBitmap 컨스트럭터
		/// </summary>
		/// <param name="bitmap">Bitmap으로 부터 Initialize</param>
		public NBitmap(System.Drawing.Bitmap bitmap) 
		{ 
			Init(); 
			m_Bitmap = bitmap;
		}

		/// <summary>
		/// NBitmap 컨스트럭터
		/// </summary>
		/// <param name="size">사이즈</param>
		/// <param name="pixelFormat">픽셀 포맷</param>
		public NBitmap(Size size, PixelFormat pixelFormat)
		{
			Init();
			m_Bitmap = new Bitmap(size.Width, size.Height, pixelFormat);
		}

		/// <summary>
		/// NBitmap 컨스트럭터
		/// </summary>
		/// <param name="ptOffset">옵셋</param>
		/// <param name="size">사이즈</param>
		/// <param name="pixelFormat">픽셀 포맷</param>
		public NBitmap(Point ptOffset, Size size, PixelFormat pixelFormat) 
		{ 
			Init();
			m_Bitmap = new Bitmap(size.Width, size.Height, pixelFormat);		
			m_ptOffset = ptOffset;
		}

		/// <summary>
		/// 비트맵의 가로 넓이
		/// </summary>
		public int Width		{ get { return m_Bitmap.Width; } }

		/// <summary>
		/// 비트맵의 높이
		/// </summary>
		public int Height		{ get { return m_Bitmap.Height; } }

		/// <summary>
		/// 비트맵의 Getter.
		/// </summary>
		public Bitmap Bitmap						
		{ 
			get { return m_Bitmap; } 
		}

		/// <summary>
		/// m_ptOffset의 Getter.
		/// </summary>
		public System.Drawing.Point Offset						
		{ 
			get { return m_ptOffset; } 
		}
		
		/// <summary>
		/// 비트맵의 rect
		/// </summary>
		public System.Drawing.Rectangle Rectangle
		{
			get { return new System.Drawing.Rectangle(m_ptOffset.X, m_ptOffset.Y, m_Bitmap.Width, m_Bitmap.Height); }
		}

		/// <summary>
		/// 비트맵 데이터를 리턴.
		/// </summary>
		public System.Drawing.Imaging.BitmapData BitmapData
		{
			get { return m_BitmapData; }
		}
		
		/// <summary>
		/// 비트맵을 복사 ... 이 함수는 NBitmap를 복사 하는것 뿐만 아니라
		/// 멤버 비트맵도 복사한다.
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			NBitmap clonedObject = (NBitmap)this.MemberwiseClone();
			// The memberwise copy would share m_Bitmap, so the bitmap is cloned on its own. Any
			// lock state in m_BitmapData is still copied as is.
			clonedObject.m_Bitmap = (Bitmap) m_Bitmap.Clone();

			return clonedObject;
		}

		/// <summary>
		/// 비트맵을 삭제
		/// </summary>
		public void Dispose() 
		{
			if (m_Bitmap != null) 
			{
				// The bitmap is unlocked before disposal, because disposing a bitmap that is still
				// locked leaves BitmapData pointing at freed memory.
				UnlockBits();
				m_Bitmap.Dispose();
				m_Bitmap = null;
			}
		}

		/// <summary>
		/// 비트맵 데이터를 받아 NB의 멤버 변수에 저장한다.
		/// </summary>
		/// <param name="bitmap">Bitmap</param>
		public void Attach(Bitmap bitmap) 
		{
			// Any bitmap already held is unlocked and disposed before the new one is taken over.
			// The instance owns the attached bitmap from then on.
			Dispose();
			Init();
			m_Bitmap = bitmap;
		}

		/// <summary>
		/// Detaches the bitmap from the instance. The bitmap is not disposed.
		/// </summary>
		/// <returns></returns>
		public Bitmap Detach() 
		{
			// The bitmap is unlocked and handed back undisposed, and the caller becomes its owner.
			Bitmap bitmap = m_Bitmap;
			if (m_Bitmap != null) 
			{
				UnlockBits();
				m_Bitmap = null;
			}
			Init();
			return bitmap;
		}

		/// <summary>
		/// 이 함수는 새로운 비트맵 데이터를 생성하지만 원본 비트맵의 데이터는 복사하지 않음.
		/// </summary>
		/// <param name="newSize">size</param>
		public void ResizeNoCopy(Size newSize) 
		{
			// create a new bitmap with the desired size
			Bitmap temp = new Bitmap(newSize.Width, newSize.Height, m_Bitmap.PixelFormat);
			// The old bitmap is disposed without being unlocked, so this must not be called while
			// bits are locked.
			m_Bitmap.Dispose();
			m_Bitmap = temp;
		}


		/// <summary>
		/// 이 함수는 새로운 비트맵 데이터를 생성하며 원본 비트맵의 데이터는 복사 함.
		/// </summary>
		/// <param name="newSize">크기</param>
		/// <param name="bDisposeOriginal">원본 비트맵의 삭제 여부</param>
		public void Resize(Size newSize, bool bDisposeOriginal) 
		{
			// create a new bitmap with the desired size and copy the old bitmap onto the new
			Bitmap temp = new Bitmap(newSize.Width, newSize.Height, m_Bitmap.PixelFormat);
			Graphics graphics = Graphics.FromImage(temp);
			// The old image is scaled to the new size, not cropped.
			graphics.DrawImage(m_Bitmap, 0, 0, newSize.Width, newSize.Height);
			graphics.Dispose();

			// make sure we free the memory in the inner bitmap
			if (bDisposeOriginal) { m_Bitmap.Dispose(); }
			m_Bitmap = temp;
		}

		/// <summary>
		/// 비트맵의 비트 데이터를 잠금.
		/// </summary>
		/// <param name="pixelFormat"></param>
		public void LockBits(PixelFormat pixelFormat) 
		{
			// Only the two formats listed set bytes per pixel. Any other format keeps the previous
			// value, which is 0 after Init.
			switch (pixelFormat) 
			{
				case PixelFormat.Format32bppArgb:
					m_nBytesPerPixel = 4;
					break;
				case PixelFormat.Format24bppRgb:
					m_nBytesPerPixel = 3;
					break;
			}

			// lock the bitmaps bits for fast processing
			m_BitmapData = m_Bitmap.LockBits(new Rectangle(0, 0, m_Bitmap.Width, m_Bitmap.Height),
				ImageLockMode.ReadWrite, pixelFormat);

			// rows are padded, so the scan line width is the stride of the locked data
			m_nBytesPerScanline = m_BitmapData.Stride;

			// calculate the address of the first scan line
			this.m_pFirstScanLine = (IntPtr) m_BitmapData.Scan0;
		}

		/// <summary>
		/// 비트맵의 비트 데이터를 해제
		/// </summary>
		public void UnlockBits() 
		{
			if (m_BitmapData != null)
			{
				m_Bitmap.UnlockBits(m_BitmapData);
				m_BitmapData = null;
			}
		}

		/// <summary>
		/// 픽셀 포맷을 변경.
		/// </summary>
		/// <param name="newPixelFormat"></param>
		public void ConvertPixelFormat(PixelFormat newPixelFormat)
		{
			// When the format already matches, the same bitmap object is kept.
			if (newPixelFormat == m_Bitmap.PixelFormat) { return; }

			// Create a new bitmap of the given size and pixel format
			Bitmap bitmap = new Bitmap(m_Bitmap.Width, m_Bitmap.Height, newPixelFormat);

			// Copy the old bitmap to the new one
			Graphics graphics = Graphics.FromImage(bitmap);
			graphics.DrawImage(m_Bitmap, new Rectangle(0, 0, m_Bitmap.Width, m_Bitmap.Height));
			graphics.Dispose();

			// delete the original
			m_Bitmap.Dispose();
			m_Bitmap = bitmap;
		}

		/// <summary>
		/// Color Channel
		/// </summary>
		/// <param name="colorChannel"></param>
		/// <param name="nScale"></param>
		public unsafe void ScaleImageColorChannel(ColorChannel colorChannel, byte nScale) 
		{
			LockBits(PixelFormat.Format32bppArgb);

			int nWidth = m_Bitmap.Width;
			int nHeight = m_Bitmap.Height;
			
			byte * pRawPtr = (byte*) (long) m_BitmapData.Scan0;
			pRawPtr += GetColorChannelOffset(colorChannel);
			
			for(int i = 0; i < nHeight; i++)
			{
				for(int j = 0; j < nWidth; j++)
				{
					(*pRawPtr) = (byte)((*pRawPtr) * nScale / 0xff);
					// Only one byte per pixel is scaled, and the pointer steps over whole pixels.
					// With a scale of 128, the value 200 becomes 200 * 128 / 255 = 100.
					pRawPtr += 4;
				}
			}

			UnlockBits();
		}

		/// <summary>
		/// 이미지의 Color 채널을 반환.
		/// </summary>
		/// <param name="colorChannel"></param>
		/// <returns></returns>
		public unsafe NBitmap GetColorChannelForImage(ColorChannel colorChannel) 
		{
			// Create a copy of the bitmap we can work on
			NBitmap copy = new NBitmap((System.Drawing.Bitmap) m_Bitmap.Clone());
			copy.LockBits(PixelFormat.Format32bppArgb);
			uint mask = GetMaskFromChannel(colorChannel);

			int nWidth = m_Bitmap.Width;
			int nHeight = m_Bitmap.Height;
			
			// The copy is locked and masked, and the original bitmap is left unchanged.
			uint* pPixels = (uint*) (long) copy.m_BitmapData.Scan0;
			for(int i = 0; i < nHeight; i++)
			{
				for(int j = 0; j < nWidth; j++)
				{
					(*pPixels) = (*pPixels) & mask;
					pPixels++;
				}
			}

			copy.UnlockBits();
			return copy;
		}

		// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// <summary>
		/// Xth pixel, Yth Pixel point에 color 만큼 채움.
		/// </summary>
		/// <param name="nX"></param>
		/// <param name="nY"></param>
		/// <param name="color"></param>
		public unsafe void SetPixelFC(int nX, int nY, NInternalColor color)
		{
			Byte *pPixel = (Byte *) m_pFirstScanLine.ToPointer();

			// Addressing uses the fields set by LockBits, so the caller must lock first and must
			// not access pixels after UnlockBits.
			pPixel += this.m_nBytesPerScanline * nY + this.m_nBytesPerPixel * nX;

			*pPixel++ = (byte) color.B;
			*pPixel++ = (byte) color.G; 
			*pPixel++ = (byte) color.R;  
			*pPixel++ = (byte) color.A;
		}

		// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		// 알파 값이 있는 색
		/// <summary>
		/// Gets the specified color of an input pixel.
		/// </summary>
		/// <param name="nX"></param>
		/// <param name="nY"></param>
		/// <returns></returns>
		public unsafe NInternalColor GetPixelFC(int nX, int nY)
		{
			NInternalColor color;
			Byte *pPixel = (Byte *) m_pFirstScanLine.ToPointer();

			pPixel += this.m_nBytesPerScanline * nY + this.m_nBytesPerPixel * nX;

			color.A = *(pPixel + 3);
			color.B = *pPixel++;
			color.G = *pPixel++; 
			color.R = *pPixel++;  
			
			return color;
		}


		/// <summary>
		/// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="nX"></param>
		/// <param name="nY"></param>
		/// <param name="color"></param>
		public unsafe void SetPixel(int nX, int nY, System.Drawing.Color color)
		{
			Byte *pPixel = (Byte *) m_pFirstScanLine.ToPointer();
			
			pPixel += this.m_nBytesPerScanline * nY + this.m_nBytesPerPixel * nX;

			*pPixel++ = color.B;
			*pPixel++ = color.G; 
			*pPixel++ = color.R;  
			*pPixel++ = color.A;
		}

		/// <summary>
		/// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="nX"></param>
		/// <param name="nY"></param>
		/// <returns></returns>
		public unsafe System.Drawing.Color GetPixel(int nX, int nY)
		{
			Byte *pPixel = (Byte *) m_pFirstScanLine.ToPointer();
			
			pPixel += this.m_nBytesPerScanline * nY + this.m_nBytesPerPixel * nX;

			byte b = *pPixel++;
			byte g = *pPixel++; 
			byte r = *pPixel++;  
			byte a = *pPixel++;

			return System.Drawing.Color.FromArgb(a, r, g, b);
		}

		/// <summary>
		/// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="nX"></param>
		/// <param name="nY"></param>
		/// <returns></returns>
		public unsafe int GetPixelInt(int nX, int nY)
		{
			Byte *pPixel = (Byte *) m_pFirstScanLine.ToPointer();
			
			pPixel += this.m_nBytesPerScanline * nY + this.m_nBytesPerPixel * nX;

			int r = (int) *pPixel++;
			r = r << 16;
			r += ((int)*pPixel++) << 8;  
			r += *pPixel++;  


			return r;
		}


		/// <summary>
		/// 빠른 비트맵 copy 함수. 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="srcBitmap"></param>
		public unsafe void CopyBitmapData(NBitmap srcBitmap)
		{
			Rectangle rectSrcBounds = srcBitmap.Rectangle;
			Rectangle rectBounds = this.Rectangle;
			// Bitmaps that don't overlap in offset space leave the destination untouched and are
			// never locked.
			if (!rectSrcBounds.IntersectsWith(rectBounds))	{ return; }
			
			// The copy covers only the intersection, so each pointer stays inside its own locked
			// bitmap.
			Rectangle rectDstBounds = Rectangle.Intersect(rectSrcBounds, rectBounds);

			// Both bitmaps are locked here and unlocked at the end. A caller that already holds a
			// lock on either one would fail inside Bitmap.LockBits.
			this.LockBits(PixelFormat.Format32bppArgb);			// Lock my bits.
			srcBitmap.LockBits(PixelFormat.Format32bppArgb);	// Lock his bits.

			// Stride is measured in bytes. Dividing by 4 turns it into uint pixels for 32bpp data,
			// because both bitmaps are locked as Format32bppArgb just above.
			int nSrcStride = srcBitmap.m_BitmapData.Stride / 4;
			int nDestStride = this.m_BitmapData.Stride / 4;
			IntPtr pSrcStartPos = srcBitmap.m_BitmapData.Scan0;
			IntPtr pDestStartPos = this.m_BitmapData.Scan0;
			
			uint* pSrcBits = (uint*) (long) pSrcStartPos;
			uint* pDestBits = (uint*) (long) pDestStartPos;


			// Source and destination start at the same point in image space, each shifted into its
			// own bitmap's coordinates. For example, an overlap at (30,20) with a source offset of
			// (10,10) starts 10 rows and 20 pixels into the source.
			uint* pSrcCurrent = pSrcBits + (rectDstBounds.Top - srcBitmap.Offset.Y) * nSrcStride + (rectDstBounds.Left - srcBitmap.Offset.X);
			uint* pDestCurrent = pDestBits + (rectDstBounds.Top - m_ptOffset.Y) * nDestStride + (rectDstBounds.Left - m_ptOffset.X);

			uint* pSrcPixel = pSrcBits, pDstPixel = pDestBits;
				
			for (int y=rectDstBounds.Top; y < rectDstBounds.Bottom; y=y+1)
			{
				pSrcPixel = pSrcCurrent;
				pDstPixel = pDestCurrent;

				for (int x=rectDstBounds. Left; x < rectDstBounds.Right; x=x+1)
				{
					*pDstPixel++ = *pSrcPixel++;
				}

				pSrcCurrent += nSrcStride;
				pDestCurrent += nDestStride;
			}

			// Both locks are released before returning, so afterwards the pixel pointers of both
			// instances are no longer valid.
			this.UnlockBits();
			srcBitmap.UnlockBits();
		}

		/// <summary>
		/// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="color"></param>
		/// <param name="rectBounds"></param>
		public unsafe void FastFillNoAlpha(System.Drawing.Color color, ref Rectangle rectBounds)
		{
			int* pPixel = (int*) this.m_BitmapData.Scan0.ToPointer();
			int* pPixelCurrent;

			int nStride = this.m_BitmapData.Stride / 4;
			int nColumns = rectBounds.Width;
			int nRows = rectBounds.Height;

			// Offsets are counted from the bitmap's own origin. rectBounds must lie inside the
			// locked area and the bitmap must be locked as 32bpp.
			pPixel += rectBounds.Top * nStride + rectBounds.Left;
			int ncol = ((int) color.R) << 16 | ((int)color.G) << 8 | color.B;
			int alphaFF = ((int) 0xff) << 24;
			for(int y=0; y < nRows; y++)
			{
				pPixelCurrent = pPixel;

				for (int x = 0; x < nColumns; x++)
				{
					*pPixelCurrent = (*pPixelCurrent & alphaFF) | ncol;
					pPixelCurrent++;
				}
				pPixel += nStride;
			}
		}

		/// <summary>
		/// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="color"></param>
		/// <param name="rectBounds"></param>
		public unsafe void FastFill(System.Drawing.Color color, ref Rectangle rectBounds)
		{
			int* pPixel = (int*) this.m_BitmapData.Scan0.ToPointer();
			int* pPixelCurrent;

			int nStride = this.m_BitmapData.Stride / 4;
			int nColumns = rectBounds.Width;
			int nRows = rectBounds.Height;

			pPixel += rectBounds.Top * nStride + rectBounds.Left;
			// The full ARGB value is written, overwriting alpha as well.
			int ncol = ((int) color.A) << 24 | color.R << 16 | color.G << 8 | color.B;
			for(int y=0; y < nRows; y++)
			{
				pPixelCurrent = pPixel;

				for (int x = 0; x < nColumns; x++)
				{
					*pPixelCurrent++ = ncol;
				}
				pPixel += nStride;
			}
		}

		/// <summary>
		/// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="filter"></param>
		/// <param name="dstBitmap"></param>
		/// <param name="rectBounds"></param>
		public unsafe void ApplyVertConvolutionAlpha(NConvMatrix filter, NBitmap dstBitmap, ref Rectangle rectBounds)
		{		  
			// Both bitmaps are addressed with this bitmap's stride. The destination must have the
			// same width and the same 32bpp layout, and both must be locked by the caller.
			int nStride = this.m_BitmapData.Stride;
			
			byte* pDst = (byte*) dstBitmap.m_BitmapData.Scan0.ToPointer();
			byte* pSrc = (byte*) this.m_BitmapData.Scan0.ToPointer();

			int nFilterHeight = filter.Height;

			int nColumns = rectBounds.Width;
			// Only rows that have a full filter window below them are produced. With a height of
			// 100 and a 5-tap filter, 95 rows are written.
			int nRows = rectBounds.Height - nFilterHeight;

			// The +3 selects the alpha byte of each 4-byte pixel, so this pass reads and writes
			// alpha only.
			pSrc += rectBounds.Top * nStride + rectBounds.Left * 4 + 3;
			// Each output is written at the centre tap. For a 5-tap filter (5/2 = 2) the first
			// result lands two rows below rectBounds.Top, and the top and bottom edge rows of the
			// destination keep their previous values.
			pDst += (rectBounds.Top + nFilterHeight / 2) * nStride + rectBounds.Left * 4 + 3;
			
			float newPixel;
			int x, y;

			fixed (float * pfilterData = filter.Data)
			{
				for(y=0; y<nRows; y++)
				{
					byte* pPtr = pDst;
					byte* pCurrentSrc = pSrc;

					for(x = 0; x < nColumns; x++)
					{
						byte* pByPtr;

						pByPtr = pCurrentSrc;
						newPixel = 0.0f;
						for(int i = 0; i < nFilterHeight; i++)
						{
							// Walking by nStride moves straight down one row per tap, so the
							// filter weights apply vertically.
							newPixel += ((float)(*pByPtr)) * pfilterData[i];
							pByPtr += nStride;
						}

						// Clamping to 0..255 keeps negative weights or weights summing above 1
						// from wrapping when cast to byte.
						if(newPixel<0.0f) { newPixel = 0.0f; }
						else if(newPixel > 255.0f) { newPixel = 255.0f; }

						(*pPtr) = (byte)(newPixel);

						pPtr += 4;
						pCurrentSrc += 4;
					}
					pDst += nStride;
					pSrc += nStride;
				}
			} //fixed
		}


		/// <summary>
		/// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="filter"></param>
		/// <param name="dstBitmap"></param>
		/// <param name="rectBounds"></param>
		public unsafe void ApplyHorzConvolutionAlpha(NConvMatrix filter, NBitmap dstBitmap, ref Rectangle rectBounds)
		{		  
			int nStride = this.m_BitmapData.Stride;
			
			byte* pDst = (byte*) dstBitmap.m_BitmapData.Scan0.ToPointer();
			byte* pSrc = (byte*) this.m_BitmapData.Scan0.ToPointer();

			int nFilterWidth = filter.Width;
			int nOffset = filter.Offset;

			// Only columns with a full filter window to their right are produced. A width of 64
			// with a 7-tap filter gives 57 outputs per row, starting 3 pixels in from
			// rectBounds.Left.
			int nColumns = rectBounds.Width - nFilterWidth;
			int nRows = rectBounds.Height;

			pSrc += rectBounds.Top * nStride + rectBounds.Left * 4 + 3;
			pDst += rectBounds.Top * nStride + (rectBounds.Left + nFilterWidth / 2) * 4 + 3;
			float newPixel;
			int x, y;

			fixed (float * pfilterData = filter.Data)
			{
				for(y=0; y<nRows; y++)
				{
					byte* pPtr = pDst;
					byte* pCurrentSrc = pSrc;

					for(x = 0; x < nColumns; x++)
					{
						byte* pByPtr;

						pByPtr = pCurrentSrc;
						newPixel = 0.0f;
						for(int i = 0; i < nFilterWidth; i++)
						{
							newPixel += ((float)(*pByPtr)) * pfilterData[i];
							// Stepping by 4 bytes moves to the same channel of the next pixel to
							// the right.
							pByPtr += 4;
						}

						if(newPixel<0.0f) { newPixel = 0.0f; }
						else if(newPixel > 255.0f) { newPixel = 255.0f; }

						(*pPtr) = (byte)(newPixel);

						pPtr += 4;
						pCurrentSrc += 4;
					}
					pDst += nStride;
					pSrc += nStride;
				}
			} //fixed
		}
		
		/// <summary>
		/// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="filter"></param>
		/// <param name="dstBitmap"></param>
		/// <param name="rectBounds"></param>
		public unsafe void ApplyVertConvolution(NConvMatrix filter, NBitmap dstBitmap, ref Rectangle rectBounds)
		{		  
			int nStride = this.m_BitmapData.Stride;
			
			byte* pDst = (byte*) dstBitmap.m_BitmapData.Scan0.ToPointer();
			byte* pSrc = (byte*) this.m_BitmapData.Scan0.ToPointer();

			int nFilterHeight = filter.Height;

			int nColumns = rectBounds.Width;
			int nRows = rectBounds.Height - nFilterHeight;

			pSrc += rectBounds.Top * nStride + rectBounds.Left * 4;
			pDst += (rectBounds.Top + nFilterHeight / 2) * nStride + rectBounds.Left * 4;
			
			float newPixel;
			int x, y;

			fixed (float * pfilterData = filter.Data)
			{
				for(y=0; y<nRows; y++)
				{
					byte* pPtr = pDst;
					byte* pCurrentSrc = pSrc;

					for(x = 0; x < nColumns; x++)
					{
						byte* pByPtr;

						// Red
						pByPtr = pCurrentSrc;
						newPixel = 0.0f;
						for(int i = 0; i < nFilterHeight; i++)
						{
							newPixel += ((float)(*pByPtr)) * pfilterData[i];
							pByPtr += nStride;
						}

						if(newPixel<0.0f) { newPixel = 0.0f; }
						else if(newPixel > 255.0f) { newPixel = 255.0f; }

						(*pPtr) = (byte)(newPixel);
						// Each of the four channel passes advances by one byte, so after the alpha
						// pass the pointers sit on the next pixel.
						pPtr++;
						pCurrentSrc++;

						// Green
						pByPtr = pCurrentSrc;
						newPixel = 0.0f;
						for(int i = 0; i < nFilterHeight; i++)
						{
							newPixel += ((float)(*pByPtr)) * pfilterData[i];
							pByPtr += nStride;
						}

						if(newPixel<0.0f) { newPixel = 0.0f; }
						else if(newPixel > 255.0f) { newPixel = 255.0f; }

						(*pPtr) = (byte)(newPixel);
						pPtr++;
						pCurrentSrc++;

						// Blue
						pByPtr = pCurrentSrc;
						newPixel = 0.0f;
						for(int i = 0; i < nFilterHeight; i++)
						{
							newPixel += ((float)(*pByPtr)) * pfilterData[i];
							pByPtr += nStride;
						}

						if(newPixel<0.0f) { newPixel = 0.0f; }
						else if(newPixel > 255.0f) { newPixel = 255.0f; }

						(*pPtr) = (byte)(newPixel);
						pPtr++;
						pCurrentSrc++;

						// Alpha
						pByPtr = pCurrentSrc;
						newPixel = 0.0f;
						for(int i = 0; i < nFilterHeight; i++)
						{
							newPixel += ((float)(*pByPtr)) * pfilterData[i];
							pByPtr += nStride;
						}

						if(newPixel<0.0f) { newPixel = 0.0f; }
						else if(newPixel > 255.0f) { newPixel = 255.0f; }
						
						(*pPtr) = (byte)(newPixel);
						pPtr++;
						pCurrentSrc++;

					}
					pDst += nStride;
					pSrc += nStride;
				}
			} //fixed
		}


		/// <summary>
		/// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="filter"></param>
		/// <param name="dstBitmap"></param>
		/// <param name="rectBounds"></param>
		public unsafe void ApplyHorzConvolution(NConvMatrix filter, NBitmap dstBitmap, ref Rectangle rectBounds)
		{		  
			int nStride = this.m_BitmapData.Stride;
			
			byte* pDst = (byte*) dstBitmap.m_BitmapData.Scan0.ToPointer();
			byte* pSrc = (byte*) this.m_BitmapData.Scan0.ToPointer();

			int nFilterWidth = filter.Width;
			int nOffset = filter.Offset;

			int nColumns = rectBounds.Width - nFilterWidth;
			int nRows = rectBounds.Height;

			pSrc += rectBounds.Top * nStride + rectBounds.Left * 4;
			pDst += rectBounds.Top * nStride + (rectBounds.Left + nFilterWidth / 2) * 4;
			float newPixel;
			int x, y;

			fixed (float * pfilterData = filter.Data)
			{
				for(y=0; y<nRows; y++)
				{
					byte* pPtr = pDst;
					byte* pCurrentSrc = pSrc;

					for(x = 0; x < nColumns; x++)
					{
						byte* pByPtr;

						// Red
						pByPtr = pCurrentSrc;
						newPixel = 0.0f;
						for(int i = 0; i < nFilterWidth; i++)
						{
							newPixel += ((float)(*pByPtr)) * pfilterData[i];
							pByPtr += 4;
						}

						if(newPixel<0.0f) { newPixel = 0.0f; }
						else if(newPixel > 255.0f) { newPixel = 255.0f; }

						(*pPtr) = (byte)(newPixel);
						pPtr++;
						pCurrentSrc++;

						// Green
						pByPtr = pCurrentSrc;
						newPixel = 0.0f;
						for(int i = 0; i < nFilterWidth; i++)
						{
							newPixel += ((float)(*pByPtr)) * pfilterData[i];
							pByPtr += 4;
						}

						if(newPixel<0.0f) { newPixel = 0.0f; }
						else if(newPixel > 255.0f) { newPixel = 255.0f; }

						(*pPtr) = (byte)(newPixel);
						pPtr++;
						pCurrentSrc++;

						// Blue
						pByPtr = pCurrentSrc;
						newPixel = 0.0f;
						for(int i = 0; i < nFilterWidth; i++)
						{
							newPixel += ((float)(*pByPtr)) * pfilterData[i];
							pByPtr += 4;
						}
						if(newPixel<0.0f) { newPixel = 0.0f; }
						else if(newPixel > 255.0f) { newPixel = 255.0f; }
						
						(*pPtr) = (byte)(newPixel);
						pPtr++;
						pCurrentSrc++;

						// Alpha
						pByPtr = pCurrentSrc;
						newPixel = 0.0f;
						for(int i = 0; i < nFilterWidth; i++)
						{
							newPixel += ((float)(*pByPtr)) * pfilterData[i];
							pByPtr += 4;
						}

						if(newPixel<0.0f) { newPixel = 0.0f; }
						else if(newPixel > 255.0f) { newPixel = 255.0f; }
						
						(*pPtr) = (byte)(newPixel);
						pPtr++;
						pCurrentSrc++;

					}
					pDst += nStride;
					pSrc += nStride;
				}
			} //fixed
		}
		/// <summary>
		/// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="filter"></param>
		/// <param name="dstBitmap"></param>
		/// <param name="rectBounds"></param>
		public unsafe void ApplyConvolutionAlpha(NConvMatrix filter, NBitmap dstBitmap, ref Rectangle rectBounds)
		{		  
			int nStride = this.m_BitmapData.Stride;
			
			byte* pDst = (byte*) dstBitmap.m_BitmapData.Scan0.ToPointer();
			byte* pSrc = (byte*) this.m_BitmapData.Scan0.ToPointer();

			int nFilterWidth = filter.Width;
			int nFilterHeight = filter.Height;

			int nColumns = rectBounds.Width - nFilterWidth;
			// Both dimensions are shrunk by the filter size, so a rectangle no larger than the
			// filter in either direction produces no output.
			int nRows = rectBounds.Height - nFilterHeight;
			int nFilterSize = 0;
			int i, j;
			float offset = filter.Offset;

			pSrc += rectBounds.Top * nStride + rectBounds.Left * 4 + 3;
			// The result goes to the centre of the window. A 3x3 filter writes one row down and
			// one pixel right of the window's top-left corner.
			pDst += (rectBounds.Top + nFilterHeight / 2) * nStride + (rectBounds.Left + nFilterWidth / 2) * 4 + 3;
			float newPixel;
			int x, y;

			fixed (float * pfilterData = filter.Data)
			{
				for(y=0; y<nRows; y++)
				{
					byte* pPtr = pDst;
					byte* pCurrentSrc = pSrc;

					for(x = 0; x < nColumns; x++)
					{
						byte* pByPtr;

						pByPtr = pCurrentSrc;
						newPixel = 0.0f;
						nFilterSize = 0;

						for(i = 0; i < nFilterHeight; i++)
						{
							for(j = 0; j < nFilterWidth; j++)
							{
								// The filter data is read row by row, width entries per row, so
								// filter.Data must hold at least Width * Height floats.
								newPixel += (float)(*(pByPtr + j * 4)) * pfilterData[nFilterSize++];
							}
							pByPtr += nStride;
						}
						// The filter's offset is added after the weighted sum and before clamping.
						// A zero offset leaves the sum unchanged.
						newPixel += offset;

						if(newPixel<0.0f) { newPixel = 0.0f; }
						else if(newPixel > 255.0f) { newPixel = 255.0f; }

						(*pPtr) = (byte)(newPixel);
						pPtr += 4;
						pCurrentSrc += 4;
					}

					pDst += nStride;
					pSrc += nStride;
				}
			} //fixed
		}
		/// <summary>
		/// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="filter"></param>
		/// <param name="dstBitmap"></param>
		/// <param name="rectBounds"></param>
		public unsafe void ApplyConvolution(NConvMatrix filter, NBitmap dstBitmap, ref Rectangle rectBounds)
		{		  
			int nStride = this.m_BitmapData.Stride;
			
			byte* pDst = (byte*) dstBitmap.m_BitmapData.Scan0.ToPointer();
			byte* pSrc = (byte*) this.m_BitmapData.Scan0.ToPointer();

			int nFilterWidth = filter.Width;
			int nFilterHeight = filter.Height;

			int nColumns = rectBounds.Width - nFilterWidth;
			int nRows = rectBounds.Height - nFilterHeight;
			int nFilterSize = 0;
			int i, j;
			float offset = filter.Offset;

			pSrc += rectBounds.Top * nStride + rectBounds.Left * 4;
			pDst += (rectBounds.Top + nFilterHeight / 2) * nStride + (rectBounds.Left + nFilterWidth / 2) * 4;
			float newPixel;
			int x, y;

			fixed (float * pfilterData = filter.Data)
			{
				for(y=0; y<nRows; y++)
				{
					byte* pPtr = pDst;
					byte* pCurrentSrc = pSrc;

					for(x = 0; x < nColumns; x++)
					{
						byte* pByPtr;

						// Red
						pByPtr = pCurrentSrc;
						newPixel = 0.0f;
						// The filter index restarts for each channel, so every channel uses the
						// same kernel.
						nFilterSize = 0;
						for(i = 0; i < nFilterHeight; i++)
						{
							for(j = 0; j < nFilterWidth; j++)
							{
								newPixel += (float)(*(pByPtr + j * 4)) * pfilterData[nFilterSize++];
							}
							pByPtr += nStride;
						}
						newPixel += offset;
						if(newPixel<0.0f) { newPixel = 0.0f; }
						else if(newPixel > 255.0f) { newPixel = 255.0f; }

						(*pPtr) = (byte)(newPixel);
						pPtr++;
						pCurrentSrc++;

						// Green
						pByPtr = pCurrentSrc;
						newPixel = 0.0f;
						nFilterSize = 0;
						for(i = 0; i < nFilterHeight; i++)
						{
							for(j = 0; j < nFilterWidth; j++)
							{
								newPixel += (float)(*(pByPtr + j * 4)) * pfilterData[nFilterSize++];
							}
							pByPtr += nStride;
						}
						newPixel += offset;
						if(newPixel<0.0f) { newPixel = 0.0f; }
						else if(newPixel > 255.0f) { newPixel = 255.0f; }

						(*pPtr) = (byte)(newPixel);
						pPtr++;
						pCurrentSrc++;

						// Blue
						pByPtr = pCurrentSrc;
						newPixel = 0.0f;
						nFilterSize = 0;
						for(i = 0; i < nFilterHeight; i++)
						{
							for(j = 0; j < nFilterWidth; j++)
							{
								newPixel += (float)(*(pByPtr + j * 4)) * pfilterData[nFilterSize++];
							}
							pByPtr += nStride;
						}
						newPixel += offset;
						if(newPixel<0.0f) { newPixel = 0.0f; }
						else if(newPixel > 255.0f) { newPixel = 255.0f; }
 
						(*pPtr) = (byte)(newPixel);
						pPtr++;
						pCurrentSrc++;

						// Alpha
						pByPtr = pCurrentSrc;
						newPixel = 0.0f;
						nFilterSize = 0;
						for(i = 0; i < nFilterHeight; i++)
						{
							for(j = 0; j < nFilterWidth; j++)
							{
								newPixel += (float)(*(pByPtr + j * 4)) * pfilterData[nFilterSize++];
							}
							pByPtr += nStride;
						}
						newPixel += offset;
						if(newPixel<0.0f) { newPixel = 0.0f; }
						else if(newPixel > 255.0f) { newPixel = 255.0f; }

						(*pPtr) = (byte)(newPixel);
						pPtr++;
						pCurrentSrc++;

					}
					pDst += nStride;
					pSrc += nStride;
				}
			} //fixed
		}

		
		/// <summary>
		/// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="filter"></param>
		/// <param name="arrAlphaBitmapData"></param>
		/// <param name="rectBounds"></param>
		public unsafe void ApplyHorzConvolutionToAlphaChannel(NConvMatrix filter, byte[] arrAlphaBitmapData, ref Rectangle rectBounds)
		{		  
			int nStride = this.m_BitmapData.Stride;
			// The alpha buffer is a tightly packed byte per pixel, one row per rectBounds.Width.
			// Its row index is measured from rectBounds.Top, so the buffer must hold at least (Top
			// + Height) * Width bytes.
			int nStride2 = rectBounds.Width;

			// Taking the address of element 0 throws on an empty array. The buffer must have at
			// least one byte.
			fixed(byte* pAlphaBitmap = &arrAlphaBitmapData[0])
			{
				byte* pDst = (byte*) pAlphaBitmap;
				byte* pSrc = (byte*) this.m_BitmapData.Scan0.ToPointer();

				int nFilterWidth = filter.Width;

				int nColumns = rectBounds.Width - nFilterWidth;
				int nRows = rectBounds.Height;

				pSrc += rectBounds.Top * nStride + rectBounds.Left * 4 + 3;
				// The horizontal result is placed at the centre column of the window, Width/2
				// bytes in, because the alpha buffer uses one byte per pixel.
				pDst += rectBounds.Top * nStride2 + (rectBounds.Left + nFilterWidth / 2);
				float newPixel;
				int x, y;

				fixed (float * pfilterData = filter.Data)
				{
					for(y=0; y < nRows; y++)
					{
						byte* pPtr = pDst;
						byte* pCurrentSrc = pSrc;

						for(x = 0; x < nColumns; x++)
						{
							byte* pByPtr;

							pByPtr = pCurrentSrc;
							newPixel = 0.0f;
							for(int i = 0; i < nFilterWidth; i++)
							{
								newPixel += ((float)(*pByPtr)) * pfilterData[i];
								pByPtr += 4;
							}

							if(newPixel<0.0f) { newPixel = 0.0f; }
							else if(newPixel > 255.0f) { newPixel = 255.0f; }

							(*pPtr) = (byte) (newPixel);

							// The destination moves one byte per pixel while the source moves
							// four, which converts from 32bpp ARGB to the packed alpha plane.
							pPtr ++;
							pCurrentSrc += 4;
						}
						pDst += nStride2;
						pSrc += nStride;
					}
				} //fixed
			}
		}


		/// <summary>
		/// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="filter"></param>
		/// <param name="arrAlphaBitmapData"></param>
		/// <param name="rectBounds"></param>
		public unsafe void ApplyVertConvolutionToAlphaChannel(NConvMatrix filter, byte[] arrAlphaBitmapData, ref Rectangle rectBounds)
		{		  
			int nStride = this.m_BitmapData.Stride;
			int nStride2 = rectBounds.Width;

			fixed(byte* pAlphaBitmap = &arrAlphaBitmapData[0])
			{
				byte* pDst = (byte*) pAlphaBitmap;
				byte* pSrc = (byte*) this.m_BitmapData.Scan0.ToPointer();

				int nFilterHeight = filter.Height;

				int nColumns = rectBounds.Width;
				int nRows = rectBounds.Height - nFilterHeight;

				pSrc += rectBounds.Top * nStride + rectBounds.Left * 4 + 3;
				// The vertical result lands Height/2 rows down. Rows above and below keep whatever
				// the buffer already held.
				pDst += (rectBounds.Top + nFilterHeight / 2) * nStride2 + rectBounds.Left;
				float newPixel;
				int x, y;

				fixed (float * pfilterData = filter.Data)
				{
					for(y=0; y<nRows; y++)
					{
						byte* pPtr = pDst;
						byte* pCurrentSrc = pSrc;

						for(x = 0; x < nColumns; x++)
						{
							byte* pByPtr;

							pByPtr = pCurrentSrc;
							newPixel = 0.0f;
							for(int i = 0; i < nFilterHeight; i++)
							{
								newPixel += ((float)(*pByPtr)) * pfilterData[i];
								pByPtr += nStride;
							}

							if(newPixel<0.0f) { newPixel = 0.0f; }
							else if(newPixel > 255.0f) { newPixel = 255.0f; }

							(*pPtr) = (byte) (newPixel);

							pPtr ++;
							pCurrentSrc += 4;
						}

						pDst += nStride2;
						pSrc += nStride;
					}
				} //fixed
			}
		}

		/// <summary>
		/// The vertical pass over a packed alpha plane (one byte per pixel, a row is rectBounds.Width
		/// bytes), as ApplyHorzConvolutionToAlphaChannel leaves it; the result lands Height/2 rows
		/// down in arrDstAlphaData, as in the bitmap version above.
		/// </summary>
		public static void ApplyVertConvolutionToAlphaChannel(NConvMatrix filter, byte[] arrSrcAlphaData, byte[] arrDstAlphaData, ref Rectangle rectBounds)
		{
			int nStride = rectBounds.Width;
			int nFilterHeight = filter.Height;
			int nColumns = rectBounds.Width;
			int nRows = rectBounds.Height - nFilterHeight;

			int nSrc = rectBounds.Top * nStride + rectBounds.Left;
			int nDst = (rectBounds.Top + nFilterHeight / 2) * nStride + rectBounds.Left;
			float[] filterData = filter.Data;

			for(int y = 0; y < nRows; y++)
			{
				for(int x = 0; x < nColumns; x++)
				{
					float newPixel = 0.0f;
					int nPos = nSrc + x;
					for(int i = 0; i < nFilterHeight; i++)
					{
						newPixel += ((float)arrSrcAlphaData[nPos]) * filterData[i];
						nPos += nStride;
					}

					if(newPixel<0.0f) { newPixel = 0.0f; }
					else if(newPixel > 255.0f) { newPixel = 255.0f; }

					arrDstAlphaData[nDst + x] = (byte) (newPixel);
				}

				nSrc += nStride;
				nDst += nStride;
			}
		}

		/// <summary>
		/// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="color"></param>
		/// <param name="rectBounds"></param>
		public unsafe void ReplaceColorInverted(System.Drawing.Color color, System.Drawing.Rectangle rectBounds)
		{
			int* pPixel = (int*) this.m_BitmapData.Scan0.ToPointer();
			int* pPixelCurrent;

			int nStride = this.m_BitmapData.Stride / 4;
			int nColumns = rectBounds.Width;
			int nRows = rectBounds.Height;
			int nAlpha;

			int nColorAlpha = (int) color.A;

			pPixel += rectBounds.Top * nStride + rectBounds.Left;
			// The RGB part is fixed for the whole area; only alpha varies per pixel.
			int nColor = ((int) color.R) << 16 | ((int)color.G) << 8 | color.B;
			for(int y=0; y < nRows; y++)
			{
				pPixelCurrent = pPixel;

				for (int x = 0; x < nColumns; x++)
				{
					nAlpha = (int) ((*pPixelCurrent & 0xff000000) >> 24);
					// The alpha is inverted and scaled by the colour's alpha. With colour alpha
					// 200 and pixel alpha 55, the result is 200 * 200 / 255 = 156. Fully opaque
					// pixels become fully transparent.
					nAlpha = (nColorAlpha * (255 - nAlpha) / 255) << 24; 
					*pPixelCurrent++ = nAlpha | nColor;
				}
				pPixel += nStride;
			}
		}

		/// <summary>
		/// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="dstBitmap"></param>
		/// <param name="rectBounds"></param>
		public unsafe void Mask(NBitmap dstBitmap, Rectangle rectBounds)
		{		  
			// The destination is indexed with this bitmap's stride, so both bitmaps must share
			// width and pixel format.
			int nStride = this.m_BitmapData.Stride / 4;
			
			uint* pDst = (uint*) dstBitmap.m_BitmapData.Scan0.ToPointer();
			uint* pSrc = (uint*) this.m_BitmapData.Scan0.ToPointer();

			int nColumns = rectBounds.Width;
			int nRows = rectBounds.Height;

			pSrc += rectBounds.Top * nStride + rectBounds.Left;
			pDst += rectBounds.Top * nStride + rectBounds.Left;
			
			int x, y;

			uint a, a2;

			for(y=0; y<nRows; y++)
			{
				uint* pPtr = pDst;
				uint* pCurrentSrc = pSrc;

				for(x = 0; x < nColumns; x++)
				{
					// The two alphas are multiplied and scaled back to 0..255, and +0.5 rounds to
					// nearest. Alphas of 128 and 128 give 64.25 + 0.5, truncated to 64. RGB in
					// this bitmap is kept as is.
					a2 = ((*pPtr & 0xff000000) >> 24);
					a = ((*pCurrentSrc & 0xff000000) >> 24);

					*pCurrentSrc = ((*pCurrentSrc) & 0x00ffffff) | ((uint) (((float) (a * a2) / (float) 255) + 0.5f) << 24);
					pPtr++;
					pCurrentSrc++;
				}

				pDst += nStride;
				pSrc += nStride;
			}
		}

		/// <summary>
		/// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="dstBitmap"></param>
		/// <param name="rectBounds"></param>
		public unsafe void MergeSubstract(NBitmap dstBitmap, ref Rectangle rectBounds)
		{		  
			int nStride = this.m_BitmapData.Stride;
			
			byte* pDst = (byte*) dstBitmap.m_BitmapData.Scan0.ToPointer();
			byte* pSrc = (byte*) this.m_BitmapData.Scan0.ToPointer();

			int nColumns = rectBounds.Width;
			int nRows = rectBounds.Height;

			pSrc += rectBounds.Top * nStride + rectBounds.Left * 4;
			pDst += rectBounds.Top * nStride + rectBounds.Left * 4;
			
			int x, y, c;
			int afl, afd, tmp;

			byte* pSrcPtr;
			byte* pDstPtr;

			for(y=0; y<nRows; y++)
			{
				pSrcPtr = pSrc;
				pDstPtr = pDst;

				for(x = 0; x < nColumns; x++)
				{
					afl = pDstPtr[3];
					afd = pSrcPtr[3];
					// When both alphas are zero only the first byte is cleared and the pixel is
					// skipped. This also avoids dividing by a zero alpha sum below.
					if (afd == 0 && afl == 0)
					{
						*pSrcPtr = 0;
						pSrcPtr += 4;
						pDstPtr += 4;
						continue;
					}
					// Each colour is an alpha-weighted average of the two pixels. With alphas 255
					// and 0 it equals this bitmap's value. With equal alphas it is the plain mean.
					tmp = afd + afl;

					// 빨강
					c = (*pSrcPtr * afd + *pDstPtr * afl) / tmp;
					if(c > 255) { *pSrcPtr = 0xff; }
					else { (*pSrcPtr) = (byte) c; }
					pSrcPtr++;
					pDstPtr++;

					// 초록
					c = (*pSrcPtr * afd + *pDstPtr * afl) / tmp;
					if(c > 255) { *pSrcPtr = 0xff; }
					else { (*pSrcPtr) = (byte) c; }
					pSrcPtr++;
					pDstPtr++;

					// 파랑
					c = (*pSrcPtr * afd + *pDstPtr * afl) / tmp;
					if(c > 255) { *pSrcPtr = 0xff; }
					else { (*pSrcPtr) = (byte) c; }
					pSrcPtr++;
					pDstPtr++;

					// 알파
					if(afl > afd) { *pSrcPtr = (byte) afl; }
					else { (*pSrcPtr) = (byte) afd; }
					pSrcPtr++;
					pDstPtr++;
				}

				pDst += nStride;
				pSrc += nStride;
			}
		}

		/// <summary>
		/// 비트맵으로 부터 텍스쳐를 반환
		/// </summary>
		/// <param name="pOriginalTextureImage"></param>
		/// <param name="rcBitmapData"></param>
		/// <param name="szTextureDimensions"></param>
		/// <param name="borderColor"></param>
		/// <returns></returns>
		public unsafe byte[] GetTextureData(byte[] pOriginalTextureImage, Rectangle rcBitmapData, 
			Size szTextureDimensions, Color borderColor)
		{
			byte[] pResultBuffer;
			byte br = borderColor.R;
			byte bg = borderColor.G;
			byte bb = borderColor.B;
			byte ba = borderColor.A;

			// The branch follows the bitmap's own format. Formats with alpha produce 4-byte RGBA
			// texels, all others produce 3-byte RGB texels and drop alpha, and the border alpha is
			// then unused.
			if(Image.IsAlphaPixelFormat(m_Bitmap.PixelFormat))
			{
				// Allow write-only access with unscanned pixel value calcultion
				LockBits(PixelFormat.Format32bppArgb);

				// Get src and destination params
				int nSrcStride = m_BitmapData.Stride;
				// The texture stride is exactly Width * 4 with no padding, unlike the source
				// stride, which GDI+ may pad.
				int nDestStride = szTextureDimensions.Width * 4;
				int nColumns = rcBitmapData.Width;
				int nRows = rcBitmapData.Height;

				// Calculate source start ptr and clear destination memory
				byte* pSrc = (byte*) m_BitmapData.Scan0.ToPointer();
				pSrc += nSrcStride * rcBitmapData.Top + (rcBitmapData.Left * 4);
				// The buffer is sized for the full texture, which may be larger than the copied
				// rectangle. The areas below and to the right are filled with the border colour
				// afterwards.
				pResultBuffer = new byte[nDestStride * szTextureDimensions.Height];
				
				// Lock destination memory
				fixed(byte* pSrcTexture = &pResultBuffer[0])
				{
					// Initialize texture with bitmap
					byte* pDest = (byte*)((long) (pSrcTexture));
					// The source region has to fit inside the texture: rcBitmapData.Width must not
					// exceed szTextureDimensions.Width, and its Height must not exceed
					// szTextureDimensions.Height.
					for(int i = 0; i < nRows; i++)
					{
						byte* pData = pSrc;
						byte* pTexture = pDest;
						// Memory order of a locked 32bpp pixel is B, G, R, A. Writing bytes 2, 1,
						// 0, 3 gives the texture R, G, B, A order.
						for(int j = 0; j < nColumns; j++)
						{
							// Swap red and blue value
							*pTexture++ = *(pData + 2);
							// Get green value
							*pTexture++ = *(pData + 1);
							// Get blue value
							*pTexture++ = *(pData);
							// Get alpha value
							*pTexture++ = *(pData + 3);

							// Advance to next pixel
							pData += 4;
						}

						// Advance the current line
						pSrc += nSrcStride;
						pDest += nDestStride;
					}

					// Attach to the stransparent space below the image
					pSrc = (byte*)((long) pSrcTexture) + nDestStride * nRows;
					// Rows below the copied image are filled across the full texture width.
					for(int i = nRows; i < szTextureDimensions.Height; i++)
					{
						byte* pTexture = pSrc;

						for(int j = 0; j < szTextureDimensions.Width; j++)
						{
							*pTexture++ = br;
							*pTexture++ = bg;
							*pTexture++ = bb;
							*pTexture++ = ba;
						}

						pSrc += nDestStride;
					}

					// Attach to the stransparent space to the right of the image
					pSrc = (byte*)((long) pSrcTexture) + nColumns * 4;
					// Only the part of each copied row to the right of the image is filled, so the
					// corner block below and to the right is covered once, by the loop above.
					for(int i = 0; i < nRows; i++)
					{
						byte* pTexture = pSrc;

						for(int j = nColumns; j < szTextureDimensions.Width; j++)
						{
							*pTexture++ = br;
							*pTexture++ = bg;
							*pTexture++ = bb;
							*pTexture++ = ba;
						}

						pSrc += nDestStride;
					}
				}
			}
			else
			{
				// Allow write-only access with unscanned pixel value calcultion
				LockBits(PixelFormat.Format24bppRgb);

				// Get src and destination params
				int nSrcStride = m_BitmapData.Stride;
				int nDestStride = szTextureDimensions.Width * 3;
				int nColumns = rcBitmapData.Width;
				int nRows = rcBitmapData.Height;

				// Calculate source start ptr and clear destination memory
				byte* pSrc = (byte*) m_BitmapData.Scan0.ToPointer();
				// In the 24bpp branch each pixel is 3 bytes, so the column offset uses 3. Rows
				// still advance by the padded source stride.
				pSrc += nSrcStride * rcBitmapData.Top + (rcBitmapData.Left * 3);
				pResultBuffer = new byte[nDestStride * szTextureDimensions.Height];
				
				// Lock destination memory
				fixed(byte* pSrcTexture = &pResultBuffer[0])
				{
					// Initialize texture with bitmap
					byte* pDest = (byte*)((long) (pSrcTexture));
					for(int i = 0; i < nRows; i++)
					{
						byte* pData = pSrc;
						byte* pTexture = pDest;
						for(int j = 0; j < nColumns; j++)
						{
							// Swap red and blue value
							*pTexture++ = *(pData + 2);
							// Get green value
							*pTexture++ = *(pData + 1);
							// Get blue value
							*pTexture++ = *(pData);

							// Advance to next pixel
							pData += 3;
						}

						// Advance the current line
						pSrc += nSrcStride;
						pDest += nDestStride;
					}

					// Attach to the stransparent space below the image
					pSrc = (byte*)((long) pSrcTexture) + nDestStride * nRows;
					for(int i = nRows; i < szTextureDimensions.Height; i++)
					{
						byte* pTexture = pSrc;

						for(int j = 0; j < szTextureDimensions.Width; j++)
						{
							*pTexture++ = br;
							*pTexture++ = bg;
							*pTexture++ = bb;
						}

						pSrc += nDestStride;
					}

					// Attach to the stransparent space to the right of the image
					pSrc = (byte*)((long) pSrcTexture) + nColumns * 3;
					for(int i = 0; i < nRows; i++)
					{
						byte* pTexture = pSrc;

						for(int j = nColumns; j < szTextureDimensions.Width; j++)
						{
							*pTexture++ = br;
							*pTexture++ = bg;
							*pTexture++ = bb;
						}

						pSrc += nDestStride;
					}
				}
			}

			// Release the lock
			UnlockBits();

			// Return the created texture array
			return pResultBuffer;
		}

		/// <summary>
		/// 비트맵으로 부터 알파 채널 텍스쳐를 반환
		/// </summary>
		/// <param name="rgbColor"></param>
		/// <returns></returns>
		public unsafe byte[] GetAlphaTextureData(Color rgbColor)
		{
			// Retrieve the color for the alpha channel
			byte br = rgbColor.R;
			byte bg = rgbColor.G;
			byte bb = rgbColor.B;

			// Allow write-only access
			LockBits(PixelFormat.Format24bppRgb);

			// Get the alpha channel of the bitmap
			byte ba;

			// Get src and destination params
			int nSrcStride = m_BitmapData.Stride;
			int nColumns = m_Bitmap.Width;
			int nRows = m_Bitmap.Height;
			// Output is one RGBA texel per pixel with no row padding, so its size is Width *
			// Height * 4 bytes.
			int nDestStride = nColumns * 4;

			// Create the destination texture
			byte[] pResultBuffer; 

			// Calculate source start ptr and clear destination memory
			byte* pSrc = (byte*) m_BitmapData.Scan0.ToPointer();
			pResultBuffer = new byte[nDestStride * nRows];
			
			// Lock destination memory
			fixed(byte* pDestBuffer = &pResultBuffer[0])
			{
				byte* pDest = pDestBuffer;
				for(int i = 0; i < nRows; i++)
				{
					byte* pData = pSrc;
					byte* pTexture = pDest;

					// Every texel gets the same RGB from the given colour, so only alpha varies
					// across the texture.
					for(int j = 0; j < nColumns; j++)
					{
						// Get alpha value
						ba = *(pData + 2);

						// Write ARGB value for this pixel
						*pTexture++ = br;
						*pTexture++ = bg;
						*pTexture++ = bb;
						*pTexture++ = ba;

						// Advance to next pixel
						pData += 3;
					}

					// Advance the current line
					pSrc += nSrcStride;
					pDest += nDestStride;
				}

				// Release the lock
				UnlockBits();
			}

			// Return the created texture array
			return pResultBuffer;
		}

		/// <summary>
		/// 그레이 스케일 비트맵으로 변환
		/// </summary>
		public unsafe void ConvertToGrayScale()
		{
			// Allow write-only access with unscanned pixel value calcultion
			LockBits(PixelFormat.Format32bppArgb);

			// Clear destination memory
			byte* pSrc = (byte*) m_BitmapData.Scan0.ToPointer();

			// Get size elements 
			int nStride = m_BitmapData.Stride;
			int nColumns = m_Bitmap.Width;
			int nRows = m_Bitmap.Height;
			
			// Iterate to all rows
			for(int i = 0; i < nRows; i++)
			{
				// The gray value is the plain mean of B, G and R. The sum is at most 765, so it
				// can't overflow before the division, and alpha is left unchanged.
				byte* pData = pSrc;

				// Iterate to all colums
				for(int j = 0; j < nColumns; j++)
				{
					// Calculate gray scale
					byte s = (byte) ((pData[0] + pData[1] + pData[2]) / (3));
					
					// Write color
					*pData = s;
					pData[1] = s;
					pData[2] = s;

					// Skip alpha value
					pData += 4;
				}

				// Advance the current line
				pSrc += nStride;
			}

			// Release the lock
			UnlockBits();
		}

		/// <summary>
		/// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="arrAlphaBitmapData"></param>
		/// <param name="rectBounds"></param>
		public unsafe void CopyBitmapDataToAlphaChannel(byte[] arrAlphaBitmapData, ref Rectangle rectBounds)
		{		  
			int nStride = this.m_BitmapData.Stride;
			int nStride2 = rectBounds.Width;

			fixed(byte* pAlphaBitmap = &arrAlphaBitmapData[0])
			{
				byte* pDst = (byte*) pAlphaBitmap;
				byte* pSrc = (byte*) this.m_BitmapData.Scan0.ToPointer();

				int nColumns = rectBounds.Width;
				int nRows = rectBounds.Height;

				// The +3 selects the alpha byte, and the source advances 4 bytes per pixel to copy
				// only alpha into the packed buffer.
				pSrc += rectBounds.Top * nStride + rectBounds.Left * 4 + 3;
				pDst += rectBounds.Top * nStride2 + rectBounds.Left;
			
				int x, y;
				for(y=0; y<nRows; y++)
				{
					byte* pPtr = pDst;
					byte* pCurrentSrc = pSrc;

					for(x = 0;
						x < nColumns; x++)
					{
						*pPtr = *pCurrentSrc;

						pPtr ++;
						pCurrentSrc += 4;
					}

					pDst += nStride2;
					pSrc += nStride;
				}
			}
		}

		/// <summary>
		/// 속도를 위한 픽셀!!!! 함수. 호출전 LockBits 요망.
		/// </summary>
		/// <param name="arrAlphaBitmapData"></param>
		/// <param name="rectBounds"></param>
		public unsafe void ClipAlphaFromAlphaChannel(byte[] arrAlphaBitmapData, ref Rectangle rectBounds)
		{		  
			int nStride = this.m_BitmapData.Stride;
			int nStride2 = rectBounds.Width;

			fixed(byte* pAlphaBitmap = &arrAlphaBitmapData[0])
			{
				byte* pDst = (byte*) pAlphaBitmap;
				byte* pSrc = (byte*) this.m_BitmapData.Scan0.ToPointer();

				int nColumns = rectBounds.Width;
				int nRows = rectBounds.Height;

				pSrc += rectBounds.Top * nStride + rectBounds.Left * 4 + 3;
				pDst += rectBounds.Top * nStride2 + rectBounds.Left;
			
				int x, y;
				for(y=0; y<nRows; y++)
				{
					byte* pPtr = pDst;
					byte* pCurrentSrc = pSrc;

					// Where this bitmap's alpha is zero the buffer byte is forced to zero.
					// Elsewhere the buffer keeps its value, so a blurred mask can't extend past
					// fully transparent pixels.
					for(x = 0; x < nColumns; x++)
					{
						// Fixed shadow bleeding with alpha
						if(*pCurrentSrc == 0)
						{
							*pPtr = 0;
						}
						pPtr ++;
						pCurrentSrc += 4;
					}

					pDst += nStride2;
					pSrc += nStride;
				}
			}
		}

		/// <summary>
		/// 칼라 채널의 픽셀 내 바이트 오프셋을 반환.
		/// </summary>
		/// <param name="colorChannel"></param>
		/// <returns></returns>
		protected int GetColorChannelOffset(ColorChannel colorChannel)
		{
			switch (colorChannel) 
			{
				case ColorChannel.Red:
					return 2;
				case ColorChannel.Green:
					return 1;
				case ColorChannel.Blue:
					return 0;
				case ColorChannel.Alpha:
					return 3;
			}
			
			return 0;
		}

		/// <summary>
		/// 비트맵의 픽셀를 칼라 채널  ...
		/// </summary>
		/// <param name="colorChannel"></param>
		/// <returns></returns>
		protected uint GetMaskFromChannel(ColorChannel colorChannel) 
		{
			// Channels are flags and combine. Red plus Alpha gives the mask 0xff ff 00 00 across
			// the A and R bytes, with G and B cleared.
			uint mask = 0x00000000;
			if ((colorChannel & ColorChannel.Red) == ColorChannel.Red) 
			{
				mask = mask | 0x00ff0000;
			}

			if ((colorChannel & ColorChannel.Green) == ColorChannel.Green) 
			{
				mask = mask | 0x0000ff00;
			}

			if ((colorChannel & ColorChannel.Blue) == ColorChannel.Blue) 
			{
				mask = mask | 0x000000ff;
			}

			if ((colorChannel & ColorChannel.Alpha) == ColorChannel.Alpha) 
			{
				mask = mask | 0xff000000;
			}

			return mask;
		}

		/// <summary>
		/// protected 맴버변수 초기화.
		/// </summary>
		protected void Init()
		{
			// This resets state only and never disposes anything. Callers dispose or detach the
			// bitmap first.
			m_nBytesPerPixel = 0;

			m_nBytesPerScanline = 0;

			m_BitmapData = null;

			m_Bitmap = null;

			m_ptOffset = new Point(0, 0);
		}
	}
}
