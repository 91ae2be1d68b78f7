namespace ZenlaRen.GraphicsCore { 
    /// <summary>
    /// Implicit values. Blur is zero, the default.
    /// </summary>
    public enum ImageFilterType { 
        // Inside one value the order of the names matters: they stand sorted by value, and
        // Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
        Blur,
        Glow,
        Lighting,
        BevelEmboss = BevelAndEmboss,
        BevelAndEmboss = 3,
        Other
    }
}
