using System.Drawing;
using System.ComponentModel;

namespace ZenlaRen.Diagram.Trackers
{
	/// <summary> INPointTrackerTarget interface</summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface INPointTrackerTarget
	{
		/// <summary> Called after points have changed</summary>
		void SetLocation(PointF pt);

		/// <summary> Get the Location</summary>
		PointF GetPoint();

		/// <summary> Say whether x can change position</summary>
		bool IsXMoveable();

		/// <summary> Say whether y can change position</summary>
		bool IsYMoveable();
	}
}
