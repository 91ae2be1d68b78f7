using System.Drawing.Drawing2D;

namespace ZenlaRen.Diagram.Links
{
	internal enum BPMode
	{
		/// <summary>
		/// Fixed uses absolute positions; Relative uses factors of the rectangle's size.
		/// </summary>
		Fixed		= 0 ,	// Los puntos est n determinados por su posici¢n absoluta en la interface
		Relative	= 1 	// Los puntos se determinan como un factor de la interface
	}
}
