/*
 * Supplies a connector drawn as an ellipse filling the model rectangle; unequal width and height
 * scale it into an oval.
 */
namespace ZenlaRen.Diagram.Connectors
{
    using System.Drawing.Drawing2D;
    
    // ==========================================================================
    //		CIRCLE
    // --------------------------------------------------------------------------
    internal class NCircleConnector : NConnectorBase
    {
        #region Construction

        public NCircleConnector () : base()
        {
            m_Path = new System.Drawing.Drawing2D.GraphicsPath();
        }

        #endregion

        #region Public methods

        public override void CreatePathsInModelView()
        {
            // Resetting drops the ellipse that the last RecreatePath transformed before a fresh
            // one is added in model coordinates.
            m_Path.Reset();
            m_Path.AddEllipse(m_ModelViewRect);
        }

        #endregion
    }
}
