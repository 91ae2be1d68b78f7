using System.Drawing;
using System.ComponentModel;

namespace ZenlaRen.Diagram.Trackers
{
	/// <summary> INTrackerController interface</summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface INTrackerController
	{
		/// <summary>Adds a rectangle to the controllers invalidnad list</summary>
		void AccumulateInvalidRect(RectangleF rect);

		/// <summary>Gets the tracker style</summary>
		TrackersStyle GetTrackerStyle();
	}
}
