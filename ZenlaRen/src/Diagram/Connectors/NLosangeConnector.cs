/*
 * Draws a closed diamond whose corners are the midpoints of the four sides of the model rectangle.
 */
namespace ZenlaRen.Diagram.Connectors
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    // ==========================================================================
    //		LOSANGE
    // --------------------------------------------------------------------------
    internal class NLosangeConnector : NConnectorBase
    {
        #region Construction

        public NLosangeConnector () : base()
        {
            m_Path = new System.Drawing.Drawing2D.GraphicsPath();
        }

        #endregion

        #region Public methods

        public override void CreatePathsInModelView()
        {
            PointF[] points = new PointF[4];
            // Order goes left, bottom, right, top: (-1,0), (0,1), (1,0), (0,-1) by default. The
            // left corner sits on the rotation point and the right corner on the link point.
            points[0] = new PointF(m_ModelViewRect.Left, m_ModelViewRect.Top + m_ModelViewRect.Height / 2);
            points[1] = new PointF(m_ModelViewRect.Left + m_ModelViewRect.Width / 2, m_ModelViewRect.Bottom);
            points[2] = new PointF(m_ModelViewRect.Right, m_ModelViewRect.Top + m_ModelViewRect.Height / 2);
            points[3] = new PointF(m_ModelViewRect.Left + m_ModelViewRect.Width / 2, m_ModelViewRect.Top);

            m_Path.Reset();
            m_Path.AddLines(points);
            // Reset drops the diamond transformed by the previous RecreatePath; closing adds the
            // last side from top back to left.
            m_Path.CloseAllFigures();
        }

        #endregion
    };
}
