/*
 * GDI render surface that keeps a typed reference to its GDI device. Its image-map graphics and
 * device attach and detach hooks do nothing, and CreateGraphicsForImageMap returns null, so
 * subclasses supply the real behaviour.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing.Printing;
using ZenlaRen.GraphicsCore;
using System.ComponentModel;

namespace ZenlaRen.Graphics2D
{
	[ EditorBrowsable( EditorBrowsableState.Never ) ]
	public class NRenderSurface : NRenderSurfaceBase
	{
		protected NGraphicsDeviceGDI	m_DeviceGDI;

		public NRenderSurface( NGraphicsDeviceGDI device ) : base( device )
		{
			m_DeviceGDI = device;
		}

		public virtual System.Drawing.Graphics CreateGraphicsForImageMap()
		{
			return null;
		}

		public virtual void DisposeGraphicsForImageMap( Graphics graphics )
		{
		}

		public virtual void AttachToDevice( NGraphicsDeviceGDI device )
		{
		}

		public virtual void DetachFromDevice()
		{
		}
	}
}
