/*
 * Lets the user change a chart view's rotation and elevation by dragging or by pressing Ctrl with
 * an arrow key. OnBeginDrag captures the view's angles, the center of the view rectangle, a radius
 * of half its shorter side, and the start point. OnDoDrag clamps the start and end points to that
 * circle, turns them by the viewer rotation, converts each to arcsine angles, and adds the
 * difference to the captured angles. CancelOperation writes the captured angles back while a drag
 * is in progress. Key presses add or subtract a fixed step directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices ;
using ZenlaRen.Utility;

namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Implements an interactivity object that allow users
	/// to modify the viewer rotation and elevation of a chart object using 
	/// keyboard and mouse..
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), Serializable]
	public class NTrackballDragOperation: NDragOperation
	{
		/// <summary>
		/// Per-key-press increments, serialized with the operation, both defaulting to 5.
		/// </summary>
		protected	float	m_fRotationStep;
		protected	float	m_fElevationStep;
		/// <summary>
		/// Angles captured at drag start or at the last key step. OnDoDrag adds to these values and
		/// CancelOperation restores them.
		/// </summary>
		[NonSerialized] protected	float	m_fRotation ;
		[NonSerialized] protected	float	m_fElevation ;
		/// <summary>
		/// Radius of the trackball circle in pixels, equal to half of the view rectangle's shorter
		/// side.
		/// </summary>
		[NonSerialized] protected	float	m_fSquareSize;
		/// <summary>
		/// Start point, clamped to the circle in OnBeginDrag and again on every OnDoDrag call.
		/// </summary>
		[NonSerialized] protected	PointF	m_ptStart ;
		[NonSerialized] protected	PointF	m_ptEnd ;
		/// <summary>
		/// Center of the view rectangle, shared by clamping, rotation and the polar conversion.
		/// </summary>
		[NonSerialized] protected	PointF	m_ptCenter ;
		
		/// <summary>
		/// Creates a new instance of the NTrackballDragOperation class.
		/// </summary>
		public NTrackballDragOperation() 
		{
			// Default Construction

			m_fRotationStep = 5;
			m_fElevationStep = 5;
		}
		
		/// <summary>
		/// Gets or sets the change in the rotation parameter of the chart view when the user 
		/// presses the left or right arrow buttons.
		/// The default alue is 5.
		/// </summary>
		[ System.ComponentModel.Category("General"), 
			System.ComponentModel.Description("The change in the rotation parameter of the chart view when the user presses the left or right arrow buttons."),
			System.ComponentModel.DefaultValue(5)
		]
		public float RotationStep
		{
			get {return m_fRotationStep ;}
			set {m_fRotationStep = value ;}
		}

		/// <summary>
		/// Gets or sets the change in the rotation parameter of the chart view when the user 
		/// presses the up or down arrow buttons.
		/// The default alue is 5.
		/// </summary>
		[ System.ComponentModel.Category("General"), 
		System.ComponentModel.Description("The change in the rotation parameter of the chart view when the user presses the up or down arrow buttons."), 
		System.ComponentModel.DefaultValue(5)
		]
		public float ElevationStep
		{
			get {return m_fElevationStep;}
			set {m_fElevationStep = value ;}
		}

		/// <summary>
		/// The method cancels any current drag operation that has not been completed.
		/// </summary>
		public	override void CancelOperation()
		{
			NGraphicsDeviceBase graphicsDevice = GetDevice();
			// Leaves the view untouched when no drag is in progress or no device is bound.
			if (!m_bProcessing || graphicsDevice == null)
				return ;

			NViewBase pView = graphicsDevice.m_pFormControlCallback.GetView();
			// Restores the angles captured in OnBeginDrag, discarding all drag movement.
			pView.m_fRotation = m_fRotation ;
			pView.m_fElevation = m_fElevation ;
			
			// Do the rest
			base.CancelOperation();
			graphicsDevice.Refresh();
			graphicsDevice.m_pFormControlCallback.OnViewChange();
		}

		#region Event Routing
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override void OnBeginDrag(ref NEventDescription eventDescription)
		{
			NViewBase pView = eventDescription.m_Device.m_pFormControlCallback.GetView() ;
			if (pView == null)
				return ;

			// Based on the min size of square.
			Rectangle rectView = pView.GetViewRect(eventDescription.m_Device, true);

			System.Windows.Forms.MouseEventArgs mouseArgs = (System.Windows.Forms.MouseEventArgs)eventDescription.m_EventArgs ;
			
			// Example: a 400x300 view rectangle gives a radius of 150.
			if (rectView.Width > rectView.Height)
				m_fSquareSize = rectView.Height / 2f;
			else
				m_fSquareSize = rectView.Width / 2f;

			// With a zero-size view the drag is never started, because base.OnBeginDrag is not
			// called.
			if (m_fSquareSize <= 0)
				return ;
			
			// Call the base to make the track operation take the leader of mouse input
			base.OnBeginDrag(ref eventDescription);
			
			// OnDoDrag measures movement against these captured values, so drag changes do not
			// pile up from one move to the next.
			m_fRotation = pView.m_fRotation ;
			m_fElevation = pView.m_fElevation ;
			m_ptCenter.X = rectView.X + rectView.Width / 2f;
			m_ptCenter.Y = rectView.Y + rectView.Height / 2f;
			m_ptStart.X = mouseArgs.X;
			m_ptStart.Y = mouseArgs.Y;
			// A start point outside the circle is pulled onto its edge, keeping the later arcsine
			// ratios within range.
			ClampPointToSphere(ref m_ptStart);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override void OnDoDrag(ref NEventDescription eventDescription)
		{
			PointF polarStartPoint;
			PointF polarEndPoint;
			PointF rotatedEndPoint;
			PointF rotatedStartPoint;
			System.Windows.Forms.MouseEventArgs mouseArgs = (System.Windows.Forms.MouseEventArgs) eventDescription.m_EventArgs;
			NViewBase pView = eventDescription.m_Device.m_pFormControlCallback.GetView() ;
			
			// Get the rotated polar coordinates
			m_ptEnd.X = mouseArgs.X;
			m_ptEnd.Y = mouseArgs.Y;
			ClampPointToSphere(ref m_ptStart);
			ClampPointToSphere(ref m_ptEnd);
			
			// Both points are turned about the center by pView.m_fViewerRotation before measuring.
			// As a result, the same screen drag changes rotation and elevation differently
			// depending on the viewer rotation.
			rotatedStartPoint = RotatePoint(m_ptStart, pView.m_fViewerRotation);
			rotatedEndPoint = RotatePoint(m_ptEnd, pView.m_fViewerRotation);
			
			polarStartPoint = GetPolarCoordinates(rotatedStartPoint,m_ptCenter);
			polarEndPoint = GetPolarCoordinates(rotatedEndPoint, m_ptCenter);

			// Example with no viewer rotation: radius 100, start at the center, end 50 px to the
			// right. The end gives x = -50 and asin(-0.5) = -30, while the start gives 0, so
			// rotation becomes the captured value plus 30.
			pView.m_fRotation = (m_fRotation + (polarStartPoint.X - polarEndPoint.X));
			pView.m_fElevation = (m_fElevation + (polarStartPoint.Y - polarEndPoint.Y)) ; 
		
			eventDescription.m_Device.Refresh();
			eventDescription.m_Device.m_pFormControlCallback.OnViewChange() ;
		}
		#endregion
		#region Utility Functions
		protected void ClampPointToSphere(ref PointF ptPoint)
		{
			float fLength;
			PointF ptDelta = new PointF(m_ptCenter.X- ptPoint.X, m_ptCenter.Y - ptPoint.Y);
		
			
			fLength = (float) Math.Sqrt(ptDelta.X*ptDelta.X + ptDelta.Y*ptDelta.Y);
			// Points within the radius are left unchanged. A point farther out is scaled along its
			// line from the center onto the circle; for example, with center (0,0) and radius 100,
			// the point (200,0) becomes (100,0).
			if (fLength > m_fSquareSize)
			{
				ptPoint.X = m_ptCenter.X + (ptPoint.X - m_ptCenter.X) * m_fSquareSize / fLength;
				ptPoint.Y = m_ptCenter.Y + (ptPoint.Y - m_ptCenter.Y) * m_fSquareSize / fLength;
			}
		}

		protected PointF RotatePoint(PointF pt, float fViewerRotation)
		{
			// Standard 2D rotation of the point's offset from m_ptCenter, with the angle given in
			// degrees.
			float fViewerRotationRad = NSystem.Degree2Rad(fViewerRotation);
			float fCos = (float) Math.Cos(fViewerRotationRad);
			float fSin = (float) Math.Sin(fViewerRotationRad);

			float x = pt.X - m_ptCenter.X;
			float y = pt.Y - m_ptCenter.Y;
			float XProd = x * fCos - y * fSin ;
			float YProd = x * fSin + y * fCos ;
			return new PointF(m_ptCenter.X + XProd, m_ptCenter.Y + YProd);
		}

		protected PointF GetPolarCoordinates(PointF ptStartPoint, PointF ptCenterPoint)
		{
			PointF res = new PointF();
			
			// Offsets are center minus point, so a point right of or below the center yields
			// negative angles.
			float x = ptCenterPoint.X - ptStartPoint.X ;
			float y = ptCenterPoint.Y - ptStartPoint.Y ;

			float z = x / m_fSquareSize ;
			// Clamping keeps Math.Asin within its -1..1 domain, where it would otherwise return
			// NaN. Each result lies between -90 and 90 degrees.
			NSystem.ClampValueFloat(-1,1,ref z);
			res.X = NSystem.Rad2Degree((float) Math.Asin(z));

			z = y / m_fSquareSize;
			NSystem.ClampValueFloat(-1,1,ref z);
			res.Y = NSystem.Rad2Degree((float) Math.Asin(z)); 
			
			return res;
		}
		#endregion
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override bool IsInputChar(char charCode) 
		{
			// Only these four characters are reported as input characters; every other character
			// returns false.
			switch (charCode)
			{
				case '%':
				case '\'':
				case '&':
				case '(':
					return true;
				default:
					break;
			}
			return false;
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override bool ProcessKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			NGraphicsDeviceBase graphicsDevice = GetDevice();
			// Only Ctrl combined with an arrow key is handled here; any other key falls through to
			// the base.
			if (e.Control && graphicsDevice != null)
			{
				float fRotationStep = 0 ;
				float fElevationStep = 0 ;
				switch (e.KeyCode)
				{
					case Keys.Left :
						// Left increases rotation and Right decreases it, while Up increases
						// elevation and Down decreases it.
						fRotationStep = m_fRotationStep ;
						break;

					case Keys.Right :
						fRotationStep = -m_fRotationStep ;
						break;

					case Keys.Up :
						fElevationStep = m_fElevationStep ;
						break;

					case Keys.Down :
						fElevationStep = -m_fElevationStep ;
						break;
				}

				if (fElevationStep != 0 || fRotationStep != 0)
				{
					NViewBase pView = graphicsDevice.m_pFormControlCallback.GetView();
					// The view's current angles are read fresh on each press, so steps build on
					// whatever the view holds. Example: rotation 40 with a step of 5 becomes 45 on
					// Ctrl+Left. This also overwrites the values CancelOperation restores.
					m_fRotation = pView.m_fRotation ;
					m_fElevation = pView.m_fElevation ;
					m_fRotation += fRotationStep;
					m_fElevation += fElevationStep;
					pView.m_fRotation = m_fRotation ;
					pView.m_fElevation = m_fElevation ;
					graphicsDevice.Refresh();
					graphicsDevice.m_pFormControlCallback.OnViewChange();

					// Returning true stops the collection from offering the key to later
					// operations.
					return true;
				}
			}
			return base.ProcessKeyDown(e);
		}
	}
}
