/*
 * Builds a filled triangular arrowhead in the shared model rectangle; NConnectorBase then places
 * it on the diagram.
 */
namespace ZenlaRen.Diagram.Connectors
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    // ==========================================================================
    //		ARROW
    // --------------------------------------------------------------------------
    [Serializable]
    internal class NArrowConnector : NConnectorBase
    {
        #region Construction

        public NArrowConnector () : base()
        {
            m_Path = new System.Drawing.Drawing2D.GraphicsPath();
        }

        #endregion

        #region Public methods

        public override void CreatePathsInModelView()
        {
            PointF[] points = new PointF[3];
            points[0] = new PointF(m_ModelViewRect.Right, m_ModelViewRect.Top);
            points[1] = new PointF(m_ModelViewRect.Right, m_ModelViewRect.Bottom);
            // The tip is the middle of the left edge, (-1,0) in the default rectangle. That is the
            // rotation point, so RecreatePath puts the tip exactly on m_ptLocation.
            points[2] = new PointF(m_ModelViewRect.Left, m_ModelViewRect.Top + m_ModelViewRect.Height / 2);

            // Reset is needed because RecreatePath transforms m_Path in place, so geometry from an
            // earlier call would otherwise pile up.
            m_Path.Reset();
            m_Path.AddLines(points);
            m_Path.CloseAllFigures();
        }

        #endregion
    }
}
