/*
 * Wraps a grid control around a UserInputTable that UserInputManager builds for one UI parameter
 * group, so users can view and edit recorded values for a period. Setting UiParamGroup rebuilds
 * the columns: consecutive parameters from the same ParamGroupRow share one column set, and a
 * hidden print column is added at the end. LoadData then fills the table through the manager and
 * rebinds it, so a group must be set before any load, copy, paste or delete. Cell edits, deletes
 * and pastes are written back through the manager and raise DataChanged. Row formatting reads each
 * row's record date to tell day rows, weekend rows, locked rows and calculated summary rows apart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Melleren.Common;
using static Melleren.Common.PlantDocumentData;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Framework;
using Melleren.Properties;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.Export;
using View = Janus.Windows.GridEX.View;
using SelectionMode = Janus.Windows.GridEX.SelectionMode;

namespace Melleren.UserInput
{
    public class UserInputGrid : UserControl
    {
        /// <summary>
        /// Starting width of each parameter column in AddGridColumns, before any AutoSizeColumns
        /// call.
        /// </summary>
        private const int ParamColMinSize = 50;
        /// <summary>
        /// In AutoSizeColumns this is both the minimum width and the amount taken off the
        /// header-only autosize width. For example, a header autosize of 80 gives 70, and one of 8
        /// gives max(10, -2) = 10.
        /// </summary>
        private const int ParamIndicatorWidth = 10;

        #region Member Variables

        /// <summary>
        /// m_Tbl stays null until InitGrid runs with a non-null group. Most members use it without
        /// a null check.
        /// </summary>
        private UiPlantDocument m_Doc;
        private UserInputManager m_Mgr;
        private UserInputTable m_Tbl;
        /// <summary>
        /// Period last passed to LoadData. ReloadData loads this same period again.
        /// </summary>
        private Period m_LoadedPeriod;

        /// <summary>
        /// Header alignment for parameter columns in table view. Other views override it with Near.
        /// </summary>
        TextAlignment HeaderTextAlignment = TextAlignment.Center;

        /// <summary>
        /// Grid column and column set bound to the table's RecDateColumn. InitGrid clears them so
        /// they never point at columns from an earlier layout.
        /// </summary>
        GridEXColumn geColRecDate;
        GridEXColumnSet geColSetRecDate;

        private IContainer components;
        private Grid grid;
        internal ImageList gridImages;

        #endregion

        #region Constructor

        /// <summary>
        /// Only the document and manager are set up here. No columns exist until UiParamGroup is
        /// assigned.
        /// </summary>
        internal UserInputGrid(UiPlantDocument doc)
        {
            InitializeComponent();

            m_Doc = doc;
            m_Mgr = new UserInputManager(m_Doc);
        }


        /// <summary>
        /// Rebuilds the grid for one parameter group. It unbinds, restores the design-time layout,
        /// creates a fresh table from the manager, then adds one column set per run of same-group
        /// parameters in Position order, and binds again at the end.
        /// </summary>
        private void InitGrid(UiParamGroupRow uiGroupRow)
        {
            // Editing is allowed unless the current permissions are read-only.
            grid.AllowEdit = Melleren.Util.ToIhBoolGrid(!Permissions.Current.ReadOnly);

            // The bindings are reset and the design-time layout is reloaded so the previous
            // group's column sets and columns are gone before new ones are added.
            geColRecDate = null;
            geColSetRecDate = null;
            grid.SetDataBinding(null, null);
            grid.LoadLayout(grid.DesignTimeLayout);

            m_Tbl = null;
            // A null group leaves the grid unbound, showing the design-time layout, with m_Tbl
            // null.
            if (uiGroupRow == null)
            {
                return;
            }

            m_Tbl = m_Mgr.CreateTable(uiGroupRow);
            List<DataColumn> sameModuleCols = new List<DataColumn>();

            ParamRow pr;
            ParamGroupRow prvGroupRow = null;
            ParamGroupRow curGroupRow;


            // Selects the UI parameter rows of this group, sorted by Position, so the column order
            // follows Position.
            string expr = "UiParamGroupKey = '" + uiGroupRow.UiParamGroupKey + "'";
            foreach (DataRow row in m_Doc.UiParam.Select(expr, "Position"))
            {
                UiParamRow uiPr = (UiParamRow)row;
                string key = uiPr.ParamKey.Trim();
                // Parameters without a matching table column are skipped with a trace warning
                // instead of failing the whole grid.
                if (!m_Tbl.Columns.Contains(key))
                {
                    string msg = String.Format(
                        "UserInputGrid.InitGrid(): Gruppe '{0}', Position {1}, Kennzeichen '{2}' - Die Spalte wurde nicht gefunden!",
                        uiGroupRow.Name, uiGroupRow.Position, key);
                    FWTrace.TraceWarning(msg);
                    continue;
                }

                DataColumn col = m_Tbl.Columns[key];
                // AddGridColumns casts this extended property unchecked, so columns without it are
                // skipped here.
                if (!col.ExtendedProperties.ContainsKey("UiParamInfo"))
                {
                    string msg = String.Format(
                        "UserInputGrid.InitGrid(): Gruppe '{0}', Position {1}, Kennzeichen '{2}' - 'UiParamInfo' wurden nicht gefunden!",
                        uiGroupRow.Name, uiGroupRow.Position, key);
                    FWTrace.TraceWarning(msg);
                    continue;
                }

                // A run ends when the parameter's group differs from the previous one. Groups A,
                // A, B, A give three sets: A with 2 columns, B with 1, and A with 1. On the first
                // row the flush gets an empty list and returns at once.
                pr = m_Doc.Param.FindByParamKey(col.ColumnName);
                curGroupRow = pr == null ? null : pr.ParamGroupRow;
                if (prvGroupRow != curGroupRow)
                {
                    AddGridColumns(prvGroupRow, sameModuleCols);
                    sameModuleCols.Clear();
                    prvGroupRow = curGroupRow;
                }

                sameModuleCols.Add(col);
            }

            // Flushes the last run, which the loop never reaches.
            if (sameModuleCols.Count > 0)
                AddGridColumns(prvGroupRow, sameModuleCols);

            // Added after all parameter columns so it is the last set. It stays hidden except
            // while printing.
            AddPrintDummyColumn();

            // Binding happens only after every column is defined, so the grid maps data to the
            // prepared columns.
            grid.SetDataBinding(m_Tbl, null);
        }

        /// <summary>
        /// Creates one column set captioned with the group name (empty when there is no group).
        /// Each DataColumn becomes a grid column in set row 0, at positions 0, 1, 2 and so on.
        /// </summary>
        private void AddGridColumns(ParamGroupRow groupRow, List<DataColumn> colsForSameModule)
        {
            if (colsForSameModule.Count < 1)
                return;

            GridEXColumn geCol;
            GridEXColumnSet geColSet = new GridEXColumnSet();
            geColSet.ColumnCount = colsForSameModule.Count;
            geColSet.Caption = (groupRow == null ? String.Empty : groupRow.Name);
            geColSet.HeaderAlignment = TextAlignment.Center;
            geColSet.HeaderLineAlignment = TextAlignment.Center;
            grid.RootTable.ColumnSets.Add(geColSet);


            UiParamInfo uiParam;
            int geColPos = 0;
            foreach (DataColumn dc in colsForSameModule)
            {
                geCol = new GridEXColumn(dc.ColumnName, ColumnType.Unknown, EditType.TextBox);
                grid.RootTable.Columns.Add(geCol);
                geColSet.Add(geCol, 0, geColPos++);

                // The record-date column and its whole set are hidden and remembered for
                // RecDateColVisible.
                if (dc == m_Tbl.RecDateColumn)
                {
                    geCol.Visible = false;
                    geColSet.Visible = false;
                    geColRecDate = geCol;
                    geColSetRecDate = geColSet;
                }
                else
                {
                    // Calculated columns get no editor and the Calculated style. FormattingRow
                    // compares against that style reference to pick the weekend variant.
                    if (m_Tbl.IsCalculatedColumn(dc))
                    {
                        geCol.EditType = EditType.NoEdit;
                        geCol.CellStyle = CalculatedStyle;
                    }
                    else
                    {
                        geCol.EditType = EditType.TextBox;
                    }

                    uiParam = (UiParamInfo)dc.ExtendedProperties["UiParamInfo"];
                    // The trailing newline is kept by ReplaceInCaption when view changes swap the
                    // caption separators.
                    geCol.Caption = uiParam.ColumnCaption + Environment.NewLine;
                    geCol.WordWrap = true;
                    geCol.HeaderToolTip = uiParam.Tooltip;
                    // The UiParamInfo kept in Tag is read again by GetCurrentColumnInfoLine,
                    // UpdateViewColumnProperties and IsMatch.
                    geCol.Tag = uiParam;

                    geCol.CellStyle.ImageHorizontalAlignment = ImageHorizontalAlignment.Near;

                    geCol.AllowDrag = false;
                    geCol.AllowSort = false;
                    geCol.SortIndicator = SortIndicator.Icon;
                    geCol.Width = ParamColMinSize;
                    // Text parameters are aligned left and numeric ones right.
                    geCol.TextAlignment = uiParam.IsTextParam ? TextAlignment.Near : TextAlignment.Far;
                    geCol.FormatString = uiParam.NumberFormat;
                    geCol.HeaderLineAlignment = TextAlignment.Center;
                    geCol.HeaderAlignment = HeaderTextAlignment;
                }
            }
        }
        #endregion

        /// <summary>
        /// Writes every grid row to the stream as one sheet. Infinite values are first replaced
        /// with NaN in the grid. If any were replaced, the table is reloaded for the loaded period
        /// afterwards, so the grid shows loaded data again instead of the substitutes.
        /// </summary>
        internal void ExportToExcel(string sheetName, Stream stream)
        {
            bool reloadDataRequired = PrepareExportData();

            GridEXExporter gridEXExporter1 = new GridEXExporter();

            // The sheet name is built by Util.BuildExcelSheetName with '~' as its second argument.
            gridEXExporter1.SheetName = Util.BuildExcelSheetName(sheetName, '~');
            gridEXExporter1.ExportMode = ExportMode.AllRows;
            gridEXExporter1.GridEX = this.grid;
            gridEXExporter1.Export(stream);

            if (reloadDataRequired)
            {
                ReloadData();
            }
        }

        /// <summary>
        /// Visits every column of every data row, so the cost is columns × rows. Positive or
        /// negative infinity in a double or float cell becomes NaN inside a BeginEdit/EndEdit pair.
        /// Returns true if at least one cell changed.
        /// </summary>
        private bool PrepareExportData()
        {
            bool reloadDataRequired = false;

            foreach (GridEXColumn col in grid.RootTable.Columns)
            {
                foreach (GridEXRow row in grid.GetDataRows())
                {
                    object val = row.Cells[col].Value;
                    if (val is double)
                    {
                        if (Double.IsInfinity((double)val))
                        {
                            row.BeginEdit();
                            row.Cells[col].Value = Double.NaN;
                            row.EndEdit();
                            reloadDataRequired = true;
                        }
                    }
                    else if (val is float)
                    {
                        if (Single.IsInfinity((float)val))
                        {
                            row.BeginEdit();
                            row.Cells[col].Value = Single.NaN;
                            row.EndEdit();
                            reloadDataRequired = true;
                        }
                    }
                }
            }

            return reloadDataRequired;
        }


        #region Properties

        /// <summary>
        /// The getter reads the group back from the current table. The setter rebuilds the layout
        /// only and loads no data.
        /// </summary>
        internal UiParamGroupRow UiParamGroup
        {
            get
            {
                if (m_Tbl == null)
                    return null;
                return m_Tbl.UiGroupRow;
            }
            set
            {
                InitGrid(value);
            }
        }

        internal Period LoadedPeriod
        {
            get { return m_LoadedPeriod; }
            set { m_LoadedPeriod = value; }
        }

        /// <summary>
        /// Setting the view also resets grid lines, cell layout mode and the column captions and
        /// alignment.
        /// </summary>
        internal View ViewMode
        {
            get { return grid.View; }
            set
            {
                grid.View = value;
                UpdateViewProperties();
            }
        }

        internal int SelectedCellCount
        {
            get { return grid.SelectedCells.Count; }
        }

        /// <summary>
        /// Shows or hides the column-set header row, which carries the group names.
        /// </summary>
        public bool HideModuleRow
        {
            get { return grid.RootTable.ColumnSetHeaders == InheritableBoolean.False; }
            set { grid.RootTable.ColumnSetHeaders = Util.ToIhBoolGrid(!value); }
        }
        #endregion


        /// <summary>
        /// Refills the table for a period and keeps the horizontal scroll and current column. The
        /// grid is unbound during m_Mgr.Load so it does not react while the table is being
        /// rewritten.
        /// </summary>
        internal void LoadData(Period period)
        {

            // A current column of 0 or -1 (none) is restored as column 1.
            int idx = Math.Max(grid.Col, 1);
            int scrollX = grid.HorizontalScrollPosition;

            grid.SelectedCells.Clear();
            grid.SetDataBinding(null, null);

            m_Mgr.Load(m_Tbl, period);

            grid.SetDataBinding(m_Tbl, null);

            m_LoadedPeriod = period;

            grid.HorizontalScrollPosition = scrollX;

            // Clamps the saved column to the new column count. Saved index 7 with 5 columns gives
            // column 4.
            if (grid.RootTable.Columns.Count > 0)
            {
                grid.Col = Math.Min(idx, grid.RootTable.Columns.Count - 1);
            }

        }


        /// <summary>
        /// Does the same as LoadData with the last loaded period, and also restores the vertical
        /// scroll and current row index.
        /// </summary>
        internal void ReloadData()
        {
            int scrollY = grid.VerticalScrollPosition;
            int rowIdx = grid.Row;

            LoadData(m_LoadedPeriod);

            grid.VerticalScrollPosition = scrollY;
            grid.Row = rowIdx;
        }


        internal int VerticalScrollPosition
        {
            get { return grid.VerticalScrollPosition; }
            set { grid.VerticalScrollPosition = value; }
        }


        /// <summary>
        /// Commits a cell edit that is still open, which in turn can trigger grid_CellUpdated.
        /// </summary>
        internal void EndCurrentEdit()
        {
            if (grid.EditMode != EditMode.EditOff)
                grid.UpdateData();
        }


        /// <summary>
        /// Recalculates derived values, then accepts the table's changes so the recalculated values
        /// are no longer marked as pending edits.
        /// </summary>
        internal void ReCalculateValues()
        {
            m_Tbl.ReCalculateValues();
            m_Tbl.AcceptChanges();
        }



        /// <summary>
        /// Makes the row for the given date current. If no column is current, the first visible
        /// column in collection order is chosen. Dates with no row, or rows the grid cannot find,
        /// do nothing.
        /// </summary>
        internal void SelectRow(DateTime dt)
        {
            DataRow row = m_Tbl.FindByRecDate(dt);
            if (row == null)
            {
                return;
            }
            GridEXRow r = grid.GetRow(row);
            if (r != null)
            {
                grid.Row = r.Position;
                if (grid.Col < 0)
                {
                    foreach (GridEXColumn col in grid.RootTable.Columns)
                    {
                        if (col.Visible)
                        {
                            grid.Col = col.Position;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns DateTime.MinValue when the current row is not a record row.
        /// </summary>
        internal DateTime GetSelectedDate()
        {
            GridEXRow row = grid.GetRow();
            return GetRecDate(row);
        }
        
        /// <summary>
        /// Finds the earliest and latest record dates among the selected record rows. Calculated
        /// rows are skipped, and locked rows too when asked. The period starts inverted (MaxValue,
        /// MinValue) so the first date taken sets both ends. Selected days 3, 1 and 5 give First =
        /// 1 and Last = 5; gaps in between are not checked.
        /// </summary>
        internal Period GetSelectedPeriod(bool skipLockedRows)
        {
            Period period = new Period(DateTime.MaxValue, DateTime.MinValue);
            GridEXRow row;
            DateTime recDate;
            foreach (GridEXSelectedItem item in grid.SelectedItems)
            {
                if (item.RowType == RowType.Record)
                {
                    row = item.GetRow();
                    if (row == null)
                        continue;

                    if (skipLockedRows && m_Tbl.IsRowLocked(GetDataRow(row)))
                        continue;

                    recDate = GetRecDate(row);

                    if (recDate >= RecordedValueTable.CalcRowStartDate)
                        continue;

                    if (period.First > recDate)
                    {
                        period.First = recDate;
                    }

                    if (period.Last < recDate)
                    {
                        period.Last = recDate;
                    }
                }
            }

            // Last still being MinValue means no row qualified, so Period.Empty is returned.
            if (period.Last == DateTime.MinValue)
                return Period.Empty;

            return period;
        }

        /// <summary>
        /// Replaces the selection with the rows of each day in the period. Days without a row are
        /// left out.
        /// </summary>
        internal void SetSelectedPeriod(Period period)
        {
            grid.SelectedItems.Clear();

            GridEXRow row;
            foreach (DateTime dt in period.DaysInPeriod())
            {
                row = FindRow(dt);
                if (row != null)
                    grid.SelectedItems.Add(row.Position);
            }
        }

        /// <summary>
        /// Returns the single-line tooltip for parameter columns. Other columns return their
        /// caption with line breaks shown as " | ". Returns null when the current column index is
        /// out of range.
        /// </summary>
        internal string GetCurrentColumnInfoLine()
        {
            if (grid.Col >= 0 && grid.Col < grid.RootTable.Columns.Count)
            {
                GridEXColumn geCol = grid.RootTable.Columns[grid.Col];
                if (geCol.Tag is UiParamInfo)
                    return ((UiParamInfo)geCol.Tag).SingleLineTooltip;
                
                return geCol.Caption.Replace(Environment.NewLine, " | ");
            }

            return null;
        }


        /// <summary>
        /// Sizes each visible column except _Col1. The first pass uses the header only. Unless
        /// headerOnly is set, a second pass includes displayed cells and widens the column when any
        /// record row shows an image in it.
        /// </summary>
        internal void AutoSizeColumns(bool headerOnly)
        {
            foreach (GridEXColumn geCol in grid.RootTable.Columns)
            {
                if (geCol.Key == "_Col1" || geCol.Visible == false) // Marker Column or Hidden Column?
                    continue;

                // Header pass: the autosized width minus the indicator width, but never below it.
                int newColumnWidth = ParamIndicatorWidth;

                geCol.AutoSizeMode = ColumnAutoSizeMode.ColumnHeader;
                geCol.AutoSize();
                newColumnWidth = Math.Max(newColumnWidth, (geCol.Width - ParamIndicatorWidth));

                if (headerOnly)
                {
                    geCol.Width = newColumnWidth;
                }
                else
                {
                    // The result is the larger of the header-based width and the full
                    // header-plus-cells autosize.
                    geCol.AutoSizeMode = ColumnAutoSizeMode.DisplayedCellsAndHeader;
                    geCol.AutoSize();
                    newColumnWidth = Math.Max(newColumnWidth, geCol.Width);

                    // Check if there are rows with images in this column.
                    // (A little bit space must be added for the indicator)
                    GridEXRow row;
                    // One image anywhere is enough: 16 pixels are added once, and the scan stops.
                    // Header 60, cells 72, image found gives 88.
                    for (int i = 0; i < grid.RowCount; i++)
                    {
                        row = grid.GetRow(i);
                        if (row != null && row.RowType == RowType.Record && row.Cells[geCol].ImageIndex >= 0)
                        {
                            newColumnWidth += 16;
                            break;
                        }
                    }

                    geCol.Width = newColumnWidth;
                }
            }
        }


        /// <summary>
        /// Clears or removes each selected cell that is in a record row, known, visible, editable,
        /// not keyed with "_" and not in a calculated row. With forceRemove the manager deletes the
        /// records and values are recalculated. Otherwise cells are set to DBNull and the table is
        /// saved. Either way the selection is cleared and DataChanged is raised.
        /// </summary>
        internal void DeleteSelectedCells(bool forceRemove)
        {
            // Pending edits are committed first so they are not lost or applied after the
            // clearing.
            grid.UpdateData();


            // Clear Values in valid cells
            GridEXRow row;
            GridEXColumn geCol;
            foreach (Grid.SelectedCell cell in grid.SelectedCells.Values)
            {
                row = grid.GetRow(cell.Row);
                if (row == null || row.RowType != RowType.Record ||
                    grid.RootTable.Columns.Contains(cell.ColumnKey) == false)
                {
                    continue;
                }

                geCol = grid.RootTable.Columns[cell.ColumnKey];
                if (geCol.Visible == false || geCol.Key.StartsWith("_") || geCol.EditType == EditType.NoEdit)
                {
                    continue;
                }

                DateTime recDate = GetRecDate(row);

                if (GetRecDate(row) >= RecordedValueTable.CalcRowStartDate)
                {
                    continue;
                }

                if (forceRemove)
                {
                    m_Mgr.DeleteRecord(m_Tbl, GetDataRow(row), geCol.Key);
                }
                else
                {
                    row.BeginEdit();
                    row.Cells[geCol].Value = DBNull.Value;
                    row.EndEdit();
                }
            }
            grid.SelectedCells.Clear();

            if (forceRemove)
                ReCalculateValues();
            else
            {
                m_Mgr.Save(m_Tbl);
            }
            FireDataChanged();
        }

        #region Private Members

        /// <summary>
        /// Table view uses column sets, so group headers appear, with solid lines and no record
        /// navigator. Every other view uses the default layout, dashed lines and the navigator.
        /// </summary>
        private void UpdateViewProperties()
        {
            if (grid.View == View.TableView)
            {
                grid.GridLineStyle = GridLineStyle.Solid;
                grid.RootTable.CellLayoutMode = CellLayoutMode.UseColumnSets;
                grid.RecordNavigator = false;
            }
            else
            {
                grid.GridLineStyle = GridLineStyle.Dash;
                grid.RootTable.CellLayoutMode = CellLayoutMode.Default;
                grid.RecordNavigator = true;
            }

            UpdateViewColumnProperties();
        }

        /// <summary>
        /// Converts captions between forms for each column except _Col1. Table view uses line
        /// breaks between caption parts and aligns by data type. Other views use " - " and align
        /// everything left, with cell images on the right.
        /// </summary>
        private void UpdateViewColumnProperties()
        {
            bool headerRowsViewMode = ViewMode == View.TableView;

            foreach (GridEXColumn geCol in grid.RootTable.Columns)
            {

                if (geCol.Key == "_Col1") // Skip ID Column
                {
                    continue;
                }

                bool isTextColumn = (geCol.Tag is UiParamInfo && ((UiParamInfo)geCol.Tag).IsTextParam);

                if (headerRowsViewMode)
                {
                    geCol.Caption = ReplaceInCaption(geCol.Caption, " - ", Environment.NewLine);
                    geCol.TextAlignment = (isTextColumn ? TextAlignment.Near : TextAlignment.Far);
                    geCol.CellStyle.ImageHorizontalAlignment = ImageHorizontalAlignment.Near;
                    geCol.HeaderAlignment = HeaderTextAlignment;
                   
                }
                else
                {
                    geCol.Caption = ReplaceInCaption(geCol.Caption, Environment.NewLine, " - ");
                    geCol.TextAlignment = TextAlignment.Near;
                    geCol.CellStyle.ImageHorizontalAlignment = ImageHorizontalAlignment.Far;
                    geCol.HeaderAlignment = TextAlignment.Near;
                }
            }
        }
        /// <summary>
        /// Replaces text in the caption but keeps one trailing newline. With NL as the newline, "A
        /// - B" + NL with " - " → NL gives "A" + NL + "B" + NL. Going back, the trailing NL is
        /// taken off first and added again, giving "A - B" + NL. Without that step it would turn
        /// into a trailing " - ".
        /// </summary>
        private string ReplaceInCaption(string caption, string search, string replace)
        {
            if (caption.EndsWith(Environment.NewLine))
            {
                caption = caption.Substring(0, caption.Length - Environment.NewLine.Length);
                return caption.Replace(search, replace) + Environment.NewLine;
            }

            return caption.Replace(search, replace);
        }


        /// <summary>
        /// Returns DateTime.MinValue for rows without a data row. Otherwise the date column value
        /// is cast directly.
        /// </summary>
        private DateTime GetRecDate(GridEXRow gridRow)
        {
            DataRow dataRow = GetDataRow(gridRow);
            if (dataRow == null)
                return DateTime.MinValue;
            return (DateTime)dataRow[m_Tbl.RecDateColumn];
        }

        /// <summary>
        /// Reads false when no record-date column was found. The setter changes nothing unless both
        /// the column and its set are known.
        /// </summary>
        private bool RecDateColVisible
        {
            get
            {
                if (geColRecDate == null)
                    return false;
                return geColRecDate.Visible;
            }
            set
            {
                if (geColRecDate != null && geColSetRecDate != null)
                {
                    geColRecDate.Visible = value;
                    geColSetRecDate.Visible = value;
                }
            }
        }

        /// <summary>
        /// Gives the underlying DataRow only for record rows bound through a DataRowView, and null
        /// otherwise.
        /// </summary>
        private DataRow GetDataRow(GridEXRow gridRow)
        {
            if (gridRow != null && gridRow.RowType == RowType.Record && gridRow.DataRow is DataRowView)
            {
                return ((DataRowView)gridRow.DataRow).Row;
            }
            return null;
        }

        /// <summary>
        /// Maps a date to its grid row through the table's date lookup. Returns null if either step
        /// finds nothing.
        /// </summary>
        private GridEXRow FindRow(DateTime dt)
        {
            DataRow r = m_Tbl.FindByRecDate(dt);
            return r == null ? null : grid.GetRow(r);
        }


        /// <summary>
        /// Handles Delete on the grid. If a column is current, only the current cell is deleted.
        /// Otherwise all editable columns of the selected rows are cleared. promptUser false skips
        /// the dialog, leaving forceRemove false, so values are only cleared. Any exception is
        /// shown to the user instead of being passed on.
        /// </summary>
        private void DeleteSelection(bool promptUser)
        {
            if (Permissions.Current.ReadOnly)
                return;

            // Nothing happens unless the selection has at least one day that is neither calculated
            // nor locked.
            if (GetSelectedPeriod(true).Days() < 1)
                return;

            try
            {
                grid.UpdateData();
                bool forceRemove = false;

                GridEXRow curRow = grid.GetRow();
                DateTime curRecDate = GetRecDate(curRow);


                // Stops with a warning when there is no current row or it is a calculated row.
                if (curRow == null || curRecDate >= RecordedValueTable.CalcRowStartDate)
                {
                    MellerenApplication.ShowWarning("Löschen nicht möglich!\r\n" +
                                                "Werte in berechneten Zeilen können nicht gelöscht werden.",
                                                HelpId.NoHelpAvailiable, this);
                    return;
                }

                if (grid.Col >= 0 && grid.CurrentColumn != null)
                {
                    // Calculated (read-only) columns cannot be deleted, so a warning is shown.
                    if (grid.CurrentColumn.EditType == EditType.NoEdit)
                    {
                        MellerenApplication.ShowWarning("Löschen nicht möglich!\r\n" +
                                                    "Werte in berechneten Spalten können nicht gelöscht werden.",
                                                    HelpId.NoHelpAvailiable, this);
                        return;
                    }

                    if (promptUser)
                    {
                        string msg =
                            "Soll der Wert in der aktuellen Zelle gelöscht werden?\r\n" +
                            "Dieser Vorgang kann nicht rückgängig gemacht werden.";

                        if (!PromptDelete(msg, out forceRemove))
                        {
                            return;
                        }
                    }


                    // forceRemove deletes the stored record through the manager. Otherwise the
                    // cell is set to DBNull and saved below.
                    if (forceRemove)
                    {
                        m_Mgr.DeleteRecord(m_Tbl, GetDataRow(curRow), grid.CurrentColumn.Key);
                    }
                    else
                    {
                        curRow.BeginEdit();
                        curRow.Cells[grid.CurrentColumn].Value = DBNull.Value;
                        curRow.EndEdit();
                    }
                }
                else
                {
                    if (promptUser)
                    {
                        string msg =
                            "Sollen die Werte in den markierten Zeilen gelöscht werden?\r\n" +
                            "Dieser Vorgang kann nicht rückgängig gemacht werden.";

                        if (!PromptDelete(msg, out forceRemove))
                        {
                            return;
                        }
                    }

                    DeleteSelectedRows(forceRemove);
                }


                // Deleted records change derived values, so they are recalculated. Cleared cells
                // are saved instead.
                if (forceRemove)
                    ReCalculateValues();
                else
                    m_Mgr.Save(m_Tbl);

                FireDataChanged();
            }
            catch (Exception exc)
            {
                MellerenApplication.ShowException("Fehler beim Löschen!", exc, this);
            }
        }


        /// <summary>
        /// For each selected record row that is neither calculated nor locked, handles every
        /// visible, editable column whose key does not start with "_". Removal goes through the
        /// manager per column. Clearing is wrapped in one BeginEdit/EndEdit per row.
        /// </summary>
        private void DeleteSelectedRows(bool forceRemove)
        {
            GridEXRow row;
            foreach (GridEXSelectedItem item in grid.SelectedItems)
            {
                if (item.RowType == RowType.Record)
                {
                    row = item.GetRow();
                    if (row == null || GetRecDate(row) >= RecordedValueTable.CalcRowStartDate ||
                        m_Tbl.IsRowLocked(GetDataRow(row)))
                    {
                        continue;
                    }

                    if (forceRemove == false)
                        row.BeginEdit();

                    foreach (GridEXColumn col in grid.RootTable.Columns)
                    {
                        if (col.Visible && !col.Key.StartsWith("_") && col.EditType != EditType.NoEdit)
                        {
                            if (forceRemove)
                                m_Mgr.DeleteRecord(m_Tbl, GetDataRow(row), col.Key);
                            else
                                row.Cells[col].Value = DBNull.Value;
                        }
                    }

                    if (forceRemove == false)
                        row.EndEdit();
                }
            }
        }

        /// <summary>
        /// Asks for confirmation. Only users with AdminPlantDocs see the checkbox that requests
        /// full removal. forceRemove is read from the checkbox whatever button was pressed, but
        /// callers use it only when the answer is Yes.
        /// </summary>
        private bool PromptDelete(string msg, out bool forceRemove)
        {
            forceRemove = false;

            using (MellerenMessageBox box = new MellerenMessageBox())
            {
                box.CheckBoxChecked = false;
                if (Permissions.Current.AdminPlantDocs)
                {
                    box.CheckBoxText = StringResources.RemoveRecValue;
                    box.ShowCheckBox = true;
                }

                box.Buttons = MessageBoxButtons.YesNo;
                box.MessageType = MessageType.Info;
                box.Message = msg;
                box.HelpId = HelpId.NoHelpAvailiable;
                box.IsRtfMessage = false;
                box.StartPosition = FormStartPosition.CenterParent;

                bool confirmed = (box.ShowDialog(this) == DialogResult.Yes);
                forceRemove = box.CheckBoxChecked;

                return confirmed;
            }
        }

        /// <summary>
        /// Raised after every save or recalculation done in this control.
        /// </summary>
        private void FireDataChanged()
        {
            if (DataChanged != null)
            {
                DataChanged(this, new EventArgs());
            }
        }


        /// <summary>
        /// The format styles are looked up by key in the grid's FormatStyles, so they must exist in
        /// the loaded layout.
        /// </summary>
        private GridEXFormatStyle CalculatedStyle
        {
            get { return grid.FormatStyles["Calculated"]; }
        }

        private GridEXFormatStyle CalculatedAvgStyle
        {
            get { return grid.FormatStyles["CalculatedAvg"]; }
        }

        private GridEXFormatStyle SundayRowHeader
        {
            get { return grid.FormatStyles["SundayRowHeader"]; }
        }

        private GridEXFormatStyle CalculatedSunday
        {
            get { return grid.FormatStyles["CalculatedSunday"]; }
        }

        private GridEXFormatStyle ModifiedStyle
        {
            get { return grid.FormatStyles["Modified"]; }
        }

        /// <summary>
        /// Styles each record row as it is drawn. Summary rows at special dates get a label in
        /// _Col1. Weekend and locked day rows are marked. Rows at or after CalcRowStartDate use the
        /// calculated style. Each data cell then gets its error image, tooltip and modified style.
        /// </summary>
        private void grid_FormattingRow(object sender, RowLoadEventArgs e)
        {
            DataRow row = GetDataRow(e.Row);
            if (row == null)
                return;

            // The special date decides the label. For AvgMulNDate the label depends on the row
            // count: 365 rows give "Jahresfracht" and 31 give "Monatsfracht".
            DateTime recDate = (DateTime)row[m_Tbl.RecDateColumn];

            // Header entries must be formatted in all cases
            if (recDate == UserInputTable.SumRowDate)
                e.Row.Cells["_Col1"].Text = "Summe";
            else if (recDate == UserInputTable.MinRowDate)
                e.Row.Cells["_Col1"].Text = "Minimum";
            else if (recDate == UserInputTable.MaxRowDate)
                e.Row.Cells["_Col1"].Text = "Maximum";
            else if (recDate == UserInputTable.AvgRowDate)
                e.Row.Cells["_Col1"].Text = "Mittelwert";
            else if (recDate == UserInputTable.CountRowDate)
                e.Row.Cells["_Col1"].Text = "Anzahl";
            else if (recDate == UserInputTable.SumDivNDate)
                e.Row.Cells["_Col1"].Text = "Summe/nTage";
            else if (recDate == UserInputTable.AvgMulNDate)
                e.Row.Cells["_Col1"].Text = (m_Tbl.Rows.Count > 300 ? "Jahresfracht" : "Monatsfracht");

            else
            {
                // Both Saturday and Sunday use the SundayRowHeader style. Image 5 marks locked
                // rows.
                if (recDate.DayOfWeek == DayOfWeek.Sunday || recDate.DayOfWeek == DayOfWeek.Saturday)
                {
                    e.Row.Cells["_Col1"].FormatStyle = SundayRowHeader;
                }

                if (m_Tbl.IsRowLocked(row))
                {
                    e.Row.Cells["_Col1"].ImageIndex = 5;
                }
            }

            if (recDate >= RecordedValueTable.CalcRowStartDate)
            {
                e.Row.RowStyle = CalculatedStyle;
            }

            GridEXCell cell;

            foreach (GridEXColumn col in grid.RootTable.Columns)
            {
                // Columns keyed with "_" and the record-date column get no cell formatting.
                if (col.Key.StartsWith("_") || col.Key == "RecDate")
                    continue; // ignore ID_XX and Date Column

                cell = e.Row.Cells[col];

                if (recDate == UserInputTable.AvgRowDate)
                {
                    cell.FormatStyle = CalculatedAvgStyle;
                }

                // Weekend day rows: calculated columns, recognised by their Calculated cell style,
                // get CalculatedSunday and all others get SundayRowHeader.
                if ((recDate.DayOfWeek == DayOfWeek.Sunday || recDate.DayOfWeek == DayOfWeek.Saturday) &&
                    recDate < RecordedValueTable.CalcRowStartDate)
                {
                    if (col.CellStyle == CalculatedStyle)
                        cell.FormatStyle = CalculatedSunday;
                    else
                        cell.FormatStyle = SundayRowHeader;
                }

                // FormatCell may replace the FormatStyle chosen above with ModifiedStyle. Image 4
                // marks selected cells in place of any error image.
                FormatCell(cell, row.GetColumnError(col.Key));
                if (grid.SelectedCells.Contains(cell.Row.RowIndex, cell.Column.Key))
                {
                    cell.ImageIndex = 4; // after FormatCell()
                }
            }
        }

        /// <summary>
        /// ColumnErrorInfo splits the row's column error into a message and value info. The prefix
        /// "W-" gives image 1, "E-" image 2 and "I-" image 3, and the prefix is dropped from the
        /// tooltip. Other text gives image 2 with the full text. "W-Limit" shows image 1 with
        /// tooltip "Limit". Empty text clears both image and tooltip.
        /// </summary>
        private void FormatCell(GridEXCell cell, string columnError)
        {
            ColumnErrorInfo info = new ColumnErrorInfo(columnError);
            if (string.IsNullOrEmpty(info.ColumnError))
            {
                cell.ToolTipText = null;
                cell.ImageIndex = -1;
            }
            else if (info.ColumnError.StartsWith("E-"))
            {
                cell.ImageIndex = 2;
                cell.ToolTipText = info.ColumnError.Remove(0, 2);
            }
            else if (info.ColumnError.StartsWith("I-"))
            {
                cell.ImageIndex = 3;
                cell.ToolTipText = info.ColumnError.Remove(0, 2);
            }
            else if (info.ColumnError.StartsWith("W-"))
            {
                cell.ImageIndex = 1;
                cell.ToolTipText = info.ColumnError.Remove(0, 2);
            }
            else
            {
                cell.ImageIndex = 2;
                cell.ToolTipText = info.ColumnError;
            }

            if (info.Info != null)
            {
                // Values that were modified or first entered by hand get ModifiedStyle, and the
                // original value is added to the tooltip.
                if (info.Info.Modified || info.Info.OrgSource == RecValueSource.User)
                {
                    cell.FormatStyle = ModifiedStyle;
                    cell.ToolTipText = BuildToolTipInfo(cell.ToolTipText, info.Info,
                                                        cell.Column.Type == typeof (string));
                }
            }
        }

        /// <summary>
        /// Adds the original value, plus a manual-entry marker for user-sourced values, to the
        /// tooltip. The original is read as text for string columns. Text "Limit" with original
        /// "12" gives "Limit (Originalwert: 12)". Without an original value the text is returned
        /// unchanged.
        /// </summary>
        private string BuildToolTipInfo(string text, RecValueInfo info, bool isTextValue)
        {
            if (string.IsNullOrEmpty(isTextValue ? info.OrgTextValue : info.OrgValue))
                return text;

            string infoText = "Originalwert: " + (isTextValue ? info.OrgTextValue : info.OrgValue);
            if (info.OrgSource == RecValueSource.User)
                infoText += " - Handeingabe";

            if (string.IsNullOrEmpty(text))
                return infoText;

            return string.Format("{0} ({1})", text, infoText);
        }

        /// <summary>
        /// Shows a preview of the prepared document. The finally block undoes the print preparation
        /// even if the preview throws.
        /// </summary>
        internal void PrintPreview(GridEXPrintDocument printDoc, Form owner)
        {
            try
            {
                PrepareForPrinting(printDoc);
                using (PrintPreviewForm frm = new PrintPreviewForm())
                {
                    frm.Show(printDoc, owner);
                }
            }
            finally
            {
                RestoreAfterPrinting(printDoc);
            }
        }

        /// <summary>
        /// Same prepare-and-restore bracket as PrintPreview, but prints directly.
        /// </summary>
        internal void Print(GridEXPrintDocument printDoc)
        {
            try
            {
                PrepareForPrinting(printDoc);
                printDoc.Print();
            }
            finally
            {
                RestoreAfterPrinting(printDoc);
            }

        }

        /// <summary>
        /// Binds the print document to the grid and sets its name and footers; a group must be
        /// loaded, since its name is read here. It hooks the page handler, shows the dummy column
        /// and adds one header line. RestoreAfterPrinting undoes each step, so the two must always
        /// be called in pairs or the header line count drifts.
        /// </summary>
        private void PrepareForPrinting(GridEXPrintDocument printDoc)
        {
            printDoc.GridEX = grid;
            printDoc.DocumentName = String.Format("{0} - {1}", m_Doc.PlantName, UiParamGroup.Name.Trim());

            printDoc.PageFooterCenter = printDoc.DocumentName;
            printDoc.PageFooterLeft = "Gedruckt am " + DateTime.Now.ToShortDateString();

            printDoc.PrintPage += PrintDoc_PrintPage;

            PrintDummyColumnVisible = true;
            grid.RootTable.HeaderLines++;
        }

        private void RestoreAfterPrinting(GridEXPrintDocument printDoc)
        {
            printDoc.PrintPage -= PrintDoc_PrintPage;
            printDoc.GridEX = null;

            PrintDummyColumnVisible = false;
            grid.RootTable.HeaderLines--;
        }

        /// <summary>
        /// Rewrites the right footer on every page with the page number and total page count.
        /// </summary>
        private void PrintDoc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            GridEXPrintDocument gridDoc = (GridEXPrintDocument)sender;
            gridDoc.PageFooterRight = "Seite " + gridDoc.Page.ToString() + " von " + gridDoc.TotalPages.ToString();
        }

        /// <summary>
        /// Adds an empty-captioned column in its own set keyed "_PrintDummy". Its "_" prefix keeps
        /// it out of deletes, searches and cell formatting. It starts hidden.
        /// </summary>
        private void AddPrintDummyColumn()
        {
            GridEXColumn geCol;
            GridEXColumnSet geColSet = new GridEXColumnSet();
            geColSet.ColumnCount = 1;
            geColSet.Key = "_PrintDummy";
            geColSet.Caption = "";
            grid.RootTable.ColumnSets.Add(geColSet);

            geCol = new GridEXColumn("_PrintDummy", ColumnType.Unknown, EditType.TextBox);
            geCol.Caption = "";
            grid.RootTable.Columns.Add(geCol);
            geColSet.Add(geCol, 0, 0);

            PrintDummyColumnVisible = false;
        }

        /// <summary>
        /// Looks the column and set up by key, so it only works after InitGrid has added them for a
        /// non-null group.
        /// </summary>
        private bool PrintDummyColumnVisible
        {
            get { return grid.RootTable.Columns["_PrintDummy"].Visible; }
            set
            {
                grid.RootTable.Columns["_PrintDummy"].Visible = value;
                grid.RootTable.ColumnSets["_PrintDummy"].Visible = value;
            }
        }

        /// <summary>
        /// Needs the EditSchema permission. The number GridClipboard.Paste returns is reported in a
        /// warning when it is above zero. The table is still saved and DataChanged raised
        /// afterwards. Failures are shown to the user.
        /// </summary>
        internal void PasteData()
        {
            if (!Permissions.Current.EditSchema)
                return;

            try
            {
                GridClipboard clip = new GridClipboard(grid, true, true);
                int rowReadonly = clip.Paste();
                if (rowReadonly > 0)
                {
                    MellerenApplication.ShowWarning(string.Format(StringResources.MsgWarningPasteRecValues, rowReadonly),
                                                HelpId.NoHelpAvailiable);
                }

                m_Mgr.Save(m_Tbl);
                FireDataChanged();
            }
            catch (Exception exc)
            {
                MellerenApplication.ShowException("Fehler beim Einfügen aus Zwichenablage!", exc, this);
            }
        }

        /// <summary>
        /// Copies through GridClipboard with the same options as PasteData. Errors are shown to the
        /// user instead of being passed on.
        /// </summary>
        internal void CopyData()
        {
            try
            {
                GridClipboard clip = new GridClipboard(grid, true, true);
                clip.Copy();
            }
            catch (Exception exc)
            {
                MellerenApplication.ShowException("Fehler beim Kopieren in die Zwichenablage!", exc, this);
            }
        }


        /// <summary>
        /// Searches from iStartCol inclusive (negative counts as 0) for a visible column that is
        /// not the record-date column and has no "_" key, and whose data member, caption or
        /// parameter name matches. Returns -1 if none is found. Passing the current index returns
        /// it again if it matches.
        /// </summary>
        internal int FindNextParamColumn(string searchExpression, int iStartCol, bool ignoreCase)
        {
            GridEXColumn geCol;
            for (int i = (iStartCol >= 0 ? iStartCol : 0); i < grid.RootTable.Columns.Count; i++)
            {
                geCol = grid.RootTable.Columns[i];
                if (geCol.Visible && !geCol.Key.StartsWith("_") && geCol.Key != "RecDate" &&
                    IsMatch(geCol, searchExpression, ignoreCase))
                {
                    return i;
                }
            }

            return -1;
        }

        private bool IsMatch(GridEXColumn geCol, string expr, bool ignoreCase)
        {
            // An empty search expression never matches.
            if (string.IsNullOrEmpty(expr))
                return false;

            if (geCol.DataMember.CompareWildcard(expr, ignoreCase))
                return true;

            if (geCol.Caption.CompareWildcard(expr, ignoreCase))
                return true;

            if (geCol.Tag is UiParamInfo && ((UiParamInfo)geCol.Tag).ParamName.CompareWildcard(expr, ignoreCase))
                return true;

            return false;
        }

        /// <summary>
        /// Moves to the column and scrolls it into view in the current row. Returns false for
        /// out-of-range or hidden columns.
        /// </summary>
        internal bool GotoColumn(int colIdx)
        {
            if (colIdx >= 0 && colIdx < grid.RootTable.Columns.Count)
            {
                if (grid.RootTable.Columns[colIdx].Visible)
                {
                    grid.Col = colIdx;
                    grid.EnsureVisible(grid.Row, grid.RootTable.Columns[colIdx]);
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Events


        private void grid_RecordUpdated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Passes the grid event on with this control as sender.
        /// </summary>
        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }

        private void grid_CurrentCellChanged(object sender, EventArgs e)
        {
            if (CurrentCellChanged != null)
            {
                CurrentCellChanged(this, e);
            }
        }

        /// <summary>
        /// With cell update mode, each finished cell edit is committed, saved through the manager
        /// and reported at once. Save errors are shown instead of being passed on.
        /// </summary>
        private void grid_CellUpdated(object sender, ColumnActionEventArgs e)
        {
            try
            {
                grid.UpdateData();
                m_Mgr.Save(m_Tbl);
                FireDataChanged();
            }
            catch (Exception exc)
            {
                MellerenApplication.ShowException("Fehler beim Speichern!", exc);
            }
        }

        /// <summary>
        /// Puts each record row's date into _Col1. FormattingRow later replaces the shown text for
        /// summary rows.
        /// </summary>
        private void grid_LoadingRow(object sender, RowLoadEventArgs e)
        {
            if (e.Row.RowType != RowType.Record)
                return;

            DataRow row = GetDataRow(e.Row);
            if (row == null)
                return;

            DateTime recDate = (DateTime)row[m_Tbl.RecDateColumn];

            e.Row.Cells["_Col1"].Value = recDate;
        }

        #endregion

        public event EventHandler SelectionChanged;
        public event EventHandler CurrentCellChanged;
        public event EventHandler DataChanged;

        /// <summary>
        /// Delete while editing is on calls DeleteSelection, and holding Shift skips the prompt.
        /// Ctrl+C or Ctrl+Insert copies; Ctrl+V or Shift+Insert pastes. Modifiers must match
        /// exactly, so Ctrl+Shift+C is not handled here.
        /// </summary>
        private void grid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && grid.EditMode == EditMode.EditOn)
            {
                DeleteSelection(!e.Shift);
                e.Handled = true;
            }
            else if ((e.KeyCode == Keys.C || e.KeyCode == Keys.Insert) && e.Modifiers == Keys.Control)
            {
                CopyData();
                e.Handled = true;
            }
            else if ((e.KeyCode == Keys.V && e.Modifiers == Keys.Control) ||
                     (e.KeyCode == Keys.Insert && e.Modifiers == Keys.Shift))
            {
                PasteData();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Blocks editing any cell in a locked row.
        /// </summary>
        private void grid_EditingCell(object sender, EditingCellEventArgs e)
        {
            DataRow row = GetDataRow(grid.CurrentRow);
            if (row != null && m_Tbl.IsRowLocked(row))
                e.Cancel = true;
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the image list whose indices FormatCell, FormattingRow and AutoSizeColumns use,
        /// and a grid with multiple selection, per-cell updates and one frozen column. The
        /// design-time layout comes from resources and is reloaded on every InitGrid. All grid
        /// event handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserInputGrid));
            GridEXLayout gridDesignTimeLayout = new GridEXLayout();
            this.gridImages = new ImageList(this.components);
            this.grid = new Grid();
            ((ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // gridImages
            // 
            this.gridImages.ImageStream = ((ImageListStreamer)(resources.GetObject("gridImages.ImageStream")));
            this.gridImages.TransparentColor = Color.Transparent;
            this.gridImages.Images.SetKeyName(0, "accept.png");
            this.gridImages.Images.SetKeyName(1, "error.png");
            this.gridImages.Images.SetKeyName(2, "exclamation.png");
            this.gridImages.Images.SetKeyName(3, "clipboard_error.png");
            this.gridImages.Images.SetKeyName(4, "Flag_redHS.png");
            this.gridImages.Images.SetKeyName(5, "smalllock.png");
            // 
            // grid
            // 
            this.grid.AllowColumnDrag = false;
            this.grid.AutomaticSort = false;
            this.grid.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
            this.grid.BuiltInTextsData = "<LocalizableData ID=\"LocalizableStrings\" Collection=\"true\"><RecordNavigator>Zeile:|von</RecordNavigator></LocalizableData>";
            this.grid.CardColumnHeaderFormatStyle.TextAlignment = TextAlignment.Empty;
            this.grid.CardInnerSpacing = 2;
            this.grid.CardViewGridlines = CardViewGridlines.FieldsOnly;
            this.grid.CardWidth = 400;
            this.grid.CenterSingleCard = false;
            gridDesignTimeLayout.LayoutString = resources.GetString("grid_DesignTimeLayout.LayoutString");
            this.grid.DesignTimeLayout = gridDesignTimeLayout;
            this.grid.Dock = DockStyle.Fill;
            this.grid.EnterKeyBehavior = EnterKeyBehavior.NextCell;
            this.grid.ErrorImageIndex = -1;
            this.grid.ExpandableCards = false;
            this.grid.FlatBorderColor = Color.Empty;
            this.grid.FocusCellFormatStyle.BackColor = Color.FromArgb(255, 192, 128);
            this.grid.FocusStyle = FocusStyle.Solid;
            this.grid.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.grid.FrozenColumns = 1;
            this.grid.GroupByBoxVisible = false;
            this.grid.HideSelection = HideSelection.Highlight;
            this.grid.ImageList = this.gridImages;
            this.grid.Location = new Point(0, 0);
            this.grid.Name = "grid";
            this.grid.RowHeaders = InheritableBoolean.True;
            this.grid.SelectedFormatStyle.Alpha = 120;
            this.grid.SelectedFormatStyle.BackColor = Color.Silver;
            this.grid.SelectedFormatStyle.BackColorAlphaMode = AlphaMode.UseAlpha;
            this.grid.SelectedFormatStyle.BackColorGradient = Color.Empty;
            this.grid.SelectedFormatStyle.ForeColor = Color.Empty;
            this.grid.SelectionMode = SelectionMode.MultipleSelection;
            this.grid.ShowErrors = false;
            this.grid.Size = new Size(667, 499);
            this.grid.TabIndex = 0;
            this.grid.UpdateMode = UpdateMode.CellUpdate;
            this.grid.UseCompatibleTextRendering = true;
            this.grid.VisualStyle = VisualStyle.Office2003;
            this.grid.FormattingRow += new RowLoadEventHandler(this.grid_FormattingRow);
            this.grid.LoadingRow += new RowLoadEventHandler(this.grid_LoadingRow);
            this.grid.EditingCell += new EditingCellEventHandler(this.grid_EditingCell);
            this.grid.CellUpdated += new ColumnActionEventHandler(this.grid_CellUpdated);
            this.grid.RecordUpdated += new EventHandler(this.grid_RecordUpdated);
            this.grid.CurrentCellChanged += new EventHandler(this.grid_CurrentCellChanged);
            this.grid.SelectionChanged += new EventHandler(this.grid_SelectionChanged);
            this.grid.KeyDown += new KeyEventHandler(this.grid_KeyDown);
            // 
            // UserInputGrid
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grid);
            this.Name = "UserInputGrid";
            this.Size = new Size(667, 499);
            ((ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
