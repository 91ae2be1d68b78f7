/*
 * Straight link that adds no behaviour of its own to NLinkBase.
 */
using ZenlaRen.Geometry;

// bypass func: none

namespace ZenlaRen.Diagram.Links
{
    class NLinkSimpleLine : NLinkBase
    {
        #region Constructor

        public NLinkSimpleLine()
        {

        }
        #endregion
    }
}
