/*
 * Extends the fork triangle with one extra line segment, a bar drawn across the triangle's point.
 */
namespace ZenlaRen.Diagram.Connectors
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    // ==========================================================================
    //		CLOSED FORK
    // --------------------------------------------------------------------------
    internal class NClosedForkConnector : NForkConnector
    {
        #region Construction

        public NClosedForkConnector () : base()
        {
			// Two points make exactly one segment for GetBounds and RecreatePath, which read
			// m_arrLinePoints in pairs.
			m_arrLinePoints  = new PointF[2];
        }

		#endregion

        #region Public methods

        public override void CreatePathsInModelView()
        {
            // The base builds the triangle with its point at (1,0). The bar then runs down the
            // right edge from (1,-1) to (1,1) through that point.
            base.CreatePathsInModelView();
            m_arrLinePoints[0] = new PointF(m_ModelViewRect.Right, m_ModelViewRect.Top);
            m_arrLinePoints[1] = new PointF(m_ModelViewRect.Right, m_ModelViewRect.Bottom);
        }

        #endregion
    };
}
