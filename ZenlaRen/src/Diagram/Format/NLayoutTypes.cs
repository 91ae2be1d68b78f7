namespace ZenlaRen.Diagram.Format
{
	/// <summary> Available layouts for Organice</summary>
	public enum LayoutType
	{
		/// <summary> Tree</summary>
		Tree,
		/// <summary> Force Directed</summary>
		ForceDirected
	};

	/// <summary> Orientation for organice</summary>
	public enum LayoutOrientation
	{
		/// <summary> Top to buttom</summary>
		TopToBottom,
		/// <summary> Buttom to top</summary>
		BottomToTop,
		/// <summary> Left to right</summary>
		LeftToRight,
		/// <summary> Right to left</summary>
		RightToLeft
	}

	/// <summary> Target for Organice</summary>
	public enum LayoutTarget
	{
		/// <summary> Document</summary>
		Document,
		/// <summary> Selection</summary>
		Selection
	}
}
