/*
 * Five values: None, then the four sides Left, Top, Right, Bottom.
 */
namespace ZenlaRen.Diagram.Links
{
	internal enum StepDirection
	{
		None,
		Left,
		Top,
		Right,
		Bottom
	};
}
