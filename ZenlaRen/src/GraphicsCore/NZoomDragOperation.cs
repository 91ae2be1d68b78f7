using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices ;

namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Implements an interactivity object that allow users
	/// to modify the zoom of a chart object using 
	/// keyboard and mouse.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), Serializable]
	public class NZoomDragOperation: NDragOperation
	{
		protected float	m_fZoomStep;
		[NonSerialized] protected	float	m_fZoom ;

		/// <summary>
		/// Creates a new instance of the NZoomDragOperation class.
		/// </summary>
		public NZoomDragOperation()
		{
			// Default Construction

			m_fZoomStep = 5;
		}
		
		/// <summary>
		/// Gets or sets the change in the zoom parameter of the chart view when the user 
		/// presses the up or down arrow buttons.
		/// The default alue is 5.
		/// </summary>
		[ System.ComponentModel.Category("General"), 
		System.ComponentModel.Description("The change in the zoom parameter of the chart view when the user presses the up or down arrow buttons."), 
		System.ComponentModel.DefaultValue(5)
		]
		public float ZoomStep
		{
			get {return m_fZoomStep;}
			set {m_fZoomStep = value ;}
		}

		/// <summary>
		/// The method cancels any current drag operation that has not been completed.
		/// </summary>
		public	override void CancelOperation()
		{
			NGraphicsDeviceBase graphicsDevice = GetDevice();
			if (!m_bProcessing || graphicsDevice == null)
				return ;

			NViewBase pView = graphicsDevice.m_pFormControlCallback.GetView();
			pView.m_fZoom = m_fZoom ;
			
			// Do the rest
			base.CancelOperation();
			graphicsDevice.Refresh();
			graphicsDevice.m_pFormControlCallback.OnViewChange();
		}

		#region Event Routing
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override bool ProcessKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			NGraphicsDeviceBase graphicsDevice = GetDevice();
			if (e.Control && graphicsDevice != null)
			{
				float fZoomStep = 0 ;
				if (e.KeyCode == Keys.Up)
					fZoomStep = m_fZoomStep ;
				else if (e.KeyCode == Keys.Down)
					fZoomStep = -m_fZoomStep ;

				if (fZoomStep != 0)
				{
					NViewBase pView = graphicsDevice.m_pFormControlCallback.GetView();
					m_fZoom = pView.m_fZoom ;
					m_fZoom += fZoomStep;
					// A key step never drives zoom to zero or below; the floor is a small positive
					// value.
					if (m_fZoom <= 0)
						m_fZoom = 0.001F ;
					pView.m_fZoom = m_fZoom ;
					graphicsDevice.Refresh();
					graphicsDevice.m_pFormControlCallback.OnViewChange();

					return true;
				}
			}
			return base.ProcessKeyDown(e);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override void OnBeginDrag(ref NEventDescription eventDescription)
		{
			NViewBase pView = eventDescription.m_Device.m_pFormControlCallback.GetView();
			if (pView == null)
				return ;

			// Do the rest
			base.OnBeginDrag(ref eventDescription);
			m_fZoom = pView.m_fZoom ;
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override void OnDoDrag(ref NEventDescription eventDescription)
		{
			NViewBase pView = eventDescription.m_Device.m_pFormControlCallback.GetView();
			Point move = new Point();
			float fRatioZoom, fZoom; 
			System.Windows.Forms.MouseEventArgs mouseArgs = (System.Windows.Forms.MouseEventArgs)eventDescription.m_EventArgs ;
			move.X = mouseArgs.X - m_StartMouseEventArgs.X ;
			move.Y = mouseArgs.Y - m_StartMouseEventArgs.Y ;

			Size sizeCameraSurface = eventDescription.m_Device.CameraSurfaceDimensions ;
			if (sizeCameraSurface.Height != 0)
			{
				// Vertical drag relative to the camera surface height, clamped to plus or minus
				// one, scales the snapshot zoom between zero and double. For example a 100 px drag
				// on a 400 px surface gives zoom times 1.25. A zero height skips the update.
				fRatioZoom = (float)move.Y / (float)sizeCameraSurface.Height ;
				if (fRatioZoom > 1)
					fRatioZoom = 1 ;
				if (fRatioZoom < -1)
					fRatioZoom = -1 ;
				fZoom = m_fZoom + m_fZoom * fRatioZoom;
				// Dragging cannot take zoom below 1, even though key steps can go lower.
				if (fZoom < 1)
					fZoom = 1 ;

				pView.m_fZoom = fZoom ;
				eventDescription.m_Device.Refresh();
				eventDescription.m_Device.m_pFormControlCallback.OnViewChange() ;
			}
		}
		#endregion
	}
}
