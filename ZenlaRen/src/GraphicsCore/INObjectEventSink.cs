/*
 * Declares per-object queries keyed by an integer ID: cursor choice, tooltip, URL, map-area
 * attributes and new-window flag; GetObjectDescription fills the caller's struct through ref.
 */
namespace ZenlaRen.GraphicsCore
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public interface INObjectEventSink
	{
		bool					GetChangeCursor(int nID);
		int						GetCursorType(int nID);
		System.Windows.Forms.Cursor	GetCursor(int nID);
		string					GetCustomMapAreaAttributes(int nID);
		bool					GetOpenInNewWindow(int nID);
		string					GetTooltipText(int nID);
		string					GetURL(int nID);
		void					GetObjectDescription(int nID,ref NObjectDescription objectDescription);
		ChartElement			GetChartElement();
		int						GetUniqueNumber();
	}
}
