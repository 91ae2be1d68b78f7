/*
 * Draws a closed triangle whose point touches the middle of the right edge and whose base is the
 * left edge; NClosedForkConnector reuses this path.
 */
namespace ZenlaRen.Diagram.Connectors
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    // ==========================================================================
    //		FORK
    // --------------------------------------------------------------------------
    internal class NForkConnector : NConnectorBase
    {
        #region Construction

        public NForkConnector () : base()
        {
            m_Path = new System.Drawing.Drawing2D.GraphicsPath();
        }

        #endregion

        #region Public methods

        public override void CreatePathsInModelView()
        {
            PointF[] points = new PointF[3];
            // In the default rectangle the vertices are (1,0), (-1,-1) and (-1,1).
            points[0] = new PointF(m_ModelViewRect.Right, m_ModelViewRect.Top + m_ModelViewRect.Height / 2);
            points[1] = new PointF(m_ModelViewRect.Left, m_ModelViewRect.Top);
            points[2] = new PointF(m_ModelViewRect.Left, m_ModelViewRect.Bottom);

            m_Path.Reset();
            m_Path.AddLines(points);
            // Closing adds the third side from (-1,1) back to the point, giving a fillable
            // triangle.
            m_Path.CloseAllFigures();
        }

        #endregion
    };
}
