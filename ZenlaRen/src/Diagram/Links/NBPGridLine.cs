using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZenlaRen.Diagram.Links
{
	/// <summary>
	/// Explicit values let members be used as array indexes, so keep them dense from 0 to 11.
	/// </summary>
	internal enum BPGridLine
	{	
		b1FarX=0,
		b2FarX=  1 ,
		b1FarY=  2 ,
		b2FarY=  3 ,
		b1NearX= 4 ,
		b1NearY= 5 ,
		b1CenterX= 6 ,
		b1CenterY= 7 ,
		b2CenterX= 8 ,
		b2CenterY= 9 ,
		CenterX=10 ,
		CenterY=11 
  }

	/// <summary>
	/// Same order as RectTrackerGrippers; values start at 0 and run around the rectangle clockwise.
	/// </summary>
	internal enum BPPoint
	{
		TopLeft 		= 0 ,	// Nodo1 Top Left
		TopCenter 		= 1 ,	// Nodo1 Top Center
		TopRight 		= 2 ,	// Nodo1 Top Right
		RightCenter 	= 3 ,	// Nodo1 Right Center
		RightBottom 	= 4 ,	// Nodo1 Right Bottom
		BottomCenter	= 5 ,	// Nodo1 Bottom Center
		BottomLeft 		= 6 ,	// Nodo1 Bottom Left
		LeftCenter 		= 7 	// Nodo1 Left Center
	}

	/// <summary>
	/// Bit flags that can be combined; new flags need new powers of two.
	/// </summary>
	internal enum BPGridCellFlags
	{
		None = 0,
		CannotPass    = 0x01,
		CannotChangeDir =0x02
  }

	internal enum BPType 
	{
		Point,	// SoloPunto
		Rect		// Rectangulo
	}
}
