/*
 * Lists four bevel kinds, numbered from zero in declaration order.
 */
namespace ZenlaRen.GraphicsCore { 
    public enum BevelType {
        Inner, 
        Outer,
        Emboss,
        PillowEmboss
    } 
}
