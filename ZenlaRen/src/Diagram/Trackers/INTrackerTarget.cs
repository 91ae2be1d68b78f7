using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZenlaRen.Diagram.Trackers
{
	/// <summary> Tracker target</summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface INTrackerTarget
	{
		/// <summary>Callback when tracking begins</summary>
		void  OnStartTracking(int index, PointF pt);
		
		/// <summary>Callback while tracking</summary>
		void  OnTracking(bool bFirst, int index, PointF pt);
		
		/// <summary>Callback when tracking ends</summary>
		void  OnEndTracking(int index, PointF pt);

		/// <summary>Information store mechanism</summary>
		void SetTracker( NTrackerBase tracker);

		/// <summary>Information store mechanism</summary>
		NTrackerBase GetTracker();

		/// <summary>To determine whether a tracker gripper has to change the mouse cursor</summary>
		bool GetCursor(int index, PointF point, ref Cursor cursor);
	}
}
