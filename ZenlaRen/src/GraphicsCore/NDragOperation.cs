using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// The base operation for all dragging operations.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public abstract class NDragOperation : NInteractivityOperation
	{
		/// <summary>
		/// Called by the contructor in the deriving class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NDragOperation()
		{
			// By default the left button starts the drag and the cursor is SizeAll.
			m_Cursor = Cursors.SizeAll;
			m_nMouseDragButton = MouseButtons.Left;
		}

		#region Properties
		/// <summary>
		/// Controls the cursor displayed when the operation is active.
		/// </summary>
		[Category("General"), Description("Controls the cursor displayed by the control when the operation is active."), DefaultValue(typeof(System.Windows.Forms.Cursor), "SizeAll")]
		public Cursor Cursor { get { return m_Cursor; } set  { m_Cursor = value; } }

		/// <summary>
		/// Controls the mouse button that starts this dragging operation.
		/// </summary>
		[Category("General"), Description("The mouse button that starts this dragging operation.")]
		public System.Windows.Forms.MouseButtons MouseDragButton { get { return m_nMouseDragButton; } set { m_nMouseDragButton = value; } }
		#endregion
		
		#region Methods
		/// <summary>
		/// Cancel the operation before completion.
		/// </summary>
		public virtual void CancelOperation()
		{
			NGraphicsDeviceBase device = GetDevice();
			// Cleanup runs only while a drag is in progress, so calling this when idle does
			// nothing and raises no Cancel event.
			if (m_bProcessing && device!=null)
			{
				device.m_RenderSurface.SetCursor(Cursors.Default);
				device.m_RenderSurface.ReleaseMouseCapture();
				device.ClearImageMap();

				// Cancel is raised after the cursor, mouse capture and image map are reset, and
				// before m_bProcessing is cleared.
				FireCancel();
				m_bProcessing = false;
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// When the mouse down. Start to draw the rubber rect if the action is valid.
		/// </summary>
		public event EventHandler BeginDrag;

		/// <summary>
		/// The first call after click. Draw the initial rubber rect.
		/// </summary>
		public event EventHandler DoDrag;

		/// <summary>
		/// User finish the drag process. Clear the rubber rect.
		/// </summary>
		public event EventHandler EndDrag;

		/// <summary>
		/// The action being cancelled.
		/// </summary>
		public event EventHandler Cancel;

		#endregion

		#region Overridden NInteractivityOperation methods
		[EditorBrowsable(EditorBrowsableState.Never)]
		/// <summary>
		/// Called before a mouse down event is taken control of. 
		/// Prepare for the drag operation. Setting up variables and turn on MouseCapture.
		/// </summary>
		/// <param name="eventDescription">
		/// Description of the event. (NEventDescription)
		/// </param>
		public virtual void OnBeginDrag (ref NEventDescription eventDescription)
		{
			m_bProcessing = true;
			// The cast assumes mouse-down events always carry MouseEventArgs.
			m_StartMouseEventArgs = (MouseEventArgs)eventDescription.m_EventArgs;
			// Capturing the mouse keeps move and up events coming even when the pointer leaves the
			// control.
			eventDescription.m_Device.m_RenderSurface.CaptureMouse();
			eventDescription.m_Device.m_RenderSurface.SetCursor(m_Cursor);
			eventDescription.m_Device.m_RenderSurface.OuterControl.Focus();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		/// <summary>
		/// Called while the mouse moves during the drag operation.
		/// </summary>
		public virtual void OnDoDrag(ref NEventDescription eventDescription)
		{
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		/// <summary>
		/// Releases the mouse and ReleaseMouseCapture and cancel the dragging flag m_bProcessing.
		/// </summary>
		public virtual void OnEndDrag (ref NEventDescription eventDescription)
		{
			// Resets the state set in OnBeginDrag.
			eventDescription.m_Device.m_RenderSurface.SetCursor(Cursors.Default);
			eventDescription.m_Device.m_RenderSurface.ReleaseMouseCapture();
			eventDescription.m_Device.ClearImageMap();

			m_bProcessing = false;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		/// <summary>
		/// Called to determine if the operation is available to "take" the event exclusively.
		/// </summary>
		/// <param name="eventDescription">
		/// Description of the event that is currently being processed.
		/// </param>
		/// <returns>
		/// True : if the drag operation is activated.
		/// False: otherwise
		/// </returns>
		public override bool IsExclusive(ref NEventDescription eventDescription)
		{
			switch (eventDescription.m_nMouseAction)
			{
				case MouseAction.MouseDown :
					// pass to card to do nothing if there is no view.
					if (eventDescription.m_Device.m_pFormControlCallback.GetView() == null)
						return false;
					if ( ((MouseEventArgs)eventDescription.m_EventArgs).Button != m_nMouseDragButton )
						return false;
					else
						return true;
				// Moves are taken only while a drag is in progress.
				case MouseAction.MouseMove :
					if ( !m_bProcessing )
						return false;
					else
						return true;

				case MouseAction.MouseUp :
					if ( !m_bProcessing )
						return false;
					// Only the button that started the drag can end it; other buttons' releases
					// are passed on.
					if ( ((MouseEventArgs)eventDescription.m_EventArgs).Button != m_nMouseDragButton )
						return false;
					else
						return true;

				default :
					return false;
			}
		}
		
		/// <summary>
		/// Called to process the defined keyboard requests.
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		public override bool ProcessKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			// Only Escape is handled; any other key reports unhandled.
			if(e.KeyCode != Keys.Escape)
				return false;

			CancelOperation();
			return true;
		}

		/// <summary>
		/// Called to process the mouse events.
		/// Encapsulates OnBeginDrag(), OnDoDrag() and OnEndDrag() so by simply
		/// overriding these methods in derived classes, the operation can be processed correctly. </para>
		/// <para>
		/// A BeginDrag event will be fired <strong>after</strong> the control is updated for controls
		/// that want to use a different Cursor that represents a work-in-progress state.</para>
		/// <para>
		/// An EndDrag event will be fired <strong>after</strong> the control is updated for controls
		/// that want to use a different Cursor from Cross.</para>
		/// </summary>
		/// <param name="bRelayToParent"> Whether this event can be relayed to the underlying operation. </param>
		/// <param name="eventDescription"> </param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void OnMouseAction(ref NEventDescription eventDescription, ref bool bRelayToParent)
		{
			if ( !IsExclusive(ref eventDescription))
				return;
			switch (eventDescription.m_nMouseAction)
			{
				case MouseAction.MouseDown:
					// BeginDrag is raised before OnBeginDrag runs, and EndDrag after OnEndDrag, so
					// handlers see the state from before capture and after release.
					FireBeginDrag(ref eventDescription);
					OnBeginDrag (ref eventDescription);
					break;
				case MouseAction.MouseMove:
					FireDoDrag (ref eventDescription);
					OnDoDrag (ref eventDescription);
					break;
				case MouseAction.MouseUp:
					OnEndDrag (ref eventDescription);
					FireEndDrag (ref eventDescription);
					break;
			}
			// While a drag is in progress the event is not passed to the parent; after mouse up
			// m_bProcessing is false, so that event is still passed on.
			if (m_bProcessing)
				bRelayToParent = false;
		}

		#endregion

		#region Internal methods to signal the events.
		/// <summary>
		/// A valid drag operation is initiated.
		/// </summary>
		protected void FireBeginDrag(ref NEventDescription eventDescription)
		{
			if (BeginDrag == null)
				return;
			MouseEventArgs args = (MouseEventArgs)eventDescription.m_EventArgs;
			// The key state is always 0 here.
			NDragEventArgs dragArgs = new NDragEventArgs(args.X, args.Y, 0);
			BeginDrag(this, dragArgs);
		}

		/// <summary>
		/// During the MouseMove phase of a drag operation.
		/// </summary>
		protected void FireDoDrag(ref NEventDescription eventDescription)
		{
			if (DoDrag == null)
				return;
			MouseEventArgs args = (MouseEventArgs)eventDescription.m_EventArgs;
			NDragEventArgs dragArgs = new NDragEventArgs(args.X, args.Y, 0);
			DoDrag(this, dragArgs);
		}

		/// <summary>
		/// A successful drag operation has finished. 
		/// </summary>
		protected void FireEndDrag(ref NEventDescription eventDescription)
		{
			if (EndDrag == null)
				return;
			MouseEventArgs args = (MouseEventArgs)eventDescription.m_EventArgs;
			NDragEventArgs dragArgs = new NDragEventArgs(args.X, args.Y, 0);
			EndDrag(this, dragArgs);
		}

		/// <summary>
		/// The drag operation is cancelled.
		/// </summary>
		protected void FireCancel()
		{
			if (Cancel == null)
				return;
			// The event args are null, not an NDragEventArgs.
			Cancel(this, null);
		}
		#endregion
		
		#region Internal use
		protected NGraphicsDeviceBase GetDevice()
		{
			// Casting to object makes this a reference check, so no == overload on the parent's
			// type is used.
			if ((object)m_Parent == null) return null;
			if (!m_Parent.CanConvertTo(typeof(NInteractivityOperationsCollectionBase)))
			{
				return null;
			}

			return ((NInteractivityOperationsCollectionBase)m_Parent.ConvertTo(typeof(NInteractivityOperationsCollectionBase))).m_Device;
		}

		// Fields
		[NonSerialized]
		protected bool m_bProcessing;
		/// <summary>
		/// The drag state is NonSerialized, so a deserialized operation starts idle with no start
		/// event.
		/// </summary>
		[NonSerialized] // do not store it in xml serialization
		protected MouseEventArgs m_StartMouseEventArgs;
		/// <summary>
		/// The drag button is NonSerialized, so after binary deserialization it is set back to
		/// Left, as in the constructor.
		/// </summary>
		[System.NonSerialized]
		protected MouseButtons m_nMouseDragButton;
		protected Cursor m_Cursor;

		[System.Runtime.Serialization.OnDeserialized]
		private void RestoreMouseDragButton(System.Runtime.Serialization.StreamingContext context)
		{
			m_nMouseDragButton = MouseButtons.Left;
		}
		#endregion
	};
}
