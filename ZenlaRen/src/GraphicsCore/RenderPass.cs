/*
 * Names render passes numbered from zero in declaration order, Polygons first.
 */
namespace ZenlaRen.GraphicsCore
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public enum RenderPass
	{
		Polygons,
		Lines,
		Alpha,
        Text,
        Shadow,
        Appearance
	}
}
