/*
 * Draws three segments fanning from the middle of the right edge to the top-left corner, left
 * middle and bottom-left corner. The shape has line points but no path.
 */
namespace ZenlaRen.Diagram.Connectors
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    // ==========================================================================
    //		MANY
    // --------------------------------------------------------------------------
    internal class NManyConnector : NConnectorBase
    {
        #region Construction

        public NManyConnector () : base()
        {
            // Six points hold three segments, read as pairs.
            m_arrLinePoints = new PointF[6];
        }

        #endregion

        #region Public methods

        public override void CreatePathsInModelView()
        {
            float fy = m_ModelViewRect.Top + m_ModelViewRect.Height / 2;
            m_arrLinePoints[0] = new PointF(m_ModelViewRect.Left, m_ModelViewRect.Top);
            m_arrLinePoints[1] = new PointF(m_ModelViewRect.Right, fy);
            m_arrLinePoints[2] = new PointF(m_ModelViewRect.Left, fy);
            // PointF is copied by value, so each segment end is transformed on its own yet stays
            // equal to point 1.
            m_arrLinePoints[3] = m_arrLinePoints[1];
            m_arrLinePoints[4] = new PointF(m_ModelViewRect.Left, m_ModelViewRect.Bottom);
            m_arrLinePoints[5] = m_arrLinePoints[1];
        }

        #endregion
    };
}
