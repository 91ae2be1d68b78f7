/*
 * Holds the two same-sized 32-bit bitmaps that filter passes alternate between: a pass reads
 * SrcBitmap, writes DstBitmap and calls Swap, so the newest result sits in SrcBitmap. Adapt sizes
 * the pair to an image plus a filter's extra margin and centres OutputRect within it, locking both
 * bitmaps around its clear.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

namespace ZenlaRen.GraphicsCore
{
    [EditorBrowsable(EditorBrowsableState.Never)] 
    public class NFilterContext : IDisposable
    {
        public NBitmap SrcBitmap;
        public NBitmap DstBitmap;
        public Rectangle OutputRect;
        public Rectangle OperationalRect;

        public NFilterContext(Bitmap bitmap, Rectangle outputRect)
        {
            SrcBitmap = new NBitmap(bitmap);
            // The destination starts as a copy of the source image.
            DstBitmap = new NBitmap((Bitmap) bitmap.Clone());
            OutputRect = outputRect;
            OperationalRect = new Rectangle(0, 0, SrcBitmap.Width, SrcBitmap.Height);
        }

        /// <summary>
        /// Both bitmaps stay null until Adapt creates them, and Dispose needs them set.
        /// </summary>
        public NFilterContext()
        {
        }
        #region IDisposable Members

        public void Dispose()
        {
            SrcBitmap.Dispose();
            DstBitmap.Dispose();
        }

        #endregion

         public void LockBits()
        {
            SrcBitmap.LockBits(PixelFormat.Format32bppArgb);
            DstBitmap.LockBits(PixelFormat.Format32bppArgb);
        }
        
        public void UnlockBits()
        {
            SrcBitmap.UnlockBits();
            DstBitmap.UnlockBits();
        }
        
        public void Swap()
        {
            NBitmap tempNBitmap = SrcBitmap;
            SrcBitmap = DstBitmap;
            DstBitmap = tempNBitmap;
        }
        
        public void Adapt
        (
            Size szBitmapSize, 
            Size szExtraBitmapSize
        )
        {
            Size szNewSrcBitmapSize = 
                new Size
                (
                szExtraBitmapSize.Width + szBitmapSize.Width,
                szExtraBitmapSize.Height + szBitmapSize.Height
                );
            // Centres the image in the enlarged bitmap: a 100x50 image with 22x22 extra gives a
            // 122x72 bitmap and an OutputRect of (11, 11, 100, 50).
            OutputRect = 
                new Rectangle
                (
                (szNewSrcBitmapSize.Width - szBitmapSize.Width) / 2,
                (szNewSrcBitmapSize.Height - szBitmapSize.Height) / 2,
                szBitmapSize.Width, 
                szBitmapSize.Height
                );
            OperationalRect = 
                new Rectangle(0, 0, szNewSrcBitmapSize.Width, szNewSrcBitmapSize.Height);

            if(SrcBitmap == null)
            {
                SrcBitmap = 
                    new NBitmap(szNewSrcBitmapSize, PixelFormat.Format32bppArgb);
                DstBitmap = 
                    new NBitmap(szNewSrcBitmapSize, PixelFormat.Format32bppArgb);
                return;
            }
            // When the bitmaps must grow, they are resized without copying and the clear is
            // skipped. Bitmaps that are already large enough are reused, and only OperationalRect,
            // the top-left area of the new size, is cleared to transparent black.
            if(szNewSrcBitmapSize.Width > SrcBitmap.Width 
                || szNewSrcBitmapSize.Height > SrcBitmap.Height)
            {
                SrcBitmap.ResizeNoCopy(szNewSrcBitmapSize);
                DstBitmap.ResizeNoCopy(szNewSrcBitmapSize);
                return;
            }
            Color fillColor = Color.FromArgb(0, 0, 0, 0);
            LockBits();
            SrcBitmap.FastFill(fillColor, ref OperationalRect);
            DstBitmap.FastFill(fillColor, ref OperationalRect);
            UnlockBits();
        }
    }
}
