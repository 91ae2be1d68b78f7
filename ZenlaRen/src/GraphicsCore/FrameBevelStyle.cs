namespace ZenlaRen.GraphicsCore { 
    /// <summary>
    /// None is zero, so an unset field means no bevel.
    /// </summary>
    public enum FrameBevelStyle {  
        // Inside one value the order of the names matters: they stand sorted by value, and
        // Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
        Flat = None,
        NoFrameBevel = None,
        None = 0,
        Raised,
        Sunken
    }
}
