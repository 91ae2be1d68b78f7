/*
 * Center is zero, then Top and Bottom; Near, Middle and Far are aliases.
 */
namespace ZenlaRen.GraphicsCore
{
	public enum VertAlign
    {
        Center, 
        Top,
        Bottom,
        Near = Top,
        Middle = Center,
        Far = Bottom
    }
}
