using System.Drawing;
using System.ComponentModel;

namespace ZenlaRen.Diagram.Trackers
{
	/// <summary> Which are the gripper positions</summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum RectTrackerGrippers
	{
			/// <summary> The top left gripper</summary>
			TopLeft,
			/// <summary> The top center gripper</summary>
			TopCenter,
			/// <summary> The top right gripper</summary>
			TopRight,
			/// <summary> The right center gripper</summary>
			RightCenter,
			/// <summary> The right bottom gripper</summary>
			RightBottom,
			/// <summary> The bottom center gripper</summary>
			BottomCenter,
			/// <summary> The bottom left gripper</summary>
			BottomLeft,
			/// <summary> The left center gripper</summary>
			LeftCenter
	}

	/// <summary>
		/// INRectTrackerTarget interface
		/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
		public interface INRectTrackerTarget
		{
			/// <summary> Called after rect change</summary>
			void  SetBounds(RectangleF rect, RectTrackerGrippers activeGripper);

			/// <summary>Get the rect associated with this tracker.</summary>
			RectangleF  GetBounds();

			/// <summary>Say whether tracker drawing should be inverted.</summary>
			bool  MustPaintInverted();

			/// <summary> Say whether it can be resized in x</summary>
			bool  IsXSizeable();

			/// <summary> Say whether it can be resized in y</summary>
			bool  IsYSizeable();

			/// <summary>Gets whether the rectangle can be moved horizontally</summary>
			bool  IsXMoveable();

			/// <summary>Gets whether the rectangle can be moved vertically</summary>
			bool  IsYMoveable();
		}
}
