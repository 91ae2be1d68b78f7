namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Center is zero, so an unset field is centred.
	/// </summary>
	public enum HorzAlign {
        // Inside one value the order of the names matters: they stand sorted by value, and
        // Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
        Center,
        Near = Left,
        Left = 1,
        Right,
        Far = Right
    }
}
