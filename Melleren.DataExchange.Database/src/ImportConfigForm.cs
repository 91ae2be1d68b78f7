/*
 * Edits one import definition in a dialog: the constructor builds the controls, then AddBindings
 * copies the shared config object into them and binds the mapping grid to the ImportRef rows of
 * this definition. ApplyChanges writes every control back into the same config object and saves
 * it, and both the OK button and FormClosing reach it, so closing the dialog any other way still
 * saves. The mapping tab also copies and pastes tab-separated "key TAB path" lines through the
 * clipboard, in the same format both ways.
 */
#region Usings

using System;
using System.Data;
using System.Windows.Forms;
using System.IO;

using Melleren.Common;
using Janus.Windows.GridEX;

#endregion

namespace Melleren.DataExchange.Database {
    /// <summary>
    /// Form für die Konfiguration von Datenbank-Import-Definitionen. 
    /// </summary>
    public partial class ImportConfigForm : Form {

        /// <summary>
        /// Interne Referenz auf Config-Objekt dessen Properties bearbeitet werden.
        /// </summary>
        private Import m_Import;

        /// <summary>
        /// Konstruktor. 
        /// </summary>
        /// <param name="import">Die zu bearbeitende Import-Instanz.</param>
        internal ImportConfigForm(Import import) {
            // m_Import has to be set before AddBindings reads it, and InitializeComponent has to
            // run first so the controls it fills exist.
            m_Import = import;
            InitializeComponent();
            AddBindings();
        }

        /// <summary>
        /// Erstellt Datenbindungen mit Controls.
        /// </summary>
        private void AddBindings() {
            // The filter limits the grid to this definition's mappings; an ImportDefId of 7 gives
            // the filter "ImportDefId=7".
            DataView view = new DataView();
            view.Table = m_Import.m_PlantDoc.ImportRef;
            view.RowFilter = "ImportDefId=" + m_Import.m_ImportDefRow.ImportDefId.ToString();

            // Rows added through the grid take this default, so they belong to the current
            // definition and stay visible through the filter.
            this.m_RefGrid.RootTable.Columns["ImportDefId"].DefaultValue = m_Import.m_ImportDefRow.ImportDefId;
            this.m_RefGrid.SetDataBinding(view, null);
            // The ParamKey drop-down is filled from the Param table, with ParamKey used as both
            // display text and value.
            this.m_RefGrid.RootTable.Columns["ParamKey"].ValueList.PopulateValueList(m_Import.m_PlantDoc.Param.DefaultView, "ParamKey", "ParamKey");

            // AddBindings runs again after a reset to defaults, which overwrites every control and
            // rebinds the grid to a new view.
            ImportConfigData conf = m_Import.m_Config;

            m_txtTableName.Text = conf.TableName;
            m_txtParamKeyCol.Text = conf.ParamKeyCol;
            m_txtDateCol.Text = conf.DateCol;
            // The designer limits this control to -999..999, and NumericUpDown throws
            // ArgumentOutOfRangeException for a value outside that range.
            m_udDateOffset.Value = (decimal)conf.DateOffset;
            m_txtNumCol.Text = conf.NumCol;
            m_txtTextCol.Text = conf.TextCol;
            m_txtDateFormat.Text = conf.DateFormat;
            m_txtConnString.Text = conf.ConfigString;
            m_txtTemplate.Text = conf.Template;
            m_chkInfo.Checked = conf.AddDebugInfo;
            m_dtpMinDate.Value = conf.MinDate;
            m_dtpMaxDate.Value = conf.MaxDate;
            m_chkUseNewConn.Checked = conf.UseNewConn;
            // The box is disabled when the import has no connection string, but ApplyChanges still
            // writes its text back.
            m_txtConnString.Enabled = m_Import.HasConfigString;
        }

        private bool PromptResetDefaults() {
            string mess = "Einstellungen zurücksetzen?" +
                          "\r\nBei diesem Vorgang werden die aktuellen Einstellungen durch Vorgabewerte ersetzt.";
            DialogResult res = System.Windows.Forms.MessageBox.Show(this, mess, "Bestätigung",
                                                            MessageBoxButtons.YesNo);
            // Only an explicit Yes confirms the reset.
            return (res == DialogResult.Yes);
        }

        private void ShowException(Exception ex) {
            string mess = "Bei dem Vorgang ist folgender Fehler aufgetreten:" +
                          System.Environment.NewLine + ex.ToString();
            System.Windows.Forms.MessageBox.Show(this, mess, "Fehler",
                                                 MessageBoxButtons.OK);
        }

        /// <summary>
        /// Returns the result of SaveConfig, which decides whether the OK button closes the dialog.
        /// </summary>
        private bool ApplyChanges() {
            ImportConfigData conf = m_Import.m_Config;
            conf.TableName = m_txtTableName.Text;
            conf.ParamKeyCol = m_txtParamKeyCol.Text;
            conf.DateCol = m_txtDateCol.Text;
            // The decimal is truncated to int. The control shows no decimal places, so only whole
            // day counts come back.
            conf.DateOffset = (int)m_udDateOffset.Value;
            conf.NumCol = m_txtNumCol.Text;
            conf.TextCol = m_txtTextCol.Text;
            conf.DateFormat = m_txtDateFormat.Text;
            conf.ConfigString = m_txtConnString.Text;
            conf.AddDebugInfo = m_chkInfo.Checked;
            conf.Template = m_txtTemplate.Text;
            conf.MinDate = m_dtpMinDate.Value;
            conf.MaxDate = m_dtpMaxDate.Value;
            conf.UseNewConn = m_chkUseNewConn.Checked;

            return m_Import.SaveConfig();
        }

        private void m_btnOK_Click(object sender, EventArgs e) {
            try {
                // The dialog stays open when SaveConfig returns false or throws, and the error is
                // shown instead.
                if(ApplyChanges()) {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch(Exception ex) {
                ShowException(ex);
            }

        }

        private void m_btnDefaults_Click(object sender, EventArgs e) {
            if(!PromptResetDefaults()) return;
            try {
                // The reset acts only on the config object, and AddBindings then reloads the
                // controls from it. The ImportRef rows are not touched here.
                m_Import.m_Config.ApplyConfigDefaults();
                AddBindings();
            }
            catch(Exception ex) {
                ShowException(ex);
            }
        }

        private void m_chkInfo_CheckedChanged(object sender, EventArgs e) {
            // The debug flag goes into the config right away, before any save. The comparison
            // skips the write when the value is unchanged.
            if(m_Import.m_Config.AddDebugInfo != m_chkInfo.Checked)
                m_Import.m_Config.AddDebugInfo = m_chkInfo.Checked;

        }

        private void ImportConfigForm_FormClosing(object sender, FormClosingEventArgs e) {
            try {
                // After OK, ApplyChanges has already run. For any other close it runs here, and a
                // failure is shown without cancelling the close.
                if(DialogResult != DialogResult.OK)
                    ApplyChanges();
            }
            catch(Exception ex) {
                ShowException(ex);
            }
        }

        private void PasteExcel() {
            try {
                IDataObject dataObj = Clipboard.GetDataObject();
                if(dataObj.GetDataPresent(DataFormats.UnicodeText)) {
                    // Any pending grid edit is discarded before the underlying table is changed.
                    m_RefGrid.CancelCurrentEdit();
                    m_RefGrid.EditMode = EditMode.EditOn;
                    string text = (string)dataObj.GetData(DataFormats.UnicodeText);
                    // Line breaks are normalised and one trailing break is dropped, so
                    // "P1\tA\r\nP2\tB\r\n" gives exactly two lines with no empty last entry.
                    text = text.Replace(Environment.NewLine, "\n");
                    if(text.EndsWith("\n"))
                        text = text.Substring(0, text.Length - 1);
                    string[] lines = text.Split('\n');
                    foreach(string line in lines) {
                        // Pasting stops at the first row whose prompt the user cancels.
                        if(!PasteExcelRow(line))
                            break;
                    }
                    // Refetch reloads the grid so that added or changed rows appear.
                    m_RefGrid.Refetch();
                }
            }
            catch(Exception ex) {
                string mess = "Fehler beim Kopieren aus Zwischenablage!";
                string dtl = ex.ToString();
                MessageBox.Show(this, dtl, mess, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private bool PasteExcelRow(string line) {
            string[] fields = line.Split('\t');
            // Lines with fewer than two tab-separated fields are skipped without notice, and
            // fields after the second are ignored.
            if(fields.Length < 2) return true;

            string key = fields[0];
            string path = fields[1];
            // The empty check runs before Trim, so a key made only of spaces gets through it and
            // is looked up as an empty string.
            if(string.IsNullOrEmpty(key) ||
               string.IsNullOrEmpty(path))
                return true;
            key = key.Trim();
            path = path.Trim();

            PlantDocumentData.ParamRow paramRow = m_Import.m_PlantDoc.Param.FindByParamKey(key);
            if(paramRow == null) {
                string mess = "Ungültiges Parameterkennzeichen!";
                string dtl = string.Format("Es existiert kein Parameter mit dem Kennzeichen '{0}'." +
                                           "\r\nDie Spaltenzuordnung kann daher nicht angelegt werden." +
                                           "\r\nWählen Sie 'Abbrechen' um das Kopieren aus der" +
                                           "\r\nZwischenablage zu beenden, oder OK um fortzusetzten.", key);
                DialogResult res = MessageBox.Show(this, dtl, mess, MessageBoxButtons.OKCancel,
                                                   MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                // OK moves on to the next line, and Cancel ends the paste.
                return res == DialogResult.OK;
            }

            // Single quotes are doubled for the filter expression, so the key O'B is matched as
            // 'O''B'.
            string filter = string.Format("ImportDefId={0} AND ParamKey='{1}'", m_Import.m_ImportDefRow.ImportDefId, key.Replace("'", "''"));
            DataRow[] rows = m_Import.m_PlantDoc.ImportRef.Select(filter);
            PlantDocumentData.ImportRefRow refRow;
            // An existing mapping for the key is updated in place. Otherwise a new row is filled
            // and then added, so a key that appears twice in the paste keeps the path of its last
            // line.
            if(rows.Length > 0)
                refRow = (PlantDocumentData.ImportRefRow)rows[0];
            else
                refRow = m_Import.m_PlantDoc.ImportRef.NewImportRefRow();
            refRow.ImportDefId = m_Import.m_ImportDefRow.ImportDefId;
            refRow.ParamKey = key;
            refRow.Path = path;
            if(rows.Length == 0)
                m_Import.m_PlantDoc.ImportRef.AddImportRefRow(refRow);

            return true;
        }

        private void CopyToClipBoard() {
            try {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                string filter = string.Format("ImportDefId={0}", m_Import.m_ImportDefRow.ImportDefId);
                foreach (DataRow r in m_Import.m_PlantDoc.ImportRef.Select(filter)) {
                    PlantDocumentData.ImportRefRow refRow = (PlantDocumentData.ImportRefRow)r;
                    // Each mapping becomes "key TAB path" followed by a newline, the format
                    // PasteExcelRow reads back.
                    sb.Append(refRow.ParamKey).Append('\t');
                    sb.AppendLine(refRow.Path);
                }
                
                // When there are no mappings, the clipboard is left as it is.
                if (sb.Length > 0)
                    Clipboard.SetText(sb.ToString(), TextDataFormat.UnicodeText);
            }
            catch (Exception ex) {
                MessageBox.Show(this, ex.ToString(), "Fehler", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            } 
        }

        private void ImportConfigForm_KeyDown(object sender, KeyEventArgs e) {
            // The shortcuts apply only on the mapping tab. Setting Handled stops the focused
            // control from also acting on the key, which KeyPreview lets the form see first.
            if (m_TabStrip.SelectedTab != m_tabImportRef) return;
            if ((e.KeyCode == Keys.C && e.Modifiers == Keys.Control) ||
                (e.KeyCode == Keys.Insert && e.Modifiers == Keys.Control)) {
                CopyToClipBoard();
                e.Handled = true;
            }
            else if ((e.KeyCode == Keys.V && e.Modifiers == Keys.Control) ||
                     (e.KeyCode == Keys.Insert && e.Modifiers == Keys.Shift)) {
                PasteExcel();
                e.Handled = true;
            }
        }

        private void btnPasteExcel_Click(object sender, EventArgs e) {
            PasteExcel();
        }

        private void btnCopyClip_Click(object sender, EventArgs e) {
            CopyToClipBoard();
        }

    }
}
