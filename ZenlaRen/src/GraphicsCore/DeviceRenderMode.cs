namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Values are set explicitly. Image is zero, the default.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public enum DeviceRenderMode
	{
		// Inside one value the order of the names matters: they stand sorted by value, and
		// Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
		OnScreenGDI = Image,
		GDI = Image,
		DRM_GDI = Image,
		Image = 0,
		Graphics = Image,
		Display2D = Image,
		GraphicsSVG = SVG,
		SVG = 1,
		DRM_SVG = SVG,
		ImageMap = Selection,
		DRM_IMAPGDI = Selection,
		Selection = 2,
		HitDetectView = Selection,
		Transparent2D = 3,
		Smooth = 4,
		LinearPath = 5
	}
}
