using System.ComponentModel;

namespace ZenlaRen.Diagram.Format
{
	/// <summary>
	/// Best Layout to use with Tree like data formats
	/// </summary>
	public enum TreeLayoutType
	{
		/// <summary> Align Ndoes</summary>
		Simple,
		/// <summary>Minimum Coverage</summary>
		MinCoverage,
		/// <summary> Mimulate Containment</summary>
		Containment,
		/// <summary> Like Microsoft's Explorer</summary>
		Explorer
	};

	/// <summary>
	/// Types of tree layout predefined if None is the same as use
	/// internal component values
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum PredefinedTreeLayoutType
	{
		// Inside one value the order of the names matters: they stand sorted by value, and
		// Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
		/// <summary> Top Buttom Minimum Coverage</summary>
		TBMinCoverage,
		/// <summary> Same as TBMinCoverage</summary>
		TopBottomAlignmentLayout = TBMinCoverage,
		/// <summary> Buttom Top MinCoverage</summary>
		BTMinCoverage,
		/// <summary> Same as BTMinCoverage</summary>
		BottomTopAlignmentLayout = BTMinCoverage,
		/// <summary> Same as LRMinCoverage</summary>
		LeftRightAlignmentLayout = LRMinCoverage,
		/// <summary> Left Right Minimum Coverage</summary>
		LRMinCoverage = 2,
		/// <summary> Right Left Minimum Coverage</summary>
		RLMinCoverage,
		/// <summary> Same as RLMinCoverage</summary>
		RightLeftAlignmentLayout = RLMinCoverage,
		/// <summary> Top Buttom Containment</summary>
		TBContainment,
		/// <summary> Same as TBContainment</summary>
		ContainmentLayout = TBContainment,
		/// <summary> Left Right Microsoft Explorer Mimic</summary>
		LRExplorer,
		/// <summary> Same as LRExplorer</summary>
		ExplorerLayout = LRExplorer
	};
}
