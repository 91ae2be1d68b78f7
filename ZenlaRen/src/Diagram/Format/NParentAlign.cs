namespace ZenlaRen.Diagram.Format
{
	/// <summary> Alignment for node attached to another node</summary>
	public enum ParentAlign // Horizontal only
	{
		/// <summary> When no parent size is defined the achild will keep the same size</summary>
		Left,
		/// <summary> AlwaysCenter</summary>
		Center,
		/// <summary> AlwaysRight</summary>
		Right
	};

	/// <summary> Tells how the parent can be modified because it has a consistongency with its children</summary>
	public enum ParentSize
	{
		/// <summary> Parent is fixed</summary>
		Default,
		/// <summary> Parent grows to contain its children</summary>
		ContainChildren
	};

	/// <summary> Position of the parente node in relation to the child node</summary>
	public enum ParentOrigin // Vertical Only
	{
		/// <summary> A LEFT</summary>
		Left,
		/// <summary> A CENTER</summary>
		Center,
		/// <summary> A RIGHT</summary>
		Right
	};
}
