/*
 * Three margin modes from zero; None is zero, so a default value means None.
 */
namespace ZenlaRen.GraphicsCore
{
	public enum MarginMode 
    {
        None,
        Fit, 
        Stretch
    }
}
