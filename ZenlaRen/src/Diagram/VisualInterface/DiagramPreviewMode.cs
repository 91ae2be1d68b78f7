using System.ComponentModel;

namespace ZenlaRen.Diagram.VisualInterface
{
	/// <summary>
	/// Passed as paramter when the preview operation is called. You can
	/// also build diagram with 2 nodes and 1 link to see some example..
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum DiagramPreviewMode
	{
		/// <summary> Preview the document</summary>
		Document,
		/// <summary> Preview the Current Shape</summary>
		ShapeNode,		
		/// <summary> Preview the Current Link</summary>
		LineLink
	}
}
