/*
 * Perspective is zero and Orthogonal one, so default means Perspective.
 */
namespace ZenlaRen.GraphicsCore
{
    public enum ProjectionType 
    { 
        Perspective, 
        Orthogonal
    }
}
