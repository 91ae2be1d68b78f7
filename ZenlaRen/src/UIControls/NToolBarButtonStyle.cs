namespace ZenlaRen.UIControls
{
	/// <summary>
	/// Summary description for Enums.
	/// </summary>
	public enum NToolBarButtonStyle
	{ 
		/// <summary>
		/// Implicit values start at 0; reordering changes persisted values.
		/// </summary>
		DropDown,
		Push,
		Toggle,
		Separator,
		Control,
		DropDownButton = DropDown,
	}
}
