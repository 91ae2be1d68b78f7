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
        CropFitted,
        None,
        Stretch = Stretched,
        Default = Stretched,
        Fit = Fitted,
        FitInside = Fitted,
        Center = Centered,
        ScaleInside = Centered,
        Tile = Tiled,
        Scale = Tiled,
        DesignByUV = Tiled,
        FitWidth = StretchedToWidth,
        Stretch_inside_no_repaint = StretchedToWidth,
        FitHeight = StretchedToHeight,
        Stretch_inside = StretchedToHeight,
        FitOutside = CropFitted,
        StretchToFit = CropFitted
    }
}
