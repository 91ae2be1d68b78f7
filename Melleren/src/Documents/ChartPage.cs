/*
 * Wraps a ChartControl in a document page for one plant document. The constructor sets the title,
 * key and image, creates and docks the control, registers the control as a view for
 * UiPlantDocument, and then follows title changes. RemoveDocumentPage, which ChartControl calls
 * when it closes, removes the title handler and drops both references before the base removal
 * runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Melleren.Common;
using Melleren.Framework;
using Melleren.Documents;


namespace Melleren.Documents
{
    internal class ChartPage : DocumentPageBase
    {
        private UiPlantDocument _doc;
        private ChartControl _chartControl;

        /// <summary>
        /// Ann einem Page ist immer ein Chart gebunden!
        /// Ein oder mehrere Pages können desselben Chart darstellen!
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="documentGuid"></param>
        public ChartPage(UiPlantDocument doc, Guid documentGuid)
        {
            _doc = doc;
            RefreshPageTitle();
            // Depends only on the document, so every chart page of one document gets the same key.
            Key = MakeKey(doc);
            Image = _doc.GetChartViewImage();

            _chartControl = new ChartControl(doc);
            _chartControl.Dock = DockStyle.Fill;
            Controls.Add(_chartControl);

            // The chart control, not the page, is registered as the document's view.
            MellerenApplication.Current.Documents.RegisterView(typeof(UiPlantDocument), _chartControl);

            SubscribeEvents();
        }

        internal ChartControl ChartControl
        {
            get { return _chartControl; }
        }

        public static string MakeKey(UiPlantDocument doc)
        {
            // A document with key K gives "K:Charts".
            return doc.Key + ":Charts";
        }

        #region RefreshPageTitle
        private void RefreshPageTitle()
        {
            Text = _doc.Title;
        }
        #endregion

        #region SubscribeEvents()
        private void SubscribeEvents()
        {
            _doc.TitleChanged += new EventHandler(DocTitleChanged);
        }
        #endregion

        #region UnSubscribeEvents()
        private void UnSubscribeEvents()
        {
            _doc.TitleChanged -= new EventHandler(DocTitleChanged);
        }
        #endregion

        #region EventHandlers
        private void DocTitleChanged(object sender, EventArgs e)
        {
            RefreshPageTitle();
        }
		#endregion

        public override void RemoveDocumentPage()
        {
            // Must run before _doc is set to null, since unsubscribing dereferences it.
            UnSubscribeEvents();

            _chartControl = null;
            _doc = null;

            base.RemoveDocumentPage();
        }

        #region public IDocumentView DocumentView
        public override  IDocumentView DocumentView
        {
            get { return _chartControl; }
        }
        #endregion
    }
}
