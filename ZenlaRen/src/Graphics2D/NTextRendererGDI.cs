using System;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D.Shapes;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Utility;

namespace ZenlaRen.Graphics2D
{
	/// <summary>
	/// NTextRendererBase derivative for the GDI+ device to implement text drawing, text measure and shared font.
	/// </summary>
	[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
	public class NTextRendererGDI : NTextRendererBase
	{
		#region Fields (1)

		protected NGraphicsDeviceGDI m_Device;

		#endregion Fields 

		#region Constructors (1)

		/// <summary>
		/// Constructor for anyone object can be an NGraphicsDeviceGDI
		/// </summary>
		public NTextRendererGDI( NGraphicsDeviceGDI device )
		{
			m_Device = device;
		}

		#endregion Constructors 

		#region Methods (8)

		// Public Methods (4) 

		/// <summary>
		/// Render a text object contained within a rectangle
		/// </summary>
		public override void Render( NTextBase textProps, RectangleF rcPosition, float fZ, string sToDraw )
		{
			if ( !textProps.m_Offset.IsEmpty )
			{
				// The offset is in unscaled units and is multiplied by the device's 2D object
				// scale before it moves the rectangle.
				rcPosition.Offset( textProps.m_Offset.X * m_Device.m_fScale2DObjects, textProps.m_Offset.Y * m_Device.m_fScale2DObjects );
			}

			if ( m_Device.RenderMode == DeviceRenderMode.HitDetectView )
			{
				/// i'm not using the actual font width & height, i know
				RenderForSelection( textProps, rcPosition );
			}
			else if ( textProps.IsSimpleTextForRectangleDrawing() )
			{
				/// this is a simple string

				NSharedFont sharedFont = m_Device.m_SharedFonts.GetSharedFont( textProps );

				if ( textProps.m_fOrientation != 0 )
				{
					PointF ptCenter = new PointF( rcPosition.Left + rcPosition.Width / 2, rcPosition.Top + rcPosition.Height / 2 );
					Graphics graphics = m_Device.m_Graphics;
					// The graphics state is saved so that the rotation and translation are undone
					// by Restore once the text is drawn.
					GraphicsState graphicsState = graphics.Save();
						
					// Prepend applies the rotation before the translation, so the text turns about
					// the rectangle centre, which becomes the origin.
					graphics.TranslateTransform( ptCenter.X, ptCenter.Y, MatrixOrder.Prepend );
					graphics.RotateTransform( textProps.m_fOrientation, MatrixOrder.Prepend );
					// The rectangle is moved into centre-relative coordinates to match the
					// translated origin.
					rcPosition.Offset( -ptCenter.X, -ptCenter.Y );
					rcPosition = FitRectangle( rcPosition, textProps.m_fOrientation );
					// Simple rotated text always passes rotated=true, so a rectangle backplane is
					// drawn as a plain rectangle with no frame.
					m_Device.BackplaneRenderer.Render( textProps.m_Backplane, rcPosition, fZ, true );
					
					DrawRectString( sToDraw, sharedFont, ref rcPosition, textProps );

					graphics.Restore( graphicsState );
				}
				else
				{
					m_Device.BackplaneRenderer.Render( textProps.m_Backplane, rcPosition, fZ, false );
					
					DrawRectString( sToDraw, sharedFont, ref rcPosition, textProps );
				}
			}
			else
			{
				NFrameTextDrawer textDrawer = m_Device.FrameTextDrawer;
				
				textDrawer.m_sText     = sToDraw;
				textDrawer.m_TextProps = textProps;

				if ( textProps.m_fOrientation != 0 )
				{
					Graphics graphics = m_Device.m_Graphics;
					GraphicsState graphicsState = graphics.Save();
					
					PointF ptCenter     = new PointF( rcPosition.Left + rcPosition.Width / 2, rcPosition.Top + rcPosition.Height / 2 );
					graphics.TranslateTransform( ptCenter.X, ptCenter.Y, MatrixOrder.Prepend );
					graphics.RotateTransform( textProps.m_fOrientation, MatrixOrder.Prepend );
					rcPosition.Offset( -ptCenter.X, -ptCenter.Y );
					rcPosition = FitRectangle( rcPosition, textProps.m_fOrientation );
					// The backplane counts as rotated only for angles that are not multiples of 90
					// degrees; the int cast truncates first, so 90.5 degrees counts as a multiple.
					m_Device.BackplaneRenderer.Render( textProps.m_Backplane, rcPosition, fZ, (int)textProps.m_fOrientation % 90 != 0 );

					textDrawer.m_rcPosition = rcPosition;

					textDrawer.ParseAndMeasure();
					textDrawer.Render();
					
					graphics.Restore( graphicsState );
				}
				else
				{
					m_Device.BackplaneRenderer.Render( textProps.m_Backplane, rcPosition, fZ, false );

					textDrawer.m_rcPosition = rcPosition;

					textDrawer.ParseAndMeasure();
					textDrawer.Render();
				}
			}
		}

		/// <summary>
		/// render a text object contained within a point.  It will be surrounded by the object in the text renderer object's backplane
		/// NOTE: Some frame types not supported in this mode
		/// </summary>
		public override void Render( NTextBase textProps, PointF ptPosition, float fZ, string sToDraw )
		{
			if ( !textProps.m_Offset.IsEmpty )
			{
				ptPosition = new PointF( ptPosition.X + textProps.m_Offset.X * m_Device.m_fScale2DObjects, ptPosition.Y + textProps.m_Offset.Y * m_Device.m_fScale2DObjects );
			}

			if ( m_Device.RenderMode == DeviceRenderMode.HitDetectView )
			{
				RenderForSelection( textProps, ptPosition, sToDraw );
			}
			else if ( textProps.IsSimpleText() && m_Device.RenderMode == DeviceRenderMode.Display2D )
			{
				NSharedFont sharedFont = m_Device.m_SharedFonts.GetSharedFont( textProps );

				m_Device.ActivateFillEffect( textProps.m_FillEffect );
				m_Device.ActivateLineProperties( (NLinePropertiesBase)null, 0 );

				if ( textProps.m_fOrientation != 0 )
				{
					GraphicsState graphicsState = m_Device.BeginTransform();
					m_Device.TranslateTransform( ptPosition.X, ptPosition.Y );
					// The angle is negated here, unlike the rectangle overload, which rotates by
					// the positive angle.
					m_Device.RotateTransform( -textProps.m_fOrientation );
					m_Device.m_Graphics.DrawString( sToDraw, sharedFont.m_Font, m_Device.m_ActiveBrush.m_Brush, new PointF( 0, 0 ), textProps.m_StringFormat );
					m_Device.EndTransform( graphicsState );
				}
				else
				{
					m_Device.m_Graphics.DrawString( sToDraw, sharedFont.m_Font, m_Device.m_ActiveBrush.m_Brush, ptPosition, textProps.m_StringFormat );
				}
			}
			else
			{
				NTextDrawer textDrawer = m_Device.TextDrawer;

				textDrawer.m_sText     = sToDraw;
				textDrawer.m_TextProps = textProps;

				SizeF szText                     = textDrawer.ParseAndMeasure();

				// this is the amount the drawn text will be inflated by the backplane, its per/size
				SizeF szBoundsInflate            = textProps.m_Backplane.GetBackplaneInflate( m_Device );
				// The offset is measured from the inflate size alone; it places the text inside
				// the backplane.
				SizeF szTextOffset               = textProps.GetBackplaneOffset( ref szBoundsInflate );

				// inflate text rectangle size by the amount of inflate it receives
				SizeF szTextBounds               = new SizeF( szText.Width + szBoundsInflate.Width, szText.Height + szBoundsInflate.Height );
				// The second offset uses the full inflated bounds and places the backplane around
				// the anchor point.
				SizeF szBackplaneOffset          = textProps.GetBackplaneOffset( ref szTextBounds );
				if ( textProps.m_fOrientation != 0 )
				{
					GraphicsState graphicsState = m_Device.BeginTransform();
					m_Device.TranslateTransform( ptPosition.X, ptPosition.Y );
					m_Device.RotateTransform( -textProps.m_fOrientation );

					// Note the rect deisn't need an anchor point because we have transformed the device
					m_Device.BackplaneRenderer.RenderNoInflate( textProps.m_Backplane, new RectangleF( szBackplaneOffset.Width - szTextBounds.Width / 2, szBackplaneOffset.Height - szTextBounds.Height / 2, szTextBounds.Width, szTextBounds.Height ), fZ, ( (int)( textProps.m_fOrientation ) % 90 != 0 ) );

					// the backplane renderer used the inflated text bounds rectangle, but did not draw itself inflated
					// the textDrawer must draw itself offset by the textOffset, thats how the text is centered into the backplane
					textDrawer.m_Position = new PointF( szTextOffset.Width, szTextOffset.Height );

					// call the render function
					textDrawer.Render();
					m_Device.EndTransform( graphicsState );
				}
				else
				{
					m_Device.BackplaneRenderer.RenderNoInflate( textProps.m_Backplane, new RectangleF( ptPosition.X + szBackplaneOffset.Width - szTextBounds.Width / 2, ptPosition.Y + szBackplaneOffset.Height - szTextBounds.Height / 2, szTextBounds.Width, szTextBounds.Height ), fZ, false );

					// the backplane renderer used the inflated text bounds rectangle, but did not draw itself inflated
					// the textDrawer must draw itself offset by the textOffset, thats how the text is centered into the backplane
					textDrawer.m_Position = new PointF( ptPosition.X + szTextOffset.Width, ptPosition.Y + szTextOffset.Height );

					// call the render function
					textDrawer.Render();
				}
			}
		}

		/// <summary>
		/// get the size of the rendered text without actually having to draw it
		/// </summary>
		public override SizeF MeasureString( NTextBase textProps, string sToDraw )
		{
			NTextDrawer textDrawer = m_Device.TextDrawer;

			textDrawer.m_sText     = sToDraw;
			textDrawer.m_TextProps = textProps;

			return textDrawer.ParseAndMeasure();
		} 

		/// <summary>
		/// return the NSharedFont instance associated with the device's given NTextBase derivative
		/// </summary>
		public override NSharedFont GetSharedFont( NTextBase textProps )
		{
			return m_Device.m_SharedFonts.GetSharedFont( textProps );
		}

		// Protected Methods (4) 

		/// <summary>
		/// Render the self color field
		/// </summary>
		protected void RenderForSelection( NTextBase textProps, RectangleF rcPosition )
		{
			/// i'm not using the actual font width & height, i know
			SizeF szBackplaneInflate       = textProps.m_Backplane.GetBackplaneInflate( m_Device );
			// The hit rectangle is the layout rectangle grown by the backplane inflate; for
			// example, 100x20 with inflate 10x6 gives 110x26 moved up and left by 5 and 3.
			SizeF szRenderRect             = new SizeF( rcPosition.Width + szBackplaneInflate.Width, rcPosition.Height + szBackplaneInflate.Height );

			PointF rcNewPosition = new PointF( rcPosition.Left - ( szRenderRect.Width - rcPosition.Width ) / 2, rcPosition.Top - ( szRenderRect.Height - rcPosition.Height ) / 2 );

			m_Device.ActivateFillEffect( textProps.m_FillEffect );
			m_Device.ActivateLineProperties( (NLinePropertiesBase)null, 0 );

			if ( textProps.m_fOrientation != 0 )
			{
				GraphicsState graphicsState = m_Device.BeginTransform();
				// The rotated branch translates to the corner, so the rectangle is drawn at the
				// translated origin.
				m_Device.TranslateTransform( rcNewPosition.X, rcNewPosition.Y );
				m_Device.RotateTransform( textProps.m_fOrientation );
				m_Device.Rectangle.m_Rect = new RectangleF( 0, 0, szRenderRect.Width, szRenderRect.Height );
				m_Device.Rectangle.Render();
				m_Device.EndTransform( graphicsState );
			}
			else
			{
				m_Device.Rectangle.m_Rect = new RectangleF( rcNewPosition.X, rcNewPosition.Y, szRenderRect.Width, szRenderRect.Height );
				m_Device.Rectangle.Render();
			}
		}

		/// <summary>
		/// render a text object contained within a point for selection.  It will be surrounded by the object in the text renderer object's backplane
		/// NOTE: Some frame types not supported in this mode
		/// </summary>
		protected void RenderForSelection( NTextBase textProps, PointF ptPosition, string sToDraw )
		{
			NTextDrawer textDrawer = m_Device.TextDrawer;

			textDrawer.m_sText     = sToDraw;
			textDrawer.m_TextProps = textProps;

			SizeF szText                     = textDrawer.ParseAndMeasure();

			// this is the amount the drawn text will be inflated by the backplane, its per/size
			SizeF szBoundsInflate            = textProps.m_Backplane.GetBackplaneInflate( m_Device );

			// inflate text rectangle size by the amount of inflate it receives
			SizeF szTextBounds               = new SizeF( szText.Width + szBoundsInflate.Width, szText.Height + szBoundsInflate.Height );
			SizeF szBackplaneOffset          = textProps.GetBackplaneOffset( ref szTextBounds );
			m_Device.ActivateFillEffect( textProps.m_FillEffect );
			m_Device.ActivateLineProperties( (NLinePropertiesBase)null, 0 );

			if ( textProps.m_fOrientation != 0 )
			{
				GraphicsState graphicsState = m_Device.BeginTransform();
				m_Device.TranslateTransform( ptPosition.X, ptPosition.Y );
				m_Device.RotateTransform( -textProps.m_fOrientation );

				// Note the rect deisn't need an anchor point because we have transformed the device
				m_Device.Rectangle.m_Rect = new RectangleF( szBackplaneOffset.Width - szTextBounds.Width / 2, szBackplaneOffset.Height - szTextBounds.Height / 2, szTextBounds.Width, szTextBounds.Height );

				// call the render function
				m_Device.Rectangle.Render();
				m_Device.EndTransform( graphicsState );
			}
			else
			{
				m_Device.Rectangle.m_Rect = new RectangleF( ptPosition.X + szBackplaneOffset.Width - szTextBounds.Width / 2, ptPosition.Y + szBackplaneOffset.Height - szTextBounds.Height / 2, szTextBounds.Width, szTextBounds.Height );

				// call the render function
				m_Device.Rectangle.Render();
			}
		}

		/// <summary>
		/// Draw a string within the specified rectangle using the specified shared font and NTextBase textProps
		/// </summary>
		protected void DrawRectString( string sToDraw, NSharedFont sharedFont, ref RectangleF rcPosition, NTextBase textProps )
		{
			// A zero-sized rectangle is skipped; FitRectangle can return one when its input has no
			// width or height.
			if ( rcPosition.Width == 0 || rcPosition.Height == 0 )
				return;
			m_Device.ActivateFillEffect( textProps.m_FillEffect );
			m_Device.m_Graphics.DrawString( sToDraw, sharedFont.m_Font, m_Device.m_ActiveBrush.m_Brush, rcPosition, textProps.m_StringFormat );
		}

		/// <summary>
		/// Fit a rectangle of dimension size inside another for rotated text rendering resulting in the same size.
		/// Text rotation should not change its size, so we have to fit a rotated rectangle into a normal rectangle.
		/// </summary>
		/// ( http://stackoverflow.com/questions/3281481/c-sharp-fitting-an-object-in-a-rectangle-when-rotated )
		protected RectangleF FitRectangle( RectangleF rcRect, float fOrientation )
		{
            // The angle is folded into the range [0,360); for example, -450 becomes -90 after the
            // integer division and then 270.
            int nRotationRatio = (int)(fOrientation / 360);
            float fNormalizedOrientation = fOrientation - (nRotationRatio * 360);
            if (fOrientation < 0)
            {
                fNormalizedOrientation = 360 + fNormalizedOrientation;
            }

			// These two cases we do not do anything because the text component has the exact bounds this rectangle has
			if ( fNormalizedOrientation == 0 || fNormalizedOrientation == 180 )
			{
				return rcRect;
			}
			// This is not completely true, there is an inaccurate small distance between text bounds and object bounds the class has
			if ( fNormalizedOrientation == 90 || fNormalizedOrientation == 270 )
			{
				// At 90 and 270 degrees width and height are swapped, centred on the origin.
				return new RectangleF( -rcRect.Height / 2, -rcRect.Width / 2, rcRect.Height, rcRect.Width );
			}

			// Original points
			float fW2			=  rcRect.Width  / 2;
			float fH2			=  rcRect.Height / 2;

			float fx1			= -fW2;
			float fy1			= -fH2;
			float fx2			= +fW2;
			float fy2			= -fH2;
			float fx3			= -fW2;
			float fy3			= +fH2;
			float fx4			= +fW2;
			float fy4			= +fH2;
			// Find the axis aligned bbox of the rotated box.
			float fOrientAngle  = NSystem.Degree2Rad( fOrientation );

			float fCos			= (float)Math.Cos( fOrientAngle );
			float fSin			= (float)Math.Sin( fOrientAngle );

			// The corners are rotated about the centre, and the box around them gives the area the
			// rotated rectangle covers.
			float x1r			= (fx1 * fCos + fy1 * fSin);
			float y1r			= (fy1 * fCos  - fx1 * fSin);
			float x2r			= (fx2 * fCos + fy2 * fSin);
			float y2r			= (fy2 * fCos  - fx2 * fSin);
			float x3r			= (fx3 * fCos + fy3 * fSin);
			float y3r			= (fy3 * fCos  - fx3 * fSin);
			float x4r			= (fx4 * fCos + fy4 * fSin);
			float y4r			= (fy4 * fCos  - fx4 * fSin);

			float minx			= Math.Min( Math.Min( x1r, x2r ), Math.Min( x3r, x4r ) );
			float maxx			= Math.Max( Math.Max( x1r, x2r ), Math.Max( x3r, x4r ) );
			float miny			= Math.Min( Math.Min( y1r, y2r ), Math.Min( y3r, y4r ) );
			float maxy			= Math.Max( Math.Max( y1r, y2r ), Math.Max( y3r, y4r ) );

			float fBBoxW		= maxx - minx;
			float fBBoxH		= maxy - miny;

			// Find the ratio, and use the smaller of the two.
			float fScaleX		= rcRect.Width  / fBBoxW;
			float fScaleY		= rcRect.Height / fBBoxH;

			// The smaller scale keeps both sides inside the original; for example, a 100x20 box at
			// 45 degrees has an 84.9x84.9 bounding box, a ratio of about 0.236, and a result of
			// about 23.6x4.7.
			float fRatio		= Math.Min( fScaleX, fScaleY );

			float fW			= fRatio * rcRect.Width;
			float fH			= fRatio * rcRect.Height;

			// The result is centred on the origin, to match the translated graphics transform.
			return new RectangleF( -fW / 2, -fH / 2, fW, fH );
		}
		#endregion Methods 
	}
}
