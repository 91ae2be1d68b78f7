namespace ZenlaRen.GraphicsCore { 
    /// <summary>
    /// None is zero, the default of an unset field.
    /// </summary>
    public enum ShadowType { 
        None, 
        Solid, 
        LinearBlur, 
        RadialBlur, 
        GaussianBlur,
        stNone = None,
        Null = None,
        ShadowTypeNoShadow = None,
        Simple = Solid,
        Drop_shadow_no_outline = Solid,
        Default = LinearBlur,
        Normal = LinearBlur,
        Drop_shadow_inverted_triangular_outline = LinearBlur,
        Round = RadialBlur,
        Drop_shadow_shrink_triangular_outline = RadialBlur,
        Soft = GaussianBlur,
        stOuter = GaussianBlur,
        Drop_shadow_expand_triangular_outline = GaussianBlur
    }
}
