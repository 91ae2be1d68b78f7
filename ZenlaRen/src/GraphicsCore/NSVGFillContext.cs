/*
 * Pairs an SVG id string with an NFillEffectMapping value.
 */
namespace ZenlaRen.GraphicsCore
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public struct NSVGFillContext
	{
		public string				m_sId;
		public NFillEffectMapping	m_Mapping;
	}
}
