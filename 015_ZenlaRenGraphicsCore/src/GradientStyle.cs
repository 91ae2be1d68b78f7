namespace ZenlaRen.GraphicsCore { 
    /// <summary>
    /// Implicit values. Horizontal is zero, the default of an unset field.
    /// </summary>
    public enum GradientStyle { 
        Horizontal, 
        Vertical,
        DiagonalUp,
        DiagonalDown, 
        FromCorner,
        FromCenter,
        gsBeam,
        Linear = Horizontal,
        gsHorizontal = Horizontal,
        gsVertical = Vertical,
        gsDiagonalUp = DiagonalUp,
        gsDiagonalDown = DiagonalDown,
        gsFromCorner = FromCorner,
        gsFromCenter = FromCenter
    }
}
