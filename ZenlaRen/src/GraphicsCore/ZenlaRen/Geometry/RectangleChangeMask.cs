/*
 * Each value apart from None is a distinct bit, so several changes can be combined.
 */
namespace ZenlaRen.Geometry
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public enum RectangleChangeMask
	{
		None = 0,
		All = 1,
		Left = 2,
		Top = 4,
		Right = 8,
		Bottom = 16,
		SizeX = 32,
		SizeY = 64,
		TrackPosX = 128,
		TrackPosY = 256
	}
}
