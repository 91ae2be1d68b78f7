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
        RectangleOuterRounded,
        Border,
        Margin,
        SimpleBorder,
        SimpleBorderInverted,
        BubbleMask,
        BubbleMaskInverted,
        ColonialCornerInverted,
        TriangleSoap,
        iftRightDown,
        iftEmbed = Embed,
        iftEmboss = Emboss,
        iftRectangular = Rectangle,
        iftArcOut = RectangleOuterRounded,
        RhombusTube = RectangleOuterRounded,
        RhombusSoap = RectangleInnerRounded,
        iftTopLeft = RoundedOpenR,
        TubeRight = RoundedOpenR,
        iftTopRight = RoundedOpenL,
        TubeLeft = RoundedOpenL,
        Soap = RoundedTop,
        SoapInverted = RoundedBottom,
        ColonialCorner = Colonial
    }
}
