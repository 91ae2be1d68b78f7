/*
 * Lists three point shapes, numbered from zero: circle, rectangle and line.
 */
namespace ZenlaRen.GraphicsCore 
{ 
	public enum AGPointShape
	{
		Circle = 0,
		Rectangle = 1,
		Line = 2
	}
}
