namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Values are set explicitly. Image is zero, the default.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public enum DeviceRenderMode
	{
		Image = 0,
		SVG = 1,
		Selection = 2
	}
}
