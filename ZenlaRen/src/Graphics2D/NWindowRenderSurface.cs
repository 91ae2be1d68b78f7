/*
 * Render surface bound to a window control. Painting hands the paint Graphics to the GDI device
 * and renders the scene and then the overlay. Refresh and resize only invalidate the control, so
 * the actual drawing happens on the next paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing.Printing;
using System.ComponentModel;

namespace ZenlaRen.Graphics2D
{
	[ EditorBrowsable( EditorBrowsableState.Never ) ]
	public class NWindowRenderSurface : NRenderSurface
	{
		public NWindowRenderSurface( NGraphicsDeviceGDI device ) : base( device )
		{
		}

		public override void Init( Control pOuterControl, Size rcSurfaceDimensions, int nColorDepth )
		{
			base.Init( pOuterControl, rcSurfaceDimensions, nColorDepth );
			SetWindowSufaceControlFlags();
		}

		public override void Refresh()
		{
			if( OuterControl != null )
				OuterControl.Invalidate();
		}

		public override void Dispose()
		{
			base.DetachFromControlEvents();
		}

		public override Graphics CreateGraphicsForImageMap()
		{
			// The caller owns the result and passes it to DisposeGraphicsForImageMap once the
			// image map is drawn.
			return OuterControl.CreateGraphics();
		}

		public override void DisposeGraphicsForImageMap( Graphics graphics )
		{
			graphics.Dispose();
		}

		public override void AttachToDevice( NGraphicsDeviceGDI device )
		{
			m_Device = device;
			// Registers this surface on m_DeviceGDI, the device given at construction, while
			// m_Device takes the argument.
			m_DeviceGDI.m_RenderSurface = this;
		}

		public override void DetachFromDevice()
		{
			// Clears the device's Graphics before dropping the device.
			m_DeviceGDI.SetGraphics( null );
			m_Device = null;
		}

		public override void OnPaint( object sender, PaintEventArgs e )
		{
			// e.Graphics is valid only during this paint event, so the device gets it right before
			// rendering.
			m_DeviceGDI.SetGraphics( e.Graphics );
			m_DeviceGDI.Render();
			m_DeviceGDI.RenderOverlay();
		}

		public override void OnResize( object sender, EventArgs e )
		{
			// The surface dimensions follow the control's new size before the repaint is
			// requested.
			this.SurfaceDimensions = (( Control )sender).Size;
			OuterControl.Invalidate( false );
			base.OnResize( sender, e );
		}
	}
}
