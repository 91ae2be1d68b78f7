namespace ZenlaRen.GraphicsCore { 
    /// <summary>
    /// None is zero, the default of an unset field.
    /// </summary>
    public enum ShadowType { 
        None, 
        Solid, 
        LinearBlur, 
        RadialBlur, 
        GaussianBlur 
    }
}
