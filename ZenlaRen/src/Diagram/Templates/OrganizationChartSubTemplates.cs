using ZenlaRen.Diagram.Format;
using ZenlaRen.Diagram;


namespace ZenlaRen.Diagram.Templates
{
	/// <summary> OrganizationChart SubTemplates</summary>
	public enum OrganizationChartSubTemplates
	{
		/// <summary> Persons at level count is variable</summary>
		VariablePersonsAtLevel,
		/// <summary> SingleParent without fixed count of parents that is horizontaly designed</summary>
		SingleParentHorizontal,
		/// <summary> SingleParent without fixed count of parents that is Vertical designed</summary>
		SingleParentVertical
	};
}
