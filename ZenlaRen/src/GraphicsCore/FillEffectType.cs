namespace ZenlaRen.GraphicsCore { 
    /// <summary>
    /// Implicit values. Color is zero, the default of an unset field.
    /// </summary>
    public enum FillEffectType {
		// Inside one value the order of the names matters: they stand sorted by value, and
		// Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
		Solid = Color,
		SolidColor = Color,
		ColorSolid = Color,
        Color = 0,
		None = Color,
		NullType = Color,
		fetSolidColor = Color,
        Gradient,
		fetGradient = Gradient,
		Bitmap = Image,
		fetBitmap = Image,
		Image = 2,
		fetPattern = Pattern,
		Pattern = 3,
		AdvancedGradient,
		fetAdvancedGradient = AdvancedGradient
    }
}
