/*
 * Chooses an inner or an outer glow; Inner is zero.
 */
namespace ZenlaRen.GraphicsCore { 
    public enum GlowType { 
        Inner, 
        Outer
    }
}
