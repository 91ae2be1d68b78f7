using System.Drawing.Drawing2D;

namespace ZenlaRen.Diagram
{
	#region Private enums
	/// <summary> Connector Mode</summary>
	internal enum ConnectorMode
	{
		/// <summary>Connected mode</summary>
		Connected,
		/// <summary>Disconnected mode</summary>
		Disconnected
	};
	#endregion
}
