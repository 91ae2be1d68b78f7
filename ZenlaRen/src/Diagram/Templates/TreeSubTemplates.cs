using ZenlaRen.Diagram.Format;
using ZenlaRen.Diagram;

namespace ZenlaRen.Diagram.Templates
{
	/// <summary> Tree SubTemplates</summary>
	public enum TreeSubTemplates
	{
		/// <summary> SimpleTree</summary>
		SimpleTree,
		/// <summary> ContainmentTree</summary>
		ContainmentTree,		
		/// <summary> ExplorerTree</summary>
		ExplorerTree
	};
}
