/*
 * Combines a short horizontal line and a crossing bar in the left half with an ellipse filling the
 * right half.
 */
namespace ZenlaRen.Diagram.Connectors
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    // ==========================================================================
    //		ONE OPTIONAL
    // --------------------------------------------------------------------------
    internal class NOneOptionalConnector : NConnectorBase
    {
        #region Construction

        public NOneOptionalConnector () : base()
        {
            m_arrLinePoints = new PointF[4];
            m_Path = new System.Drawing.Drawing2D.GraphicsPath();
        }

        #endregion

        #region Pubic methods

        public override void CreatePathsInModelView()
        {
            float fy = m_ModelViewRect.Top + m_ModelViewRect.Height / 2;
            float fCenterX = m_ModelViewRect.Left + m_ModelViewRect.Width / 2;
            // A quarter of the width in from the left; by default fx = -1 + 2/4 = -0.5.
            float fx = m_ModelViewRect.Left + m_ModelViewRect.Width / 4;

            // Reset discards the ellipse that the previous RecreatePath transformed.
            m_Path.Reset();
            m_Path.AddEllipse(fCenterX, m_ModelViewRect.Top, m_ModelViewRect.Width / 2, m_ModelViewRect.Height);
            // The horizontal line stops at the centre, where the ellipse begins; the bar at fx
            // spans the full height.
            m_arrLinePoints[0] = new PointF(m_ModelViewRect.Left, fy);
            m_arrLinePoints[1] = new PointF(fCenterX, fy);
            m_arrLinePoints[2] = new PointF(fx, m_ModelViewRect.Top);
            m_arrLinePoints[3] = new PointF(fx, m_ModelViewRect.Bottom);
        }

        #endregion
    };
}
