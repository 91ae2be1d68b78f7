namespace ZenlaRen.GraphicsCore { 
    /// <summary>
    /// Implicit values. Color is zero, the default of an unset field.
    /// </summary>
    public enum FillEffectType {
        Color, 
        Gradient,
		Image,
		Pattern,
		AdvancedGradient
    }
}
