using ZenlaRen.Diagram.Links;

namespace ZenlaRen.Diagram.Format
{
	/// <summary>
	/// Summary description for NLinkModifyMode.
	/// </summary>
	public enum LinkModifyMode
	{
		/// <summary> No modification</summary>
		None,
		/// <summary> Automatic reroute</summary>
		Auto,
		/// <summary> Reroute</summary>
		Reroute,
		/// <summary> Custom reroute</summary>
		Custom
	};
}
