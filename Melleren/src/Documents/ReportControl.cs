/*
 * Shows a report document's Url in a WebBrowser control that serves as the document view, hosted
 * on a ReportPage tab. ReportPage creates the control, registers it with the application's
 * document manager, navigates to the Url and uses the Url as the tab text. Closing the view calls
 * back into the hosting page, which disposes the control and removes its tab. Every undo,
 * clipboard, print and Excel capability reports false and the matching actions do nothing, so the
 * view is read-only.
 */
using System.Windows.Forms;
using Melleren.Common.Data;
using Melleren.Properties;
using System.Collections.Generic;
using System.Xml.Serialization;
using Melleren.Framework;

namespace Melleren.Documents
{
    #region ReportControl

    /// <summary>
    /// Docked to fill its parent page; it only works when its Parent is a DocumentPageBase, because
    /// closing goes through that page.
    /// </summary>
    internal class ReportControl : WebBrowser, IDocumentView
    {
        MellerenApplication app;
        UiReportDocument repDoc;

        public ReportControl(UiReportDocument doc)
        {
            repDoc = doc;

            app = MellerenApplication.Current;
            this.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// The document-event hooks here and in UnsubscribeEvents only write a trace line for
        /// report documents; no handlers are attached.
        /// </summary>
        public void SubscribeEvents(IDocument doc)
        {
            if (doc is UiReportDocument)
            {
                FWTrace.TraceInfo("ReportDocumentControl ->  SubscribeEvents(IDocument doc)");
            }
        }

        public void UnsubscribeEvents(IDocument doc)
        {
            if (doc is UiReportDocument)
            {
                FWTrace.TraceInfo("ReportDocumentControl ->  UnsubscribeEvents(IDocument doc)");
            }
        }

        /// <summary>
        /// Returns false whatever the document is; for report documents it only writes a trace
        /// line.
        /// </summary>
        public bool UpdateDocument(IDocument doc)
        {
            if (doc is UiReportDocument)
            {
                FWTrace.TraceInfo("ReportDocumentControl ->  UpdateDocument(IDocument doc)");
            }
            return false;
        }


        IDocument IDocumentView.Document
        {
            get { return repDoc; }
        }

        bool IDocumentView.Close(IDocument doc)
        {
            return OnClosingUiDocument();
        }

        /// <summary>
        /// Removes the hosting page, which in ReportPage disposes this control, then reports the
        /// close as done.
        /// </summary>
        private bool OnClosingUiDocument()
        {
            (Parent as DocumentPageBase).RemoveDocumentPage();
            return true;
        }

        bool IDocumentView.CanUndo()
        {
            return false;
        }

        void IDocumentView.Undo()
        {

        }

        bool IDocumentView.CanRedo()
        {
            return false;
        }

        void IDocumentView.Redo()
        {

        }

        bool IDocumentView.CanCut()
        {
            return false;
        }

        void IDocumentView.Cut()
        {

        }

        bool IDocumentView.CanCopy()
        {
            return false;
        }

        void IDocumentView.Copy()
        {

        }

        bool IDocumentView.CanPaste()
        {
            return false;
        }

        void IDocumentView.Paste()
        {

        }

        bool IDocumentView.CanPrint()
        {
            return false;
        }

        void IDocumentView.Print()
        {

        }

        bool IDocumentView.CanExportToExcel()
        {
            return false;
        }

        void IDocumentView.ExportToExcel()
        {

        }
    }

    #endregion ReportControl

    #region ReportPage

    internal class ReportPage : DocumentPageBase
    {
        private ReportControl _reportControl;

        public ReportPage(UiReportDocument doc)
        {
            
            // The page key is the document's Guid as a string, so the content panel can find the
            // page for a given report document.
            Key = doc.Key.ToString();

            _reportControl = new ReportControl(doc);
            Controls.Add(_reportControl);
            // Registers the view before navigating, so the document manager knows about it by the
            // time the page loads.
            MellerenApplication.Current.Documents.RegisterView(typeof(UiReportDocument), _reportControl);
            _reportControl.Navigate(doc.Url);
            this.Text = doc.Url;
        }

        /// <summary>
        /// Disposes the browser before removing the tab; this is the step that IDocumentView.Close
        /// reaches through OnClosingUiDocument.
        /// </summary>
        public override void RemoveDocumentPage()
        {
            this._reportControl.Dispose();
            TabControl.TabPages.Remove(this);
        }

        public override IDocumentView DocumentView
        {
            get { return _reportControl; }
        }
    }

    #endregion ReportPage
}
