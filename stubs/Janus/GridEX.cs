// Stand-in for the Janus WinForms suite: the Janus.Windows.GridEX.GridEX grid, shown in a Windows
// Forms DataGridView that fills the control. Bound to a DataSet table, DataTable or DataView (rows
// are the view's DataRowViews), or unbound (AddItem/ClearItems, kept in an own DataTable). Columns
// come from the layout string or, when it holds none, one per data column.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Janus.Windows.GridEX
{
	public class GridEX : Control, ISupportInitialize
	{
		private const string CheckColumnName = "__RowCheck";

		private readonly GridView view;
		private readonly GridEXTable rootTable;
		private readonly GridEXFormatStyleCollection formatStyles = new GridEXFormatStyleCollection();
		private readonly Dictionary<DataRow, GridEXRow> rowCache = new Dictionary<DataRow, GridEXRow>();
		private readonly HashSet<DataRow> checkedRows = new HashSet<DataRow>();
		private GridEXRow newRow;
		private object dataSource;
		private string dataMember;
		private DataView rows;
		private DataTable unboundTable;
		private GridEXLayout designTimeLayout;
		private BoundMode boundMode = BoundMode.Bound;
		private EditMode editMode = EditMode.EditOn;
		private SelectionMode selectionMode = SelectionMode.SingleSelection;
		private InheritableBoolean allowEdit, allowAddNew, allowDelete, rowHeaders;
		private BorderStyle borderStyle = BorderStyle.Flat;
		private bool layoutColumns;
		private int initCount;
		private bool rebuilding, formatting, rowDirty, mouseDownPassed;
		private Control customEditor, customEditorParent;
		private GridEXRow customRow;
		private GridEXColumn customColumn;
		private Form fieldChooser;
		private bool dropDownValueSelected;
		private ComboBox hookedCombo;
		private DataRow refusedRow;
		private object[] refusedValues;

		public GridEX()
		{
			this.rootTable = new GridEXTable(this);
			this.view = new GridView(this);
			this.view.Dock = DockStyle.Fill;
			this.view.AutoGenerateColumns = false;
			this.view.VirtualMode = true;
			this.view.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.view.MultiSelect = false;
			this.view.RowHeadersVisible = false;
			this.view.AllowUserToAddRows = false;
			this.view.AllowUserToDeleteRows = false;
			this.view.AllowUserToResizeRows = false;
			this.view.BackgroundColor = SystemColors.Window;
			this.view.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			this.Controls.Add(this.view);
			this.Size = new Size(300, 200);
			this.HookView();
		}

		#region Settings kept (appearance) and settings honoured

		public InheritableBoolean AllowEdit { get { return this.allowEdit; } set { this.allowEdit = value; this.ApplySettings(); } }
		public InheritableBoolean AllowAddNew { get { return this.allowAddNew; } set { this.allowAddNew = value; this.ApplySettings(); } }
		public InheritableBoolean AllowDelete { get { return this.allowDelete; } set { this.allowDelete = value; this.ApplySettings(); } }
		public InheritableBoolean RowHeaders { get { return this.rowHeaders; } set { this.rowHeaders = value; this.ApplySettings(); } }
		/// <summary>EditOff leaves the current cell's edit; the grid stays editable.</summary>
		public EditMode EditMode { get { return this.editMode; } set { if (value == EditMode.EditOff) { this.EndCustomEditing(); this.view.EndEdit(); return; } this.editMode = value; this.ApplySettings(); } }
		public SelectionMode SelectionMode { get { return this.selectionMode; } set { this.selectionMode = value; this.ApplySettings(); } }

		public BorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set
			{
				this.borderStyle = value;
				// Flat, RaisedLight3D and Sunken3D all give the same single-line border in this
				// stub; the 3D styles are not drawn raised or sunken as they are in Janus.
				this.view.BorderStyle = value == BorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
			}
		}

		public BoundMode BoundMode
		{
			get { return this.boundMode; }
			set { this.boundMode = value; if (value == BoundMode.Unbound) this.Bind(); }
		}

		public bool ColumnAutoResize
		{
			get { return this.view.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill; }
			set { this.view.AutoSizeColumnsMode = value ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }
		}

		public bool AlternatingColors
		{
			get { return !this.view.AlternatingRowsDefaultCellStyle.BackColor.IsEmpty; }
			set { this.view.AlternatingRowsDefaultCellStyle.BackColor = value ? Color.FromArgb(240, 244, 250) : Color.Empty; }
		}

		public ImageList ImageList { get; set; }
		/// <summary>
		/// From here to FlatBorderColor the values are only stored; of them the grid reads just
		/// ImageList (cell images) and AutomaticSort (header sorting). So GroupByBoxVisible,
		/// RecordNavigator, FilterMode, FrozenColumns, View and VisualStyle change nothing on
		/// screen, unlike Janus, which shows a group-by box, a record navigator, a filter row,
		/// frozen columns, card views and styled painting.
		/// </summary>
		public InheritableBoolean AllowRemoveColumns { get; set; }
		public InheritableBoolean HideColumnsWhenGrouped { get; set; }
		public bool AllowColumnDrag { get; set; }
		public bool AutoEdit { get; set; }
		public bool AutomaticSort { get; set; } = true;
		public bool GroupByBoxVisible { get; set; }
		public bool RecordNavigator { get; set; }
		public bool ShowErrors { get; set; }
		public bool CenterSingleCard { get; set; }
		public bool ExpandableCards { get; set; }
		public bool UseCompatibleTextRendering { get; set; }
		public int CardInnerSpacing { get; set; }
		public int CardWidth { get; set; }
		public int ErrorImageIndex { get; set; }
		public int FrozenColumns { get; set; }
		public string BuiltInTextsData { get; set; }
		public FilterMode FilterMode { get; set; }
		public FocusCellDisplayMode FocusCellDisplayMode { get; set; }
		public GroupMode GroupMode { get; set; }
		public HideSelection HideSelection { get; set; }
		public InvalidValueAction InvalidValueAction { get; set; }
		public NewRowPosition NewRowPosition { get; set; }
		public VisualStyle VisualStyle { get; set; }
		public View View { get; set; }
		public CardViewGridlines CardViewGridlines { get; set; }
		public EnterKeyBehavior EnterKeyBehavior { get; set; }
		public FocusStyle FocusStyle { get; set; }
		public UpdateMode UpdateMode { get; set; }
		public Color FlatBorderColor { get; set; }

		public GridLineStyle GridLineStyle
		{
			get { return this.view.CellBorderStyle == DataGridViewCellBorderStyle.Single ? GridLineStyle.Solid : GridLineStyle.Dash; }
			// Dash gives solid horizontal lines only, with no vertical lines and nothing dashed,
			// unlike the dashed grid lines of Janus.
			set { this.view.CellBorderStyle = value == GridLineStyle.Solid ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.SingleHorizontal; }
		}

		/// <summary>
		/// These styles are kept but never applied: the selected row and the focused cell show the
		/// inner view's own selection colors, not these styles as in Janus.
		/// </summary>
		public GridEXFormatStyle CardColumnHeaderFormatStyle { get; } = new GridEXFormatStyle();
		public GridEXFormatStyle FocusCellFormatStyle { get; } = new GridEXFormatStyle();
		public GridEXFormatStyle SelectedFormatStyle { get; } = new GridEXFormatStyle();
		public GridEXFormatStyle SelectedInactiveFormatStyle { get; } = new GridEXFormatStyle();
		public GridEXControlStyle ControlStyle { get; } = new GridEXControlStyle();
		public GridEXControlStyle EditorsControlStyle { get; } = new GridEXControlStyle();
		public GridEXFormatStyleCollection FormatStyles { get { return this.formatStyles; } }
		public GridEXTable RootTable { get { return this.rootTable; } }

		#endregion

		#region Events

		public event CancelEventHandler AddingRecord;
		public event CancelEventHandler UpdatingRecord;
		public event ColumnActionEventHandler CellUpdated;
		public event ColumnActionEventHandler CellValueChanged;
		public event ColumnActionEventHandler ColumnButtonClick;
		public event EventHandler CurrentCellChanged;
		public event EventHandler EditModeChanged;
		public event EventHandler RecordsDeleted;
		public event EventHandler RecordUpdated;
		public event EventHandler RecordAdded;
		public event EventHandler SelectionChanged;
		public event RowActionCancelEventHandler DeletingRecord;
		public event DropDownHideEventHandler DropDownHide;
		public event EditingCellEventHandler EditingCell;
		public event UpdatingCellEventHandler UpdatingCell;
		public event EndCustomEditEventHandler EndCustomEdit;
		public event InitCustomEditEventHandler InitCustomEdit;
		public event ErrorEventHandler Error;
		public event FetchCellToolTipTextEventHandler FetchCellToolTipText;
		public event RowActionEventHandler FirstChange;
		public event RowActionEventHandler RowDoubleClick;
		public event RowLoadEventHandler FormattingRow;
		public event RowLoadEventHandler LoadingRow;
		public event RowCheckStateChangeEventHandler RowCheckStateChanged;
		public event RowCheckStateChangingEventHandler RowCheckStateChanging;

		#endregion

		#region Data binding

		public object DataSource
		{
			get { return this.dataSource; }
			set { this.dataSource = value; this.Bind(); }
		}

		public string DataMember
		{
			get { return this.dataMember; }
			set { this.dataMember = value; this.Bind(); }
		}

		public void SetDataBinding(object dataSource, string dataMember)
		{
			this.dataSource = dataSource;
			this.dataMember = dataMember;
			this.Bind();
		}

		/// <summary>The table whose rows the grid shows.</summary>
		internal DataTable DataTable { get { return this.rows == null ? null : this.rows.Table; } }

		private static DataView Resolve(object source, string member)
		{
			if (source is DataView) return (DataView)source;
			if (source is DataTable) return ((DataTable)source).DefaultView;
			DataSet ds = source as DataSet;
			if (ds != null)
			{
				if (!string.IsNullOrEmpty(member) && ds.Tables.Contains(member)) return ds.Tables[member].DefaultView;
				return ds.Tables.Count > 0 && string.IsNullOrEmpty(member) ? ds.Tables[0].DefaultView : null;
			}
			IListSource ls = source as IListSource;
			return ls == null ? null : ls.GetList() as DataView;
		}

		private void Bind()
		{
			this.EndCustomEditing();
			DataView newRows;
			if (this.boundMode == BoundMode.Unbound)
			{
				this.EnsureUnboundTable();
				newRows = this.unboundTable.DefaultView;
			}
			else
			{
				newRows = Resolve(this.dataSource, this.dataMember);
			}
			this.rows = newRows;
			this.rowCache.Clear();
			this.newRow = null;
			this.rowDirty = false;
			this.refusedRow = null;
			if (this.rows != null && this.boundMode == BoundMode.Bound && !this.layoutColumns)
			{
				this.AddDataColumns(this.rows.Table);
			}
			this.rebuilding = true;
			this.view.DataSource = null;
			this.rebuilding = false;
			this.RebuildColumns();
			this.rebuilding = true;
			try
			{
				this.view.DataSource = this.rows;
			}
			finally
			{
				this.rebuilding = false;
			}
			this.ApplySettings();
		}

		/// <summary>Adds a column for each data column no column shows yet, after the columns already there.</summary>
		private void AddDataColumns(DataTable table)
		{
			foreach (DataColumn dc in table.Columns)
			{
				if (this.rootTable.Columns.Cast<GridEXColumn>().Any(c => string.Equals(c.DataMember, dc.ColumnName, StringComparison.OrdinalIgnoreCase))) continue;
				GridEXColumn col = new GridEXColumn(dc.ColumnName, ColumnType.Unknown, dc.DataType == typeof(bool) ? EditType.CheckBox : EditType.TextBox);
				col.Caption = dc.Caption;
				this.rebuilding = true;
				try
				{
					this.rootTable.Columns.Add(col);
				}
				finally
				{
					this.rebuilding = false;
				}
			}
		}

		private void EnsureUnboundTable()
		{
			if (this.unboundTable == null) this.unboundTable = new DataTable("Items");
			foreach (GridEXColumn col in this.rootTable.Columns)
			{
				if (!this.unboundTable.Columns.Contains(col.DataMember))
				{
					this.unboundTable.Columns.Add(col.DataMember, col.EditType == EditType.CheckBox ? typeof(bool) : typeof(object));
				}
			}
		}

		/// <summary>Reads the data again and loads every row anew (LoadingRow).</summary>
		public void Refetch()
		{
			this.rowCache.Clear();
			this.newRow = null;
			if (this.rows != null && this.view.BindingContext != null && this.view.DataSource != null)
			{
				CurrencyManager cm = this.view.BindingContext[this.view.DataSource] as CurrencyManager;
				if (cm != null) cm.Refresh();
			}
			this.view.Invalidate();
		}

		/// <summary>Ends the edit of the current cell and row and stores it in the data.</summary>
		public bool UpdateData()
		{
			try
			{
				this.EndCustomEditing();
				this.PutBackRefused();
				if (this.view.IsCurrentCellInEditMode && !this.view.EndEdit()) return false;
				// A data row added for the new row and left untouched is not stored (leaving it drops it).
				GridEXRow current = this.GetRow();
				if (!this.rowDirty && current != null && current.View != null && current.View.IsNew) return true;
				if (!this.RecordValid(this.Row)) { this.KeepOutRefused(current); return false; }
				CurrencyManager cm = this.CurrencyManager;
				if (cm != null) cm.EndCurrentEdit();
				// Mono's view shows a data row added through the new row a second time once it is stored.
				if (cm != null && this.view.Rows.Count > this.rows.Count + (this.view.AllowUserToAddRows ? 1 : 0)) cm.Refresh();
				this.RaiseRecordUpdated();
				return true;
			}
			catch (Exception ex)
			{
				this.OnError(ex);
				return false;
			}
		}

		public void CancelCurrentEdit()
		{
			this.view.CancelEdit();
			CurrencyManager cm = this.CurrencyManager;
			if (cm != null) cm.CancelCurrentEdit();
			this.rowDirty = false;
			if (this.refusedRow != null) this.view.Invalidate();
			this.refusedRow = null;
		}

		/// <summary>
		/// A refused row's typed values stay out of its data row (a save stores it as it was, AcceptChanges would end its
		/// edit), shown in the grid until corrected (they are put back for the edit) or given back by Escape, as the Janus grid does.
		/// </summary>
		private void KeepOutRefused(GridEXRow row)
		{
			if (row == null || row.View == null || row.View.IsNew || !row.View.Row.HasVersion(DataRowVersion.Proposed)) return;
			this.refusedValues = row.View.Row.ItemArray;
			this.refusedRow = row.View.Row;
			row.View.CancelEdit();
		}

		private void PutBackRefused()
		{
			DataRow r = this.refusedRow;
			if (r == null) return;
			this.refusedRow = null;
			r.BeginEdit();
			foreach (DataColumn c in r.Table.Columns) if (!c.ReadOnly && !Equals(r[c], this.refusedValues[c.Ordinal])) r[c] = this.refusedValues[c.Ordinal];
		}

		private CurrencyManager CurrencyManager
		{
			get
			{
				if (this.view.DataSource == null || this.view.BindingContext == null) return null;
				return this.view.BindingContext[this.view.DataSource] as CurrencyManager;
			}
		}

		public void ClearItems()
		{
			this.EnsureUnboundTable();
			this.view.CancelEdit();
			this.unboundTable.Rows.Clear();
			this.rowCache.Clear();
			this.checkedRows.Clear();
		}

		/// <summary>Adds an empty row to the unbound grid, its columns set to their DefaultValue.</summary>
		public GridEXRow AddItem()
		{
			if (this.boundMode != BoundMode.Unbound) this.BoundMode = BoundMode.Unbound;
			this.EnsureUnboundTable();
			DataRow row = this.unboundTable.NewRow();
			foreach (GridEXColumn col in this.rootTable.Columns)
			{
				if (col.DefaultValue != null) row[col.DataMember] = col.DefaultValue;
			}
			this.unboundTable.Rows.Add(row);
			return this.GetRow(row);
		}

		#endregion

		#region Layout

		public GridEXLayout DesignTimeLayout
		{
			get { return this.designTimeLayout; }
			set
			{
				this.designTimeLayout = value;
				if (value != null) this.ApplyLayout(value.LayoutString, true);
			}
		}

		public void LoadLayout(GridEXLayout layout)
		{
			this.ApplyLayout(layout == null ? null : layout.LayoutString, true);
		}

		/// <summary>Reads column settings written by SaveLayoutFile into the grid.</summary>
		public void LoadLayoutFile(Stream stream)
		{
			this.ApplyLayout(new StreamReader(stream).ReadToEnd(), false);
		}

		/// <summary>Writes the columns (key, caption, data member, visibility, width, order) as layout XML.</summary>
		public void SaveLayoutFile(Stream stream)
		{
			// Only the columns are written, and of each only these values; grid settings, format
			// styles and column properties such as FormatString and ButtonStyle are left out,
			// though ApplyLayout reads those two and a Janus layout file holds the whole layout.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.CloseOutput = false;
			using (XmlWriter w = XmlWriter.Create(stream, settings))
			{
				w.WriteStartElement("GridEXLayoutData");
				w.WriteStartElement("RootTable");
				w.WriteStartElement("Columns");
				w.WriteAttributeString("Collection", "true");
				int i = 0;
				foreach (GridEXColumn col in this.rootTable.Columns)
				{
					w.WriteStartElement("Column" + i++);
					w.WriteAttributeString("ID", col.Key);
					w.WriteElementString("Key", col.Key);
					w.WriteElementString("Caption", col.Caption);
					w.WriteElementString("DataMember", col.DataMember);
					w.WriteElementString("Visible", col.Visible.ToString());
					w.WriteElementString("Width", col.Width.ToString());
					w.WriteElementString("EditType", col.EditType.ToString());
					w.WriteEndElement();
				}
				w.WriteEndElement();
				w.WriteEndElement();
				w.WriteEndElement();
			}
		}

		/// <summary>
		/// Takes the columns of a layout string: &lt;GridEXLayoutData&gt;&lt;RootTable&gt;&lt;Columns&gt; with one
		/// element per column holding Key, Caption, DataMember, Visible, Width, EditType, ButtonStyle,
		/// FormatString. Replacing drops the columns not in the layout; an empty or unreadable layout
		/// leaves no columns, so binding then shows the data's columns.
		/// </summary>
		private void ApplyLayout(string layout, bool replace)
		{
			List<XmlElement> columns = new List<XmlElement>();
			if (!string.IsNullOrEmpty(layout))
			{
				try
				{
					XmlDocument doc = new XmlDocument();
					doc.LoadXml(layout);
					XmlNode node = doc.SelectSingleNode("//RootTable/Columns");
					if (node != null) columns.AddRange(node.ChildNodes.OfType<XmlElement>());
				}
				catch (XmlException)
				{
				}
			}
			this.rebuilding = true;
			try
			{
				List<GridEXColumn> result = new List<GridEXColumn>();
				List<GridEXColumn> old = this.rootTable.Columns.Cast<GridEXColumn>().ToList();
				foreach (XmlElement e in columns)
				{
					string key = Text(e, "Key") ?? e.GetAttribute("ID");
					if (string.IsNullOrEmpty(key)) continue;
					GridEXColumn col = replace ? null : old.FirstOrDefault(c => c.Key == key);
					if (col == null) col = new GridEXColumn(key);
					old.Remove(col);
					bool visible;
					int width;
					EditType editType;
					ButtonStyle buttonStyle;
					if (Text(e, "Caption") != null) col.Caption = Text(e, "Caption");
					if (Text(e, "DataMember") != null) col.DataMember = Text(e, "DataMember");
					if (bool.TryParse(Text(e, "Visible"), out visible)) col.Visible = visible;
					if (int.TryParse(Text(e, "Width"), out width)) col.Width = width;
					if (Enum.TryParse(Text(e, "EditType"), out editType)) col.EditType = editType;
					if (Enum.TryParse(Text(e, "ButtonStyle"), out buttonStyle)) col.ButtonStyle = buttonStyle;
					if (Text(e, "FormatString") != null) col.FormatString = Text(e, "FormatString");
					result.Add(col);
				}
				if (!replace) result.AddRange(old);
				this.rootTable.Columns.Clear();
				foreach (GridEXColumn col in result) this.rootTable.Columns.Add(col);
				if (replace) this.layoutColumns = columns.Count > 0;
			}
			finally
			{
				this.rebuilding = false;
			}
			this.ColumnsChanged();
		}

		private static string Text(XmlElement e, string name)
		{
			XmlElement child = e[name];
			return child == null ? null : child.InnerText;
		}

		/// <summary>
		/// Both do nothing because this grid never groups rows; in Janus they collapse or expand
		/// every group row.
		/// </summary>
		public void CollapseGroups() { }
		public void ExpandGroups() { }

		/// <summary>The grid shows no filter row, so there is no filter to remove.</summary>
		public void RemoveFilters() { }

		/// <summary>Shows a list of the columns; ticking one shows it, unticking hides it.</summary>
		public void ShowFieldChooser(IWin32Window owner, string caption)
		{
			if (this.IsFieldChooserVisible()) return;
			Form form = new Form();
			form.Text = caption;
			form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			form.ShowInTaskbar = false;
			form.Size = new Size(200, 300);
			CheckedListBox list = new CheckedListBox();
			list.Dock = DockStyle.Fill;
			list.CheckOnClick = true;
			List<GridEXColumn> cols = this.rootTable.Columns.Cast<GridEXColumn>().ToList();
			foreach (GridEXColumn col in cols) list.Items.Add(col.Caption, col.Visible);
			list.ItemCheck += (s, e) => cols[e.Index].Visible = e.NewValue == CheckState.Checked;
			form.Controls.Add(list);
			form.FormClosed += delegate { this.fieldChooser = null; };
			this.fieldChooser = form;
			form.Show(owner);
		}

		public void HideFieldChooser()
		{
			if (this.fieldChooser != null) this.fieldChooser.Close();
		}

		public bool IsFieldChooserVisible() { return this.fieldChooser != null && this.fieldChooser.Visible; }

		#endregion

		#region Columns shown in the DataGridView

		private bool HasCheckColumn
		{
			get { return this.RowCheckStateChanged != null || this.RowCheckStateChanging != null; }
		}

		internal void ColumnsChanged()
		{
			if (this.boundMode == BoundMode.Unbound && this.unboundTable != null) this.EnsureUnboundTable();
			this.RebuildColumns();
		}

		internal void ColumnChanged(GridEXColumn col)
		{
			if (this.rebuilding || this.initCount > 0) return;
			DataGridViewColumn vc = col.ViewColumn;
			if (vc == null || vc.DataGridView != this.view || vc.GetType() != this.ViewColumnType(col)) this.RebuildColumns();
			else this.SetUpViewColumn(col, vc);
		}

		private Type ViewColumnType(GridEXColumn col)
		{
			if (col.ValueList.Count > 0) return typeof(DataGridViewComboBoxColumn);
			DataTable table = this.DataTable;
			bool boolData = table != null && table.Columns.Contains(col.DataMember) && table.Columns[col.DataMember].DataType == typeof(bool);
			if (col.EditType == EditType.CheckBox || boolData) return typeof(DataGridViewCheckBoxColumn);
			return typeof(DataGridViewTextBoxColumn);
		}

		private void RebuildColumns()
		{
			if (this.rebuilding || this.initCount > 0) return;
			this.rebuilding = true;
			try
			{
				this.view.CancelEdit();
				this.view.Columns.Clear();
				if (this.HasCheckColumn)
				{
					DataGridViewCheckBoxColumn check = new DataGridViewCheckBoxColumn();
					check.Name = CheckColumnName;
					check.HeaderText = "";
					check.Width = 24;
					check.ReadOnly = true;
					check.Frozen = false;
					this.view.Columns.Add(check);
				}
				foreach (GridEXColumn col in this.rootTable.Columns)
				{
					DataGridViewColumn vc = (DataGridViewColumn)Activator.CreateInstance(this.ViewColumnType(col));
					if (vc is DataGridViewTextBoxColumn) vc.CellTemplate = new TextCell();
					if (vc is DataGridViewComboBoxColumn) vc.CellTemplate = new ComboCell();
					col.ViewColumn = vc;
					vc.Tag = col;
					this.SetUpViewColumn(col, vc);
					this.view.Columns.Add(vc);
				}
			}
			finally
			{
				this.rebuilding = false;
			}
		}

		private void SetUpViewColumn(GridEXColumn col, DataGridViewColumn vc)
		{
			DataTable table = this.DataTable;
			vc.Name = col.Key;
			vc.DataPropertyName = table != null && table.Columns.Contains(col.DataMember) ? col.DataMember : "";
			vc.HeaderText = col.Caption;
			vc.ToolTipText = col.HeaderToolTip ?? "";
			vc.Visible = col.Visible;
			vc.ReadOnly = col.EditType == EditType.NoEdit;
			vc.SortMode = col.AllowSort && this.AutomaticSort && !(vc is DataGridViewComboBoxColumn)
				? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
			vc.DefaultCellStyle.Alignment = ToCell(col.TextAlignment);
			vc.DefaultCellStyle.Format = col.FormatString ?? "";
			vc.DefaultCellStyle.WrapMode = col.WordWrap ? DataGridViewTriState.True : DataGridViewTriState.NotSet;
			vc.HeaderCell.Style.Alignment = ToCell(col.HeaderAlignment);
			if (col.CellStyle != null && !col.CellStyle.BackColor.IsEmpty) vc.DefaultCellStyle.BackColor = col.CellStyle.BackColor;
			if (col.CellStyle != null && !col.CellStyle.ForeColor.IsEmpty) vc.DefaultCellStyle.ForeColor = col.CellStyle.ForeColor;
			DataGridViewComboBoxColumn combo = vc as DataGridViewComboBoxColumn;
			if (combo != null)
			{
				combo.DataSource = col.ValueList.Cast<GridEXValueListItem>().ToList();
				combo.ValueMember = "Value";
				combo.DisplayMember = "Text";
				combo.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
				combo.DisplayStyleForCurrentCellOnly = true;
				combo.FlatStyle = FlatStyle.Flat;
			}
			if (vc.Width != col.Width && col.Width > 0)
			{
				vc.Width = col.Width;
			}
		}

		private static DataGridViewContentAlignment ToCell(TextAlignment a)
		{
			return a == TextAlignment.Center ? DataGridViewContentAlignment.MiddleCenter
				: a == TextAlignment.Far ? DataGridViewContentAlignment.MiddleRight
				: a == TextAlignment.Near ? DataGridViewContentAlignment.MiddleLeft : DataGridViewContentAlignment.NotSet;
		}

		internal static HorizontalAlignment ToHorizontal(TextAlignment a, HorizontalAlignment byDefault)
		{
			return a == TextAlignment.Center ? HorizontalAlignment.Center : a == TextAlignment.Far ? HorizontalAlignment.Right
				: a == TextAlignment.Near ? HorizontalAlignment.Left : byDefault;
		}

		private GridEXColumn ColumnAt(int viewColumnIndex)
		{
			return viewColumnIndex < 0 || viewColumnIndex >= this.view.Columns.Count ? null : this.view.Columns[viewColumnIndex].Tag as GridEXColumn;
		}

		internal IEnumerable<GridEXColumn> VisibleColumns()
		{
			return this.rootTable.Columns.Cast<GridEXColumn>().Where(c => c.Visible)
				.OrderBy(c => c.ViewColumn != null && c.ViewColumn.DataGridView != null ? c.ViewColumn.DisplayIndex : c.Position);
		}

		#endregion

		#region Rows

		public int RowCount { get { return this.rows == null ? 0 : this.rows.Count; } }

		/// <summary>The current row; null when there is none.</summary>
		public GridEXRow GetRow()
		{
			return this.view.CurrentCell == null ? null : this.GetRow(this.view.CurrentCell.RowIndex);
		}

		public GridEXRow GetRow(int position)
		{
			if (this.rows == null || position < 0) return null;
			if (position < this.rows.Count)
			{
				DataRowView drv = this.rows[position];
				GridEXRow row;
				if (!this.rowCache.TryGetValue(drv.Row, out row))
				{
					row = new GridEXRow(this, drv, position);
					this.rowCache[drv.Row] = row;
				}
				row.View = drv;
				row.position = position;
				return row;
			}
			if (this.view.AllowUserToAddRows && position == this.view.NewRowIndex)
			{
				if (this.newRow == null || this.newRow.position != position) this.newRow = new GridEXRow(this, null, position);
				return this.newRow;
			}
			return null;
		}

		public GridEXRow GetRow(DataRow dataRow)
		{
			if (this.rows == null || dataRow == null) return null;
			for (int i = 0; i < this.rows.Count; i++)
			{
				if (this.rows[i].Row == dataRow) return this.GetRow(i);
			}
			return null;
		}

		public GridEXRow CurrentRow { get { return this.GetRow(); } }

		public GridEXRow[] GetRows()
		{
			return Enumerable.Range(0, this.RowCount).Select(i => this.GetRow(i)).ToArray();
		}

		public GridEXRow[] GetDataRows() { return this.GetRows(); }

		public GridEXRow[] GetCheckedRows()
		{
			return this.GetRows().Where(r => r.View != null && this.checkedRows.Contains(r.View.Row)).ToArray();
		}

		internal RowCheckState GetCheckState(GridEXRow row)
		{
			return row.View != null && this.checkedRows.Contains(row.View.Row) ? RowCheckState.Checked : RowCheckState.Unchecked;
		}

		internal void SetCheckState(GridEXRow row, RowCheckState state)
		{
			if (row.View == null) return;
			if (state == RowCheckState.Checked) this.checkedRows.Add(row.View.Row);
			else this.checkedRows.Remove(row.View.Row);
			row.Format();
		}

		private void ToggleCheck(int position)
		{
			GridEXRow row = this.GetRow(position);
			if (row == null || row.View == null) return;
			RowCheckState state = row.CheckState == RowCheckState.Checked ? RowCheckState.Unchecked : RowCheckState.Checked;
			RowCheckStateChangingEventArgs e = new RowCheckStateChangingEventArgs(row, state);
			if (this.RowCheckStateChanging != null) this.RowCheckStateChanging(this, e);
			if (e.Cancel) return;
			row.CheckState = state;
			if (this.RowCheckStateChanged != null) this.RowCheckStateChanged(this, new RowCheckStateChangeEventArgs(row));
		}

		internal void InvalidateRow(int position)
		{
			if (!this.formatting && position >= 0 && position < this.view.Rows.Count) this.view.InvalidateRow(position);
		}

		/// <summary>The value being typed into this cell, while its editor is open.</summary>
		internal object PendingValue(GridEXRow row, GridEXColumn col, out bool pending)
		{
			pending = false;
			DataGridViewCell cell = this.view.CurrentCell;
			if (cell == null || !this.view.IsCurrentCellInEditMode || !this.view.IsCurrentCellDirty
				|| cell.RowIndex != row.Position || col.ViewColumn == null || cell.ColumnIndex != col.ViewColumn.Index) return null;
			try
			{
				object value = cell.ParseFormattedValue(cell.EditedFormattedValue, cell.InheritedStyle, null, null);
				pending = true;
				return value;
			}
			catch (FormatException)
			{
				return null;
			}
		}

		internal void DropPendingEdit(GridEXRow row, GridEXColumn col)
		{
			DataGridViewCell cell = this.view.CurrentCell;
			if (cell != null && this.view.IsCurrentCellInEditMode && cell.RowIndex == row.Position
				&& col.ViewColumn != null && cell.ColumnIndex == col.ViewColumn.Index) this.view.CancelEdit();
		}

		public object GetValue(string columnKey) { return this.GetValue(this.rootTable.Columns[columnKey]); }

		public object GetValue(GridEXColumn column)
		{
			GridEXRow row = this.GetRow();
			return row == null ? null : row.Cells[column].Value;
		}

		public void SetValue(string columnKey, object value) { this.SetValue(this.rootTable.Columns[columnKey], value); }

		public void SetValue(GridEXColumn column, object value)
		{
			GridEXRow row = this.GetRow();
			if (row != null)
			{
				row.Cells[column].Value = value;
				this.rowDirty = true;
			}
		}

		/// <summary>Position of the current row, -1 when none; setting it moves the current row.</summary>
		public int Row
		{
			get { return this.view.CurrentCell == null ? -1 : this.view.CurrentCell.RowIndex; }
			set { this.MoveTo(value, this.Col); }
		}

		/// <summary>Index (in RootTable.Columns) of the current column, -1 when none.</summary>
		public int Col
		{
			get
			{
				GridEXColumn col = this.CurrentColumn;
				return col == null ? -1 : col.Position;
			}
			set { this.MoveTo(this.Row, value); }
		}

		public GridEXColumn CurrentColumn
		{
			get { return this.view.CurrentCell == null ? null : this.ColumnAt(this.view.CurrentCell.ColumnIndex); }
		}

		private void MoveTo(int row, int col)
		{
			if (row < 0 || row >= this.view.Rows.Count) return;
			DataGridViewColumn vc = col >= 0 && col < this.rootTable.Columns.Count ? this.rootTable.Columns[col].ViewColumn : null;
			if (vc == null || !vc.Visible || vc.DataGridView != this.view)
			{
				vc = this.view.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
			}
			if (vc == null) return;
			try
			{
				this.view.CurrentCell = this.view.Rows[row].Cells[vc.Index];
			}
			catch (InvalidOperationException)
			{
			}
		}

		public GridEXSelectedItemCollection SelectedItems { get { return new GridEXSelectedItemCollection(this); } }

		internal List<int> SelectedPositions()
		{
			List<int> list = this.view.SelectedRows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Index).ToList();
			if (list.Count == 0 && this.view.CurrentCell != null && this.view.CurrentCell.RowIndex < this.RowCount) list.Add(this.view.CurrentCell.RowIndex);
			return list;
		}

		internal bool IsRowSelected(int position)
		{
			return position >= 0 && position < this.view.Rows.Count && this.view.Rows[position].Selected;
		}

		internal void SelectRow(int position, bool selected)
		{
			if (position >= 0 && position < this.view.Rows.Count) this.view.Rows[position].Selected = selected;
		}

		internal void ClearSelection() { this.view.ClearSelection(); }

		public void EnsureVisible(int row, GridEXColumn col)
		{
			try
			{
				if (row >= 0 && row < this.view.Rows.Count && !this.view.Rows[row].Displayed) this.view.FirstDisplayedScrollingRowIndex = row;
				if (col != null && col.ViewColumn != null && col.ViewColumn.Visible && !col.ViewColumn.Frozen && !col.ViewColumn.Displayed)
				{
					this.view.FirstDisplayedScrollingColumnIndex = col.ViewColumn.Index;
				}
			}
			catch (InvalidOperationException)
			{
			}
		}

		public int HorizontalScrollPosition
		{
			get { return this.view.HorizontalScrollingOffset; }
			set { this.view.HorizontalScrollingOffset = Math.Max(0, value); }
		}

		public int VerticalScrollPosition
		{
			get { return Math.Max(0, this.view.FirstDisplayedScrollingRowIndex); }
			set
			{
				if (value >= 0 && value < this.view.Rows.Count)
				{
					try { this.view.FirstDisplayedScrollingRowIndex = value; }
					catch (InvalidOperationException) { }
				}
			}
		}

		public int RowPositionFromPoint(int x, int y) { return this.view.HitTest(x, y).RowIndex; }

		public GridEXColumn ColumnFromPoint(int x, int y) { return this.ColumnAt(this.view.HitTest(x, y).ColumnIndex); }

		public GridArea HitTest(int x, int y)
		{
			switch (this.view.HitTest(x, y).Type)
			{
				case DataGridViewHitTestType.Cell: return GridArea.Cell;
				case DataGridViewHitTestType.ColumnHeader: return GridArea.ColumnHeader;
				case DataGridViewHitTestType.RowHeader: return GridArea.RowHeader;
				default: return GridArea.Nothing;
			}
		}

		#endregion

		#region Editing settings

		private bool Editable
		{
			get { return this.editMode != EditMode.EditOff && this.allowEdit != InheritableBoolean.False; }
		}

		private void ApplySettings()
		{
			if (this.initCount > 0) return;
			this.view.ReadOnly = !this.Editable;
			foreach (GridEXColumn col in this.rootTable.Columns)
			{
				if (col.ViewColumn != null && col.ViewColumn.DataGridView == this.view) col.ViewColumn.ReadOnly = col.EditType == EditType.NoEdit || !this.Editable;
			}
			if (this.HasCheckColumn && this.view.Columns.Contains(CheckColumnName)) this.view.Columns[CheckColumnName].ReadOnly = true;
			bool canAdd = this.rows != null && this.rows.AllowNew && this.boundMode == BoundMode.Bound;
			this.view.AllowUserToAddRows = canAdd && this.allowAddNew == InheritableBoolean.True && this.Editable;
			this.view.AllowUserToDeleteRows = this.allowDelete == InheritableBoolean.True;
			this.view.MultiSelect = this.selectionMode == SelectionMode.MultipleSelection;
			this.view.RowHeadersVisible = this.rowHeaders == InheritableBoolean.True;
			this.view.EditMode = this.editMode == EditMode.EditOnEnter ? DataGridViewEditMode.EditOnEnter : DataGridViewEditMode.EditOnKeystrokeOrF2;
		}

		public void BeginInit() { this.initCount++; }

		public void EndInit()
		{
			if (this.initCount > 0) this.initCount--;
			if (this.initCount == 0)
			{
				if (this.boundMode == BoundMode.Unbound) this.Bind();
				else this.RebuildColumns();
				this.ApplySettings();
			}
		}

		#endregion

		#region Custom cell editors (InitCustomEdit / EndCustomEdit)

		private void StartCustomEdit(int rowIndex, GridEXColumn col, char editChar)
		{
			if (this.customEditor != null || !this.Editable || col.ViewColumn == null) return;
			GridEXRow row = this.GetRow(rowIndex);
			if (row == null) return;
			InitCustomEditEventArgs e = new InitCustomEditEventArgs(row, col, editChar, row.Cells[col].Value);
			if (this.InitCustomEdit != null) this.InitCustomEdit(this, e);
			if (e.EditControl == null) return;
			this.customEditor = e.EditControl;
			this.customEditorParent = e.EditControl.Parent;
			this.customRow = row;
			this.customColumn = col;
			Rectangle r = this.view.GetCellDisplayRectangle(col.ViewColumn.Index, rowIndex, false);
			e.EditControl.Parent = this.view;
			e.EditControl.Bounds = new Rectangle(r.X, r.Y, r.Width, Math.Max(r.Height, e.EditControl.Height));
			e.EditControl.Visible = true;
			e.EditControl.BringToFront();
			e.EditControl.Leave += this.CustomEditor_Leave;
			e.EditControl.KeyDown += this.CustomEditor_KeyDown;
			e.EditControl.Focus();
		}

		private void CustomEditor_Leave(object sender, EventArgs e) { this.EndCustomEditing(); }

		private void CustomEditor_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
			{
				e.Handled = true;
				this.EndCustomEditing();
				this.view.Focus();
			}
			else if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				this.EndCustomEditing(false);
				this.view.Focus();
			}
		}

		private void EndCustomEditing() { this.EndCustomEditing(true); }

		/// <summary>Closes the custom editor; the handler decides (DataChanged) whether its value is stored.</summary>
		private void EndCustomEditing(bool store)
		{
			Control editor = this.customEditor;
			if (editor == null) return;
			this.customEditor = null;
			editor.Leave -= this.CustomEditor_Leave;
			editor.KeyDown -= this.CustomEditor_KeyDown;
			if (store)
			{
				EndCustomEditEventArgs e = new EndCustomEditEventArgs(this.customRow, this.customColumn, editor, this.customRow.Cells[this.customColumn].Value);
				if (this.EndCustomEdit != null) this.EndCustomEdit(this, e);
				if (e.DataChanged)
				{
					this.customRow.Cells[this.customColumn].Value = e.Value;
					this.customRow.EndEdit();
					if (this.CellUpdated != null) this.CellUpdated(this, new ColumnActionEventArgs(this.customColumn));
				}
			}
			editor.Visible = false;
			editor.Parent = this.customEditorParent;
			this.customRow = null;
			this.customColumn = null;
		}

		#endregion

		#region DataGridView events turned into grid events

		private void HookView()
		{
			GridView v = this.view;
			v.CellBeginEdit += this.View_CellBeginEdit;
			v.CellEndEdit += delegate { if (this.EditModeChanged != null) this.EditModeChanged(this, EventArgs.Empty); };
			v.CurrentCellDirtyStateChanged += this.View_CurrentCellDirtyStateChanged;
			v.CellValidating += this.View_CellValidating;
			v.CellValueChanged += this.View_CellValueChanged;
			v.CellValueNeeded += this.View_CellValueNeeded;
			v.CellValuePushed += this.View_CellValuePushed;
			v.RowValidating += this.View_RowValidating;
			v.RowValidated += delegate { this.RaiseRecordUpdated(); };
			v.UserDeletingRow += this.View_UserDeletingRow;
			v.UserDeletedRow += delegate { if (this.RecordsDeleted != null) this.RecordsDeleted(this, EventArgs.Empty); };
			v.CellDoubleClick += this.View_CellDoubleClick;
			v.SelectionChanged += delegate { if (!this.rebuilding && this.SelectionChanged != null) this.SelectionChanged(this, EventArgs.Empty); };
			v.CurrentCellChanged += delegate { if (!this.rebuilding && this.CurrentCellChanged != null) this.CurrentCellChanged(this, EventArgs.Empty); };
			v.DataError += this.View_DataError;
			v.CellToolTipTextNeeded += this.View_CellToolTipTextNeeded;
			v.CellMouseClick += this.View_CellMouseClick;
			v.EditingControlShowing += this.View_EditingControlShowing;
			v.DefaultValuesNeeded += this.View_DefaultValuesNeeded;
			v.RowPrePaint += this.View_RowPrePaint;
			v.CellFormatting += this.View_CellFormatting;
			v.CellPainting += this.View_CellPainting;
			v.Scroll += delegate { this.EndCustomEditing(); };
			v.KeyUp += (s, e) => this.OnKeyUp(e);
			v.MouseUp += (s, e) => this.OnMouseUp(e);
			v.MouseMove += (s, e) => this.OnMouseMove(e);
			v.Click += (s, e) => this.OnClick(e);
			v.DoubleClick += (s, e) => this.OnDoubleClick(e);
			v.Enter += (s, e) => this.OnEnter(e);
		}

		private void View_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			GridEXColumn col = this.ColumnAt(e.ColumnIndex);
			if (col == null) { e.Cancel = true; return; }
			if (col.EditType == EditType.Custom)
			{
				e.Cancel = true;
				this.StartCustomEdit(e.RowIndex, col, '\0');
				return;
			}
			GridEXRow row = this.GetRow(e.RowIndex);
			EditingCellEventArgs args = new EditingCellEventArgs(col, row == null ? null : row.Cells[col].Value);
			if (this.EditingCell != null) this.EditingCell(this, args);
			if (args.Cancel) { e.Cancel = true; return; }
			// Mono's view stores a cell in the data at once: the row keeps its changes until it is left (UpdatingRecord).
			DataRowView data = row == null ? null : row.DataRow as DataRowView;
			if (data != null && !data.IsNew) data.BeginEdit();
			this.PutBackRefused();
			if (this.EditModeChanged != null) this.EditModeChanged(this, EventArgs.Empty);
		}

		private void View_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			if (!this.view.IsCurrentCellDirty || this.view.CurrentCell == null) return;
			if (!this.rowDirty)
			{
				this.rowDirty = true;
				if (this.FirstChange != null) this.FirstChange(this, new RowActionEventArgs(this.GetRow(this.view.CurrentCell.RowIndex)));
			}
			DataGridViewColumn vc = this.view.Columns[this.view.CurrentCell.ColumnIndex];
			if (vc is DataGridViewCheckBoxColumn || vc is DataGridViewComboBoxColumn)
			{
				this.view.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		private void View_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			GridEXColumn col = this.ColumnAt(e.ColumnIndex);
			if (col == null || !this.view.IsCurrentCellInEditMode || !this.view.IsCurrentCellDirty || this.UpdatingCell == null) return;
			DataGridViewCell cell = this.view.Rows[e.RowIndex].Cells[e.ColumnIndex];
			object value;
			try { value = cell.ParseFormattedValue(e.FormattedValue, cell.InheritedStyle, null, null); }
			catch (FormatException) { return; }
			UpdatingCellEventArgs args = new UpdatingCellEventArgs(col, cell.Value, value);
			this.UpdatingCell(this, args);
			if (args.Cancel) e.Cancel = true;
		}

		private void View_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (this.rebuilding || e.RowIndex < 0) return;
			GridEXColumn col = this.ColumnAt(e.ColumnIndex);
			if (col == null) return;
			this.rowDirty = true;
			if (this.CellValueChanged != null) this.CellValueChanged(this, new ColumnActionEventArgs(col));
			ColumnActionEventHandler updated = this.CellUpdated;
			if (updated == null) return;
			// A typed value is stored while its editor is still open; the event follows the end of
			// that edit (a handler ending the edit itself would store the value again and again).
			if (this.IsHandleCreated && this.view.IsCurrentCellInEditMode) this.BeginInvoke((MethodInvoker)delegate { updated(this, new ColumnActionEventArgs(col)); });
			else updated(this, new ColumnActionEventArgs(col));
		}

		private void View_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			if (e.ColumnIndex < 0 || e.ColumnIndex >= this.view.Columns.Count) return;
			if (this.view.Columns[e.ColumnIndex].Name == CheckColumnName && this.view.Columns[e.ColumnIndex].Tag == null)
			{
				GridEXRow r = this.GetRow(e.RowIndex);
				e.Value = r != null && r.CheckState == RowCheckState.Checked;
				return;
			}
			GridEXColumn col = this.ColumnAt(e.ColumnIndex);
			GridEXRow row = this.GetRow(e.RowIndex);
			if (col != null && row != null) e.Value = row.Cells[col].Value;
		}

		private void View_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
		{
			GridEXColumn col = this.ColumnAt(e.ColumnIndex);
			GridEXRow row = this.GetRow(e.RowIndex);
			if (col != null && row != null) row.CellOf(col).UnboundValue = e.Value;
		}

		private void View_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (!this.RecordValid(e.RowIndex)) e.Cancel = true;
		}

		/// <summary>
		/// AddingRecord or UpdatingRecord of a changed row; false when the handler refuses it.
		/// Mono never raises RowValidating, so UpdateData (and with it leaving the row) asks too.
		/// </summary>
		private bool RecordValid(int rowIndex)
		{
			if (!this.rowDirty || this.rebuilding) return true;
			GridEXRow row = this.GetRow(rowIndex);
			CancelEventArgs args = new CancelEventArgs();
			if (row == null || row.RowType == RowType.NewRecord)
			{
				if (this.AddingRecord != null) this.AddingRecord(this, args);
			}
			else if (this.UpdatingRecord != null)
			{
				this.UpdatingRecord(this, args);
			}
			return !args.Cancel;
		}

		private void RaiseRecordUpdated()
		{
			if (!this.rowDirty) return;
			this.rowDirty = false;
			EventHandler handler = this.RecordUpdated;
			if (handler == null) return;
			// The row is stored after its validation; the event follows that.
			if (this.IsHandleCreated) this.BeginInvoke((MethodInvoker)delegate { handler(this, EventArgs.Empty); });
			else handler(this, EventArgs.Empty);
		}

		private void View_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
		{
			RowActionCancelEventArgs args = new RowActionCancelEventArgs(this.GetRow(e.Row.Index));
			if (this.DeletingRecord != null) this.DeletingRecord(this, args);
			e.Cancel = args.Cancel;
		}

		private void View_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0 && this.RowDoubleClick != null) this.RowDoubleClick(this, new RowActionEventArgs(this.GetRow(e.RowIndex)));
		}

		private void View_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			e.ThrowException = false;
			if ((e.Context & (DataGridViewDataErrorContexts.Display | DataGridViewDataErrorContexts.Formatting | DataGridViewDataErrorContexts.PreferredSize)) != 0
				&& (e.Context & DataGridViewDataErrorContexts.Commit) == 0) return;
			this.OnError(e.Exception);
			e.Cancel = true;
		}

		private void OnError(Exception ex)
		{
			ErrorEventArgs args = new ErrorEventArgs(ex);
			if (this.Error != null) this.Error(this, args);
			if (args.DisplayErrorMessage) MessageBox.Show(this.FindForm(), ex.Message, this.FindForm() == null ? "" : this.FindForm().Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void View_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
		{
			GridEXColumn col = this.ColumnAt(e.ColumnIndex);
			GridEXRow row = e.RowIndex < 0 ? null : this.GetRow(e.RowIndex);
			if (col == null || row == null) return;
			GridEXCell cell = row.FindCell(col);
			FetchCellToolTipTextEventArgs args = new FetchCellToolTipTextEventArgs(row, col, cell == null ? null : cell.ToolTipText);
			if (this.FetchCellToolTipText != null) this.FetchCellToolTipText(this, args);
			if (!string.IsNullOrEmpty(args.ToolTipText)) e.ToolTipText = args.ToolTipText;
		}

		private void View_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.Button != MouseButtons.Left) return;
			if (this.view.Columns[e.ColumnIndex].Name == CheckColumnName && this.view.Columns[e.ColumnIndex].Tag == null)
			{
				this.ToggleCheck(e.RowIndex);
				return;
			}
			GridEXColumn col = this.ColumnAt(e.ColumnIndex);
			if (col == null) return;
			Rectangle r = this.view.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
			if (col.ButtonStyle != ButtonStyle.NoButton && e.X >= r.Width - 18)
			{
				if (this.ColumnButtonClick != null) this.ColumnButtonClick(this, new ColumnActionEventArgs(col));
			}
			else if (col.EditType == EditType.Custom)
			{
				this.StartCustomEdit(e.RowIndex, col, '\0');
			}
		}

		private void View_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			if (this.hookedCombo != null)
			{
				this.hookedCombo.DropDownClosed -= this.Combo_DropDownClosed;
				this.hookedCombo.SelectionChangeCommitted -= this.Combo_SelectionChangeCommitted;
				this.hookedCombo = null;
			}
			ComboBox combo = e.Control as ComboBox;
			if (combo == null) return;
			this.hookedCombo = combo;
			this.dropDownValueSelected = false;
			combo.DropDownClosed += this.Combo_DropDownClosed;
			combo.SelectionChangeCommitted += this.Combo_SelectionChangeCommitted;
		}

		private void Combo_SelectionChangeCommitted(object sender, EventArgs e) { this.dropDownValueSelected = true; }

		private void Combo_DropDownClosed(object sender, EventArgs e)
		{
			GridEXColumn col = this.CurrentColumn;
			if (this.dropDownValueSelected) this.view.CommitEdit(DataGridViewDataErrorContexts.Commit);
			if (col != null && this.DropDownHide != null) this.DropDownHide(this, new DropDownHideEventArgs(col, this.dropDownValueSelected));
			this.dropDownValueSelected = false;
		}

		private void View_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
		{
			foreach (GridEXColumn col in this.rootTable.Columns)
			{
				if (col.DefaultValue != null && col.ViewColumn != null && col.ViewColumn.DataGridView == this.view)
				{
					e.Row.Cells[col.ViewColumn.Index].Value = col.DefaultValue;
				}
			}
		}

		/// <summary>Raises LoadingRow once per loaded row, then FormattingRow at each showing.</summary>
		private void View_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
		{
			GridEXRow row = this.GetRow(e.RowIndex);
			if (row == null) return;
			this.formatting = true;
			try
			{
				this.LoadRow(row);
				if (this.FormattingRow != null) this.FormattingRow(this, new RowLoadEventArgs(row));
			}
			finally
			{
				this.formatting = false;
			}
		}

		private void LoadRow(GridEXRow row)
		{
			if (row.Loaded || row.View == null) return;
			row.Loaded = true;
			if (this.LoadingRow != null) this.LoadingRow(this, new RowLoadEventArgs(row));
		}

		private void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			GridEXColumn col = this.ColumnAt(e.ColumnIndex);
			GridEXRow row = e.RowIndex < 0 ? null : this.GetRow(e.RowIndex);
			if (col == null || row == null) return;
			if (this.refusedRow != null && row.View != null && row.View.Row == this.refusedRow && this.refusedRow.Table.Columns.Contains(col.DataMember)) e.Value = this.refusedValues[this.refusedRow.Table.Columns[col.DataMember].Ordinal];
			bool was = this.formatting;
			this.formatting = true;
			try { this.LoadRow(row); }
			finally { this.formatting = was; }
			GridEXCell cell = row.FindCell(col);
			if (cell != null && cell.TextOverride != null && !(this.view.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn))
			{
				e.Value = cell.TextOverride;
				e.FormattingApplied = true;
			}
			else if (this.view.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn && col.ValueList.TextOf(e.Value) != null)
			{
				// Mono's value-list cell shows the value itself, not its text.
				e.Value = col.ValueList.TextOf(e.Value);
				e.FormattingApplied = true;
			}
			ApplyStyle(e.CellStyle, col.CellStyle);
			ApplyStyle(e.CellStyle, row.RowStyle);
			ApplyStyle(e.CellStyle, cell == null ? null : cell.Style);
		}

		private static void ApplyStyle(DataGridViewCellStyle target, GridEXFormatStyle style)
		{
			if (style == null) return;
			if (!style.BackColor.IsEmpty) target.BackColor = style.BackColor;
			if (!style.ForeColor.IsEmpty) target.ForeColor = style.ForeColor;
			if (style.Font != null) target.Font = style.Font;
			if (style.TextAlignment != TextAlignment.Empty) target.Alignment = ToCell(style.TextAlignment);
		}

		/// <summary>Draws a cell's image (ImageIndex/Image) and a column's ellipsis button.</summary>
		private void View_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (e.RowIndex < 0) return;
			GridEXColumn col = this.ColumnAt(e.ColumnIndex);
			if (col == null) return;
			GridEXRow row = this.GetRow(e.RowIndex);
			GridEXCell cell = row == null ? null : row.FindCell(col);
			Image image = cell == null ? null : cell.Image;
			if (image == null && cell != null && cell.ImageIndex >= 0 && this.ImageList != null && cell.ImageIndex < this.ImageList.Images.Count)
			{
				image = this.ImageList.Images[cell.ImageIndex];
			}
			// ButtonCell is drawn the same as Ellipsis, as a small button at the right edge that
			// raises ColumnButtonClick only when clicked there. In Janus, ButtonCell makes the
			// whole cell a button.
			bool button = col.ButtonStyle != ButtonStyle.NoButton;
			if (image == null && !button) return;
			e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
			Rectangle b = e.CellBounds;
			if (button)
			{
				Rectangle r = new Rectangle(b.Right - 18, b.Top + 1, 17, b.Height - 3);
				ControlPaint.DrawButton(e.Graphics, r, ButtonState.Normal);
				TextRenderer.DrawText(e.Graphics, "...", this.Font, r, SystemColors.ControlText);
				b.Width -= 18;
			}
			if (image != null)
			{
				// Only Far is honoured; Center and every other alignment draw the image at the
				// left edge, whereas Janus centres an image whose alignment is Center.
				bool far = col.CellStyle != null && col.CellStyle.ImageHorizontalAlignment == ImageHorizontalAlignment.Far;
				int y = b.Top + (b.Height - image.Height) / 2;
				e.Graphics.DrawImage(image, far ? b.Right - image.Width - 2 : b.Left + 2, y, image.Width, image.Height);
			}
			e.Handled = true;
		}

		#endregion

		#region Input passed from the inner view to the grid (and to subclasses)

		private bool RouteMouseDown(MouseEventArgs e)
		{
			this.mouseDownPassed = false;
			this.OnMouseDown(e);
			return this.mouseDownPassed;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.mouseDownPassed = true;
			base.OnMouseDown(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			this.view.Focus();
		}

		protected override void OnContextMenuStripChanged(EventArgs e)
		{
			base.OnContextMenuStripChanged(e);
			this.view.ContextMenuStrip = this.ContextMenuStrip;
		}

		/// <summary>
		/// A text cell whose empty text stores no value (DBNull); Mono's cell would parse "" as a number.
		/// An up-down column's text stores an int within its bounds (Mono never raises CellParsing).
		/// </summary>
		private sealed class TextCell : DataGridViewTextBoxCell
		{
			public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
			{
				if ("".Equals(formattedValue) && this.ValueType != typeof(string)) return cellStyle.DataSourceNullValue;
				GridEXColumn col = this.OwningColumn == null ? null : this.OwningColumn.Tag as GridEXColumn;
				int n;
				if (col != null && col.EditType == Janus.Windows.GridEX.EditType.IntegerUpDown && formattedValue != null && int.TryParse(formattedValue.ToString(), out n))
				{
					n = Math.Max(col.UpDownMinimum, Math.Min(col.UpDownMaximum, n));
					return Convert.ChangeType(n, this.ValueType == null || this.ValueType == typeof(object) ? typeof(int) : Nullable.GetUnderlyingType(this.ValueType) ?? this.ValueType);
				}
				return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
			}
		}

		/// <summary>A value-list cell that stores the value of the chosen text; Mono's cell would store the text.</summary>
		private sealed class ComboCell : DataGridViewComboBoxCell
		{
			public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
			{
				GridEXColumn col = this.OwningColumn == null ? null : this.OwningColumn.Tag as GridEXColumn;
				GridEXValueListItem item = col == null ? null : col.ValueList.Cast<GridEXValueListItem>().FirstOrDefault(i => Equals(i.Text, formattedValue));
				return item != null ? item.Value : base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
			}
		}

		/// <summary>The DataGridView inside the grid; hands mouse and keys to the grid first.</summary>
		private sealed class GridView : DataGridView
		{
			private readonly GridEX owner;

			public GridView(GridEX owner)
			{
				this.owner = owner;
				this.DoubleBuffered = true;
			}

			private static readonly System.Reflection.FieldInfo CurrentCellField = typeof(DataGridView).GetField("currentCell", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			private static readonly System.Reflection.FieldInfo CurrentCellAddressField = typeof(DataGridView).GetField("currentCellAddress", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			private static readonly System.Reflection.FieldInfo NewRowEditingField = typeof(DataGridView).GetField("new_row_editing", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			private static readonly System.Reflection.MethodInfo PrepareEditingRowMethod = typeof(DataGridView).GetMethod("PrepareEditingRow", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

			/// <summary>
			/// Mono's view adds a data row when the new row is entered. While adding, Mono kept the
			/// new row's cell as current, whose index the data row takes, so the move to the data row
			/// cancelled it and added another: the cell is let go meanwhile and set on the data row
			/// after. Mono then took the data row for the new row: a move to another of its cells
			/// cancelled it and added another (ArgumentOutOfRangeException), the end of a cell's edit
			/// moved on to a new row without a data row, and its cells showed no values. So it becomes
			/// an ordinary row with the new row below it, as in the Janus grid, and takes the grid's
			/// defaults (Mono never raises DefaultValuesNeeded); it is not changed yet.
			/// </summary>
			protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
			{
				int col = this.CurrentCell == null ? 0 : this.CurrentCell.ColumnIndex;
				CurrentCellField.SetValue(this, null);
				base.OnUserAddedRow(e);
				int row = this.NewRowIndex;
				CurrentCellField.SetValue(this, this.Rows[row].Cells[col]);
				CurrentCellAddressField.SetValue(this, new Point(col, row));
				NewRowEditingField.SetValue(this, false);
				PrepareEditingRowMethod.Invoke(this, new object[] { true, false });
				this.OnDefaultValuesNeeded(new DataGridViewRowEventArgs(this.Rows[row]));
				this.owner.rowDirty = false;
			}

			/// <summary>
			/// Leaving a changed row stores it (a row the data or the grid's AddingRecord/UpdatingRecord
			/// refuses stays current), a data row being added unchanged is dropped, as the Janus grid does.
			/// </summary>
			protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
			{
				int row = this.CurrentCell == null ? -1 : this.CurrentCell.RowIndex;
				if (rowIndex >= 0 && row >= 0 && rowIndex != row)
				{
					// Mono tells no typed change (CurrentCellDirtyStateChanged) before the edit ends.
					if (this.IsCurrentCellInEditMode && !this.EndEdit()) return false;
					if (this.owner.rowDirty)
					{
						if (!this.owner.UpdateData()) return false;
						// A refused cell of a data row being added stored it (Mono's failed EndEdit ends the current edit), so it
						// showed twice until UpdateData fetched the rows again: the row clicked below it is one up now.
						rowIndex = Math.Min(rowIndex, this.Rows.Count - 1);
					}
					else if (this.IsAdding(row))
					{
						this.DropAdded();
						if (rowIndex > row) rowIndex--;
					}
				}
				return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
			}

			/// <summary>The grid losing the focus ends the changed row or the data row being added the same way (the form's OK button takes the focus).</summary>
			protected override void OnLeave(EventArgs e)
			{
				base.OnLeave(e);
				if (this.CurrentCell == null || this.IsCurrentCellInEditMode && !this.EndEdit()) return;
				if (this.owner.rowDirty) this.owner.UpdateData();
				else if (this.IsAdding(this.CurrentCell.RowIndex)) this.DropAdded();
			}

			private bool IsAdding(int row)
			{
				DataView list = this.DataSource as DataView;
				return list != null && row >= 0 && row < list.Count && list[row].IsNew;
			}

			/// <summary>Drops the data row being added; the current cell is let go first, else Mono moves it into the new row, adding another.</summary>
			private void DropAdded()
			{
				CurrentCellField.SetValue(this, null);
				CurrentCellAddressField.SetValue(this, new Point(-1, -1));
				this.owner.CancelCurrentEdit();
			}

			/// <summary>
			/// Mono's Delete key removes the selected rows without asking (UserDeletingRow) or telling (UserDeletedRow).
			/// Escape outside a cell's edit gives back the stored values of a changed row (a refused one keeps its changes).
			/// </summary>
			protected override bool ProcessDataGridViewKey(KeyEventArgs e)
			{
				if (e.KeyData == Keys.Escape && !this.IsCurrentCellInEditMode && this.owner.rowDirty && this.CurrentCell != null && !this.IsAdding(this.CurrentCell.RowIndex))
				{
					this.owner.CancelCurrentEdit();
					return true;
				}
				if (e.KeyData != Keys.Delete || !this.AllowUserToDeleteRows || this.CurrentRow == null || this.CurrentRow.IsNewRow) return base.ProcessDataGridViewKey(e);
				DataGridViewRowCancelEventArgs args = new DataGridViewRowCancelEventArgs(this.CurrentRow);
				this.OnUserDeletingRow(args);
				if (args.Cancel || !base.ProcessDataGridViewKey(e)) return true;
				this.OnUserDeletedRow(new DataGridViewRowEventArgs(args.Row));
				return true;
			}

			protected override void OnMouseDown(MouseEventArgs e)
			{
				if (this.owner.RouteMouseDown(e)) base.OnMouseDown(e);
			}

			protected override void OnKeyDown(KeyEventArgs e)
			{
				this.owner.OnKeyDown(e);
				if (!e.Handled) base.OnKeyDown(e);
			}

			protected override void OnKeyPress(KeyPressEventArgs e)
			{
				this.owner.OnKeyPress(e);
				if (e.Handled) return;
				GridEXColumn col = this.owner.CurrentColumn;
				if (col != null && col.EditType == EditType.Custom && !char.IsControl(e.KeyChar) && this.CurrentCell != null)
				{
					e.Handled = true;
					this.owner.StartCustomEdit(this.CurrentCell.RowIndex, col, e.KeyChar);
					return;
				}
				base.OnKeyPress(e);
			}
		}

		#endregion
	}
}
