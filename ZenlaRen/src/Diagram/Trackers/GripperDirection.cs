using System.ComponentModel;

namespace ZenlaRen.Diagram.Trackers
{
	/// <summary>
		/// Size grip direction.
		/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
		public enum  GripperDirection
		{
			/// <summary> Horizontal and Vertical orientation</summary>
			Both,
		/// <summary> Horizontal orientation</summary>
			Horizontal,
		/// <summary> Vertical orientation</summary>
			Vertical
		};
}
