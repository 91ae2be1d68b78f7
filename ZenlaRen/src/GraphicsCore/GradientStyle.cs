namespace ZenlaRen.GraphicsCore { 
    /// <summary>
    /// Implicit values. Horizontal is zero, the default of an unset field.
    /// </summary>
    public enum GradientStyle { 
        // Inside one value the order of the names matters: they stand sorted by value, and
        // Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
        Linear = Horizontal,
        gsHorizontal = Horizontal,
        Horizontal = 0,
        gsVertical = Vertical,
        Vertical = 1,
        gsDiagonalUp = DiagonalUp,
        DiagonalUp = 2,
        gsDiagonalDown = DiagonalDown,
        DiagonalDown = 3,
        gsFromCorner = FromCorner,
        FromCorner = 4,
        gsFromCenter = FromCenter,
        FromCenter = 5,
        gsBeam
    }
}
