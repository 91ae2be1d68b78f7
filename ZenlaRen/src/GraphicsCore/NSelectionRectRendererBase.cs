using System.ComponentModel;

namespace ZenlaRen.GraphicsCore
{
	#region NSelectionRectRendererBase
	/// <summary>
	/// Base class for rendering NLinePropertiesBase and NFillEffectBase objects.
	/// </summary>
	/// <exclude/>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class NSelectionRectRendererBase
	{
		/// <summary>
		/// Renders a selection rect.
		/// </summary>
		/// <param name="fillEffect">The fill effect to use for rendering.</param>
		/// <param name="lineProperties">The line properties to use for rendering.</param>
		/// <param name="arrPoints">The points, that span the rectangle.</param>
		public abstract void Render(NFillEffectBase fillEffect, NLinePropertiesBase lineProperties, NVector[] arrPoints);
	}
	#endregion
}
