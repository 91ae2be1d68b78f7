/*
 * Directional or positional light; lstOmni aliases Positional.
 */
namespace ZenlaRen.GraphicsCore 
{ 
	public enum LightSourceType 
	{
		Directional, 
		Positional,
		lstOmni = Positional
	}
}
