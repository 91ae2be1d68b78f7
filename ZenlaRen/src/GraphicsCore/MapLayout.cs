namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Stretched is zero, the default of an unset field.
	/// </summary>
	public enum MapLayout 
    {
        // Inside one value the order of the names matters: they stand sorted by value, and
        // Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
        Stretch = Stretched,
        Default = Stretched,
        Stretched = 0,
        Fit = Fitted,
        FitInside = Fitted,
        Fitted = 1,
        Center = Centered,
        ScaleInside = Centered,
        Centered = 2,
        Tile = Tiled,
        Scale = Tiled,
        Tiled = 3,
        DesignByUV = Tiled,
        FitWidth = StretchedToWidth,
        StretchedToWidth = 4,
        Stretch_inside_no_repaint = StretchedToWidth,
        FitHeight = StretchedToHeight,
        StretchedToHeight = 5,
        Stretch_inside = StretchedToHeight,
        FitOutside = CropFitted,
        CropFitted = 6,
        StretchToFit = CropFitted,
        None
    }
}
