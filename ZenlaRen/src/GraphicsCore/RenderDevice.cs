/*
 * Two render devices: GDI is zero and OpenGL is one.
 */
namespace ZenlaRen.GraphicsCore
{
    public enum RenderDevice
	{
		GDI = 0,
		OpenGL = 1
	}
}
