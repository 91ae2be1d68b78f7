namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Implicit values in declaration order. Linear is zero, the default.
	/// </summary>
	public enum BlurType { 
        // Inside one value the order of the names matters: they stand sorted by value, and
        // Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
        Default = Linear,
        Linear = 0,
        Round = Radial,
        Radial = 1,
        Soft = Gaussian,
        Gaussian = 2,
        None
    } 
}
