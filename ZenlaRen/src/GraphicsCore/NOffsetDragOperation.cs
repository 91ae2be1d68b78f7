using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices ;

namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Implements an interactivity object that allow users
	/// to modify the offset margins of a chart object using 
	/// keyboard and mouse.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), Serializable]
	public class NOffsetDragOperation: NDragOperation
	{
		protected float	m_fHorizontalStep;
		protected float	m_fVerticalStep;
		/// <summary>
		/// Margins at the start of a drag or at the last key step; these are the values
		/// CancelOperation restores.
		/// </summary>
		[NonSerialized] protected float	m_fLeftMargin;
		[NonSerialized] protected float	m_fRightMargin;
		[NonSerialized] protected float	m_fTopMargin;
		[NonSerialized] protected float	m_fBottomMargin;

		/// <summary>
		/// Creates a new instance of the NOffsetDragOperation class
		/// </summary>
		public NOffsetDragOperation()
		{
			m_fHorizontalStep = 5;
			m_fVerticalStep = 5;				
		}

		/// <summary>
		/// Gets or sets the change in the x margin location parameter of the chart view when the user 
		/// presses the left or right arrow buttons.
		/// The default alue is 5.
		/// </summary>
		[ System.ComponentModel.Category("General"), 
		System.ComponentModel.Description("The change in the x margin location parameter of the chart view when the user presses the left or right arrow buttons."), 
		System.ComponentModel.DefaultValue(5)
		]
		public float HorizontalStep
		{
			get {return m_fHorizontalStep ;}
			set {m_fHorizontalStep = value ;}
		}

		/// <summary>
		/// Gets or sets the change in the y margin location parameter of the chart view when the user 
		/// presses the up or down arrow buttons.
		/// The default alue is 5.
		/// </summary>
		[ System.ComponentModel.Category("General"), 
		System.ComponentModel.Description("The change in the y margin location parameter of the chart view when the user presses the up or down arrow buttons."), 
		System.ComponentModel.DefaultValue(5)
		]
		protected float VerticalStep
		{
			get {return m_fVerticalStep ;}
			set {m_fVerticalStep = value ;}
		}

		/// <summary>
		/// The method cancels any current drag operation that has not been completed.
		/// </summary>
		public	override void CancelOperation()
		{
			// Restores the margins only when a drag is in progress and a device is attached;
			// otherwise this does nothing.
			NGraphicsDeviceBase graphicsDevice = GetDevice();
			if (!m_bProcessing || graphicsDevice == null)
				return ;

			NViewBase pView = graphicsDevice.m_pFormControlCallback.GetView();
			pView.m_fLeftMargin = m_fLeftMargin ;
			pView.m_fRightMargin = m_fRightMargin ;
			pView.m_fTopMargin = m_fTopMargin ;
			pView.m_fBottomMargin = m_fBottomMargin ;
			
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
			// Arrow keys move the view only with Ctrl held. Left and right shift both horizontal
			// margins by the same amount, and up and down shift both vertical margins, so the plot
			// moves without resizing.
			if (e.Control && graphicsDevice != null)
			{
				float fHorizontalStep = 0 ;
				float fVerticalStep = 0 ;
				switch (e.KeyCode)
				{
					case Keys.Left :
						fHorizontalStep = -m_fHorizontalStep ;
						break;

					case Keys.Right :
						fHorizontalStep = m_fHorizontalStep ;
						break;

					case Keys.Up :
						fVerticalStep = -m_fVerticalStep ;
						break;

					case Keys.Down :
						fVerticalStep = m_fVerticalStep ;
						break;
				}

				if (fVerticalStep != 0 || fHorizontalStep != 0)
				{
					NViewBase pView = graphicsDevice.m_pFormControlCallback.GetView();
					// Reads the current margins before adding the step, so repeated key presses
					// accumulate and a later cancel goes back to the last key state.
					m_fLeftMargin = pView.m_fLeftMargin ;
					m_fRightMargin = pView.m_fRightMargin ;
					m_fTopMargin = pView.m_fTopMargin ;
					m_fBottomMargin = pView.m_fBottomMargin ;
					m_fLeftMargin += fHorizontalStep;
					m_fRightMargin += fHorizontalStep;
					m_fTopMargin += fVerticalStep;
					m_fBottomMargin += fVerticalStep;
					pView.m_fLeftMargin = m_fLeftMargin ;
					pView.m_fRightMargin = m_fRightMargin ;
					pView.m_fTopMargin = m_fTopMargin ;
					pView.m_fBottomMargin = m_fBottomMargin ;
					graphicsDevice.Refresh();
					graphicsDevice.m_pFormControlCallback.OnViewChange();

					return true;
				}
			}
			// Any other key goes on to the base drag handling.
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

			// Snapshot taken after the base begins the drag; each move then applies its offset to
			// this snapshot, not to the margins it changed itself.
			m_fLeftMargin = pView.m_fLeftMargin ;
			m_fRightMargin = pView.m_fRightMargin ;
			m_fTopMargin = pView.m_fTopMargin ;
			m_fBottomMargin = pView.m_fBottomMargin ;
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override void OnDoDrag(ref NEventDescription eventDescription)
		{
			NViewBase pView = eventDescription.m_Device.m_pFormControlCallback.GetView();

			Point ptMove = new Point() ;
			float leftDelta, topDelta ;
			System.Windows.Forms.MouseEventArgs mouseArgs = (System.Windows.Forms.MouseEventArgs)eventDescription.m_EventArgs ;
			ptMove.X = mouseArgs.X - m_StartMouseEventArgs.X ;
			ptMove.Y = mouseArgs.Y - m_StartMouseEventArgs.Y ;
			// The pixel drag is scaled to percent of the surface, for example 50 px on a 500 px
			// wide surface moves the horizontal margins by 10.
			Size sizeSurface = eventDescription.m_Device.m_RenderSurface.SurfaceDimensions ;
			
			// Returns values in unit world space
			leftDelta = ptMove.X * 100f/sizeSurface.Width ;
			topDelta = ptMove.Y * 100f/sizeSurface.Height ;

			pView.m_fLeftMargin = m_fLeftMargin + leftDelta ;
			pView.m_fRightMargin = m_fRightMargin +leftDelta;
			pView.m_fTopMargin = m_fTopMargin + topDelta;
			pView.m_fBottomMargin = m_fBottomMargin+ topDelta;

			eventDescription.m_Device.Refresh();
			eventDescription.m_Device.m_pFormControlCallback.OnViewChange() ;
		}
		#endregion
	}
}
