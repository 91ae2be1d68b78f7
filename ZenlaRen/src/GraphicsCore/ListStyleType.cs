namespace ZenlaRen.GraphicsCore { 
    using System;
    /// <summary>
    /// None is zero, the default of an unset field.
    /// </summary>
    public enum ListStyleType {
        // Inside one value the order of the names matters: they stand sorted by value, and
        // Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
        None,
        Circle = Disk,
        Disk = 1,
        ListStyleTypeBullets = Disk,
        Pentagram = Star,
        Star = 2,
        Square,
        Decimal,
        LowerRoman,
        UpperRoman,
        LowerAlpha,
        UpperAlpha
    }
}
