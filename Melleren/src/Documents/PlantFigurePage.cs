/*
 * Hosts a PlantFigureControl that fills a document tab for one plant document, and keeps the tab's
 * title and dirty marker in step with that document. The tab key is the document key plus
 * ":Figures", and the control is registered with the application as a view of UiPlantDocument. The
 * page's event handlers are removed in RemoveDocumentPage, which the control calls from its own
 * close path.
 */
using System;
using Melleren.Properties;
using System.Windows.Forms;
using Melleren.Common;

namespace Melleren.Documents
{
    internal class PlantFigurePage : DocumentPageBase
    {
        private UiPlantDocument _doc;
        private PlantFigureControl _plantFigure;

        public static string MakeKey(UiPlantDocument doc)
        {
            return doc.Key.ToString() + ":Figures";
        }

        public PlantFigurePage(UiPlantDocument doc, Guid documentGuid)
        {
            _doc = doc;
            RefreshPageTitle();
            Key = MakeKey(doc);
            Image = _doc.GetFigureViewImage();

            _plantFigure = new PlantFigureControl(doc);
            _plantFigure.Dock = DockStyle.Fill;
            this.Controls.Add(_plantFigure);
            MellerenApplication.Current.Documents.RegisterView(typeof(UiPlantDocument), _plantFigure);

            SubscribeEvents();
        }

        /// <summary>
        /// The title and dirty state both come from the document; the tab image is set once in the
        /// constructor and is not refreshed here.
        /// </summary>
        private void RefreshPageTitle()
        {
            Text = _doc.Title;
            SetDirtyState(_doc.IsModified);
        }

        private void SubscribeEvents()
        {
            _doc.IsSchemaModifiedChanged += new EventHandler(IsModifiedChanged);
            _doc.IsRecordedValuesModifiedChanged += new EventHandler(IsModifiedChanged);
            _doc.TitleChanged += new EventHandler(DocTitleChanged);
        }
        
        private void UnSubscribeEvents()
        {
            _doc.IsSchemaModifiedChanged -= new EventHandler(IsModifiedChanged);
            _doc.IsRecordedValuesModifiedChanged -= new EventHandler(IsModifiedChanged);
            _doc.TitleChanged -= new EventHandler(DocTitleChanged);
        }

        private void DocTitleChanged(object sender, EventArgs e)
        {
            RefreshPageTitle();
        }

        private void IsModifiedChanged(object sender, EventArgs e)
        {
            SetDirtyState(_doc.IsModified);
        }

        /// <summary>
        /// Handlers are removed before _doc is nulled, because UnSubscribeEvents needs the document
        /// to detach from.
        /// </summary>
        public override void RemoveDocumentPage()
        {
            UnSubscribeEvents();
            _plantFigure = null;
            _doc = null;
            base.RemoveDocumentPage();
        }

        public override IDocumentView DocumentView
        {
            get { return _plantFigure; }
        }
    }
}
