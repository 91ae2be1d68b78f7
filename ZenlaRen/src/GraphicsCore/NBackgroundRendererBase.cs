using System.Drawing;
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore
{
	#region NBackgroundRendererBase
	/// <summary>
	/// Base class for objects that render background rectangle objects.
	/// </summary>
	/// <exclude/>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class NBackgroundRendererBase
	{
		/// <summary>
		/// Draws the background fill effect and the foreground gloss and border effects of the specified frame. 
		/// Only renders within the specified surface rectangle (ruler!).
		/// </summary>
		/// <param name="fillEffect">The fill effect to be drawn within the specified surface rectangle.</param>
		/// <param name="frame">The frame object that is a base for the gloss and border properites.</param>
		/// <param name="rcSurface">The surface rectangle to clip during drawing.</param>
		public abstract void RenderBackgroundRect(NFillEffectBase fillEffect, NFrame frame, Rectangle rcSurface);

		/// <summary>
		/// Renders the background fill effect of the specified frame.
		/// </summary>
		/// <param name="fillEffect">The fill effect to be rendered.</param>
		/// <param name="frame">The frame object that is a base for the gloss and border properites.</param>
		public abstract void RenderBackground(NFillEffectBase fillEffect, NFrame frame);

		/// <summary>
		/// Draws the gloss and border effects of the specified frame only within the specified surface rectangle.
		/// </summary>
		/// <param name="frame">The frame object that is a base for the gloss and border properites.</param>
		/// <param name="rcSurface">The surface rectangle to clip during drawing.</param>
		public abstract void RenderFrameForegroundRect(NFrame frame, Rectangle rcSurface);

		/// <summary>
		/// Draws the gloss and the border of the specified frame object.
		/// </summary>
		/// <param name="frame">The frame object.</param>
		public abstract void RenderFrameForeground(NFrame frame);
	}
	#endregion
}
