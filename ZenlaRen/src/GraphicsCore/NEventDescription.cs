/*
 * Groups the action kind, event arguments, event sink description and graphics device for one
 * mouse event in public fields.
 */
namespace ZenlaRen.GraphicsCore
{
	using System;
	
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public struct NEventDescription 
	{
		public MouseAction					m_nMouseAction;
		public System.EventArgs				m_EventArgs;		
		public NEventSinkDescription		m_EventSinkDescription;
		public NGraphicsDeviceBase			m_Device;
	}
}
