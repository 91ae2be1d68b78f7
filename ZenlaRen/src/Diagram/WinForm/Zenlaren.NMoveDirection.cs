/*
 * Nine values: None at zero, four sides, then four corners.
 */
namespace ZenlaRen.Diagram.WinForm
{
	internal enum MoveDirection
	{
		None,
		Top,
		Bottom,
		Left,
		Right,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}
}
