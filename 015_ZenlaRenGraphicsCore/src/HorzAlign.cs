namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Center is zero, so an unset field is centred.
	/// </summary>
	public enum HorzAlign {
        Center, 
        Left, 
        Right,
        Near = Left,
        Far = Right
    }
}
