/*
 * Combines a three-line fan in the left half of the model rectangle with an ellipse filling the
 * right half.
 */
namespace ZenlaRen.Diagram.Connectors
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    // ==========================================================================
    //		MANY OPTIONAL
    // --------------------------------------------------------------------------
    internal class NManyOptionalConnector : NConnectorBase
    {
        #region Construction

        public NManyOptionalConnector () : base()
        {
            m_arrLinePoints = new PointF[6];
            m_Path = new System.Drawing.Drawing2D.GraphicsPath();
        }

        #endregion

        #region Public methods

        public override void CreatePathsInModelView()
        {
            float fy = m_ModelViewRect.Top + m_ModelViewRect.Height / 2;
            float fCenterX = m_ModelViewRect.Left + m_ModelViewRect.Width / 2;
            m_arrLinePoints[0] = new PointF(m_ModelViewRect.Left, m_ModelViewRect.Top);
            // The fan meets at the centre, (0,0) by default, rather than at the right edge, which
            // leaves room for the ellipse.
            m_arrLinePoints[1] = new PointF(fCenterX, fy);
            m_arrLinePoints[2] = new PointF(m_ModelViewRect.Left, fy);
            m_arrLinePoints[3] = new PointF(fCenterX, fy);
            m_arrLinePoints[4] = new PointF(m_ModelViewRect.Left, m_ModelViewRect.Bottom);
            m_arrLinePoints[5] = new PointF(fCenterX, fy);

            m_Path.Reset();
            // The ellipse box starts at the centre line and is half as wide and fully as tall: x 0
            // to 1, y -1 to 1 by default. Its left edge therefore touches the fan's meeting point.
            m_Path.AddEllipse(fCenterX, m_ModelViewRect.Top, m_ModelViewRect.Width / 2, m_ModelViewRect.Height);
        }

        #endregion
    };
}
