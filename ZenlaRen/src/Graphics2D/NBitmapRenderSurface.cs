/*
 * A render surface that draws the scene into an off-screen bitmap and copies that bitmap to the
 * control on paint. The device renders into the bitmap only when m_bUpdateBitmap is set, which
 * happens at construction, on Refresh and on resize. Other paints reuse the cached image and then
 * draw the overlay straight onto the paint Graphics. The bitmap is either created and owned here
 * (Init, resize) or supplied by the caller (InitFromBitmap); Clear disposes it only when owned.
 * AttachToDevice and DetachFromDevice point the device at this surface's Graphics, or reset those
 * references to null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class  NBitmapRenderSurface : NRenderSurface
	{
		protected Bitmap  m_Bitmap = null;    // cached bitmap
		/// <summary>
		/// False after InitFromBitmap, so Clear leaves the caller's bitmap alive.
		/// </summary>
		protected bool  m_bOwnBitmap;			// specifies if object owns bitmap
		protected Graphics m_Graphics = null;     // graphics for cached bitmap
		/// <summary>
		/// When true, the next OnPaint renders the scene into the bitmap again before copying it to
		/// the screen.
		/// </summary>
		protected bool m_bUpdateBitmap;

		public NBitmapRenderSurface(NGraphicsDeviceGDI device):base(device)
		{
			m_bUpdateBitmap  = true;
		}
		public void  InitFromBitmap(Control pOuterControl, Bitmap bitmap)
		{
			Size rcDimensions = new Size(bitmap.Width, bitmap.Height);
			base.Init(pOuterControl, rcDimensions, Image.GetPixelFormatSize(bitmap.PixelFormat));
			m_Bitmap = bitmap;
			m_Graphics = Graphics.FromImage(m_Bitmap);
			m_DeviceGDI.SetGraphics(m_Graphics);
			if(m_Device.m_bTransparentBackground)
			{
				// A fully transparent fill keeps areas the scene does not paint transparent.
				m_Graphics.Clear(Color.FromArgb(0,0,0,0));
			}
			m_bOwnBitmap = false;
		}
		public override void  Init(Control pOuterControl, Size rcSurfaceDimensions, int nColorDepth)
		{
			base.Init(pOuterControl, rcSurfaceDimensions, nColorDepth);
			CreateCachedBitmap(rcSurfaceDimensions);
			SetBitmapSurfaceControlFlags();
			m_bOwnBitmap = true;
		}
		/// <summary>
		/// The image map reuses the bitmap's own Graphics. This surface still owns it and Clear
		/// disposes it, which is why DisposeGraphicsForImageMap does nothing.
		/// </summary>
		public override Graphics  CreateGraphicsForImageMap()
		{
			return m_Graphics;
		}
		public override void  DisposeGraphicsForImageMap(Graphics graphics)
		{
		}
		public override void  Refresh()
		{
			// The flag is set before Invalidate so that the paint it triggers redraws the scene
			// rather than the stale bitmap.
			m_bUpdateBitmap = true;
			if(OuterControl != null)
				OuterControl.Invalidate();
		}
		public override void  Dispose()
		{
			Clear();
			base.DetachFromControlEvents();
		}
		public override void  SetControlFlagsForOverlayDrawing()
		{
			((INFormControlCallback)OuterControl).SetControlStyles(ControlStyles.DoubleBuffer, true);
		}
		public override void  SetNormalControlFlags()
		{
			((INFormControlCallback)OuterControl).SetControlStyles(ControlStyles.DoubleBuffer, false);
		}
		public override void  AttachToDevice(NGraphicsDeviceGDI device)
		{
			m_DeviceGDI = device;
			m_DeviceGDI.m_Graphics = m_Graphics;
			m_DeviceGDI.m_RenderSurface = this;
		}
		public override void  DetachFromDevice()
		{
			m_DeviceGDI.m_Graphics = null;
			m_DeviceGDI.m_RenderSurface = null;
			m_DeviceGDI = null;
		}
		public void  Clear()
		{
			if(m_Graphics != null)
			{
				m_Graphics.Dispose();
				m_Graphics = null;
			}
			if(m_bOwnBitmap == true)
			{
				if(m_Bitmap != null)
				{
					m_Bitmap.Dispose();
					m_Bitmap = null;
				}
			}
		}
		protected void  CreateCachedBitmap(Size szDimensions)
		{
			Clear();
			// If either dimension is zero, no bitmap is made and the device gets a null Graphics.
			// OnPaint checks SurfaceDimensions for zero before it touches m_Bitmap.
			if(szDimensions.Width != 0 && szDimensions.Height != 0)
			{
                // 32-bit ARGB keeps an alpha channel, which the transparent-background clear
                // depends on.
                m_Bitmap = new Bitmap(szDimensions.Width, szDimensions.Height, PixelFormat.Format32bppArgb);
                m_Graphics = Graphics.FromImage(m_Bitmap);
                m_DeviceGDI.SetGraphics(m_Graphics);
			}
			else
			{
				m_DeviceGDI.SetGraphics(null);
			}
		}
		public override void  OnPaint(object sender, PaintEventArgs e)
		{
			if(SurfaceDimensions.Width == 0 || SurfaceDimensions.Height == 0)
				return ;

			if(m_bUpdateBitmap == true)
			{
				if(m_Device.m_bTransparentBackground)
				{
					using (Graphics clearBackgroundGraphics = Graphics.FromImage(m_Bitmap))
					{
						clearBackgroundGraphics.Clear(Color.FromArgb(0,0,0,0));
					}
				}
				m_DeviceGDI.Render();
				
				m_bUpdateBitmap = false;
			}
			// This runs on every paint, whether or not the bitmap was just rendered again.
			e.Graphics.DrawImage(m_Bitmap, 0, 0);

			// render overlay
			Graphics graphicsOld = m_DeviceGDI.m_Graphics;
			m_DeviceGDI.m_Graphics = e.Graphics;
			m_DeviceGDI.RenderOverlay();
			m_DeviceGDI.m_Graphics = graphicsOld;
		}
		public override void  OnDestroyed(object sender, System.EventArgs e)
		{
		}
		public override void  OnResize(object sender, System.EventArgs e)
		{
			Control baseControl = (Control)sender;
			Size rcDimensions = baseControl.Size;
			// The bitmap is rebuilt at the new size, then the dimensions are stored and a full
			// render is forced. Invalidate(false) leaves child controls alone.
			CreateCachedBitmap(rcDimensions);
			SurfaceDimensions = rcDimensions;
			m_bUpdateBitmap = true;
			OuterControl.Invalidate(false);
			base.OnResize(sender, e);
		}
	}
}
