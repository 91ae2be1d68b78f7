/*
 * A property page for the link selected in the open plant schema, with a general tab and a figure
 * tab. It follows the active document: before a switch it detaches from the schema selection and
 * the document data, and after the switch it attaches to the new ones. Every selection change, and
 * every detach or attach, runs UpdateControls. That method hides the page unless a link is
 * selected and passes the link to both child controls. Layer and period changes in the document's
 * Plant table, and changed figure values, are forwarded to the figure control. UpdateData commits
 * both controls and reports failure as false.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Facade.Diagram;
using Melleren.Framework;
using ZenlaRen.Diagram;

namespace Melleren.Panels
{
    internal partial class PlantLinkPage : UserControl, IPropertyPage 
    {
        private MellerenApplication app;

        /// <summary>
        /// The child controls must exist before UpdateControls. At this point plantSchema is still
        /// null, so the page starts hidden and its figure grid is cleared.
        /// </summary>
        public PlantLinkPage()
        {
            this.app = MellerenApplication.Current;
            InitializeComponent();
            SubscribeAppEvents();
            UpdateControls();
            UpdatePermissions();
        }

        #region Subscribe

        private void SubscribeAppEvents()
        {
            app.Perms.CurrentUserChanged += new EventHandler(Perms_CurrentUserChanged);
            app.Documents.BeforeSetActiveDocument += new CancelEventHandler(Documents_BeforeSetActiveDocument);
            app.Documents.AfterSetActiveDocument += new EventHandler(Documents_AfterSetActiveDocument);
        }

        private void UnSubscribeAppEvents()
        {
            app.Perms.CurrentUserChanged -= new EventHandler(Perms_CurrentUserChanged);
            app.Documents.BeforeSetActiveDocument -= new CancelEventHandler(Documents_BeforeSetActiveDocument);
            app.Documents.AfterSetActiveDocument -= new EventHandler(Documents_AfterSetActiveDocument);
        }

        /// <summary>
        /// Attaches to the schema and data of the newly active document, then refreshes the page.
        /// </summary>
        private void Documents_AfterSetActiveDocument(object sender, EventArgs e)
        {
            AddAllReferences();
        }

        /// <summary>
        /// This must happen before the switch, because UnSubscribeDocumentEvents finds the old
        /// document through ActiveDocument.
        /// </summary>
        private void Documents_BeforeSetActiveDocument(object sender, CancelEventArgs e)
        {
            RemoveAllReferences();
        }        

        #endregion

        private void Perms_CurrentUserChanged(object sender, EventArgs e)
        {
            UpdatePermissions();
        }

        #region PlantSchemaEvents

        /// <summary>
        /// Only a selected PlantShemaPage supplies a schema. Selection and deselection both lead to
        /// UpdateControls, so the page follows each change.
        /// </summary>
        private void SubscribePlantSchemaEvents()
        {
            if (app.Panels.ContentPanel.SelectedDocumentPage is PlantShemaPage)
            {
                PlantShemaPage plantSchemaPage = app.Panels.ContentPanel.SelectedDocumentPage as PlantShemaPage;
                this.plantSchema = plantSchemaPage.PlantSchema;
                this.plantSchema.Document.Selection.ObjectSelected += new VisualObjectEventHandler(SelectedSymbolChanged);
                this.plantSchema.Document.Selection.ObjectDeselected += new VisualObjectEventHandler(SelectedSymbolChanged);
            }
        }

        private void UnSubscribePlantSchemaEvents()
        {
            if (this.plantSchema != null)
            {
                this.plantSchema.Document.Selection.ObjectSelected -= new VisualObjectEventHandler(SelectedSymbolChanged);
                this.plantSchema.Document.Selection.ObjectDeselected -= new VisualObjectEventHandler(SelectedSymbolChanged);
                // After this, SelectedLink returns null, so the next UpdateControls hides the
                // page.
                this.plantSchema = null;
            }
        }

        private void SelectedSymbolChanged(NDocument document, NVisualObjectEventArgs args)
        {
            UpdateControls();
        }
        #endregion

        #region Document

        private void SubscribeDocumentEvents()
        {
            if (app.Documents.ActiveDocument is UiPlantDocument)
            {
                UiPlantDocument doc = (UiPlantDocument)app.Documents.ActiveDocument;
                doc.Plant.ColumnChanged += new DataColumnChangeEventHandler(Plant_ColumnChanged);
                doc.AfterFigureValuesChanged += new EventHandler(doc_AfterFigureValuesChanged);
            }
        }

        private void UnSubscribeDocumentEvents()
        {
            if (app.Documents.ActiveDocument is UiPlantDocument)
            {
                UiPlantDocument doc = (UiPlantDocument)app.Documents.ActiveDocument;
                doc.Plant.ColumnChanged -= new DataColumnChangeEventHandler(Plant_ColumnChanged);
                doc.AfterFigureValuesChanged -= new EventHandler(doc_AfterFigureValuesChanged);
            }
        }

        private void Plant_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // A layer change rebinds the grid, because the row filter contains the layer key. A
            // period change only refetches, because the period affects computed values but not
            // which rows are shown.
            if (e.Column.ColumnName == "SelectedLayer")
                figureControl.UpdateFigureGrid(plantSchema, SelectedLink);
            else if (e.Column.ColumnName == "SelectedPeriod")
                figureControl.RefreshGrid();
        }
        #endregion        

        #region Private Methods

        private void doc_AfterFigureValuesChanged(object sender, EventArgs e)
        {
            figureControl.RefreshGrid();
        }

        private void UpdateControls()
        {
            PlantLinkBase link = this.SelectedLink;
            this.Visible = link != null;
            this.Text = GetTitle();
            propertyControl.UpdatePropertyGrid(plantSchema, link);
            figureControl.UpdateFigureGrid(plantSchema, link);
        }

        /// <summary>
        /// The order matters: references are cleared first, then UpdateControls hides the page and
        /// clears both child controls.
        /// </summary>
        private void RemoveAllReferences()
        {
            UnSubscribePlantSchemaEvents();
            UnSubscribeDocumentEvents();
            UpdateControls();
        }

        private void AddAllReferences()
        {
            SubscribePlantSchemaEvents();
            SubscribeDocumentEvents();
            UpdateControls();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null when no schema is held or when the selected object is not a PlantLinkBase.
        /// </summary>
        private PlantLinkBase SelectedLink
        {
            get
            {
                if (plantSchema != null && plantSchema.GetSelected() is PlantLinkBase)
                    return plantSchema.GetSelected() as PlantLinkBase;
                return null;
            }
        }

        private bool IsNothingSelceted()
        {
            // True only when a schema is held and nothing is selected in it.
            return this.plantSchema != null && this.plantSchema.GetSelected() == null;
        }

        private string GetTitle()
        {
            return this.title;
        }
        #endregion

        #region IPropertyPage Members

        bool IPropertyPage.ShowHelp()
        {
            return false;
        }

        /// <summary>
        /// The property control is committed first; if it throws, the figure control is not
        /// committed, and the error is traced and reported as false.
        /// </summary>
        bool IPropertyPage.UpdateData()
        {
            try
            {
                this.propertyControl.UpdateData();
                this.figureControl.UpdateData();
                return true;
            }
            catch (Exception ex)
            {
                FWTrace.TraceException(ex, "Fehler in beim Aktualisieren der Daten.");
                return false;
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// The schema whose selection drives the page; set on attach and null after detach.
        /// </summary>
        private PlantSchemaControl plantSchema;
        private string title = Melleren.Properties.StringResources.PlantLink;
        #endregion

        private void UpdatePermissions()
        {
        }
    }
}
