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
		Default, 
		LineAtTop,
		/// <summary>A border all around, as a standard group box draws it.</summary>
		Box = Default,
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
		Flat,
		Normal = Default
	}

	/// <summary>
	/// Implicit values 0 to 3 in declaration order.
	/// </summary>
	public enum NCommandType
	{
		Method,
		Check,
        Radio,
        Choice,

		// Names the commands are created with: a push button ...
		None = Method,
		Normal = Method,
		Command = Method,
		// ... a toggle button ...
		CheckButton = Check,
		// ... a drop-down button with its menu ...
		Drop = Choice,
		DropDown = Choice,
		DropMenu = Choice,
		// ... and a button hosting the command's control (GetCommandControl)
		ComboBox = Radio,
		ControlNotify = Radio,
		// Markers of a command group; the command editor leaves them out of its command list
		CommandStart,
		CommandStop
	}

	internal enum RowLayout
	{
		Horizontal,
		Vertical,
		Horz = Horizontal
	}
}
