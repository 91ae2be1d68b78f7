using System.ComponentModel;

namespace ZenlaRen.UIControls.DataGridStyles
{
	/// <summary>
	/// Summary description for Enums.
	/// </summary>
	/// 

	[ToolboxItem(false)]
	public enum DataGridDateTimeFormat
	{
		/// <summary>
		/// CustomDateTime is 0, so an unset field defaults to it.
		/// </summary>
		CustomDateTime,
		Date,
		LongDate,
		Time,
		DateTime
	}
		    
}
