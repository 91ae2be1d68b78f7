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
		/// <summary>A single solid line.</summary>
		Solid = Flat,
		/// <summary>A raised ridge, the opposite of Etched.</summary>
		Bump = 6,
	}

	/// <summary>
	/// This class is internal and subject to change.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public enum GroupBoxStyle
	{
		// Inside one value the order of the names matters: they stand sorted by value, and
		// Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
		/// <summary>A border all around, as a standard group box draws it.</summary>
		Box = Default,
		Default = 0,
		LineAtTop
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
		// Inside one value the order of the names matters: they stand sorted by value, and
		// Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
		Normal = Default,
		Default = 0,
		Flat
	}

	/// <summary>
	/// Implicit values 0 to 3 in declaration order.
	/// </summary>
	public enum NCommandType
	{
		// Inside one value the order of the names matters: they stand sorted by value, and
		// Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.

		// Names the commands are created with: a push button ...
		None = Method,
		Normal = Method,
		Command = Method,
		Method = 0,
		// ... a toggle button ...
		CheckButton = Check,
		Check = 1,
		// ... and a button hosting the command's control (GetCommandControl)
		ComboBox = Radio,
        Radio = 2,
		ControlNotify = Radio,
		// ... a drop-down button with its menu ...
		Drop = Choice,
		DropDown = Choice,
        Choice = 3,
		DropMenu = Choice,
		// Markers of a command group; the command editor leaves them out of its command list
		CommandStart = 3,
		CommandStop
	}

	internal enum RowLayout
	{
		// Inside one value the order of the names matters: they stand sorted by value, and
		// Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
		Horz = Horizontal,
		Horizontal = 0,
		Vertical
	}
}
