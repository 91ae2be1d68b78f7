/*
 * Three mapping modes numbered from zero; RelativeToObject is zero.
 */
namespace ZenlaRen.GraphicsCore { 
    public enum MapMode { 
        RelativeToObject, 
        RelativeToViewer, 
        Sphere
    }
}
