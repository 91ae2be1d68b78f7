namespace ZenlaRen.Diagram.Wizard
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Base class for wizard form settings pages
    /// </summary>
    internal class NPageBase : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// A pointer to the parent wizard form
        /// </summary>
        internal ZenlaRenWizardForm		m_WizardForm;

        /// <summary>
        /// The diagram control
        /// </summary>
        internal ZenlaRenPanel			m_Control;

        /// <summary>
        /// Preview mode indicate
        /// </summary>
        internal bool					m_bPreview;

        /// <summary>
        /// Designer constructor; m_WizardForm stays null.
        /// </summary>
        public NPageBase()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Each page starts in preview mode with no control until the form calls
            // SetDiagramControl.
            m_bPreview = true;
            m_Control = null;
        }

        public NPageBase(ZenlaRenWizardForm form)
        {
            m_WizardForm = form;

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_bPreview = true;
            m_Control = null;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Notify the arguments when the control has changed
        /// </summary>
        internal virtual void SetDiagramControl(ZenlaRenPanel control, bool bPreview)
        {
            // The form calls this for every page, first with the preview panel and then, on OK,
            // with the real panel. Overrides should keep these two fields updated, because
            // m_bPreview is the only record of which panel the page is bound to.
            m_Control = control;
            m_bPreview = bPreview;
        }

        /// <summary>
        /// Update the diagram from the controls in this page, 
        /// please overwrite this function if your page updates the diagram 
        /// </summary>
        internal virtual void UpdateDiagramFromPage()
        {

        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            //
            // NPageBase
            //
            this.Name = "NUCPageWizardBase";
            this.Size = new System.Drawing.Size(364, 336);

        }
        #endregion
    }
}
