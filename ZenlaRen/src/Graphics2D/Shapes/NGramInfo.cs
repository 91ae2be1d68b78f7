/*
 * Groups two inner radii, a start angle and an edge count in a mutable value type. Nothing here
 * validates them, and all default to zero.
 */
using System.Drawing.Drawing2D;
using System.ComponentModel;

using ZenlaRen.Graphics2D;
using ZenlaRen.Utility;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D.Shapes
{
    [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
    public struct NGramInfo
    {
        public float fInnerRX;
        public float fInnerRY;
        public float fStartAngle;
        public int nEdgeCount;
    }
}
