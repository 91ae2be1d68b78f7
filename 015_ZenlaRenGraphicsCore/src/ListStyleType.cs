namespace ZenlaRen.GraphicsCore { 
    using System;
    /// <summary>
    /// None is zero, the default of an unset field.
    /// </summary>
    public enum ListStyleType {
        None,
        Disk,
        Star,
        Square,
        Decimal,
        LowerRoman,
        UpperRoman,
        LowerAlpha,
        UpperAlpha,
        Circle = Disk,
        Pentagram = Star,
        ListStyleTypeBullets = Disk
    }
}
