/*
 * Bitmap is zero and Window one, so default means Bitmap.
 */
namespace ZenlaRen.GraphicsCore
{
    public enum RenderSurface
	{
		Bitmap, 
		Window
	}
}
