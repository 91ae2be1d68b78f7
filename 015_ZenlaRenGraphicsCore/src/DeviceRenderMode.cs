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
		Selection = 2,
		Transparent2D = 3,
		Smooth = 4,
		LinearPath = 5,
		OnScreenGDI = Image,
		GDI = Image,
		DRM_GDI = Image,
		Graphics = Image,
		Display2D = Image,
		GraphicsSVG = SVG,
		DRM_SVG = SVG,
		ImageMap = Selection,
		DRM_IMAPGDI = Selection,
		HitDetectView = Selection
	}
}
