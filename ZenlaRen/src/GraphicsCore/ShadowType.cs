namespace ZenlaRen.GraphicsCore { 
    /// <summary>
    /// None is zero, the default of an unset field.
    /// </summary>
    public enum ShadowType { 
        // Inside one value the order of the names matters: they stand sorted by value, and
        // Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
        stNone = None,
        Null = None,
        ShadowTypeNoShadow = None,
        None = 0,
        Simple = Solid,
        Solid = 1,
        Drop_shadow_no_outline = Solid,
        Default = LinearBlur,
        LinearBlur = 2,
        Normal = LinearBlur,
        Drop_shadow_inverted_triangular_outline = LinearBlur,
        Round = RadialBlur,
        Drop_shadow_shrink_triangular_outline = RadialBlur,
        RadialBlur = 3,
        Soft = GaussianBlur,
        GaussianBlur = 4,
        stOuter = GaussianBlur,
        Drop_shadow_expand_triangular_outline = GaussianBlur
    }
}
