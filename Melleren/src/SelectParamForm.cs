/*
 * Dialog that lets the user choose one parameter row of a plant document. A DataView sorted by
 * ParamKey feeds the grid. Each change of the search text rebuilds the view's row filter and
 * refetches the grid. Accept takes the grid's current record as the result, and the dialog closes
 * with OK only when a record row is current.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Melleren.Common;

namespace Melleren
{
	/// <summary>
	/// Picks a parameter of the document. The search box filters by key or name (wildcards * and
	/// ?); OK or a double click takes the current row as SelectedRow.
	/// </summary>
	internal class SelectParamForm : Form
	{
		private PlantDocumentData m_Doc;
		private DataView m_View;
		private PlantDocumentData.ParamRow m_SelectedRow;

		private Label lblSearch;
		private EditBox txtSearch;
		private GridEX grid;
		private UIButton btnOK;
		private UIButton btnCancel;

		public SelectParamForm(PlantDocumentData doc)
		{
			InitializeComponent();
			FormUtil.SetAppIcon(this);
			Util.LocalizeGrid(grid);
			m_Doc = doc;
			m_View = new DataView(m_Doc.Param, null, "ParamKey", DataViewRowState.CurrentRows);
			grid.SetDataBinding(m_View, null);
			foreach (GridEXColumn col in grid.RootTable.Columns)
				col.Visible = col.Key == "ParamKey" || col.Key == "Name" || col.Key == "ParamUnit";
		}

		/// <summary>
		/// The chosen parameter; null when the dialog was cancelled or no row was current.
		/// </summary>
		public PlantDocumentData.ParamRow SelectedRow
		{
			get { return m_SelectedRow; }
		}

		private PlantDocumentData.ParamRow CurrentParam
		{
			get
			{
				GridEXRow row = grid.GetRow();
				if (row != null && row.RowType == RowType.Record && row.DataRow is DataRowView)
					return ((DataRowView)row.DataRow).Row as PlantDocumentData.ParamRow;
				return null;
			}
		}

		private void ApplyFilter()
		{
			string expr = txtSearch.Text.Trim();
			if (expr.Length == 0)
			{
				m_View.RowFilter = string.Empty;
			}
			else
			{
				// Without wildcards the text is searched anywhere in key or name.
				if (expr.IndexOf('*') < 0 && expr.IndexOf('?') < 0)
					expr = "*" + expr + "*";
				// Doubling the quote keeps the text inside the string literal, [ is put in
				// brackets, and ? and * are turned into _ and %. Example: Temp becomes *Temp* and
				// then %Temp%.
				string like = expr.Replace("'", "''").Replace("[", "[[]").Replace("?", "_").Replace("*", "%");
				m_View.RowFilter = string.Format("ParamKey LIKE '{0}' OR Name LIKE '{0}'", like);
			}
			grid.Refetch();
		}

		private void Accept()
		{
			m_SelectedRow = CurrentParam;
			// With no record row current, for example when the filter leaves the list empty, the
			// dialog stays open and SelectedRow stays null.
			if (m_SelectedRow == null)
				return;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			this.lblSearch = new Label();
			this.txtSearch = new EditBox();
			this.grid = new GridEX();
			this.btnOK = new UIButton();
			this.btnCancel = new UIButton();
			((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			this.SuspendLayout();

			this.lblSearch.AutoSize = true;
			this.lblSearch.Location = new Point(12, 15);
			this.lblSearch.Text = "Suchen:";

			this.txtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtSearch.Location = new Point(70, 12);
			this.txtSearch.Size = new Size(342, 20);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.TextChanged += delegate { ApplyFilter(); };

			string[] keys = { "ParamKey", "Name", "ParamUnit" };
			string[] captions = { "Kennung", "Name", "Einheit" };
			int[] widths = { 110, 220, 60 };
			for (int i = 0; i < keys.Length; i++)
			{
				GridEXColumn col = new GridEXColumn(keys[i], ColumnType.Text, EditType.NoEdit);
				col.DataMember = keys[i];
				col.Caption = captions[i];
				col.Width = widths[i];
				this.grid.RootTable.Columns.Add(col);
			}
			this.grid.AllowAddNew = InheritableBoolean.False;
			this.grid.AllowDelete = InheritableBoolean.False;
			this.grid.AllowEdit = InheritableBoolean.False;
			this.grid.GroupByBoxVisible = false;
			this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.grid.Location = new Point(12, 40);
			this.grid.Size = new Size(400, 300);
			this.grid.Name = "grid";
			this.grid.RowDoubleClick += delegate { Accept(); };

			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Location = new Point(256, 350);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += delegate { Accept(); };

			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(337, 350);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Abbrechen";

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(424, 385);
			this.Controls.Add(this.lblSearch);
			this.Controls.Add(this.txtSearch);
			this.Controls.Add(this.grid);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Parameter auswählen";
			this.Name = "SelectParamForm";
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
