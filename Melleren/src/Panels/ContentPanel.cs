/*
 * Hosts document pages as closable tabs in one tab control and keeps the application's active
 * document in step with the selected tab. Selecting a tab passes the part of its key before the
 * first colon to the document service, then raises SelectedPageChanged for listeners. Closing a
 * document tab is cancelled at the tab control and handed to the document service, which closes
 * either one view or the whole document depending on how many views of it are open.
 */
using System;
using System.Windows.Forms;
using Janus.Windows.UI.Tab;
using Melleren.Command;

using Melleren.Documents;

namespace Melleren.Panels
{
   internal class ContentPanel :UserControl, IPanel
    {
        private MellerenApplication app = null;

        private System.ComponentModel.IContainer components = null;
        private UITab contentTab;

        #region CONSTRUCTOR

        public ContentPanel()
        {
            app = MellerenApplication.Current;
           InitializeComponent();
        }
        #endregion CONSTRUCTOR
        #region PRIVATE METHODS

        internal void AddPage(UITabPage page)
        {
            this.contentTab.TabPages.Add(page);
            this.contentTab.SelectedTab = page;
        }
        #endregion PRIVATE METHODS
        #region IPanel IMPLEMENTATION

        public Janus.Windows.UI.Dock.UIPanel UIPanel
        {
            get
            {
                // Assumes the panel sits two levels below a Janus UIPanel; hosted anywhere else,
                // the cast or the Parent access throws.
                return (Janus.Windows.UI.Dock.UIPanel)this.Parent.Parent;
            }
        }

        public bool UpdateData()
        {
            return true;
        }

        public bool ShowHelp()
        {
            return false;
        }
        #endregion IPanel IMPLEMENTATION
        #region PUBLIC EVENTS

        public event EventHandler SelectedPageChanged;

        private void FireSelectedPageChanged()
        {
            if (this.SelectedPageChanged != null)
            {
                this.SelectedPageChanged(this, new EventArgs());
            }
        }

        #endregion PUBLIC EVENTS
        #region PUBLIC PROPERTIES

        /// <summary>
        /// Null when no tab is selected or the selected tab is not a DocumentPageBase, so callers
        /// must check before use.
        /// </summary>
        public DocumentPageBase SelectedDocumentPage
        {
            get
            {
                if (this.contentTab.SelectedTab is DocumentPageBase)
                {
                    return this.contentTab.SelectedTab as DocumentPageBase;
                }
                return null;
            }
        }
        #endregion PUBLIC PROPERTIES

        private void contentTab_SelectedTabChanged(object sender, TabEventArgs e)
        {
            if (this.contentTab.SelectedTab != null)
            {
                // Only the text before the first colon of the tab key is passed on: a key "abc:2"
                // activates "abc", and a key without a colon is passed whole.
                this.app.Documents.SetActiveDocument(this.contentTab.SelectedTab.Key.Split(':')[0]);
            }
            // Raised even when no tab is selected any more.
            FireSelectedPageChanged();
        }

        /// <summary>
        /// Counts the open tabs that show the document with this Guid, ignoring non-document tabs;
        /// the closing handler uses it to decide between closing one view and closing the document.
        /// </summary>
        private int GetDocViewCount(Guid key)
        {
            int count = 0;

            foreach (UITabPage p in this.contentTab.TabPages)
            {
                if ((p is DocumentPageBase) && ((DocumentPageBase)p).GetDocumentGuid() == key) count++;
            }
            return count;
        }


        /// <summary>
        /// Set while a close is handled; if the document service raises ClosingTab again during the
        /// close, the nested call returns at once without cancelling, so the tab control removes
        /// those pages itself.
        /// </summary>
        private bool inClosingTab = false;
        private void contentTab_ClosingTab(object sender, TabCancelEventArgs e)
        {
            if (this.inClosingTab) return;
            try 
            {
                this.inClosingTab = true;

                if (e.Page is DocumentPageBase)
                {
                    DocumentPageBase dp = (DocumentPageBase)e.Page;
                    Guid guid = dp.GetDocumentGuid();

                    // Closing the default view or the last open view closes the whole document;
                    // with two views open, closing the non-default one only removes that view.
                    if (dp.IsDefaultDocumentView || GetDocViewCount(guid) <= 1)
                    {
                        dp = null;
                        this.app.Documents.CloseDocument(guid);
                    }
                    else
                    {
                        this.app.Documents.CloseDocumentView(dp.DocumentView.Document, dp.DocumentView);
                    }
                    // Cancelling leaves removal of the page to the document service calls above.
                    e.Cancel = true;
                }
            }
            finally
            {
                // Reset in finally so an exception during the close does not cause later
                // ClosingTab events to be ignored.
                this.inClosingTab = false;
            }
        }

        internal bool HasPage(string key)
        {
            return this.contentTab.TabPages.Contains(key);
        }

        internal void SelectPage(string key)
        {
            if (HasPage(key))
            {
                this.contentTab.SelectedTab = this.contentTab.TabPages[key];
            }
        }

        /// <summary>
        /// Null when no tab has this key or its page is not a PlantShemaPage.
        /// </summary>
        internal PlantShemaPage GetPlantSchemaPage(string key)
        {
            if (!HasPage(key))
                return null;
            return this.contentTab.TabPages[key] as PlantShemaPage;
        }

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
            this.contentTab = new Janus.Windows.UI.Tab.UITab();
            ((System.ComponentModel.ISupportInitialize)(this.contentTab)).BeginInit();
            this.SuspendLayout();

            this.contentTab.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.contentTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentTab.Location = new System.Drawing.Point(0, 0);
            this.contentTab.Name = "contentTab";
            this.contentTab.PageBorder = Janus.Windows.UI.Tab.PageBorder.None;
            this.contentTab.ShowCloseButton = true;
            this.contentTab.Size = new System.Drawing.Size(568, 409);
            this.contentTab.TabIndex = 0;
            this.contentTab.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.VS2005;
            this.contentTab.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.contentTab_SelectedTabChanged);
            this.contentTab.ClosingTab += new Janus.Windows.UI.Tab.TabCancelEventHandler(this.contentTab_ClosingTab);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.Controls.Add(this.contentTab);
            this.Name = "ContentPanel";
            this.Size = new System.Drawing.Size(568, 409);
            ((System.ComponentModel.ISupportInitialize)(this.contentTab)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
