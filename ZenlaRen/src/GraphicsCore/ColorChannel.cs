/*
 * Gives each color channel its own bit, so channels can be ORed together.
 */
namespace ZenlaRen.GraphicsCore
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public enum ColorChannel
	{ 
		Red = 0x01,
		Green = 0x02,
		Blue = 0x04,
		Alpha = 0x08
	}
}
