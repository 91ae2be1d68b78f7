namespace ZenlaRen.GraphicsCore { 
    /// <summary>
    /// Implicit values. Color is zero, the default of an unset field.
    /// </summary>
    public enum FillEffectType {
        Color, 
        Gradient,
		Image,
		Pattern,
		AdvancedGradient,
		Solid = Color,
		SolidColor = Color,
		ColorSolid = Color,
		None = Color,
		NullType = Color,
		Bitmap = Image,
		fetSolidColor = Color,
		fetGradient = Gradient,
		fetBitmap = Image,
		fetPattern = Pattern,
		fetAdvancedGradient = AdvancedGradient
    }
}
