using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;
using ZenlaRen.Graphics2D.Shapes;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZenlaRen.Graphics2D
{
	/// <summary>
	/// NBackplaneRendererGDI class 
	/// </summary>
	/// <remarks>
	/// The NBackplaneRendererBase derived class that draws a NBackplaneBase using a 
	/// NGraphicsDeviceGDI rendering device. Backplanes with an image frame are drawn with the
	/// device's image frame rectangle, all others with a rectangle, ellipse, cut edge or
	/// smooth edge shape depending on the backplane style.
	/// </remarks>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class NBackplaneRendererGDI : NBackplaneRendererBase
	{
		public NBackplaneRendererGDI( NGraphicsDeviceGDI device )
		{
			m_Device = device;
		}

		/// <summary>
		/// This function is called by a NShapeBase derived target to draw a backplane 
		/// within the current canvas coordinate context using the bounds specified.  The 
		/// function will switch to an image frame rectangle to render an image frame backplane if
		/// it has one.  The bounds are inflated with the GetInflatedBounds function first.
		/// </summary>
		/// <param name="backplane">The backplane instance to be rendered</param>
		/// <param name="rcBounds">
		/// The portion of the canvas surface to draw the backplane into, the backplane's 
		/// bounds are not yet inflated within this rect.  An inflated rectangle to inflate 
		/// surface used to draw the backplane is determined within this function.
		/// </param>
		/// <param name="fZ">The Z order renderering index, not used by this renderer</param>
		/// <param name="bRotated">If true, a rectangle backplane is drawn as a plain rectangle instead of a standard frame</param>
		public override void Render( NBackplaneBase backplane, RectangleF rcBounds, float fZ, bool bRotated )
		{
			if ( !backplane.m_bVisible )
			{
				return;
			}

			// The inflated bounds replace rcBounds, so all later drawing uses the enlarged
			// rectangle.
			rcBounds = GetInflatedBounds( backplane, ref rcBounds );

			if ( backplane.HasImageFrame() )
			{
				Render2DImageBackplane( backplane, rcBounds );
			}
			else
			{
				Render2DBackplane( backplane, rcBounds, bRotated );
			}
		}

		/// <summary>
		/// This function renders a backplane without inflating its bounds
		/// Use this rendering technique to draw text backplanes and in other
		/// cases where coordinate overdraw is not desired and a performance 
		/// increase can be realized because there is no call to getInflateBounds.
		/// </summary>
		public override void RenderNoInflate( NBackplaneBase backplane, RectangleF rcBounds, float fZ, bool bRotated )
		{
			if ( !backplane.m_bVisible )
			{
				return;
			}

			if ( backplane.HasImageFrame() )
			{
				Render2DImageBackplane( backplane, rcBounds );
			}
			else
			{
				Render2DBackplane( backplane, rcBounds, bRotated );
			}
		}

		protected void Render2DImageBackplane( NBackplaneBase backplane, RectangleF rcBounds )
		{
			NGraphicsDeviceGDI  gdiDevice                   = (NGraphicsDeviceGDI)m_Device;
			NImageFrameRectangle imageFrameRect             = gdiDevice.ImageFrameRectangle;
			NImageFrameBase      imageFrame                 = backplane.m_ImageFrame;

			imageFrameRect.m_ImageFrameProperties = imageFrame;
			imageFrameRect.m_bDrawFrameBackground = false;
			// Bounds are rounded to whole pixels before drawing; the frame background flag stays
			// off so only the frame is drawn.
			imageFrameRect.m_Rect                 = NSystem.RoundRectangle( ref rcBounds );

			// Shadow, fill and pen are set only in Display2D; other modes draw with whatever the
			// device already has active.
			if ( m_Device.m_nRenderMode == DeviceRenderMode.Display2D )
			{
				gdiDevice.ActivateShadow( imageFrame.m_Shadow );
				gdiDevice.ActivateShadowProjection( null );
				imageFrameRect.RenderShadow();

				gdiDevice.ActivateFillEffect( imageFrame.m_FillEffect );
				gdiDevice.ActivateLineProperties( (NLinePropertiesBase)null, 0 );
			}

			imageFrameRect.Render();
		}

		protected void Render2DBackplane( NBackplaneBase backplane, RectangleF rcBounds, bool bRotated )
		{
			NGraphicsDeviceGDI   gdiDevice     = (NGraphicsDeviceGDI)m_Device;
			NShapeBase           pShape        = gdiDevice.FrameRectangle;
			bool                 bDrawPen      = true;
			// Image-type frames give no standard frame, so they get a plain outline-free shape
			// instead of a framed rectangle.
			NStandardFrameBase   standardFrame = backplane.m_FrameType == FrameType.Image ? null : backplane.m_StandardFrame;

			switch ( backplane.m_nStyle )
			{
				case BackplaneStyle.Rectangle:
					// A rotated backplane or one with no standard frame falls back to a plain
					// rectangle; otherwise the frame rectangle draws its own border, so no pen is
					// activated.
					if ( bRotated || standardFrame == null )
					{
						pShape = gdiDevice.Rectangle;
					}
					else
					{
						gdiDevice.FrameRectangle.m_FrameProperties = standardFrame;
						bDrawPen = false;
					}
					break;
				case BackplaneStyle.Circle:
					pShape = gdiDevice.Ellipse;
					{
						// The circle uses the larger side as its diameter around the same centre,
						// so it can reach past the bounds; for example, 40x20 at (0,0) becomes
						// 40x40 at (0,-10).
						float fDiameter;
						if ( rcBounds.Width > rcBounds.Height )
						{
							fDiameter = rcBounds.Width;
						}
						else
						{
							fDiameter = rcBounds.Height;
						}
						PointF centerPoint = new PointF( rcBounds.Left + rcBounds.Width / 2, rcBounds.Top + rcBounds.Height / 2 );
						rcBounds = new RectangleF( centerPoint.X - fDiameter / 2, centerPoint.Y - fDiameter / 2, fDiameter, fDiameter );
					}
					break;
				case BackplaneStyle.Ellipse:
					pShape = gdiDevice.Ellipse;
					break;
				case BackplaneStyle.CutCorner:
					pShape = gdiDevice.CutEdgeRect;
					gdiDevice.CutEdgeRect.m_fEdgePercent = backplane.m_nEdgePercent;
					break;
				case BackplaneStyle.Curve:
					pShape = gdiDevice.SmoothEdgeRect;
					gdiDevice.SmoothEdgeRect.m_fEdgePercent = backplane.m_nEdgePercent;
					break;
			}

			pShape.m_Rect = NSystem.RoundRectangle( ref rcBounds );

			// The shadow is drawn before the fill and pen are activated, so it is cast under the
			// shape.
			if ( m_Device.m_nRenderMode == DeviceRenderMode.Display2D || m_Device.m_nRenderMode == DeviceRenderMode.Transparent2D )
			{
				gdiDevice.ActivateShadow( backplane.m_Shadow );
				pShape.RenderShadow();
				gdiDevice.ActivateShadowProjection( null );
				gdiDevice.ActivateFillEffect( backplane.m_FillEffect );
				if ( bDrawPen && standardFrame != null )
				{
					gdiDevice.ActivateLineProperties( ( (NFrame)standardFrame ).m_Border, 0 );
				}
				else
				{
					gdiDevice.ActivateLineProperties( (NLinePropertiesBase)null, 0 );
				}
			}

			SmoothingMode nPrevMode = gdiDevice.SmoothingMode;

			// The shape is always drawn without anti-aliasing, and the previous smoothing mode is
			// then restored.
			gdiDevice.SmoothingMode = SmoothingMode.None;
			pShape.Render();
			gdiDevice.SmoothingMode = nPrevMode;
		}
	}
}
