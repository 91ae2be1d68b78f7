using System.ComponentModel;
using System.Drawing.Design;

namespace ZenlaRen.UIControls
{
	/// <summary>
	/// Summary description for Enums.
	/// </summary>
	/// 

	[EditorBrowsable (EditorBrowsableState.Never)]
	public enum ColorBarMode
	{
		Red,
		Green,
		Blue
	}

	// zero based to be able to use listbox item indexes
	[EditorBrowsable (EditorBrowsableState.Never)]
	public enum ColorSelectMode
	{
		/// <summary>
		/// MenuItems is 0 and ColorPicker is 1, matching list box item indexes.
		/// </summary>
		MenuItems,
		ColorPicker,
		/// <summary>The full colour picker (hue selector, web and system colours).</summary>
		Full = ColorPicker,
		Hue4D = ColorPicker
	}

	[EditorBrowsable (EditorBrowsableState.Never)]
	public enum ColorListBoxType
	{
		/// <summary>
		/// Implicit values start at 0 in declaration order.
		/// </summary>
		All,
		Web,
		System
	}

}
