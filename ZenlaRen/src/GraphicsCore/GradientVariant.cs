/*
 * Four gradient variants numbered from zero; A aliases Variant1.
 */
namespace ZenlaRen.GraphicsCore { 
    public enum GradientVariant { 
        Variant1,
        Variant2,
        Variant3,
        Variant4,
        A = Variant1
    }
}
