namespace Melleren
{
	/// <summary>
	/// View the program runs in: Simple is the tab view (SimpleMainForm), every other mode the
	/// main window. Easy is set by the easy and demo setups, Standard is the default.
	/// </summary>
	public enum ApplicationMode
	{
		Standard,
		Advanced,
		Simple,
		Easy
	}
}
