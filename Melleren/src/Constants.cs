namespace Melleren
{
	/// <summary>
	/// constants defining message types
	/// </summary>
	internal enum MessageType
	{
		Message,
		Info,
		Warning,
		Error,
		Question
	}

	enum MessageId
	{
		MsgErrorMessageNotFound,
		MsgUpdateFigureWarning,
		MsgUpdatePeriodWarning,
	}

	/// <summary>
	/// Unknown is the first member (0), so it is the default value of an uninitialized
	/// FormEditMode.
	/// </summary>
	enum FormEditMode
	{
		Unknown,
		NewRecord,		// Datensatz erstellen
		EditRecord		// Datensatz bearbeiten
	}

	/// <summary>
	/// Used to index a value in the IC.Default.ini file
	/// in section SuppresedMessages
	/// </summary>
	enum SuppresedMessageKey
	{
		ToggleMainView,
	}

	internal enum HelpId
	{
		/// <summary>
		/// Passed where no help topic is available, as with ShowError.
		/// </summary>
		NoHelpAvailiable = 0,
		NoHelp = NoHelpAvailiable,
	}

	internal enum DiagramInteractivity
	{
		Pointer,
		Flow,
		Standard = Pointer
	}
}
