/*
 * Docked panel that stacks three property pages (plant symbol, plant link, chart), each filling
 * the panel, and lets each page decide whether it is visible. Whenever a page's text or visibility
 * changes, the dock panel's title is taken from the visible page, and committing input is handed
 * to the first visible page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Melleren.Facade.Diagram;
using Melleren.Documents;
using Melleren.Common.Data;

namespace Melleren.Panels
{
    internal class PropertyPanel : UserControl, IPanel
    {
        private MellerenApplication app = null;
        private string defaultTitle = Melleren.Properties.StringResources.PropertyPanelTitle;

        private System.ComponentModel.IContainer components = null;

        #region CONSTRUCTOR

        public PropertyPanel()
        {
            app = MellerenApplication.Current;
            InitializeComponent();
            AddPropertyPages();
        }

        #endregion CONSTRUCTOR
        #region PRIVATE METHODS

        /// <summary>
        /// Walks the pages in Controls order and writes each visible page's text, so with several
        /// visible the last one wins; with none visible the default title is used. Needs the panel
        /// hosted under a UIPanel, as IPanel.UIPanel requires.
        /// </summary>
        private void UpdateTitle()
        {
            Janus.Windows.UI.Dock.UIPanel panel = ((IPanel)this).UIPanel;
            int count = 0;
            foreach (Control c in this.Controls)
            {
                if (c is IPropertyPage && c.Visible)
                {
                    panel.Text = c.Text;
                    count++;
                }
            }
            if (count == 0) 
            {
               panel.Text = this.defaultTitle;
            }
        }

        /// <summary>
        /// Handlers are attached before each page joins Controls. Pages go in as symbol, link,
        /// chart, the order in which UpdateTitle and UpdateData walk them.
        /// </summary>
        private void AddPropertyPages()
        {
            Control tmpPage;

            tmpPage = new PlantSymbolPage();
            tmpPage.Dock = DockStyle.Fill;
            tmpPage.VisibleChanged +=PageTextOrVisibilityChanged;
            tmpPage.TextChanged += PageTextOrVisibilityChanged;
            this.Controls.Add(tmpPage);

            tmpPage = new PlantLinkPage();
            tmpPage.Dock = DockStyle.Fill;
            tmpPage.VisibleChanged +=PageTextOrVisibilityChanged;
            tmpPage.TextChanged += PageTextOrVisibilityChanged;
            this.Controls.Add(tmpPage);

            // The chart page is kept in a field so other code can reach it through
            // ChartPropertyPage.
            this.chartPropertyPage = new ChartPropertyPage();
            this.chartPropertyPage.Dock = DockStyle.Fill;
            this.chartPropertyPage.VisibleChanged += PageTextOrVisibilityChanged;
            this.chartPropertyPage.TextChanged += PageTextOrVisibilityChanged;
            this.Controls.Add(this.chartPropertyPage);
            
        }

        private void PageTextOrVisibilityChanged(object sender, EventArgs e)
        {
            this.UpdateTitle();
        }

        private ChartPropertyPage chartPropertyPage = null;
        internal ChartPropertyPage ChartPropertyPage 
        {
            get
            {
                return this.chartPropertyPage;
            }
        }

        #endregion PRIVATE METHODS
        #region IPanel IMPLEMENTATION

        Janus.Windows.UI.Dock.UIPanel IPanel.UIPanel 
        { 
            get 
            {
                // Same two-level path that PanelManager.GetPanel walks downward; any other hosting
                // makes this throw.
                return (Janus.Windows.UI.Dock.UIPanel)this.Parent.Parent;
            }
        }

        /// <summary>
        /// Only the first visible page commits; false when no page is visible, which
        /// PanelManager.ApplyInput passes on.
        /// </summary>
        bool IPanel.UpdateData()
        {
            foreach (Control c in this.Controls)
            {
                if ((c is IPropertyPage) && c.Visible)
                {
                    return (c as IPropertyPage).UpdateData();
                }
            }
            return false;
        }

        bool IPanel.ShowHelp()
        {
            return false;
        }
        #endregion IPanel IMPLEMENTATION
        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PropertyPanel";
            this.Size = new System.Drawing.Size(256, 280);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
