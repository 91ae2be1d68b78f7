namespace ZenlaRen.Diagram.Templates
{
	/// <summary>
	/// Our known diagram templates we have support to
	/// </summary>
	public enum  DiagramTemplates
	{
		/// <summary> Family Tree</summary>
		FamilyTree,
		/// <summary> Graph</summary>
		Graph ,
		/// <summary> Organization Chart</summary>
		OrganizationChart,
		/// <summary> Tree</summary>
		Tree
	}

	/// <summary> Family Tree SubTemplates</summary>
	public enum FamilyTreeSubTemplates { SimpleFamilyTree };
}
