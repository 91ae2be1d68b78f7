using System.ComponentModel;

namespace ZenlaRen.UIControls
{
	/// <summary>
	///	This class is internal and subject to change.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum RulerChange 
	{
		None = 0x0001,
		LeftMargin = 0x0002,
		RightMargin = 0x0004,
		TopMargin = 0x0008,
		BottomMargin = 0x0010,
		LeftIndent = 0x0020,
		RightIndent = 0x0040,
		TopIndent = 0x0080,
		BottomIndent = 0x0100,

		// Names used by the rulers' users: the margin markers dragged in page view
		LeftRulerChange = LeftMargin,
		RightRulerChange = RightMargin,
		TopRulerChange = TopMargin,
		BottomRulerChange = BottomMargin,
		// the client (indent) markers dragged in normal view
		XChanges = LeftIndent,
		WidthChanges = RightIndent,
		YChanges = TopIndent,
		HeightChanges = BottomIndent,
		ClientRight = RightIndent,
		ClientBottom = BottomIndent,
		// both margin markers of a ruler
		LeftMarginChanges = LeftMargin | RightMargin,
		TopMarginChanges = TopMargin | BottomMargin
	}

}

namespace ZenlaRen.UIControls.Rulers
{

	/// <summary>
	/// This class is internal and subject to change.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public delegate void RulerEventHandler(object sender, RulerEventArgs e);

}
