/*
 * Sets up the device transform that maps a view's model space into its area of the render surface,
 * and works out the model scale factors. Activate first resets the device transform. For a view,
 * it then translates to the centre of the view's margin box and rotates by the negative viewer
 * rotation. Next it picks a scale by margin mode, applies the zoom percentage, and writes
 * rotation, scale, centre and viewport into the view's stored arrays. The Calculate helpers only
 * set m_fModelScaleX and m_fModelScaleY and never touch the device.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using ZenlaRen.Utility;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NCamera
	{
		/// <summary>
		/// If either component is zero, Activate uses a scale of 1 on both axes and ignores margin
		/// mode and zoom.
		/// </summary>
		public NVector m_vecSceneDimensions;
		public NVector m_vecSceneOffset;
		public float m_fModelScaleX;
		public float m_fModelScaleY;
		private NGraphicsDeviceGDI m_Device;

        [EditorBrowsable(EditorBrowsableState.Never)]
		public NCamera(NGraphicsDeviceGDI device)
		{
			m_Device = device;
			m_fModelScaleX = 1;
			m_fModelScaleY = 1;
		}
        [EditorBrowsable(EditorBrowsableState.Never)]
		public void Activate(NViewBase view, bool bUseViewportMargins)
		{
			// set default view
			m_Device.ResetTransform();
			// With no view and no margins, only the identity transform is set and no stored values
			// change.
			if(view == null && bUseViewportMargins == false)
				return;

			RectangleF rcMargins = m_Device.m_CameraViewportMargin;
			if(view == null && bUseViewportMargins == true)
			{
				m_Device.TranslateTransform(rcMargins.Left, rcMargins.Top);
				return;
			}
			
			// The available area is the surface minus the camera viewport margins: Left and Right
			// come off the width, Top and Bottom off the height.
			RectangleF rcAvailibleArea = new RectangleF(rcMargins.Left, rcMargins.Top,
				m_Device.m_RenderSurface.SurfaceDimensions.Width - rcMargins.Left - rcMargins.Right,
				m_Device.m_RenderSurface.SurfaceDimensions.Height - rcMargins.Top - rcMargins.Bottom);

			// calculate new coordinate system
			float fLeft =  (float)Math.Round(rcAvailibleArea.X + view.m_fLeftMargin*rcAvailibleArea.Width/100);
			float fTop = (float)Math.Round(rcAvailibleArea.Y + view.m_fTopMargin*rcAvailibleArea.Height/100);
			float fRight = (float)Math.Round(rcAvailibleArea.X + view.m_fRightMargin*rcAvailibleArea.Width/100);
			float fBottom = (float)Math.Round(rcAvailibleArea.Y + view.m_fBottomMargin*rcAvailibleArea.Height/100);
			float cx = (float)Math.Round((fLeft + fRight)/2);
			float cy = (float)Math.Round((fTop + fBottom)/2);
			float fWidth = Math.Abs(fRight - fLeft);
			float fHeight = Math.Abs(fBottom- fTop);

			// apply transformations to device
			m_Device.TranslateTransform(cx, cy);
			// The device turns by the negative of the viewer rotation; the stored cos and sin
			// below use the positive angle.
			m_Device.RotateTransform(-view.m_fViewerRotation);
			// use default if no scene dimensions specified
			if(m_vecSceneDimensions.x == 0 || m_vecSceneDimensions.y == 0)
			{
				m_fModelScaleX = 1;
				m_fModelScaleY = 1;
			}
			else
			{
				switch(view.m_nMarginMode)
				{
					case MarginMode.None:    // no scaling will be applied
						CalculateNoneScale(view);
						break;
					case MarginMode.Fit:
						CalculateFitScale(view, fWidth, fHeight);
						break;
					case MarginMode.Stretch:
						CalculateStretchScale(view, fWidth, fHeight);
						break;
				}
				// Zoom is a percentage: 100 leaves the scale as it is, and 200 doubles it on both
				// axes.
				m_fModelScaleX *= view.m_fZoom/100;
				m_fModelScaleY *= view.m_fZoom/100;
			}
			// store values in view
			double fViewerRotation = Utility.NSystem.Degree2Rad(view.m_fViewerRotation);
			view.m_StoredProjectionMatrix[0] = Math.Cos(fViewerRotation);// cos
			view.m_StoredProjectionMatrix[1] = Math.Sin(fViewerRotation);	// sin
			view.m_StoredProjectionMatrix[2] = m_fModelScaleX;	// model scale x
			view.m_StoredProjectionMatrix[3] = m_fModelScaleY;	// model scale y
			view.m_StoredProjectionMatrix[4] = cx;	// model offset x
			view.m_StoredProjectionMatrix[5] = cy;	// model offset y
			// Viewport values are stored truncated to int.
			view.m_StoredViewport[0] = (int)rcAvailibleArea.X;	// viewport x
			view.m_StoredViewport[1] = (int)rcAvailibleArea.Y;	// viewport y
			view.m_StoredViewport[2] = (int)rcAvailibleArea.Width;	// viewport width	
			view.m_StoredViewport[3] = (int)rcAvailibleArea.Height;  // viewport height
		}
		private void CalculateNoneScale(NViewBase view)
		{
			float fViewportWidth = m_Device.m_RenderSurface.SurfaceDimensions.Width;
			float fViewportHeight = m_Device.m_RenderSurface.SurfaceDimensions.Height;
			// One uniform scale of 1% of the smaller surface side, so 100 model units span that
			// side. Example: a 400x300 surface gives 3 on both axes.
			m_fModelScaleY = m_fModelScaleX = fViewportHeight <= fViewportWidth? fViewportHeight/100 :  fViewportWidth/100;

		}
		private void CalculateFitScale(NViewBase view, float fWidth, float fHeight)
		{
			// Turns the four corners of the scene rectangle, centred on the origin, by the viewer
			// rotation and takes their bounding box. The smaller of the two width and height
			// ratios is used on both axes so the turned scene fits. Example: scene 100x50 at 0° in
			// a 400x100 area gives ratios 4 and 2, so the scale is 2; at 90° the box is 50x100,
			// giving 8 and 1, so the scale is 1.
			float cx = m_vecSceneDimensions.x/2;
			float cy = m_vecSceneDimensions.y/2;
			float fLeftTopX = -cx;
			float fLeftTopY = -cy;
			float fRightTopX = cx;
			float fRightTopY = -cy;
			float fLeftBottomX = -cx;
			float fLeftBottomY = cy;

			double fViewerRotation = Utility.NSystem.Degree2Rad(view.m_fViewerRotation);
			float fCos = (float)Math.Cos(fViewerRotation);
			float fSin = (float)Math.Sin(fViewerRotation);
			float fX1New = fLeftTopX*fCos + fLeftTopY*fSin;
			float fY1New = fLeftTopY*fCos - fLeftTopX*fSin;
			float fX2New = fRightTopX*fCos + fRightTopY*fSin;
			float fY2New = fRightTopY*fCos - fRightTopX*fSin;
			// This corner is the right-bottom one, (cx, cy).
			float fX3New = cx*fCos + cy*fSin;
			float fY3New = cy*fCos - cx*fSin;
			float fX4New = fLeftBottomX*fCos + fLeftBottomY*fSin;
			float fY4New = fLeftBottomY*fCos - fLeftBottomX*fSin;
			
			float fLeftMost = Math.Min(Math.Min(fX1New, fX2New), Math.Min(fX3New, fX4New));
			float fRightMost = Math.Max(Math.Max(fX1New, fX2New), Math.Max(fX3New, fX4New));
			float fTopMost = Math.Min(Math.Min(fY1New, fY2New), Math.Min(fY3New, fY4New));
			float fBottomMost = Math.Max(Math.Max(fY1New, fY2New), Math.Max(fY3New, fY4New));

			float fSceneWidth = fRightMost - fLeftMost;
			float fSceneHeight = fBottomMost - fTopMost;
			m_fModelScaleX = fWidth / fSceneWidth;
			m_fModelScaleY = fHeight / fSceneHeight;

			m_fModelScaleY = m_fModelScaleX = m_fModelScaleX <= m_fModelScaleY? m_fModelScaleX : m_fModelScaleY;
		}
		private void CalculateStretchScale(NViewBase view, float fWidth, float fHeight)
		{
			float fRotation = view.m_fViewerRotation;
			// Brings the angle into [0, 360). Example: -450 gives a multiplier of -1, then -90,
			// which becomes 270.
			int nRotationMultiplier = (int)(fRotation/360);
			float fRotationCorrected = fRotation - nRotationMultiplier*360;
			if(fRotationCorrected < 0)
				fRotationCorrected = 360 + fRotationCorrected;
			// Only exact multiples of 90 stretch each axis on its own; at 90 and 270 width and
			// height swap because the scene is turned. Any other angle falls back to the uniform
			// fit.
			if(fRotationCorrected == 0 || fRotationCorrected == 180)
			{
				m_fModelScaleX = fWidth/m_vecSceneDimensions.x;
				m_fModelScaleY = fHeight/m_vecSceneDimensions.y;
			}
			else if(fRotationCorrected == 90 || fRotationCorrected == 270)
			{
				m_fModelScaleX = fHeight/m_vecSceneDimensions.x;
				m_fModelScaleY = fWidth/m_vecSceneDimensions.y;
			}
			else
				CalculateFitScale(view, fWidth, fHeight);
		}
    }
}
