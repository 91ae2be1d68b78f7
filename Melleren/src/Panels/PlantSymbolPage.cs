/*
 * Property page that shows the selected plant symbol of the active plant schema in two tabs, a
 * property grid and a figure grid. It follows the active document: before the active document
 * changes it drops its subscriptions to the old schema's selection and the old plant's data, and
 * after the change it subscribes to the new ones, each step ending with a refresh of both grids.
 * Selection changes, changes to the plant's SelectedLayer or SelectedPeriod column and figure
 * value changes refresh the grids. The page makes itself visible only when a plant symbol is
 * selected or the schema has no selection, and the containing property panel takes its title from
 * the visible page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Melleren.Facade.Diagram;
using Melleren.Common.Data;
using Melleren.Framework;

namespace Melleren.Panels
{
    internal class PlantSymbolPage : UserControl, IPropertyPage
    {
        private MellerenApplication app = null;

        private string title = Melleren.Properties.StringResources.PlantComponent;

        /// <summary>
        /// Schema control of the selected plant schema page; set only while this page is subscribed
        /// to its selection events, otherwise null.
        /// </summary>
        private Melleren.Documents.PlantSchemaControl plantSchema = null;

        private System.ComponentModel.IContainer components = null;
        private Janus.Windows.UI.Tab.UITab tabStrip;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage1;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage3;
        private FigureEditControl figureControl;
        private PropertyEditControl propertyControl;

        #region CONSTRUCTORS

        /// <summary>
        /// plantSchema is still null here, so UpdateControls hides the page until a document
        /// becomes active.
        /// </summary>
        public PlantSymbolPage()
        {
            app = MellerenApplication.Current;
            InitializeComponent();
            SubscribeAppEvents();
            UpdateControls();
            UpdatePermissions();
        }

        #endregion CONSTRUCTORS

        #region PRIVATE METHODS

        private void SubscribeAppEvents()
        {
            app.Perms.CurrentUserChanged += app_CurrentUserChanged;
            // The two handlers work as a pair: Before removes all subscriptions, After adds them
            // for the new active document.
            app.Documents.BeforeSetActiveDocument += Documents_BeforeSetActiveDocument;
            app.Documents.AfterSetActiveDocument += Documents_AfterSetActiveDocument;
        }

        private void UnSubscribeAppEvents()
        {
            app.Perms.CurrentUserChanged -= app_CurrentUserChanged;
            app.Documents.BeforeSetActiveDocument -= Documents_BeforeSetActiveDocument;
            app.Documents.AfterSetActiveDocument -= Documents_AfterSetActiveDocument;
        }

        private void Documents_AfterSetActiveDocument(object sender, EventArgs e)
        {
            AddAllReferences();
        }

        /// <summary>
        /// Runs while the old document is still active, which UnSubscribeDocumentEvents relies on
        /// because it finds the document through ActiveDocument; after the switch it would reach
        /// the new document instead.
        /// </summary>
        private void Documents_BeforeSetActiveDocument(object sender, CancelEventArgs e)
        {
            RemoveAllReferences();
        }

        private void app_CurrentUserChanged(object sender, EventArgs e)
        {
            UpdatePermissions();
        }

        /// <summary>
        /// Takes hold only when the content panel's selected page is a PlantShemaPage; otherwise
        /// plantSchema stays null and no selection events are observed.
        /// </summary>
        private void SubscribePlantSchemaEvents()
        {
            if (app.Panels.ContentPanel.SelectedDocumentPage is Melleren.Documents.PlantShemaPage)
            {
                Melleren.Documents.PlantShemaPage cp = (Melleren.Documents.PlantShemaPage)app.Panels.ContentPanel.SelectedDocumentPage;
                this.plantSchema = cp.PlantSchema;
                this.plantSchema.Document.Selection.ObjectSelected += SelectedSymbolChanged;
                this.plantSchema.Document.Selection.ObjectDeselected += SelectedSymbolChanged;
            }
        }

        private void UnSubscribePlantSchemaEvents()
        {
            // The type test also covers null, so a second call does nothing.
            if (this.plantSchema is Melleren.Documents.PlantSchemaControl)
            {
                this.plantSchema.Document.Selection.ObjectSelected -= SelectedSymbolChanged;
                this.plantSchema.Document.Selection.ObjectDeselected -= SelectedSymbolChanged;
                this.plantSchema = null;
            }
        }

        /// <summary>
        /// Selecting and deselecting both lead to the same refresh of both grids.
        /// </summary>
        private void SelectedSymbolChanged(ZenlaRen.Diagram.NDocument document, ZenlaRen.Diagram.NVisualObjectEventArgs args)
        {
            this.UpdateControls();
        }

        private void SubscribeDocumentEvents()
        {
            // Only a UiPlantDocument is observed; for any other active document the page gets no
            // data change events.
            if (app.Documents.ActiveDocument is Melleren.Documents.UiPlantDocument)
            {
                Melleren.Documents.UiPlantDocument doc = (Melleren.Documents.UiPlantDocument)app.Documents.ActiveDocument;
                doc.Plant.ColumnChanged += Plant_ColumnChanged;
                doc.AfterFigureValuesChanged +=doc_AfterFigureValuesChanged; 
            }
        }

        private void UnSubscribeDocumentEvents()
        {
            if (app.Documents.ActiveDocument is Melleren.Documents.UiPlantDocument)
            {
                Melleren.Documents.UiPlantDocument doc = (Melleren.Documents.UiPlantDocument)app.Documents.ActiveDocument;
                doc.Plant.ColumnChanged -= Plant_ColumnChanged;
                doc.AfterFigureValuesChanged -= doc_AfterFigureValuesChanged;
            }
        }

        private void Plant_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // A layer change rebuilds the figure grid for the current symbol, while a period
            // change only refreshes the values already shown; other columns are ignored.
            if (e.Column.ColumnName == "SelectedLayer")
            {
                this.figureControl.UpdateFigureGrid(this.plantSchema, this.SelectedSymbol);
            }
            else if (e.Column.ColumnName == "SelectedPeriod")
            {
                this.figureControl.RefreshGrid();
            }
        }

        private void doc_AfterFigureValuesChanged(object sender, EventArgs e)
        {
            this.figureControl.RefreshGrid();
        }

        /// <summary>
        /// Visible with a selected PlantSymbolBase or an attached schema with nothing selected;
        /// hidden with no schema or when some other object is selected. Both grids receive the
        /// symbol, which may be null.
        /// </summary>
        private void UpdateControls()
        {
            PlantSymbolBase symbol = SelectedSymbol;
            this.Visible = symbol != null || this.IsNothingSelceted();
            this.Text = this.GetTitle();

            this.propertyControl.UpdatePropertyGrid(this.plantSchema, symbol);
            this.figureControl.UpdateFigureGrid(this.plantSchema, symbol);
        }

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

        /// <summary>
        /// Null when no schema is attached or the selected object is not a PlantSymbolBase.
        /// </summary>
        private PlantSymbolBase SelectedSymbol
        {
            get
            {
                if (this.plantSchema != null)
                {
                    object selected = this.plantSchema.GetSelected();
                    if (selected is PlantSymbolBase)
                    {
                        return selected as PlantSymbolBase;
                    }
                }
                return null;
            }
        }

        private bool IsNothingSelceted()
        {
            return this.plantSchema != null && this.plantSchema.GetSelected() == null;
        }

        /// <summary>
        /// With nothing selected the page stands for the whole plant and uses the plant title;
        /// otherwise the component title from the field.
        /// </summary>
        private string GetTitle()
        {
            if (IsNothingSelceted())
            {
                return Melleren.Properties.StringResources.Plant;
            }
            return this.title;
        }

        private void UpdatePermissions()
        {
        }

        #endregion PRIVATE METHODS
        #region IPropertyPage

        bool IPropertyPage.ShowHelp()
        {
            return false;
        }

        /// <summary>
        /// Commits the property grid first, then the figure grid; any exception is traced and
        /// reported as false instead of propagating.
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
        #endregion IPropertyPage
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
            this.tabStrip = new Janus.Windows.UI.Tab.UITab();
            this.uiTabPage1 = new Janus.Windows.UI.Tab.UITabPage();
            this.propertyControl = new PropertyEditControl();
            this.uiTabPage3 = new Janus.Windows.UI.Tab.UITabPage();
            this.figureControl = new FigureEditControl();
            ((System.ComponentModel.ISupportInitialize)(this.tabStrip)).BeginInit();
            this.tabStrip.SuspendLayout();
            this.uiTabPage1.SuspendLayout();
            this.uiTabPage3.SuspendLayout();
            this.SuspendLayout();

            this.tabStrip.Controls.Add(this.uiTabPage1);
            this.tabStrip.Controls.Add(this.uiTabPage3);
            this.tabStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabStrip.Location = new System.Drawing.Point(0, 0);
            this.tabStrip.Name = "tabStrip";
            this.tabStrip.Size = new System.Drawing.Size(260, 314);
            this.tabStrip.TabIndex = 5;
            this.tabStrip.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
                this.uiTabPage1,
                this.uiTabPage3});
            this.tabStrip.TabStripAlignment = Janus.Windows.UI.Tab.TabStripAlignment.Bottom;

            this.uiTabPage1.Controls.Add(this.propertyControl);
            this.uiTabPage1.Location = new System.Drawing.Point(1, 3);
            this.uiTabPage1.Name = "uiTabPage1";
            this.uiTabPage1.Size = new System.Drawing.Size(256, 290);
            this.uiTabPage1.TabIndex = 0;
            this.uiTabPage1.Text = "Allgemein";

            this.propertyControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyControl.Location = new System.Drawing.Point(0, 0);
            this.propertyControl.Name = "propertyControl";
            this.propertyControl.Size = new System.Drawing.Size(256, 290);
            this.propertyControl.TabIndex = 0;

            this.uiTabPage3.Controls.Add(this.figureControl);
            this.uiTabPage3.Location = new System.Drawing.Point(1, 3);
            this.uiTabPage3.Name = "uiTabPage3";
            this.uiTabPage3.Size = new System.Drawing.Size(256, 290);
            this.uiTabPage3.TabIndex = 2;
            this.uiTabPage3.Text = "Systemvariablen";

            this.figureControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.figureControl.Location = new System.Drawing.Point(0, 0);
            this.figureControl.Name = "figureControl";
            this.figureControl.Size = new System.Drawing.Size(256, 290);
            this.figureControl.TabIndex = 0;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tabStrip);
            this.Name = "PlantSymbolPage";
            this.Size = new System.Drawing.Size(260, 314);
            ((System.ComponentModel.ISupportInitialize)(this.tabStrip)).EndInit();
            this.tabStrip.ResumeLayout(false);
            this.uiTabPage1.ResumeLayout(false);
            this.uiTabPage3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
