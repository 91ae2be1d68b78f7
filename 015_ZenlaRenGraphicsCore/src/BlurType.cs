namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Implicit values in declaration order. Linear is zero, the default.
	/// </summary>
	public enum BlurType { 
        Linear,
        Radial,
        Gaussian,
        None,
        Default = Linear,
        Round = Radial,
        Soft = Gaussian
    } 
}
