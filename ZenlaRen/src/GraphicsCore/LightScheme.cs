/*
 * Names predefined lighting schemes; None is zero and the rest count up in order.
 */
namespace ZenlaRen.GraphicsCore { 
    public enum LightScheme { 
        None, 
        SoftTopLeft, 
        SoftFrontal, 
        SoftTopRight, 
        ShinyTopLeft, 
        ShinyFrontal, 
        ShinyTopRight, 
        MetallicLustre, 
        NorthernLights
    }
}
