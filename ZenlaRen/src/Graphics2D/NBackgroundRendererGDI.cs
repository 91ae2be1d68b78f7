using ZenlaRen.Graphics2D.Shapes;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D
{
	/// <summary>
	/// Use this class to do the background and foreground rendering of a control which uses a NGraphicsDeviceGDI device.
	/// </summary>
	[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
	public class NBackgroundRendererGDI : NBackgroundRendererBase
	{
		#region Fields (1)

		protected NGraphicsDeviceGDI m_Device;

		#endregion Fields 

		#region Constructors (1)

			/// <summary>
			/// Constructor must be attached to a NGraphicsDeviceGDI.
			/// </summary>
			/// <param name="device">the device which this BackgroundRenderer belongs to</param>
		public NBackgroundRendererGDI( NGraphicsDeviceGDI device )
		{
			m_Device = device;
		}

		#endregion Constructors 

		#region Methods (6)

		// Public Methods (5) 

		/// <summary>
		/// Render the background with a specific fill effect and a specific frame.
		/// </summary>
		/// <param name="fillEffect">the fill effect used to render the background</param>
		/// <param name="frame">the NImageFrame or a NStandardFrame used to render the background</param>
		/// <param name="rcSurface">background surface</param>
		public override void RenderBackgroundRect( NFillEffectBase fillEffect, NFrame frame, Rectangle rcSurface )
		{
			// In hit-detect mode only the rectangle is added to the image map; no fill or frame is
			// painted.
			if ( m_Device.m_nRenderMode == DeviceRenderMode.HitDetectView )
			{
				m_Device.m_ImageMapGDI.AddRectangle( ref rcSurface );
			}
			else if ( !m_Device.m_bTransparentBackground )
			{
				NImageFrameBase imageFrame = null;
				bool bRenderBackground = true;

				if ( frame != null )
				{
					if ( frame is NImageFrameBase )
					{
						imageFrame = (NImageFrameBase)frame;

						// && binds tighter than ||, so the background is skipped only for Border
						// or Margin frames whose own fill is not transparent; the frame pass then
						// paints that area itself.
						bRenderBackground = imageFrame.m_nType != ImageFrameType.Border &&
							imageFrame.m_nType != ImageFrameType.Margin || imageFrame.m_FillEffect.IsTransparent();
					}
				}

				if ( bRenderBackground )
				{
					// Smoothing is switched off for the fill and restored afterwards so an
					// axis-aligned background gets no anti-aliased edges.
					SmoothingMode nPrevMode = m_Device.SmoothingMode;

					m_Device.SmoothingMode = SmoothingMode.None;

					// A null pen is activated so the rectangle is filled without an outline.
					m_Device.ActivateLineProperties( (NLinePropertiesBase)null, 0 );
					m_Device.ActivateFillEffect( fillEffect );

					// Elevation is reset because the shared device rectangle may still carry a
					// value from an earlier shape.
					m_Device.Rectangle.m_fElevation = 0;
					// fast fake rectangle backgrounds without pen
					m_Device.Rectangle.m_Rect = new RectangleF( rcSurface.Left, rcSurface.Top, rcSurface.Width, rcSurface.Height );
					m_Device.Rectangle.Render();


					m_Device.SmoothingMode = nPrevMode;
				}

				if ( imageFrame != null )
				{
					// Image frames draw in a background pass, a foreground pass or both; only the
					// background pass is done here.
					if ( imageFrame.SupportsBackgroundFramePass() )
					{
						RenderImageFrame( imageFrame, rcSurface );
					}
				}
			}

			// m_CameraViewportMargin is not affected by the fill effect or gradient color just by the frame
			if ( frame != null && !m_Device.m_bTransparentBackground )
			{
				frame.ConfigureViewportSettings( m_Device, rcSurface );
			}
			else
			{
				m_Device.m_CameraViewportMargin = new Rectangle( 0, 0, 0, 0 );
			}
		}

		/// <summary>
		/// Render the background of the whole render surface with this fill effect and frame.
		/// If no frame object is specified, the m_CameraViewportMargin rectangle is reset to empty.
		/// </summary>
		public override void RenderBackground( NFillEffectBase fillEffect, NFrame frame )
		{
			Size szSurface = m_Device.m_RenderSurface.SurfaceDimensions;

			RenderBackgroundRect( fillEffect, frame, new Rectangle( 0, 0, szSurface.Width, szSurface.Height ) );
		}

		/// <summary>
		/// render a frame using a specific surface
		/// </summary>
		/// <param name="frame">the image frame or standard frame to render</param>
		/// <param name="rcSurface">surface to render</param>
		public override void RenderFrameForegroundRect( NFrame frame, Rectangle rcSurface )
		{
			if ( frame != null )
			{
				if ( m_Device.m_nRenderMode != DeviceRenderMode.HitDetectView )
				{
					if ( !m_Device.m_bTransparentBackground )
					{
						if ( frame is NImageFrameBase )
						{
							NImageFrameBase imageFrame = (NImageFrameBase)frame;

							if ( imageFrame.SupportsForegroundFramePass() )
							{
								RenderImageFrame( imageFrame, rcSurface );
							}
						}
						else
						{
							// Every frame that is not an image frame is cast to a standard frame;
							// any other NFrame type throws InvalidCastException here.
							RenderStandardFrame( (NStandardFrameBase)frame, rcSurface );
						}
					}
				}
			}
		}

		public override void RenderFrameForeground( NFrame frame )
		{
			Size szSurface = m_Device.m_RenderSurface.SurfaceDimensions;

			RenderFrameForegroundRect( frame, new Rectangle( 0, 0, szSurface.Width, szSurface.Height ) );
		}

		/// <summary>
		/// Render an image frame border, handling margins and border background and the orientation
		/// </summary>
		/// <param name="frame">the image frame to render</param>
		/// <param name="rcSurface">the surface to draw in, typically the border box or a margin box</param>
		public void RenderImageFrame( NImageFrameBase frame, Rectangle rcSurface )
		{
			NImageFrameRectangle imageFrameRect = m_Device.ImageFrameRectangle;
		
			Rectangle rcSurface2 = rcSurface;
			// The right and bottom edges are inclusive pixels, so a 100x50 surface gives a 99x49
			// frame rectangle that stays on screen.
			rcSurface2.Width--;
			rcSurface2.Height--;

			imageFrameRect.m_ImageFrameProperties = frame;
			imageFrameRect.m_bDrawFrameBackground = true;

			imageFrameRect.m_Rect = frame.m_Shadow.GetInnerDrawRectangle( rcSurface2 );

			// draw some extra room to fully render the frame background
			rcSurface2.Inflate( 2, 2 );
			
			imageFrameRect.m_BackgroundRect = rcSurface2;

			// we must always fill the back regardless of DeviceRenderMode
			imageFrameRect.DrawBackground();

			m_Device.ActivateShadow( frame.m_Shadow );
			if ( m_Device.RenderMode == DeviceRenderMode.Display2D )
			{
				// In Display2D the shadow projection is cleared before the shadow pass; in
				// Transparent2D it is cleared only after it.
				m_Device.ActivateShadowProjection( null );
			}

			m_Device.ActivateFillEffect( null );
			m_Device.ActivateLineProperties( (NLinePropertiesBase)null, 0 );

			imageFrameRect.RenderShadow();

			if ( m_Device.RenderMode == DeviceRenderMode.Transparent2D )
			{
				m_Device.ActivateShadowProjection( null );

				if ( frame.m_nLightEffectSize != 0 )
				{
					// The fill is cloned so the frame's image filters go onto a copy, leaving the
					// frame's own fill effect unchanged.
					NFillEffectBase tempStroke = (NFillEffectBase)frame.m_FillEffect.Clone();
					tempStroke.m_ImageFiltersCollection = frame.GetImageFiltersCollection();
					m_Device.ActivateFillEffect( tempStroke );
				}
				else
				{
					m_Device.ActivateFillEffect( frame.m_FillEffect );
				}
			}
			else
			{
				m_Device.ActivateFillEffect( frame.m_FillEffect );
			}

			m_Device.ActivateLineProperties( ( (NFrame)frame ).m_Border, 0 );

			imageFrameRect.Render();

			// The device frame rectangle is shared, so the background flag is cleared to keep it
			// from leaking into later uses.
			imageFrameRect.m_bDrawFrameBackground = false;
		}

		// Protected Methods (1) 

		/// <summary>
		/// render a standard frame
		/// </summary>
		/// <param name="frame">the standard frame to draw</param>
		/// <param name="rcSurface">surface rectangle to use</param>
		protected void RenderStandardFrame( NStandardFrameBase frame, Rectangle rcSurface )
		{
			NFrameRectangle frameRect = m_Device.FrameRectangle;
			SmoothingMode nPrevMode = m_Device.SmoothingMode;
			m_Device.SmoothingMode = SmoothingMode.None;

			m_Device.ActivateFillEffect( null );
			m_Device.ActivateLineProperties( (NLinePropertiesBase)null, 0 );
			frameRect.m_FrameProperties = frame;
			// One pixel comes off width and height so the right and bottom frame lines land inside
			// the surface.
			frameRect.m_Rect = new RectangleF( rcSurface.Left, rcSurface.Top, rcSurface.Width - 1, rcSurface.Height - 1 );
			frameRect.Render();

			m_Device.SmoothingMode = nPrevMode;
		}

		#endregion Methods 
	}
}
