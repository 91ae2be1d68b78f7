using System.Drawing.Drawing2D;

namespace ZenlaRen.Diagram.Links
{
	internal enum BPSide
	{
		/// <summary>
		/// Values 0-3 go around clockwise starting at Left.
		/// </summary>
		Left	= 0 ,	// Izquierda
		Top		= 1 ,	// Arriba
		Right	= 2 ,	// Derecha
		Bottom	= 3 	// Abajo
	}
}
