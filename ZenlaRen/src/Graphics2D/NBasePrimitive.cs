/*
 * Base for GDI primitives: it keeps the graphics device passed to the constructor and offers
 * virtual render, shadow and path-transform hooks with empty bodies, so a subclass overrides only
 * the hooks it needs.
 */
using System.ComponentModel;
using System.Drawing.Drawing2D;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D
{
	[ EditorBrowsable( EditorBrowsableState.Never ) ]
	public class NBasePrimitive
	{
		protected NGraphicsDeviceGDI m_pDevice;

		public NBasePrimitive( NGraphicsDeviceGDI device )
		{
			m_pDevice = device;
		}

		public virtual void Render()
		{
		}

		public virtual void Render( NPathArray arrPaths )
		{
		}

		public virtual void RenderShadow( NPathArray arrPaths )
		{
		}

		public virtual void GetTransformedPaths( NPathArray arrPaths )
		{
		}
	}
}
