/*
 * Extends the Janus GridEX grid so that a Ctrl+left click toggles a single cell in a selection set
 * kept apart from the grid's own selection. The set is a dictionary keyed by column key and row
 * position, so clicking the same cell twice removes it again; callers read it through
 * SelectedCells. Clicks that take part in this are handled here and never reach the base grid's
 * mouse handling.
 */
using System;
using System.Collections.Generic;
using Janus.Windows.GridEX;
using System.Windows.Forms;

namespace Melleren.UserInput
{
    public class Grid : GridEX
    {
        #region Verwaltung von Mehrfachselektion

        public class SelectedCell
        {
            private string m_Key;
            private int m_Row;
            private string m_ColumnKey;

            public SelectedCell(int row, string columnKey)
            {
                this.m_Key = BuildKey(row, columnKey);
                this.m_Row = row;
                this.m_ColumnKey = columnKey;
            }

            public string Key
            {
                get { return m_Key; }
            }

            public int Row
            {
                get { return m_Row; }
            }

            public string ColumnKey
            {
                get { return m_ColumnKey; }
            }

            public static string BuildKey(int row, string columnKey)
            {
                // The NUL character keeps keys distinct: column "A1" row 2 gives "A1\02", while
                // column "A" row 12 gives "A\012".
                return columnKey + '\0' + row.ToString();
            }
        }

        public class SelectedCellDictionary : Dictionary<string, SelectedCell>
        {
            public bool Contains(int row, string columnKey)
            {
                return this.ContainsKey(SelectedCell.BuildKey(row, columnKey));
            }

            public void AddOrRemove(int row, string columnKey)
            {
                SelectedCell cell = new SelectedCell(row, columnKey);
                if (this.ContainsKey(cell.Key))
                {
                    this.Remove(cell.Key);
                }
                else
                {
                    this.Add(cell.Key, cell);
                }
            }
        }

        private SelectedCellDictionary m_SelectedCells
            = new SelectedCellDictionary();

        public SelectedCellDictionary SelectedCells
        {
            get { return m_SelectedCells; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // ModifierKeys must equal Control exactly, so Ctrl+Shift clicks fall through to normal
            // handling.
            if (System.Windows.Forms.Control.ModifierKeys == Keys.Control
                && this.HitTest(e.X, e.Y) == GridArea.Cell
                && e.Button == MouseButtons.Left)
            {
                int row = this.RowPositionFromPoint(e.X, e.Y);
                GridEXColumn column = this.ColumnFromPoint(e.X, e.Y);
                GridEXRow gxRow = this.GetRow(row);
                // Non-editable columns, keys starting with "_" and non-record rows are ignored,
                // and these clicks are not passed to the base grid either.
                if (column == null
                    || column.EditType == Janus.Windows.GridEX.EditType.NoEdit
                    || column.Key.StartsWith("_")
                    || gxRow == null || gxRow.RowType != RowType.Record) return;
                if (this.EditMode == Janus.Windows.GridEX.EditMode.NoEdit)
                {
                    this.EditMode = Janus.Windows.GridEX.EditMode.InCell;
                }
                m_SelectedCells.AddOrRemove(row, column.Key);
                gxRow.Format();
                return;
            }
            base.OnMouseDown(e);
        }

        #endregion
    }
}
