using System.Drawing.Imaging;

namespace ZenlaRen.UIControls.TabControl
{
	/// <summary>
	/// Summary description for TabButton.
	/// </summary>
	/// 
	internal enum TabButtonStyle
	{
		/// <summary>
		/// Implicit values follow declaration order starting at 0.
		/// </summary>
		LeftScroll,
		RightScroll, 
		Close,
	}
}
