namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Simple is zero, the default.
	/// </summary>
	public enum TextType 
	{ 
		// Inside one value the order of the names matters: they stand sorted by value, and
		// Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
		Normal = Simple,
		Simple = 0,
		ttPlainText = Simple,
		XMLFormatted
	}
}
