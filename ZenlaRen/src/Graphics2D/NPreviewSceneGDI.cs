/*
 * Draws a preview scene: background first, then, if the preview asks for it, four sample shapes
 * under the preview's view, then the frame foreground. The camera runs without a view for the
 * background and foreground and with the view only for the shapes. m_Preview is dereferenced
 * throughout, so SetPreview must be called before OnRender.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Geometry;
using System.ComponentModel;

namespace ZenlaRen.Graphics2D
{
	[ EditorBrowsable( EditorBrowsableState.Never ) ]
	public class NPreviewSceneGDI : NChartSceneBaseGDI, INPreviewDevice
	{
		protected NPreview m_Preview;

		public NPreviewSceneGDI()
			: base()
		{
			m_Preview = null;
		}

		public void SetPreview( NPreview preview )
		{
			m_Preview = preview;
		}

		public override void OnRender()
		{
			Camera.Activate( null, false );
			m_Preview.m_Background.Render( this );
			m_Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			if( m_Preview.m_bDrawChart )
			{

				Camera.m_vecSceneOffset = m_Preview.GetSceneOffset(); 
				Camera.m_vecSceneDimensions = m_Preview.GetSceneDimensions();

				Camera.Activate( m_Preview.m_View, true );
					// The camera's model scale is copied so that ModelScaleNR and ModelScaleSizeNR
					// in GetRect use the active view.
					m_fModelScaleX = Camera.m_fModelScaleX;
					m_fModelScaleY = Camera.m_fModelScaleY;   

				ActivateFillEffect( m_Preview.m_WhiteFE );
				ActivateLineProperties( m_Preview.m_WhiteLP, 0 );
				Rectangle.m_Rect = GetRect( 0 , 0 , 80 , 40 );
				Rectangle.Render();

				ActivateFillEffect( m_Preview.m_RedFE );
				ActivateLineProperties( m_Preview.m_RedLP, 0 );
				Triangle.m_Rect = GetRect( -27 , 0 , NPreview.m_vDim1.x , NPreview.m_vDim1.y );         
				Triangle.Render();

				ActivateFillEffect( m_Preview.m_GreenFE );
				ActivateLineProperties( m_Preview.m_GreenLP, 0 );
				Ellipse.m_Rect = GetRect( 0 , 0 , NPreview.m_vDim2.x , NPreview.m_vDim2.y );           
				Ellipse.Render();

				ActivateFillEffect( m_Preview.m_BlueFE );
				ActivateLineProperties( m_Preview.m_BlueLP, 0 );
				Rectangle.m_Rect = GetRect( 27 , 0 , NPreview.m_vDim3.x , NPreview.m_vDim3.y );      
				Rectangle.Render();

				// The view is dropped again so the foreground draws in plain device space like the
				// background.
				Camera.Activate( null, false );
			}

			m_Preview.m_Background.RenderFrameForeground( this );
		}

		/// <summary>
		/// Takes a center and a size in model units and returns the scaled rect starting at center
		/// minus half the width and center plus half the height. GetRect(0, 0, 80, 40) starts from
		/// model point (-40, 20) with size 80 by 40 before scaling.
		/// </summary>
		private RectangleF GetRect( float fCnX , float fCnY , float fSzX , float fSzY )
		{
			PointF pt = ModelScaleNR( fCnX - fSzX / 2 ,
				fCnY + fSzY / 2 );
			SizeF szSize = ModelScaleSizeNR( fSzX , fSzY );
			return new RectangleF( pt , szSize );
		}

	}
}
