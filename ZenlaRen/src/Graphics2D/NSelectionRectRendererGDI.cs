using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D.Shapes;

namespace ZenlaRen.Graphics2D
{
	/// <summary>
	/// NSelectionRectRendererGDI
	/// </summary>
	/// <remarks>
	/// This object is specifically meant to render a polygon associated with a rectangles 
	/// drawn to indicate selection of NDrawItemBase ojects by an editor.
	/// </remarks>
	[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
	public class NSelectionRectRendererGDI : NSelectionRectRendererBase
	{
		protected NGraphicsDeviceGDI     m_Device;						 // i want to keep a pointer to the m_Device which created this tool

		public NSelectionRectRendererGDI( NGraphicsDeviceGDI device )
		{
			m_Device = device;
		}

		/// <summary>
		/// This function initializes the polygon shape protected within the object 
		/// with the points specified.  It activates fill effect and line properties
		/// in tha device and renders.  The NSelectionRectShape object uses this class 
		/// in its Render() function.
		/// </summary>
		/// <param name="fillEffect">The NFillEffectBase object to use when rendering the shape</param>
		/// <param name="lineProperties">The NLinePropertiesBase object to use when rendering the shape</param>
		/// <param name="arrPoints">The points the shape must contain</param>
		public override void Render( NFillEffectBase fillEffect, NLinePropertiesBase lineProperties, NVector[] arrPoints )
		{
			NPolygon polygon        = m_Device.Polygon;
			// A fresh array is given to the shared device polygon on every call, so nothing from
			// an earlier selection remains.
			polygon.m_arrPoints     = new System.Drawing.PointF[arrPoints.Length];
			for ( int nN = 0; nN < arrPoints.Length; nN++ )
			{
				polygon.m_arrPoints[nN].X = arrPoints[nN].x;
				polygon.m_arrPoints[nN].Y = arrPoints[nN].y;
			}
			// The polygon bounds come from the copied points, so they must be copied first; only x
			// and y are taken, any z is dropped.
			polygon.SetRectFromPoints();
			m_Device.ActivateFillEffect( fillEffect );
			m_Device.ActivateLineProperties( lineProperties, 0 );
			polygon.Render();
		}
	}
}
