/*
 * Lets the user edit a plant document's export definition table in an editable grid. At
 * construction, the installed export processors are loaded into the ExportDefType column's value
 * list, each keyed as "AssemblyName:ClassName". The same keys go into m_Procs, so the grid
 * handlers can look up a processor's name and description when a type is picked on the new row.
 * Column buttons on saved rows open a multi-line description editor or the processor's own
 * configuration dialog. HasChanges is set by edits, deletions and configuration, and cleared by
 * ApplyChanges, RejectChanges and the UpdatingRecord handler.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using Janus.Windows.GridEX;
using Melleren.Common;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Facade.ImportExport;
using Melleren.Framework;

namespace Melleren
{
    partial class AdminExportDefForm : PlantDocumentFormBase
    {
        private MellerenApplication m_App = MellerenApplication.Current;

        #region -- Private Members -----------------------------------------

        /// <summary>
        /// Maps each value-list key ("AssemblyName:ClassName") to its ProcessorInfo. Filled by
        /// PopulateExportProcCombo and read by the CellValueChanged and DropDownHide handlers.
        /// </summary>
        private Dictionary<string, ProcessorInfo> m_Procs;

        #endregion

        #region -- Construction --------------------------------------------

        /// <summary>
        /// The status text is cleared in the finally block, so it goes away even when building the
        /// grid or the bindings throws.
        /// </summary>
        internal AdminExportDefForm(UiPlantDocument doc)
        {
            try
            {
                _app.ShowStatus("Formular wird geöffnet...", 0d);

                InitializeComponent();

                // Must follow InitializeComponent, because the grid only exists after it has run.
                Util.LocalizeGrid(grid);

                Document = doc;
                InitControls();
            }
            finally
            {
                _app.ClearStatus();
            }
        }

        private void InitControls()
        {
            PopulateExportProcCombo();
        }

        private void PopulateExportProcCombo()
        {
            ModuleManager manager = new ModuleManager();
            // The value list belongs to the design-time column "ExportDefType", so the column key
            // here must match the grid layout.
            GridEXValueListItemCollection items = grid.RootTable.Columns["ExportDefType"].ValueList;

            // The map and the list are rebuilt from scratch, so a second call does not add the
            // same processors twice. Dictionary.Add throws if two installed processors give the
            // same key, for example assembly "A" with class "B.C" installed twice gives "A:B.C"
            // both times.
            m_Procs = new Dictionary<string, ProcessorInfo>();
            items.Clear();

            // Verfügbare Verarbeitungsobjekte als ValueList einfügen
            foreach (ProcessorInfo info in manager.ListInstalledExportProcessors())
            {
                string key = info.AssemblyName + ":" + info.ClassName;
                items.Add(key, info.Name);
                m_Procs.Add(key, info);
            }
        }

        #endregion

        #region -- Protected methods ---------------------------------------

        /// <summary>
        /// The doc argument is not used; the grid is bound to the Document property, and the table
        /// name picks the ExportDefinition table inside it.
        /// </summary>
        protected override void AddBindings(UiPlantDocument doc)
        {
            grid.SetDataBinding(Document, Document.ExportDefinition.TableName);
        }

        #endregion

        #region -- Public methods ------------------------------------------

        /// <summary>
        /// UpdateData commits the row the grid is editing; the document itself is not saved here.
        /// If the commit fails, HasChanges stays set and focus returns to the grid so the user can
        /// correct the row.
        /// </summary>
        public override bool ApplyChanges()
        {
            if (grid.UpdateData() == true)
            {
                HasChanges = false;
                return true;
            }
            else
            {
                grid.Focus();
                return false;
            }
        }

        /// <summary>
        /// Only the ExportDefinition table is rolled back, and only when this form has flagged
        /// changes.
        /// </summary>
        public override void RejectChanges()
        {
            if (HasChanges == true)
            {
                Document.ExportDefinition.RejectChanges();
                HasChanges = false;
            }
        }

        #endregion

        #region -- Event Handlers ------------------------------------------

        private void grid_RecordsDeleted(object sender, EventArgs e)
        {
            HasChanges = true;
        }

        /// <summary>
        /// Works only on the new-record row. The lookup uses the cell's Text; if that text is not
        /// one of the m_Procs keys, Description is left as it is.
        /// </summary>
        private void grid_CellValueChanged(object sender, ColumnActionEventArgs e)
        {
            GridEXRow gridRow = grid.GetRow();
            if (gridRow == null || gridRow.RowType != RowType.NewRecord)
                return;

            if (e.Column.Key == "ExportDefType")
            {
                string exportDefType = (string)gridRow.Cells[e.Column].Text;
                if (m_Procs.ContainsKey(exportDefType) == true)
                {
                    grid.SetValue("Description", m_Procs[exportDefType].Description);
                }
            }
        }

        /// <summary>
        /// Entering edit mode alone counts as a change, even if no value is altered afterwards.
        /// </summary>
        private void grid_EditModeChanged(object sender, EventArgs e)
        {
            if (grid.EditMode == EditMode.EditOn)
                HasChanges = true;
        }

        /// <summary>
        /// Runs only when a value was actually chosen from the ExportDefType drop-down on the new
        /// row. It reads the stored cell value rather than the text and fills in both Name and
        /// Description.
        /// </summary>
        private void grid_DropDownHide(object sender, DropDownHideEventArgs e)
        {
            GridEXRow gridRow = grid.GetRow();
            if (gridRow == null || gridRow.RowType != RowType.NewRecord)
                return;

            if (e.ValueSelected == true && e.Column.Key == "ExportDefType")
            {
                // Beim Auswählen eines Prozessors einige Felder automatisch ausfüllen
                object value = grid.GetValue(e.Column);
                if (value is string == true)
                {
                    string exportDefType = value.ToString();
                    if (m_Procs.ContainsKey(exportDefType) == true)
                    {
                        grid.SetValue("Name", m_Procs[exportDefType].Name);
                        grid.SetValue("Description", m_Procs[exportDefType].Description);
                    }
                }
            }
        }

        /// <summary>
        /// The buttons act only on saved records. The new row is skipped, so a definition has to be
        /// committed before its description or configuration can be edited through them.
        /// </summary>
        private void grid_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            GridEXRow gridRow = grid.GetRow();
            if (gridRow == null || gridRow.RowType != RowType.Record)
                return;

            if (e.Column.Key == "Description")
            {
                EditDescription();
            }
            else if (e.Column.Key == "Config")
            {
                EditConfig();
            }
        }

        private void grid_UpdatingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Achtung! Hack: Hier wird HasChanges false gesetzt, damit 
            // die Änderung nicht zweimal gespeichert wird. Einmal normal
            // speichern, und dann nochmal wegen der Beschreibungsänderung
            // in der Dokumentdefinition
            HasChanges = false;
        }

        #endregion

        #region -- Implementation ------------------------------------------

        /// <summary>
        /// A cell value that is not a string, such as a DBNull, leaves the editor's text box at its
        /// default. The new text is written back only when the dialog closes with OK.
        /// </summary>
        private void EditDescription()
        {
            object value = grid.GetValue("Description");

            using (EditMultiLineForm dlg = new EditMultiLineForm())
            {
                if (value is string == true)
                    dlg.textBox.Text = value.ToString();

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    grid.SetValue("Description", dlg.textBox.Text);
                }
            }
        }

        /// <summary>
        /// Returns without a message when no saved row is current, when no processor could be
        /// created, or when the processor has no configuration dialog. HasChanges is set once the
        /// dialog returns, whatever the user did in it.
        /// </summary>
        private void EditConfig()
        {
            PlantDocumentData.ExportDefinitionRow defRow = GetExportDefRow();
            if (defRow == null)
                return;

            try
            {
                IExport processor = GetExportProcessor(defRow);
                if (processor == null || processor.HasConfigDialog == false)
                    return;

                processor.ShowConfigDialog(Document, this);
                HasChanges = true;
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException("Beim Konfigurieren der Exportschnittstelle ist ein Fehler aufgetreten!", ex);
            }
        }

        /// <summary>
        /// The row's ExportDefType holds the same "AssemblyName:ClassName" key that the value list
        /// stored. Init ties the processor to the document and the row. A failure while creating or
        /// initializing it is written to the trace and not shown to the user.
        /// </summary>
        private IExport GetExportProcessor(PlantDocumentData.ExportDefinitionRow row)
        {
            IExport processor = null;

            try
            {
                processor = new ModuleManager().CreateExportProcessor(row.ExportDefType);
                if (processor != null)
                {
                    processor.Init(Document, row);
                }
            }
            catch (Exception ex)
            {
                string msg = string.Format("Fehler beim Erstellen einer Instanz des Exportobjekts '{0}'!", row.ExportDefType);
                FWTrace.TraceException(ex, msg);
            }

            return processor;
        }

        /// <summary>
        /// Returns the typed row behind the current grid row. It returns null for the new row, for
        /// non-record rows and for rows not bound through a DataRowView.
        /// </summary>
        private PlantDocumentData.ExportDefinitionRow GetExportDefRow()
        {
            GridEXRow gridRow = grid.GetRow();
            if (gridRow != null && gridRow.RowType == RowType.Record &&
                gridRow.DataRow is DataRowView)
            {
                DataRowView view = (DataRowView)gridRow.DataRow;
                if (view.Row is PlantDocumentData.ExportDefinitionRow)
                {
                    return (PlantDocumentData.ExportDefinitionRow)view.Row;
                }
            }

            return null;
        }

        #endregion
    }
}
