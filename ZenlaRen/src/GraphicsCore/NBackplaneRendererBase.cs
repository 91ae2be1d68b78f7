using System.Drawing;
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore
{
	#region NBackplaneRendererBase
	/// <summary>
	/// Base class used for rendering NBackplaneBase objects.
	/// </summary>
	/// <exclude/>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class NBackplaneRendererBase
	{
		protected NGraphicsDeviceBase m_Device;

		/// <summary>
		/// Renders the backplane at the specified location using the specified direction.
		/// </summary>
		/// <param name="backplane">The backplane to render.</param>
		/// <param name="rcBounds">The bounds and location of the backplane.</param>
		/// <param name="fZ">The z value (depth).</param>
		/// <param name="bRotated">Indicates whether the diagram is rotated (True) or not (False).</param>
		public abstract void Render(NBackplaneBase backplane, RectangleF rcBounds, float fZ, bool bRotated);

		/// <summary>
		/// Renders the backplane at the specified location using the specified direction. The bounds parameter 'rcBounds' is not 
		/// inflated using the NBackplaneBase's Inflate value.
		/// </summary>
		/// <param name="backplane">The backplane to render.</param>
		/// <param name="rcBounds">The bounds and location of the backplane.</param>
		/// <param name="fZ">The z value (depth).</param>
		/// <param name="bRotated">Indicates whether the diagram is rotated (True) or not (False).</param>
		public abstract void RenderNoInflate(NBackplaneBase backplane, RectangleF rcBounds, float fZ, bool bRotated);

		/// <summary>
		/// Calculates the inflated bounds as reference is passed.
		/// </summary>
		/// <param name="backplane">The backplane.</param>
		/// <param name="rcBounds">The bounds and location to inflate.</param>
		/// <returns></returns>
		protected RectangleF GetInflatedBounds(NBackplaneBase backplane, ref RectangleF rcBounds)
		{
			// Half the scaled inflation is applied on each side, so the total growth equals the
			// inflate size times the 2D scale. Example: width inflation 10 at scale 2 adds 10 on
			// each side.
			rcBounds.Inflate(backplane.m_Inflate.Width*m_Device.m_fScale2DObjects/2, 
				backplane.m_Inflate.Height*m_Device.m_fScale2DObjects/2);
			// rcBounds is passed by reference and changed in place. The caller sees the inflated
			// rectangle as well as the rounded result.
			return ZenlaRen.Utility.NSystem.RoundRectangle(ref rcBounds);
		}
	}
	#endregion
}
