using System.Drawing;

using ZenlaRen.Diagram.WinForm;

namespace Melleren.Reports
{
	/// <summary>
	/// Renders a plant diagram document (schema, balance or energy flow) into a bitmap.
	/// </summary>
	internal class SchemaImageBuilder : DiagramImageBuilder
	{
		internal Image BuildImage(NWinFormDocument diagramDocument)
		{
			return CreateExporter(diagramDocument).RenderToBitmap();
		}
	}
}
