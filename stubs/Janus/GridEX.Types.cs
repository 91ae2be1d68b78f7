// Stand-in for the Janus WinForms suite: Janus.Windows.GridEX enums, layout, columns, rows, cells,
// format styles, value lists and event arguments. The grid itself (GridEX.cs) shows them in a
// Windows Forms DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
	public enum BorderStyle { None, Flat, RaisedLight3D, Sunken3D }
	public enum BoundMode { Bound, Unbound }
	public enum ButtonAppearance { Regular, FlatBorderless }
	public enum ButtonStyle { NoButton, Ellipsis, ButtonCell }
	// Names of several product versions: Edit/EditOn/EditOnEnter/InCell edit, EditOff/NoEdit do not.
	public enum EditMode { EditOff, EditOn, Edit = EditOn, EditOnEnter, InCell, NoEdit = EditOff }
	/// <summary>
	/// None of these types gets an editor of its own in this stub: CalendarCombo, Combo and
	/// DropDownList show a plain text box unless the column has a value list, and IntegerUpDown
	/// shows no spin buttons and only clamps the typed number to UpDownMinimum and UpDownMaximum.
	/// Janus shows a calendar drop-down and an up-down control for these types.
	/// </summary>
	public enum EditType { NoEdit, TextBox, CheckBox, Combo, DropDownList, CalendarCombo, IntegerUpDown, Custom }
	public enum ExportMode { AllRows, SelectedRows }
	public enum FilterMode { None, Automatic, Manual, Excel2003 }
	public enum FocusCellDisplayMode { UseFocusCellFormatStyle, UseSelectedFormatStyle }
	public enum GroupMode { Default, Collapsed, Expanded }
	public enum HideSelection { Highlight, HighlightInactive }
	public enum InheritableBoolean { Default, True, False }
	public enum InvalidValueAction { ShowError, DiscardAndContinueEdit }
	public enum NewRowPosition { TopRow, BottomRow }
	public enum NumericEditNullBehavior { AllowDBNull, MaintainValue }
	public enum NumericEditValueType { Double, Int32, Decimal }
	public enum RowType { Record, NewRecord, GroupHeader, GroupFooter, TotalRow }
	public enum SelectionMode { SingleSelection, MultipleSelection }
	public enum TextAlignment { Empty, Near, Center, Far }
	public enum View { TableView, CardView, SingleCard }
	public enum VisualStyle { Standard, Office2003, Office2007, Office2010 }
	public enum RowCheckState { Unchecked, Checked, Indeterminate }
	public enum GridLineStyle { Solid, Dash }
	public enum ColumnType { Unknown, Text, CheckBox, ImageAndText, Image }
	public enum ColumnAutoSizeMode { Default, ColumnHeader, DisplayedCells, DisplayedCellsAndHeader }
	public enum CellLayoutMode { Default, UseColumnSets }
	public enum SortIndicator { None, Ascending, Descending, Icon }
	public enum GridArea { Nothing, Cell, ColumnHeader, RowHeader }
	public enum FocusStyle { None, Solid }
	public enum EnterKeyBehavior { None, NextCell }
	public enum CardViewGridlines { None, FieldsOnly, Both }
	public enum AlphaMode { UseAlpha, Transparent, Opaque }
	public enum UpdateMode { RowUpdate, CellUpdate }
	public enum ImageHorizontalAlignment { Empty, Near, Center, Far }

	/// <summary>A stored grid layout: the XML text of its columns (see GridEX.ApplyLayout).</summary>
	public class GridEXLayout : Component
	{
		public string LayoutString { get; set; }
	}

	public class GridEXFormatStyle
	{
		public string Key { get; set; }
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		/// <summary>
		/// Of a format style, the grid applies only BackColor, ForeColor, Font and TextAlignment,
		/// plus ImageHorizontalAlignment Far for cell images. BackColorGradient, Alpha and
		/// BackColorAlphaMode are kept but never drawn, unlike Janus, which paints the gradient and
		/// the transparency.
		/// </summary>
		public Color BackColorGradient { get; set; }
		public int Alpha { get; set; }
		public AlphaMode BackColorAlphaMode { get; set; }
		public TextAlignment TextAlignment { get; set; }
		public ImageHorizontalAlignment ImageHorizontalAlignment { get; set; }
		public Font Font { get; set; }
	}

	/// <summary>Named format styles; a style asked for by a new name is made on the spot.</summary>
	public class GridEXFormatStyleCollection : KeyedList<GridEXFormatStyle>
	{
		protected override string KeyOf(GridEXFormatStyle item) { return item.Key; }

		public new GridEXFormatStyle this[string key]
		{
			get
			{
				GridEXFormatStyle style = base[key];
				if (style == null)
				{
					style = new GridEXFormatStyle();
					style.Key = key;
					this.Add(style);
				}
				return style;
			}
		}
	}

	public class GridEXControlStyle
	{
		public ButtonAppearance ButtonAppearance { get; set; }
	}

	public class GridEXValueListItem
	{
		public GridEXValueListItem() { }

		public GridEXValueListItem(object value, string text) { this.Value = value; this.Text = text; }

		public object Value { get; set; }
		public string Text { get; set; }

		public override string ToString() { return this.Text; }
	}

	/// <summary>The choices of a column, shown as a drop-down list in its cells.</summary>
	public class GridEXValueListItemCollection : CollectionBase
	{
		internal GridEXColumn Column;

		public GridEXValueListItem this[int index] { get { return (GridEXValueListItem)this.List[index]; } }

		public void Add(GridEXValueListItem item) { this.List.Add(item); }

		public void Add(object value, string text) { this.List.Add(new GridEXValueListItem(value, text)); }

		public void AddRange(GridEXValueListItem[] items) { foreach (GridEXValueListItem item in items) this.Add(item); }

		/// <summary>Sorts the choices by their text.</summary>
		public void Sort()
		{
			this.InnerList.Sort(Comparer<object>.Create((a, b) =>
				string.Compare(((GridEXValueListItem)a).Text, ((GridEXValueListItem)b).Text, StringComparison.CurrentCulture)));
			this.Changed();
		}

		/// <summary>Fills the list from a data source: each row gives a value and a text.</summary>
		public void PopulateValueList(IList dataSource, string valueMember, string displayMember)
		{
			this.InnerList.Clear();
			PropertyDescriptorCollection props = dataSource is ITypedList ? ((ITypedList)dataSource).GetItemProperties(null) : null;
			foreach (object item in dataSource)
			{
				PropertyDescriptorCollection p = props ?? TypeDescriptor.GetProperties(item);
				object value = p[valueMember] == null ? item : p[valueMember].GetValue(item);
				object text = p[displayMember] == null ? value : p[displayMember].GetValue(item);
				this.InnerList.Add(new GridEXValueListItem(value, Convert.ToString(text)));
			}
			this.Changed();
		}

		internal string TextOf(object value)
		{
			foreach (GridEXValueListItem item in this.InnerList)
			{
				if (object.Equals(item.Value, value)) return item.Text;
			}
			return null;
		}

		protected override void OnInsertComplete(int index, object value) { this.Changed(); }
		protected override void OnRemoveComplete(int index, object value) { this.Changed(); }
		protected override void OnClearComplete() { this.Changed(); }

		private void Changed()
		{
			if (this.Column != null) this.Column.Changed();
		}
	}

	public class GridEXColumn : Component
	{
		private string caption, dataMember;
		private bool visible = true;
		private int width;
		private EditType editType = EditType.TextBox;
		private ButtonStyle buttonStyle;
		private GridEXFormatStyle cellStyle = new GridEXFormatStyle();
		private readonly GridEXValueListItemCollection valueList = new GridEXValueListItemCollection();
		internal GridEXTable Table;
		internal DataGridViewColumn ViewColumn;

		public GridEXColumn() { this.valueList.Column = this; }

		public GridEXColumn(string key) : this() { this.Key = key; }

		public GridEXColumn(string key, ColumnType columnType, EditType editType) : this(key)
		{
			this.ColumnType = columnType;
			this.editType = editType;
		}

		public string Key { get; set; }
		public ColumnType ColumnType { get; set; }

		public string Caption
		{
			get { return this.caption ?? this.Key; }
			set { this.caption = value; this.Changed(); }
		}

		/// <summary>The data column shown; the key when none is given.</summary>
		public string DataMember
		{
			get { return this.dataMember ?? this.Key; }
			set { this.dataMember = value; this.Changed(); }
		}

		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; this.Changed(); }
		}

		public int Width
		{
			get { return this.ViewColumn != null ? this.ViewColumn.Width : this.width; }
			set { this.width = value; if (this.ViewColumn != null && value > 0) this.ViewColumn.Width = value; }
		}

		/// <summary>Index of the column in the table's columns.</summary>
		public int Position { get { return this.Table == null ? -1 : this.Table.Columns.IndexOf(this); } }

		public EditType EditType
		{
			get { return this.editType; }
			set { this.editType = value; this.Changed(); }
		}

		public ButtonStyle ButtonStyle
		{
			get { return this.buttonStyle; }
			set { this.buttonStyle = value; this.Changed(); }
		}

		public GridEXFormatStyle CellStyle
		{
			get { return this.cellStyle; }
			set { this.cellStyle = value ?? new GridEXFormatStyle(); this.Changed(); }
		}

		public GridEXValueListItemCollection ValueList { get { return this.valueList; } }

		/// <summary>
		/// AllowDrag is never read, and the inner view keeps its default of no column reordering,
		/// so headers cannot be dragged here, though Janus lets users reorder columns by dragging
		/// their headers.
		/// </summary>
		public bool AllowDrag { get; set; } = true;
		public bool AllowSort { get; set; } = true;
		public bool WordWrap { get; set; }
		public object DefaultValue { get; set; }
		public string FormatString { get; set; }
		public string HeaderToolTip { get; set; }
		public TextAlignment TextAlignment { get; set; }
		public TextAlignment HeaderAlignment { get; set; }
		public TextAlignment HeaderLineAlignment { get; set; }
		public ColumnAutoSizeMode AutoSizeMode { get; set; }
		public SortIndicator SortIndicator { get; set; }
		public object Tag { get; set; }
		public int UpDownMaximum { get; set; } = int.MaxValue;
		public int UpDownMinimum { get; set; } = int.MinValue;

		/// <summary>The type of the bound data column (string when unbound).</summary>
		public Type Type
		{
			get
			{
				GridEX grid = this.Table == null ? null : this.Table.Grid;
				DataTable table = grid == null ? null : grid.DataTable;
				if (table != null && table.Columns.Contains(this.DataMember) && grid.BoundMode == BoundMode.Bound)
				{
					return table.Columns[this.DataMember].DataType;
				}
				return typeof(string);
			}
		}

		/// <summary>Sizes the column to its header or contents, per AutoSizeMode.</summary>
		public void AutoSize()
		{
			if (this.ViewColumn == null || this.ViewColumn.DataGridView == null) return;
			this.ViewColumn.DataGridView.AutoResizeColumn(this.ViewColumn.Index,
				this.AutoSizeMode == ColumnAutoSizeMode.ColumnHeader ? DataGridViewAutoSizeColumnMode.ColumnHeader
				: this.AutoSizeMode == ColumnAutoSizeMode.DisplayedCells ? DataGridViewAutoSizeColumnMode.DisplayedCells
				: DataGridViewAutoSizeColumnMode.DisplayedCells);
			this.width = this.ViewColumn.Width;
		}

		internal void Changed()
		{
			if (this.Table != null && this.Table.Grid != null) this.Table.Grid.ColumnChanged(this);
		}
	}

	/// <summary>The columns of a table; asking for a key not yet there adds that column.</summary>
	public class GridEXColumnCollection : KeyedList<GridEXColumn>
	{
		internal GridEXTable Table;

		protected override string KeyOf(GridEXColumn item) { return item.Key; }

		public new GridEXColumn this[string key]
		{
			get
			{
				GridEXColumn column = base[key];
				if (column == null)
				{
					column = new GridEXColumn(key);
					this.Add(column);
				}
				return column;
			}
		}

		public override void Add(GridEXColumn item)
		{
			item.Table = this.Table;
			base.Add(item);
		}

		protected override void Changed()
		{
			if (this.Table != null && this.Table.Grid != null) this.Table.Grid.ColumnsChanged();
		}
	}

	public class GridEXColumnSet
	{
		private readonly List<GridEXColumn> columns = new List<GridEXColumn>();

		public string Key { get; set; }
		public string Caption { get; set; }
		public int ColumnCount { get; set; }
		public bool Visible { get; set; } = true;
		public TextAlignment HeaderAlignment { get; set; }
		public TextAlignment HeaderLineAlignment { get; set; }

		/// <summary>
		/// The row and col arguments are ignored and the set's columns are never read, so column
		/// sets do not change the cell layout. Janus places the column at that row and column of
		/// the set.
		/// </summary>
		public void Add(GridEXColumn column, int row, int col) { this.columns.Add(column); }
	}

	public class GridEXColumnSetCollection : KeyedList<GridEXColumnSet>
	{
		protected override string KeyOf(GridEXColumnSet item) { return item.Key; }
	}

	public class GridEXTable
	{
		private readonly GridEXColumnCollection columns = new GridEXColumnCollection();
		private readonly GridEXColumnSetCollection columnSets = new GridEXColumnSetCollection();
		internal readonly GridEX Grid;

		internal GridEXTable(GridEX grid)
		{
			this.Grid = grid;
			this.columns.Table = this;
		}

		public GridEXColumnCollection Columns { get { return this.columns; } }
		public GridEXColumnSetCollection ColumnSets { get { return this.columnSets; } }
		/// <summary>
		/// ColumnSetHeaders and CellLayoutMode are only stored; the grid always shows one plain
		/// header per column, whereas Janus can lay out cells and headers by column sets.
		/// </summary>
		public InheritableBoolean ColumnSetHeaders { get; set; }
		public CellLayoutMode CellLayoutMode { get; set; }

		public int HeaderLines { get; set; } = 1;
	}

	public class GridEXCell
	{
		private readonly GridEXRow row;
		private readonly GridEXColumn column;
		internal string TextOverride;
		internal GridEXFormatStyle Style;
		internal object UnboundValue;
		private int imageIndex = -1;

		internal GridEXCell(GridEXRow row, GridEXColumn column)
		{
			this.row = row;
			this.column = column;
		}

		public GridEXColumn Column { get { return this.column; } }
		public GridEXRow Row { get { return this.row; } }

		public object Value
		{
			get { return this.row.GetCellValue(this); }
			set { this.row.SetCellValue(this, value); }
		}

		/// <summary>The shown text: set by the program, else the value as the column formats it.</summary>
		public string Text
		{
			get
			{
				if (this.TextOverride != null) return this.TextOverride;
				object value = this.Value;
				if (value == null || value == DBNull.Value) return "";
				string listText = this.column.ValueList.TextOf(value);
				if (listText != null) return listText;
				IFormattable f = value as IFormattable;
				return f != null && !string.IsNullOrEmpty(this.column.FormatString) ? f.ToString(this.column.FormatString, null) : value.ToString();
			}
			set { this.TextOverride = value; this.row.Format(); }
		}

		public string ToolTipText { get; set; }

		/// <summary>True when the shown text is the value itself (no text set, no value-list text).</summary>
		internal bool ValueTextIsValue()
		{
			return this.TextOverride == null && this.column.ValueList.TextOf(this.Value) == null;
		}

		public GridEXFormatStyle FormatStyle
		{
			get { return this.Style; }
			set { this.Style = value; this.row.Format(); }
		}

		public int ImageIndex
		{
			get { return this.imageIndex; }
			set { this.imageIndex = value; this.row.Format(); }
		}

		public Image Image { get; set; }
	}

	public class GridEXCellCollection : IEnumerable
	{
		private readonly GridEXRow row;

		internal GridEXCellCollection(GridEXRow row) { this.row = row; }

		public int Count { get { return this.row.Grid.RootTable.Columns.Count; } }

		public GridEXCell this[int index] { get { return this.row.CellOf(this.row.Grid.RootTable.Columns[index]); } }

		public GridEXCell this[string key] { get { return this.row.CellOf(this.row.Grid.RootTable.Columns[key]); } }

		public GridEXCell this[GridEXColumn column] { get { return this.row.CellOf(column); } }

		public IEnumerator GetEnumerator()
		{
			foreach (GridEXColumn column in this.row.Grid.RootTable.Columns) yield return this.row.CellOf(column);
		}
	}

	public class GridEXGroup
	{
		public GridEXColumn Column { get; internal set; }
	}

	/// <summary>A row of the grid: a record of the bound view (or of the unbound list), or the new row.</summary>
	public class GridEXRow
	{
		internal readonly GridEX Grid;
		internal DataRowView View;
		internal int position;
		internal bool Loaded;
		private readonly Dictionary<GridEXColumn, GridEXCell> cells = new Dictionary<GridEXColumn, GridEXCell>();
		private GridEXFormatStyle rowStyle;

		internal GridEXRow(GridEX grid, DataRowView view, int position)
		{
			this.Grid = grid;
			this.View = view;
			this.position = position;
		}

		public GridEXCellCollection Cells { get { return new GridEXCellCollection(this); } }

		/// <summary>The DataRowView of a bound row; null when unbound.</summary>
		public object DataRow { get { return this.Grid.BoundMode == BoundMode.Unbound ? null : this.View; } }

		public RowType RowType
		{
			// Only Record and NewRecord come back in this stub, which has no grouping and no total
			// row, so GroupHeader, GroupFooter and TotalRow, which Janus gives for such rows,
			// never occur.
			get { return this.View == null || this.View.IsNew ? RowType.NewRecord : RowType.Record; }
		}

		public int Position { get { return this.position; } }
		public int RowIndex { get { return this.position; } }
		public bool Selected { get { return this.Grid.IsRowSelected(this.position); } }

		public RowCheckState CheckState
		{
			get { return this.Grid.GetCheckState(this); }
			set { this.Grid.SetCheckState(this, value); }
		}

		/// <summary>
		/// Group and GroupValue are always null because rows are never grouped here; in Janus a
		/// group header row gives its group and the value it groups by.
		/// </summary>
		public GridEXGroup Group { get { return null; } }
		public object GroupValue { get { return null; } }
		public string GroupCaption { get; set; }

		public GridEXFormatStyle RowStyle
		{
			get { return this.rowStyle; }
			set { this.rowStyle = value; this.Format(); }
		}

		public void BeginEdit()
		{
			if (this.View != null) this.View.BeginEdit();
		}

		/// <summary>Ends the edit begun with BeginEdit and stores the row's values.</summary>
		public void EndEdit()
		{
			if (this.View != null) this.View.EndEdit();
			this.Format();
		}

		/// <summary>Shows the row again with its current styles.</summary>
		public void Format() { this.Grid.InvalidateRow(this.position); }

		internal GridEXCell CellOf(GridEXColumn column)
		{
			if (column == null) return null;
			GridEXCell cell;
			if (!this.cells.TryGetValue(column, out cell))
			{
				cell = new GridEXCell(this, column);
				this.cells[column] = cell;
			}
			return cell;
		}

		internal GridEXCell FindCell(GridEXColumn column)
		{
			GridEXCell cell;
			this.cells.TryGetValue(column, out cell);
			return cell;
		}

		internal object GetCellValue(GridEXCell cell)
		{
			string member = cell.Column.DataMember;
			if (this.View != null && this.View.Row.Table.Columns.Contains(member))
			{
				object value = this.Grid.PendingValue(this, cell.Column, out bool pending);
				if (!pending) value = this.View[member];
				if (this.Grid.BoundMode == BoundMode.Unbound && value == DBNull.Value) return null;
				return value;
			}
			if (this.View == null && cell.UnboundValue == null) return cell.Column.DefaultValue;
			return cell.UnboundValue;
		}

		internal void SetCellValue(GridEXCell cell, object value)
		{
			string member = cell.Column.DataMember;
			if (this.View != null && this.View.Row.Table.Columns.Contains(member))
			{
				this.Grid.DropPendingEdit(this, cell.Column);
				this.View[member] = value ?? DBNull.Value;
			}
			else
			{
				cell.UnboundValue = value;
			}
			this.Format();
		}
	}

	public class GridEXSelectedItem
	{
		private readonly GridEX grid;
		private readonly int position;

		internal GridEXSelectedItem(GridEX grid, int position)
		{
			this.grid = grid;
			this.position = position;
		}

		public int Position { get { return this.position; } }

		public RowType RowType { get { GridEXRow row = this.GetRow(); return row == null ? RowType.Record : row.RowType; } }

		public GridEXRow GetRow() { return this.grid.GetRow(this.position); }
	}

	/// <summary>The selected rows of the grid, in the order the grid holds them after Sort().</summary>
	public class GridEXSelectedItemCollection : IEnumerable
	{
		private readonly GridEX grid;
		private List<int> sorted;

		internal GridEXSelectedItemCollection(GridEX grid) { this.grid = grid; }

		private List<int> Positions
		{
			get
			{
				List<int> list = this.grid.SelectedPositions();
				if (this.sorted != null && this.sorted.Count == list.Count && !this.sorted.Except(list).Any()) return this.sorted;
				this.sorted = null;
				return list;
			}
		}

		public int Count { get { return this.Positions.Count; } }

		public GridEXSelectedItem this[int index] { get { return new GridEXSelectedItem(this.grid, this.Positions[index]); } }

		public void Add(int position) { this.grid.SelectRow(position, true); }

		public void Clear() { this.grid.ClearSelection(); }

		public void Sort()
		{
			List<int> list = this.grid.SelectedPositions();
			list.Sort();
			this.sorted = list;
		}

		public IEnumerator GetEnumerator()
		{
			foreach (int position in this.Positions.ToArray()) yield return new GridEXSelectedItem(this.grid, position);
		}
	}

	public class ColumnActionEventArgs : EventArgs
	{
		public ColumnActionEventArgs(GridEXColumn column) { this.Column = column; }
		public GridEXColumn Column { get; private set; }
	}
	public delegate void ColumnActionEventHandler(object sender, ColumnActionEventArgs e);

	public class ColumnActionCancelEventArgs : CancelEventArgs
	{
		public ColumnActionCancelEventArgs(GridEXColumn column) { this.Column = column; }
		public GridEXColumn Column { get; private set; }
	}
	public delegate void ColumnActionCancelEventHandler(object sender, ColumnActionCancelEventArgs e);

	public class RowActionEventArgs : EventArgs
	{
		public RowActionEventArgs(GridEXRow row) { this.Row = row; }
		public GridEXRow Row { get; private set; }
	}
	public delegate void RowActionEventHandler(object sender, RowActionEventArgs e);

	public class RowActionCancelEventArgs : CancelEventArgs
	{
		public RowActionCancelEventArgs(GridEXRow row) { this.Row = row; }
		public GridEXRow Row { get; private set; }
	}
	public delegate void RowActionCancelEventHandler(object sender, RowActionCancelEventArgs e);

	public class RowLoadEventArgs : EventArgs
	{
		public RowLoadEventArgs(GridEXRow row) { this.Row = row; }
		public GridEXRow Row { get; private set; }
	}
	public delegate void RowLoadEventHandler(object sender, RowLoadEventArgs e);

	public class DropDownHideEventArgs : EventArgs
	{
		public DropDownHideEventArgs(GridEXColumn column, bool valueSelected) { this.Column = column; this.ValueSelected = valueSelected; }
		public GridEXColumn Column { get; private set; }
		public bool ValueSelected { get; private set; }
	}
	public delegate void DropDownHideEventHandler(object sender, DropDownHideEventArgs e);

	public class EditingCellEventArgs : CancelEventArgs
	{
		public EditingCellEventArgs(GridEXColumn column, object value) { this.Column = column; this.Value = value; }
		public GridEXColumn Column { get; private set; }
		public object Value { get; private set; }
	}
	public delegate void EditingCellEventHandler(object sender, EditingCellEventArgs e);

	public class UpdatingCellEventArgs : CancelEventArgs
	{
		public UpdatingCellEventArgs(GridEXColumn column, object initialValue, object value)
		{
			this.Column = column;
			this.InitialValue = initialValue;
			this.Value = value;
		}
		public GridEXColumn Column { get; private set; }
		public object InitialValue { get; private set; }
		public object Value { get; set; }
	}
	public delegate void UpdatingCellEventHandler(object sender, UpdatingCellEventArgs e);

	public class InitCustomEditEventArgs : EventArgs
	{
		public InitCustomEditEventArgs(GridEXRow row, GridEXColumn column, char editChar, object value)
		{
			this.Row = row;
			this.Column = column;
			this.EditChar = editChar;
			this.Value = value;
		}
		public GridEXRow Row { get; private set; }
		public GridEXColumn Column { get; private set; }
		public char EditChar { get; private set; }
		public object Value { get; private set; }
		public Control EditControl { get; set; }
	}
	public delegate void InitCustomEditEventHandler(object sender, InitCustomEditEventArgs e);

	public class EndCustomEditEventArgs : EventArgs
	{
		public EndCustomEditEventArgs(GridEXRow row, GridEXColumn column, Control editControl, object value)
		{
			this.Row = row;
			this.Column = column;
			this.EditControl = editControl;
			this.Value = value;
		}
		public GridEXRow Row { get; private set; }
		public GridEXColumn Column { get; private set; }
		public Control EditControl { get; private set; }
		public object Value { get; set; }
		public bool DataChanged { get; set; }
	}
	public delegate void EndCustomEditEventHandler(object sender, EndCustomEditEventArgs e);

	public class ErrorEventArgs : EventArgs
	{
		public ErrorEventArgs(Exception exception) { this.Exception = exception; this.DisplayErrorMessage = true; }
		public Exception Exception { get; private set; }
		public bool DisplayErrorMessage { get; set; }
	}
	public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);

	public class FetchCellToolTipTextEventArgs : EventArgs
	{
		public FetchCellToolTipTextEventArgs(GridEXRow row, GridEXColumn column, string toolTipText)
		{
			this.Row = row;
			this.Column = column;
			this.ToolTipText = toolTipText;
		}
		public GridEXRow Row { get; private set; }
		public GridEXColumn Column { get; private set; }
		public string ToolTipText { get; set; }
	}
	public delegate void FetchCellToolTipTextEventHandler(object sender, FetchCellToolTipTextEventArgs e);

	public class RowCheckStateChangeEventArgs : EventArgs
	{
		public RowCheckStateChangeEventArgs(GridEXRow row) { this.Row = row; }
		public GridEXRow Row { get; private set; }
	}
	public delegate void RowCheckStateChangeEventHandler(object sender, RowCheckStateChangeEventArgs e);

	public class RowCheckStateChangingEventArgs : CancelEventArgs
	{
		public RowCheckStateChangingEventArgs(GridEXRow row, RowCheckState checkState) { this.Row = row; this.CheckState = checkState; }
		public GridEXRow Row { get; private set; }
		public RowCheckState CheckState { get; private set; }
	}
	public delegate void RowCheckStateChangingEventHandler(object sender, RowCheckStateChangingEventArgs e);
}
