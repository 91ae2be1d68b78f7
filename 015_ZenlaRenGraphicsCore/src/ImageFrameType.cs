namespace ZenlaRen.GraphicsCore { 
    /// <summary>
    /// None is zero, so an unset field means no image frame.
    /// </summary>
    public enum ImageFrameType { 
        None,
        Raised,
        Sunken,
        Emboss,
        Embed,
        Rounded,
        RoundedTop,
        RoundedBottom,
        RoundedOpenR,
        RoundedOpenL,
        RoundedOpenRL,
        Colonial,
        Rectangle,
        RectangleInnerRounded,
        RectangleOuterRounded
    }
}
