namespace ZenlaRen.GraphicsCore { 
    /// <summary>
    /// None is zero, so an unset field means no image frame.
    /// </summary>
    public enum ImageFrameType { 
        // Inside one value the order of the names matters: they stand sorted by value, and
        // Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
        None,
        Raised,
        Sunken,
        Emboss,
        iftEmboss = Emboss,
        Embed,
        iftEmbed = Embed,
        Rounded,
        RoundedTop,
        Soap = RoundedTop,
        RoundedBottom,
        SoapInverted = RoundedBottom,
        iftTopLeft = RoundedOpenR,
        RoundedOpenR = 8,
        TubeRight = RoundedOpenR,
        RoundedOpenL,
        iftTopRight = RoundedOpenL,
        TubeLeft = RoundedOpenL,
        RoundedOpenRL,
        ColonialCorner = Colonial,
        Colonial = 11,
        iftRectangular = Rectangle,
        Rectangle = 12,
        RhombusSoap = RectangleInnerRounded,
        RectangleInnerRounded = 13,
        iftArcOut = RectangleOuterRounded,
        RhombusTube = RectangleOuterRounded,
        RectangleOuterRounded = 14,
        Border,
        Margin,
        SimpleBorder,
        SimpleBorderInverted,
        BubbleMask,
        BubbleMaskInverted,
        ColonialCornerInverted,
        TriangleSoap,
        iftRightDown
    }
}
