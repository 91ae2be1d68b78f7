using System.Drawing;
using System.ComponentModel;
using System.Collections;

namespace ZenlaRen.Diagram.Trackers
{
	/// <summary> INMultiPointTrackerTarget interface</summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface INMultiPointTrackerTarget
	{
		/// <summary> Called after points have changed</summary>
		void SetLocation(int index, PointF pt);

		/// <summary> Get the points</summary>
		ArrayList GetPoints();

		/// <summary> Say whether x can change position</summary>
		bool IsXMoveable(int index);

		/// <summary> Say whether y can change position</summary>
		bool IsYMoveable(int index);

		/// <summary> Say whether i can change position -- always true for first and last point</summary>
		bool IsBasePoint(int index);
	}
}
