/*
 * Moves tab-separated text between the clipboard and a Janus GridEX grid, and hosts a form that
 * shows a plant document's input panel. When no column is current (Col below zero), copy joins the
 * selected record rows, and paste fills rows starting at the selection or the current row.
 * Otherwise copy takes one cell, and paste fills cells rightward from the current column, moving
 * down through the following record rows. Pasted text is converted to each column's type; each
 * failed cell is counted and written as a column error on the bound DataRow. The form reuses an
 * open instance with the same document key and registers itself as a document view.
 */
namespace Melleren.UserInput {
    using System;
    using System.Data;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Melleren.Framework;
    using Melleren.Documents;

    internal class GridClipboard {
        /// <summary>
        /// Gates exception tracing in Paste and Copy, which otherwise swallow exceptions silently.
        /// </summary>
        protected static System.Diagnostics.TraceSwitch ts = new System.Diagnostics.TraceSwitch("Melleren.UserInput.GridClipboard",
            "Zwischenablage für GridEX");
        private Janus.Windows.GridEX.GridEX grid;
        /// <summary>
        /// When true, GetNextCell never returns the cell at index 0, for copying or pasting.
        /// </summary>
        private bool skipFirst;
        /// <summary>
        /// Applies only to whole-row copy and paste; cell-mode paste always passes over hidden
        /// columns.
        /// </summary>
        private bool skipInvisibleCols;

        public GridClipboard(Janus.Windows.GridEX.GridEX grid, bool skipFirst, bool skipInvisibleCols) {
            this.grid = grid;
            this.skipFirst = skipFirst;
            this.skipInvisibleCols = skipInvisibleCols;
        }

        /// <summary>
        /// Returns the first selected record row whose Position exceeds currentRow's, with null
        /// meaning start from -1. Items are scanned in list order, so callers sort SelectedItems
        /// first; e.g. selected positions 2, 5 and 9, starting from 5, yields 9.
        /// </summary>
        private Janus.Windows.GridEX.GridEXRow GetNextSelectedRow(Janus.Windows.GridEX.GridEXRow currentRow) {
            int n = (currentRow == null ? -1 : currentRow.Position);
            Janus.Windows.GridEX.GridEXRow row = null;
            foreach (Janus.Windows.GridEX.GridEXSelectedItem si in grid.SelectedItems) {
                if (si.RowType == Janus.Windows.GridEX.RowType.Record) {
                    row = si.GetRow();
                    if ((row != null) && row.Position > n)
                        return row;
                }
            }
            return null;
        }

        /// <summary>
        /// Scans grid indexes from Position+1 upward and returns the first record row, skipping
        /// group and other row types; null past the last row.
        /// </summary>
        private Janus.Windows.GridEX.GridEXRow GetNextRow(Janus.Windows.GridEX.GridEXRow currentRow) {
            int n = (currentRow == null ? -1 : currentRow.Position);
            for (int i = n + 1; i < grid.RowCount; i++) {
                Janus.Windows.GridEX.GridEXRow row = grid.GetRow(i);
                if ((row != null) && (row.RowType == Janus.Windows.GridEX.RowType.Record) && row.Position > n)
                    return row;
            }
            return null;
        }

        private Janus.Windows.GridEX.GridEXCell GetNextCell(Janus.Windows.GridEX.GridEXRow row, 
            Janus.Windows.GridEX.GridEXCell currentCell, bool skipInVisible) {
            // The search resumes one past the current cell's column position, or at 0 for a null
            // cell.
            int n = (currentCell == null ? 0 : currentCell.Column.Position + 1);
            for (; n < row.Cells.Count; n++) {
                if (n == 0 && skipFirst)
                    continue;
                Janus.Windows.GridEX.GridEXCell cell = row.Cells[n];
                // Hidden columns are passed over only when skipInVisible is set.
                if (cell.Column.Visible || !skipInVisible)
                    return cell;
            }
            return null;
        }

        /// <summary>
        /// Only rows bound through a DataRowView yield a DataRow; otherwise null, and no column
        /// errors get set.
        /// </summary>
        private DataRow GetDataRow(Janus.Windows.GridEX.GridEXRow row) {
            if (row.DataRow is DataRowView)
                return ((DataRowView) row.DataRow).Row;
            else
                return null;
        }

        private int SetCellValue(Janus.Windows.GridEX.GridEXCell cell, string sVal) {
            DataRow dr = this.GetDataRow(cell.Row);
            try {
                if (dr != null && dr.Table.Columns.Contains(cell.Column.DataMember))
                {
                    // Clears any earlier error on this column so a now-valid value leaves no stale
                    // marker.
                    dr.SetColumnError(cell.Column.DataMember, null);
                }
                // Empty or whitespace-only text stores DBNull instead of being converted; e.g. "
                // " becomes DBNull.
                if (sVal.Trim().Length < 1)
                    cell.Value = System.DBNull.Value;
                else
                    cell.Value = Convert.ChangeType(sVal, cell.Column.Type);
                return 0;
            } catch {
                if (dr != null && dr.Table.Columns.Contains(cell.Column.DataMember))
                {
                    string msg = string.Format(Melleren.Properties.StringResources.GridCantApplyValue, sVal);
                    dr.SetColumnError(cell.Column.DataMember, "I-" + msg);
                }
                // Each failed cell returns 1 so the paste methods can sum failures.
                return 1;
            }
        }

        /// <summary>
        /// Returns the number of cells that failed, plus one if an exception escaped; 0 means
        /// everything applied or there was no text.
        /// </summary>
        public int Paste() {
            int errors = 0;

            try {
                IDataObject data = Clipboard.GetDataObject();
                if (data.GetDataPresent(DataFormats.UnicodeText)) {
                    // Discards any pending edit before values are written.
                    grid.CancelCurrentEdit();
                    grid.EditMode = Janus.Windows.GridEX.EditMode.EditOnEnter;
                    string content = (string) data.GetData(DataFormats.UnicodeText);
                    // Normalizes line endings and drops one trailing newline, so "a\tb\r\n"
                    // becomes the single line "a\tb" rather than two lines with an empty second
                    // one.
                    content = content.Replace(Environment.NewLine, "\n");
                    if (content.EndsWith("\n"))
                        content = content.Substring(0, content.Length - 1);
                    string[] lines = content.Split("\n".ToCharArray());
                    if (grid.Col < 0)
                        errors = PasteRows(lines);
                    else
                        errors = PasteCells(lines);
                }
            } catch (Exception exc) {
                errors++;
                if (ts.TraceError) FWTrace.TraceException(exc);
            }
            return errors;
        }

        private int PasteCells(string[] lines) {
            int errors = 0;

            Janus.Windows.GridEX.GridEXRow row = grid.GetRow();
            foreach (string line in lines) {
                // Reread for each line, so every row starts at the same column.
                int col = grid.Col;
                if (row == null || col < 0)
                    break;

                // The cell just before the current column is the starting point; GetNextCell
                // resumes after it, so pasting begins at the current column, or at index 0 when
                // col is 0.
                Janus.Windows.GridEX.GridEXCell cell = (col == 0 ? null : row.Cells[col - 1]);
                row.BeginEdit();
                // Values beyond the row's last usable cell are dropped; a NoEdit column consumes a
                // value without writing it.
                foreach (string s in line.Split("\t".ToCharArray())) {
                    cell = this.GetNextCell(row, cell, true);
                    if (cell == null)
                        break;
                    if (cell.Column.EditType != Janus.Windows.GridEX.EditType.NoEdit)
                        errors += SetCellValue(cell, s);
                }
                row.EndEdit();
                // Following rows come from grid order, not from the selection.
                row = GetNextRow(row);
            }
            return errors;
        }

        private int PasteRows(string[] lines) {
            int errors = 0;

            Janus.Windows.GridEX.GridEXRow row;
            // More than one selected item means lines go to the selected rows in turn; otherwise
            // they go from the current row downward.
            bool setSelectedRows = grid.SelectedItems.Count > 1;
            // Sorting makes GetNextSelectedRow walk the selection in position order.
            grid.SelectedItems.Sort();
            if (setSelectedRows)
                row = GetNextSelectedRow(null);
            else {
                row = grid.GetRow();
                // A current row that is not a record leaves nothing pasted.
                if (row.RowType != Janus.Windows.GridEX.RowType.Record)
                    row = null;
            }
            foreach (string line in lines) {
                if (row == null)
                    break;
                row.BeginEdit();
                // Each line starts again from the first cell of its row.
                Janus.Windows.GridEX.GridEXCell cell = null;
                foreach (string s in line.Split("\t".ToCharArray())) {
                    cell = this.GetNextCell(row, cell, skipInvisibleCols);
                    if (cell == null)
                        break;
                    if (cell.Column.EditType != Janus.Windows.GridEX.EditType.NoEdit)
                        errors += SetCellValue(cell, s);
                }
                row.EndEdit();
                // Lines beyond the last target row are ignored by the null check at the top of the
                // loop.
                row = setSelectedRows 
                    ? GetNextSelectedRow(row)
                    : GetNextRow(row);
            }
            return errors;
        }

        /// <summary>
        /// Exceptions are traced, not rethrown, so a failed copy leaves the clipboard unchanged.
        /// </summary>
        public void Copy() {
            try {
                grid.CancelCurrentEdit();
                grid.EditMode = Janus.Windows.GridEX.EditMode.EditOnEnter;
                if (grid.Col < 0)
                    CopyRows();
                else
                    CopyCells();
            } catch (Exception exc) {
                if (ts.TraceError) FWTrace.TraceException(exc);
            }
        }

        /// <summary>
        /// Builds rows joined by newlines and cells joined by tabs, with no trailing separator, the
        /// layout Paste splits again.
        /// </summary>
        private void CopyRows() {
            System.Text.StringBuilder buffer = new System.Text.StringBuilder();

            Janus.Windows.GridEX.GridEXRow row = null;
            Janus.Windows.GridEX.GridEXCell cell = null;
            int rowcount = 0;
            grid.SelectedItems.Sort();
            while ((row = this.GetNextSelectedRow(row)) != null) {
                if (rowcount > 0)
                    buffer.Append(Environment.NewLine);
                int cellcount = 0;
                // The loop ends only when cell is null, so each row's scan starts again from its
                // first cell.
                while ((cell = GetNextCell(row, cell, skipInvisibleCols)) != null) {
                    if (cellcount > 0)
                        buffer.Append("\t");
                    buffer.Append(cell.Text);
                    cellcount++;
                }
                rowcount++;
            }
            // An empty selection leaves the clipboard untouched; true keeps the text there after
            // the application exits.
            if (buffer.Length > 0)
                Clipboard.SetDataObject(buffer.ToString(), true);
        }

        /// <summary>
        /// Copies the display text of the cell at index grid.Col in the current row.
        /// </summary>
        private void CopyCells() {
            if (grid.Col >= 0) {
                Janus.Windows.GridEX.GridEXRow row;
                if ((row = grid.GetRow()) != null)
                    Clipboard.SetDataObject(row.Cells[grid.Col].Text, true);
            }
        }
    }

    /// <summary>
    /// Summary description for UserInputForm.
    /// </summary>
    internal class UserInputForm : Form, IDocumentView {
        /// <summary>
        /// The shown document; its Key is what FindForm matches on.
        /// </summary>
        private Documents.UiPlantDocument m_Doc;
        private System.ComponentModel.IContainer components;

        internal UserInputForm(Documents.UiPlantDocument doc) {
            //
            // Zalvavo Windows Form Designer support
            //
            InitializeComponent();
            FormUtil.SetAppIcon(this);

            m_Doc = doc;
            // The panel fills the whole form and does the actual input work.
            Control panel = new UserInputPanel(m_Doc);
            panel.Dock = DockStyle.Fill;
            Controls.Add(panel);
            Text = "Betriebsdaten | " + m_Doc.PlantName;
            // Registers the form as a view of UiPlantDocument with the application's document
            // list.
            MellerenApplication.Current.Documents.RegisterView(typeof(Documents.UiPlantDocument), this);
        }

        /// <summary>
        /// Keeps one form per document key: an existing one is shown or brought to front, otherwise
        /// a new one is created.
        /// </summary>
        public static void Show(Documents.UiPlantDocument doc) {
            UserInputForm frm = UserInputForm.FindForm(doc.Key);
            if (frm == null)
                frm = new UserInputForm(doc);
            if (!frm.Visible) {
                frm.Show();
            } else {
                frm.Activate();
            }
        }
        
        /// <summary>
        /// Searches the application's open forms for a UserInputForm with this document key; null
        /// when none is open.
        /// </summary>
        private static UserInputForm FindForm(Guid key) {
            foreach (Form frm in Application.OpenForms) {
                UserInputForm uiForm = frm as UserInputForm;
                if ((uiForm != null) && uiForm.m_Doc.Key == key)
                    return uiForm;
            }
            return null;
        }

        #region IDocumentView implementation
        /// <summary>
        /// Closes the form and always reports success.
        /// </summary>
        bool IDocumentView.Close(Documents.IDocument doc) {
            Close();
            return true;
        }

        void IDocumentView.SubscribeEvents(Documents.IDocument doc) {
        }

        void IDocumentView.UnsubscribeEvents(Documents.IDocument doc) {
        }

        /// <summary>
        /// Reports success without doing any work.
        /// </summary>
        bool IDocumentView.UpdateDocument(Documents.IDocument doc) {
            return true;
        }

        Documents.IDocument IDocumentView.Document {
            get {
                return m_Doc;
            }
        }

        /// <summary>
        /// This and every following command check return false, matching their empty action
        /// methods.
        /// </summary>
        bool IDocumentView.CanUndo() {
            return false;
        }

        void IDocumentView.Undo() {
        }

        bool IDocumentView.CanRedo() {
            return false;
        }

        void IDocumentView.Redo() {
        }

        bool IDocumentView.CanCut() {
            return false;
        }

        void IDocumentView.Cut() {
        }

        bool IDocumentView.CanCopy() {
            return false;
        }

        void IDocumentView.Copy() {
        }

        bool IDocumentView.CanPaste() {
            return false;
        }

        void IDocumentView.Paste() {
        }

        bool IDocumentView.CanPrint() {
            return false;
        }

        void IDocumentView.Print() {
        }

        bool IDocumentView.CanExportToExcel() {
            return false;
        }

        void IDocumentView.ExportToExcel() {
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // Owned components are freed only on an explicit dispose, not during finalization.
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Zalvavo Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // UserInputForm
            // 
            this.ClientSize = new System.Drawing.Size(1008, 729);
            this.Name = "UserInputForm";
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Betriebsdaten";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
