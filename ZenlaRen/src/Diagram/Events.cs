using ZenlaRen.GraphicsCore;
using ZenlaRen.Diagram.Trackers;
using ZenlaRen.UIControls;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.Format;

namespace ZenlaRen.Diagram
{
	/// <summary>Summary description for VisualObjectEventHandler.</summary>
	public delegate void VisualObjectEventHandler(NDocument document, NVisualObjectEventArgs args);
	/// <summary>Summary description for NodeChangeEventHandler.</summary>
	public delegate void NodeChangeEventHandler(NDocument document, NNodeChangeEventArgs args);
	/// <summary>Summary description for ConnectorChangeEventHandler.</summary>
	public delegate void ConnectorChangeEventHandler(NDocument document, NConnectorChangeEventArgs args);
	/// <summary>Summary description for LineLinkChangeEventHandler.</summary>
	public delegate void LineLinkChangeEventHandler(NDocument document, NLineLinkChangeEventArgs args);
	/// <summary>Summary description for VisualObjectActionEventHandler.</summary>
	public delegate void VisualObjectActionEventHandler(NDocument document, NVisualObjectActionEventArgs args);
	/// <summary>Summary description for AfterBoundsChangeEventHandler.</summary>
	public delegate void AfterBoundsChangeEventHandler(NDocument document, NAfterBoundsChangeEventArgs args);
	/// <summary>Summary description for BeforeBoundsChangeEventHandler.</summary>
	public delegate void BeforeBoundsChangeEventHandler(NDocument document, NBeforeBoundsChangeEventArgs args);
	/// <summary>Summary description for AfterAttachConnectorEventHandler.</summary>
	public delegate void AfterAttachConnectorEventHandler(NDocument document, NAfterAttachConnectorEventArgs args);
	/// <summary>Summary description for BeforeAttachConnectorEventHandler.</summary>
	public delegate void BeforeAttachConnectorEventHandler(NDocument document, NBeforeAttachConnectorEventArgs args);
}
