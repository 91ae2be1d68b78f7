using System.ComponentModel;

namespace ZenlaRen.UIControls
{
	/// <summary>
	///	This class is internal and subject to change.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum RulerChange 
	{
		// Inside one value the order of the names matters: they stand sorted by value, and
		// Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
		None = 0x0001,
		LeftMargin = 0x0002,

		// Names used by the rulers' users: the margin markers dragged in page view
		LeftRulerChange = LeftMargin,
		RightRulerChange = RightMargin,
		RightMargin = 0x0004,
		// both margin markers of a ruler
		LeftMarginChanges = LeftMargin | RightMargin,
		TopRulerChange = TopMargin,
		TopMargin = 0x0008,
		BottomMargin = 0x0010,
		BottomRulerChange = BottomMargin,
		TopMarginChanges = TopMargin | BottomMargin,
		// the client (indent) markers dragged in normal view
		XChanges = LeftIndent,
		LeftIndent = 0x0020,
		WidthChanges = RightIndent,
		ClientRight = RightIndent,
		RightIndent = 0x0040,
		TopIndent = 0x0080,
		YChanges = TopIndent,
		BottomIndent = 0x0100,
		HeightChanges = BottomIndent,
		ClientBottom = BottomIndent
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
