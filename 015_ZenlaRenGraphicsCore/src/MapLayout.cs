namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Stretched is zero, the default of an unset field.
	/// </summary>
	public enum MapLayout 
    {
        Stretched,
        Fitted,
        Centered,
        Tiled,
        StretchedToWidth,
        StretchedToHeight,
        CropFitted
    }
}
