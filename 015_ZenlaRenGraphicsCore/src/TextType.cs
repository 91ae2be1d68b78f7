namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Simple is zero, the default.
	/// </summary>
	public enum TextType 
	{ 
		Simple,
		XMLFormatted,
		Normal = Simple,
		ttPlainText = Simple
	}
}
