/*
 * Draws a cross from two segments, a horizontal line across the middle and a vertical bar at half
 * width, with no path.
 */
namespace ZenlaRen.Diagram.Connectors
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    // ==========================================================================
    //		ONE
    // --------------------------------------------------------------------------
    internal class NOneConnector : NConnectorBase
    {
        #region Construction

        public NOneConnector () : base()
        {
            m_arrLinePoints = new PointF[4];
        }

        #endregion

        #region Public methods

        public override void CreatePathsInModelView()
        {
            float fy = m_ModelViewRect.Top + m_ModelViewRect.Height / 2;
            float fx = m_ModelViewRect.Left + m_ModelViewRect.Width / 2;
            // Points 0-1 run from (-1,0) to (1,0) by default, joining the rotation and link
            // points. Points 2-3 form the bar at x = 0.
            m_arrLinePoints[0] = new PointF(m_ModelViewRect.Left, fy);
            m_arrLinePoints[1] = new PointF(m_ModelViewRect.Right, fy);
            m_arrLinePoints[2] = new PointF(fx, m_ModelViewRect.Top);
            m_arrLinePoints[3] = new PointF(fx, m_ModelViewRect.Bottom);
        }

        #endregion
    };
}
