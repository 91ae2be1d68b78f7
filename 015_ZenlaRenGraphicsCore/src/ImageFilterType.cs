namespace ZenlaRen.GraphicsCore { 
    /// <summary>
    /// Implicit values. Blur is zero, the default.
    /// </summary>
    public enum ImageFilterType { 
        Blur, 
        Glow, 
        Lighting, 
        BevelAndEmboss, 
        Other,
        BevelEmboss = BevelAndEmboss
    }
}
