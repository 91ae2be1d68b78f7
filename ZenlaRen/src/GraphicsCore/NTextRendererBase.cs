using System.Drawing;
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore
{
	#region NTextRendererBase
	/// <summary>
	/// Base class for NTextBase rendering.
	/// </summary>
	/// <exclude/>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class NTextRendererBase
	{
		/// <summary>
		/// Renders the specified text inside the specified rectangle.
		/// </summary>
		/// <param name="textProps">The text properties defining font, alignment etc.</param>
		/// <param name="rcPosition">The surface rectangle in which the text shall be rendered.</param>
		/// <param name="fZ">The z value.</param>
		/// <param name="sToDraw">The string to render.</param>
		public abstract void Render(NTextBase textProps, RectangleF rcPosition, float fZ, string sToDraw);
		/// <summary>
		/// Renders the specified text at the specified position.
		/// </summary>
		/// <param name="textProps">The text properties defining font, alignment etc.</param>
		/// <param name="ptPosition">The exact position to render that text.</param>
		/// <param name="fZ">The z value.</param>
		/// <param name="sToDraw">The string to render.</param>
		public abstract void Render(NTextBase textProps, PointF ptPosition, float fZ, string sToDraw);

		/// <summary>
		/// Measures the bounding rect surrounding the specified text with the specified font.
		/// </summary>
		/// <param name="textProps">The text properties defining font, alignment etc.</param>
		/// <param name="sToDraw">The text to be rendered using the specified font.</param>
		/// <returns>The bounding rectangle enclosing the specified text with the specified font.</returns>
		public abstract SizeF MeasureString(NTextBase textProps, string sToDraw);

		/// <summary>
		/// Gets a text font resource that can be shared across rendering tasks.
		/// </summary>
		/// <param name="textProps">The text properties defining font, alignment etc.</param>
		/// <returns>The cached font resource.</returns>
		public abstract NSharedFont GetSharedFont(NTextBase textProps);
	}
	#endregion
}
