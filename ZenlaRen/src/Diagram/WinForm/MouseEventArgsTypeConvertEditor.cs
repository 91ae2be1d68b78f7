using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

using ZenlaRen.Diagram;
namespace ZenlaRen.Diagram.WinForm
{
	/// <summary> Not documented</summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public delegate System.Windows.Forms.ContextMenu CreateContextMenuHandler(NVisualObject sender);

	/// <summary> Not documented</summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public delegate bool KeyPreviewHandler(KeyPreviewEventArgs e);
}
