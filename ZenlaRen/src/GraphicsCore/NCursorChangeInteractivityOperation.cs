/*
 * On each mouse move over an object that has an event sink, asks that sink for the cursor for the
 * hit object's ID and sets it on the device's render surface. RequiresObjectSink asks for a sink
 * lookup only for mouse moves, the one action this class handles.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore
{		
	[Serializable]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class NCursorChangeInteractivityOperation : NInteractivityOperation
	{
		public NCursorChangeInteractivityOperation()
		{
		}
		
		#region Overridden NInteractivityOperation methods
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void OnMouseAction(ref NEventDescription eventDescription, ref bool relayToParent)
		{
			// Other actions, and moves where no sink was found, leave the cursor as it is;
			// relayToParent is never changed, so it stays as the caller set it.
			if (eventDescription.m_nMouseAction == MouseAction.MouseMove && eventDescription.m_EventSinkDescription.ObjectEventSink != null)
			{
				Cursor curs = eventDescription.m_EventSinkDescription.ObjectEventSink.GetCursor(eventDescription.m_EventSinkDescription.ID);
				eventDescription.m_Device.m_RenderSurface.SetCursor(curs);
			}


		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool RequiresObjectSink(ref NEventDescription eventDescription)
		{
			// True only for mouse moves, the only case OnMouseAction acts on.
			return eventDescription.m_nMouseAction == MouseAction.MouseMove;
		}
		#endregion
	}
}
