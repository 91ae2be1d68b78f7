namespace ZenlaRen.GraphicsCore { 
    /// <summary>
    /// None is zero, so an unset field means no bevel.
    /// </summary>
    public enum FrameBevelStyle {  
        None,
        Raised,
        Sunken,
        Flat = None,
        NoFrameBevel = None
    }
}
