namespace ZenlaRen.UIControls
{
	/// <summary>
	/// Indicates the tab align for the tab command.
	/// </summary>
	public enum TabAlign
	{
		/// <summary>
		/// Implicit values 0 to 3 in declaration order.
		/// </summary>
		Top,
		Bottom,
		Left,
		Right
	}

	public enum BandState
	{
		Collapsed,
		Expanded
	}

	/// <summary>
	/// Determines the border style 
	/// for the control.
	/// </summary>
	public enum Border
	{
		/// <summary>
		/// None is 0, the default for an unset field.
		/// </summary>
		None,
		Flat,
		Raised,
		Sunken,
		Etched,
		ModalFrame,
	}

	/// <summary>
	/// This class is internal and subject to change.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public enum GroupBoxStyle
	{
		Default, 
		LineAtTop,
	}

	/// <summary>
	/// This class is internal and subject to change.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public enum ButtonStyle
	{
		Default, 
        Rounded
	}


	public enum ControlAppearance
	{
		Default,
		Flat
	}

	/// <summary>
	/// Implicit values 0 to 3 in declaration order.
	/// </summary>
	public enum NCommandType
	{
		Method,
		Check,
        Radio,
        Choice
	}

	internal enum RowLayout
	{
		Horizontal,
		Vertical
	}
}
