using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZenlaRen.Diagram.Trackers
{
	/// <summary> Possible states of a tracker</summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum TrackerMode
	{
		/// <summary>A disabled tracker</summary>
		Disabled,

		/// <summary>Move a tracker grip (eg of a selection rect) </summary>
		MoveGripper,

		/// <summary>Translate the tracked Target</summary>
		Translate,

		///<summary> Re-size the tracked Target </summary>
		Resize
	}

	/// <summary> Which part of the tracker is being hit</summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum TrackerPart
	{
		/// <summary>The outter rect</summary>
		Bound,
		/// <summary>The inner rect</summary>
		Band, 
		/// <summary> The gripper</summary>
		Gripper
	}
}
