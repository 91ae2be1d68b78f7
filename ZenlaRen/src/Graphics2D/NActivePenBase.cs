using System;
using System.ComponentModel;

namespace ZenlaRen.Graphics2D {
	/// <summary>
	/// the base class for NActivePen and NActiveShadowPen 
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NActivePenBase:IDisposable {
		/// <summary>
		/// Derived pens that own GDI objects override Dispose.
		/// </summary>
		protected NGraphicsDeviceGDI m_Device;
		public NActivePenBase(NGraphicsDeviceGDI device){
			m_Device			=	device; 
		}
		public virtual void Dispose() { }
	}
}
