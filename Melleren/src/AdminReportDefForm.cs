/*
 * Manages a plant document's report table. A read-only grid lists the reports; the add and edit
 * buttons open EditReportForm, and the delete button removes the selected row unless it is a
 * system report and the user lacks the EditSchema permission. After each button action, HasChanges
 * is recomputed from the table's pending changes rather than set directly. ApplyChanges asks for
 * confirmation, commits the grid and saves the whole document, while RejectChanges rolls back only
 * the report table. Selection changes refresh which buttons are enabled.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Facade.ImportExport;
using Melleren.Properties;

namespace Melleren
{
    partial class AdminReportDefForm : PlantDocumentFormBase
    {
        private MellerenApplication m_App = MellerenApplication.Current;

        /// <summary>
        /// The status text is cleared in the finally block, so it goes away even when building the
        /// form throws.
        /// </summary>
        internal AdminReportDefForm(UiPlantDocument doc)
        {
            try
            {
                m_App.ShowStatus("Formular wird geöffnet...", 0d);

                InitializeComponent();

                Util.LocalizeGrid(grid);

                Document = doc;
                InitControls();
            }
            finally
            {
                m_App.ClearStatus();
            }
        }

        private void InitControls()
        {
        }

        #region -- Overrides -----------------------------------------------

        /// <summary>
        /// The doc argument is not used; the grid shows the Report table of the Document property.
        /// </summary>
        protected override void AddBindings(UiPlantDocument doc)
        {
            grid.SetDataBinding(Document, Document.Report.TableName);
        }

        /// <summary>
        /// The order matters. If the user cancels the prompt, nothing is committed. The grid edit
        /// is committed before Document.Save, so the save includes it. On any exception, the error
        /// is shown, false is returned and HasChanges stays set.
        /// </summary>
        public override bool ApplyChanges()
        {
            try
            {
                if (PromptSaveDocument() == false)
                    return false;

                if (grid.UpdateData() == false)
                {
                    grid.Focus();
                    return false;
                }

                // Speichern erforderlich, falls Systembericht geändert wurde, der nicht überschrieben 
                // wurde, z.B. bei nicht ausreichenden Berechtigungen
                Document.Save();

                HasChanges = false;

                return true;
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException(StringResources.ExCommonTitle, ex);
                return false;
            }
        }

        /// <summary>
        /// Rolls back only the report table, and only when changes were flagged; errors are shown
        /// instead of passed on.
        /// </summary>
        public override void RejectChanges()
        {
            try
            {
                if (HasChanges == true)
                {
                    Document.Report.RejectChanges();
                    HasChanges = false;
                }
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException(StringResources.ExCommonTitle, ex);
            }
        }
        #endregion

        /// <summary>
        /// UpdateHasChanges sits after the try/catch, so it also runs when the dialog throws.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                using (EditReportForm dlg = new EditReportForm(Document))
                {
                    dlg.AddReport();
                }
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException("Fehler beim Anlegen des Berichts!", ex, this);
            }

            UpdateHasChanges();
        }

        /// <summary>
        /// When no report row is selected, the return inside the try leaves the method before
        /// UpdateHasChanges runs.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                Melleren.Common.PlantDocumentData.ReportRow reportRow = GetSelecteReportRow();
                if (reportRow == null)
                    return;

                using (EditReportForm dlg = new EditReportForm(Document))
                {
                    dlg.EditReport(reportRow);
                }
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException("Fehler beim Bearbeiten des Berichts!", ex, this);
            }

            UpdateHasChanges();
        }

        /// <summary>
        /// CanDelete is called with showMsg set, so the user sees why a system report is kept; a
        /// null row is refused without a message. The deleted row shows up in GetChanges, so
        /// UpdateHasChanges then sets HasChanges.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                Melleren.Common.PlantDocumentData.ReportRow reportRow = GetSelecteReportRow();

                if (CanDelete(reportRow, true) == true)
                {
                    reportRow.Delete();
                }
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException("Fehler beim Löschen des Berichts!", ex, this);
            }

            UpdateHasChanges();
        }

        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            UpdateCommandState();
        }

        /// <summary>
        /// A double-click reuses the edit button's handler; its arguments are not read, so nulls
        /// are passed.
        /// </summary>
        private void grid_RowDoubleClick(object sender, RowActionEventArgs e)
        {
            btnEdit_Click(null, null);
        }

        /// <summary>
        /// Only OK counts as consent; Cancel or closing the box makes ApplyChanges return false.
        /// </summary>
        private bool PromptSaveDocument()
        {
            return (MellerenApplication.ShowOKCancelQuestion(
                StringResources.MsgSavePlantDoc, MessageType.Info,
                HelpId.NoHelpAvailiable, this) == DialogResult.OK);
        }

        /// <summary>
        /// DataTable.GetChanges returns null when the table has no pending changes. Example: one
        /// added report gives a table with one row, so HasChanges becomes true; after a rollback it
        /// returns null and HasChanges becomes false.
        /// </summary>
        private void UpdateHasChanges()
        {
            DataTable changes = Document.Report.GetChanges();
            HasChanges = (changes != null && changes.Rows.Count > 0);
        }

        /// <summary>
        /// Edit needs any selected report row; delete also has to pass CanDelete, this time without
        /// a message.
        /// </summary>
        private void UpdateCommandState()
        {
            Melleren.Common.PlantDocumentData.ReportRow reportRow = GetSelecteReportRow();
            btnDelete.Enabled = CanDelete(reportRow, false);
            btnEdit.Enabled = (reportRow != null);
        }

        private Melleren.Common.PlantDocumentData.ReportRow GetSelecteReportRow()
        {
            return GetSelecteReportRow(grid.GetRow());
        }

        /// <summary>
        /// Returns null for the new row, for non-record rows and for rows not bound through a
        /// DataRowView, so callers only need to check for null.
        /// </summary>
        private Melleren.Common.PlantDocumentData.ReportRow GetSelecteReportRow(GridEXRow gridRow)
        {
            if (gridRow != null && gridRow.RowType == RowType.Record &&
                gridRow.DataRow is DataRowView)
            {
                DataRowView view = (DataRowView)gridRow.DataRow;
                if (view.Row is Melleren.Common.PlantDocumentData.ReportRow)
                {
                    return (Melleren.Common.PlantDocumentData.ReportRow)view.Row;
                }
            }

            return null;
        }

        /// <summary>
        /// Example: a system report selected by a user without EditSchema gives false, with a
        /// warning only when showMsg is true. A non-system report, or any report for a user with
        /// EditSchema, gives true.
        /// </summary>
        private bool CanDelete(Melleren.Common.PlantDocumentData.ReportRow reportRow, bool showMsg)
        {
            if (reportRow == null)
                return false;

            // Verhindern, dass der Systembericht gelöscht wird.
            if (reportRow.IsSystem == true && m_App.Perms.EditSchema == false)
            {
                if (showMsg == true)
                {
                    MellerenApplication.ShowWarning(
                        "Keine ausreichende Berechtigung!\r\nDer Systembericht kann nicht gelöscht werden, " +
                        "da der angemeldete Benutzer nicht die erforderlichen Berechtigungen hat.",
                        HelpId.NoHelpAvailiable, this);
                }

                return false;
            }

            return true;
        }
    }
}
