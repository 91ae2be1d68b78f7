/*
 * Holds NInteractivityOperation items and routes keyboard and mouse events to them in list order.
 * Key events stop at the first operation that reports it handled the key. A mouse event is wrapped
 * in a single NEventDescription that is passed by reference to each active operation, so a
 * hit-test requested by one operation is reused by all later ones. m_Device is set whenever the
 * parent is bound or changed, and it supplies both the hit-test and the device that travels with
 * the event.
 */
using System;
using System.Runtime.InteropServices ;
using System.ComponentModel;
using ZenlaRen.Utility;


namespace ZenlaRen.GraphicsCore
{
	[Serializable, ClassInterface(ClassInterfaceType.AutoDual)]
	public class NInteractivityOperationsCollectionBase : NRebindableArrayList 
	{
		[NonSerialized, EditorBrowsable(EditorBrowsableState.Never)]
		public NGraphicsDeviceBase		m_Device;

		public NInteractivityOperationsCollectionBase() : base(typeof(NInteractivityOperation))
		{
		}

		#region INRebindable Members

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void UpdateBackpointers(INRebindableParent parent)
		{
			// The graphics device is resolved from the parent before the base rebinding runs.
			m_Device = (NGraphicsDeviceBase)parent.ConvertTo(typeof(NGraphicsDeviceBase));
			base.UpdateBackpointers(parent);
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void ClearBackpointers()
		{
			m_Device=null;
			base.ClearBackpointers();
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void SetParent(INRebindableParent parent)
		{
			m_Device = (NGraphicsDeviceBase)parent.ConvertTo(typeof(NGraphicsDeviceBase));
			base.SetParent(parent);
		}
		#endregion
		#region Event Routing

		/// <summary>
		/// Builds a KeyEventArgs from the bare Keys value and reports whether any operation handled
		/// it. Key routing does not check m_bActive, so inactive operations still receive keys.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public		bool		ProcessDialogKey(System.Windows.Forms.Keys keys)
		{
			System.Windows.Forms.KeyEventArgs ke = new System.Windows.Forms.KeyEventArgs(keys);
			foreach (NInteractivityOperation operation in this)
				if (operation.ProcessKeyDown(ke))
					return true;
			return false;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public		void		ProcessKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			foreach (NInteractivityOperation operation in this)
				if (operation.ProcessKeyDown(e))
					return;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public		void		ProcessKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			foreach (NInteractivityOperation operation in this)
				if (operation.ProcessKeyUp(e))
					return;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public		void		 ProcessMouseAction(
			MouseAction nMouseAction, 
			System.EventArgs eventArgs, 
			ref bool bRelayToParent
			)
		{
			// A single flag shared by every second-run operation. Once one operation clears it, it
			// stays false, so bRelayToParent stays false for the rest of the event.
			bool bOperationRelay = true ;
			bool bSelectedObjectOverriden = false ;

			// Relaying to the parent is the default, and an empty collection returns with it still
			// true.
			bRelayToParent  = true ;

			if (this.Count == 0)
				return ;

			NEventDescription eventDescription = new NEventDescription() ;
			eventDescription.m_nMouseAction = nMouseAction ;
			eventDescription.m_EventArgs = eventArgs ;
			eventDescription.m_Device = m_Device ;

			// Two runs; the first run processes operations requiring exclusive access to mouse events
			for (int nRun = 0 ; nRun < 2 ; nRun++)
			{
				foreach (NInteractivityOperation operation in this)
				{
					if (operation.m_bActive)
					{
						// The hit-test runs at most once per event. The first active operation
						// that asks for a sink triggers it, even during run 0, and later requests
						// reuse the result. The cast assumes the event arguments are
						// MouseEventArgs.
						if (!bSelectedObjectOverriden && operation.RequiresObjectSink(ref eventDescription))
						{
							System.Windows.Forms.MouseEventArgs mouseArgs = (System.Windows.Forms.MouseEventArgs)eventArgs;
							eventDescription.m_EventSinkDescription = m_Device.GetSelectedObject(
								mouseArgs.X,
								mouseArgs.Y
								);
							bSelectedObjectOverriden = true ;
						}

						if (nRun == 0)
						{
							if (operation.IsExclusive(ref eventDescription))
							{
								// An exclusive operation writes directly into bRelayToParent and
								// ends routing. Example: with operations [A, B] where only B is
								// exclusive, A may trigger the hit-test in run 0, but only B gets
								// OnMouseAction.
								operation.OnMouseAction(ref eventDescription,ref bRelayToParent);
								return ;
							}
						}
						else
						{
							// Reached only when no operation claimed exclusivity. Every active
							// operation is then called in list order.
							operation.OnMouseAction(ref eventDescription,ref bOperationRelay);
							if (!bOperationRelay)
								bRelayToParent = false ;
						}
					}
				}
			}
		}
		#endregion
	}
}
