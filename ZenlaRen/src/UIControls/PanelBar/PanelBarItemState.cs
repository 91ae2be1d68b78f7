using System.ComponentModel;

namespace ZenlaRen.UIControls.PanelBar
{
	/// <summary>
	/// Summary description for PanelBar.
	/// This class is internal and subject to change.
	/// </summary>

	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum LayoutStrategy
	{
		/// <summary>
		/// Members are implicitly numbered from 0 in declaration order; reordering changes stored
		/// values.
		/// </summary>
		HorizontalOverflow,
		HorizontalMaxCol,
		Vertical
	}
		
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum ItemState 
	{
		Normal,
		Selected,
		Track,
		TrackSelected
	}

}
