using ZenlaRen.Diagram;

namespace ZenlaRen.Diagram.Templates
{
	/// <summary> Graph SubTemplates</summary>
	public enum GraphSubTemplates
	{
		/// <summary> Circular Graph</summary>
		Circle, 
		/// <summary> Circle with center</summary>
		CircleWithCenter, 
		/// <summary> Complete graph</summary>
		CompleteGraph, 
		/// <summary> Rectangular Grid</summary>
		RectangularGrid, 
		/// <summary> Triangular Grid</summary>
		TriangularGrid
	}
}
