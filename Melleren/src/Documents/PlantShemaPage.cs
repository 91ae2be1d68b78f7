/*
 * Hosts a PlantSchemaControl for one plant document and one diagram type in a document tab. It
 * keeps the tab's title, dirty marker and image in step with the document, and registers the
 * control as a view of UiPlantDocument. The page key combines the document key with the diagram
 * type name, so pages of one document differ by type. RemoveDocumentPage detaches the page's
 * handlers before dropping its references, and only the Structure diagram is reported as the
 * document's default view.
 */
using System;
using Melleren.Properties;
using Melleren.Common;
using System.Windows.Forms;

namespace Melleren.Documents
{
    internal class PlantShemaPage : DocumentPageBase
    {
        private PlantSchemaControl _plantSchema;
        private UiPlantDocument _doc;
        private DiagramType _diagramType;

        /// <summary>
        /// With a document key K, the Energy diagram gets the key "K:Energy".
        /// </summary>
        public static string MakeKey(UiPlantDocument doc, DiagramType diagramType)
        {
            return doc.Key.ToString() + ":" + diagramType.ToString();
        }

        public PlantShemaPage(UiPlantDocument doc, DiagramType diagramType)
        {
            _doc = doc;
            _diagramType = diagramType;
            RefreshPageTitle();
            Key = MakeKey(doc,diagramType);

            _plantSchema = new PlantSchemaControl(doc, diagramType);
            this.Controls.Add(_plantSchema);
            MellerenApplication.Current.Documents.RegisterView(typeof(UiPlantDocument), _plantSchema);

            SubscribeEvents();
        }

        /// <summary>
        /// Balance and Energy get their own images, while every other diagram type, Structure
        /// included, uses the general document image; the image is chosen again on each title
        /// change.
        /// </summary>
        private void RefreshPageTitle()
        {
            Text = _doc.Title;
            SetDirtyState(_doc.IsModified);
            if (_diagramType == DiagramType.Balance)
            {
                Image = _doc.GetBalanceImage();
            }
            else if (_diagramType == DiagramType.Energy)
            {
                Image = _doc.GetEnergyImage();
            }
            else
            {
                Image = _doc.GetDocumentImage();
            }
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
            _plantSchema = null;
            _doc = null;
            base.RemoveDocumentPage();
        }

        public override IDocumentView DocumentView
        {
            get { return _plantSchema; }
        }

        public override bool IsDefaultDocumentView
        {
            get { return _diagramType == DiagramType.Structure; }
        }

        public PlantSchemaControl PlantSchema
        {
            get { return _plantSchema; }
        }
    }
}
