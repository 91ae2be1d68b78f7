/*
 * Names sixteen preset projections numbered from zero: the first ten are orthogonal variants, the
 * last six perspective ones; inserting a name shifts later values.
 */
namespace ZenlaRen.GraphicsCore { 
    public enum PredefinedProjection 
    {
        Orthogonal,
        OrthogonalElevated,
        OrthogonalHorizontalLeft,
        OrthogonalHorizontalRight,
        OrthogonalHalf,
        OrthogonalHalfHorizontalLeft,
        OrthogonalHalfHorizontalRight,
        OrthogonalHalfRotated,
        OrthogonalHalfElevated,
        OrthogonalTop,
        Perspective,
        PerspectiveHorizontalLeft,
        PerspectiveHorizontalRight,
        PerspectiveRotated,
        PerspectiveElevated,
        PerspectiveTilted
    }
}
