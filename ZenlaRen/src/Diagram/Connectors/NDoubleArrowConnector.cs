/*
 * Draws two left-pointing arrowheads one behind the other as a single open polyline.
 */
namespace ZenlaRen.Diagram.Connectors
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    // ==========================================================================
    //		DOUBLE ARROW
    // --------------------------------------------------------------------------
    internal class NDoubleArrowConnector : NConnectorBase
    {
        #region Construction
        
        public NDoubleArrowConnector () : base()
        {
            m_Path = new System.Drawing.Drawing2D.GraphicsPath();
        }

        #endregion

        #region Public methods

        public override void CreatePathsInModelView()
        {
            // Centre of the model rectangle, (0,0) with the default rectangle.
            float fcenterX = m_ModelViewRect.Left + m_ModelViewRect.Width / 2;
            float fcenterY = m_ModelViewRect.Top + m_ModelViewRect.Height / 2;
            PointF[] points = new PointF[8];
            // Points 0-3 outline a triangle from the centre to the right corners. Points 3-7
            // outline a second triangle with its base on the vertical centre line and its tip at
            // (-1,0). The line returns to the centre after each, which finishes both outlines
            // without CloseAllFigures.
            points[0] = new PointF(fcenterX, fcenterY);
            points[1] = new PointF(m_ModelViewRect.Right, m_ModelViewRect.Top);
            points[2] = new PointF(m_ModelViewRect.Right, m_ModelViewRect.Bottom);
            points[3] = new PointF(fcenterX, fcenterY);
            points[4] = new PointF(fcenterX, m_ModelViewRect.Top);
            points[5] = new PointF(m_ModelViewRect.Left, fcenterY);
            points[6] = new PointF(fcenterX, m_ModelViewRect.Bottom);
            points[7] = new PointF(fcenterX, fcenterY);

            // Reset clears the path that RecreatePath transformed last time.
            m_Path.Reset();
            m_Path.AddLines(points);
        }

        #endregion
    };
}
