/*
 * Binds a view of the document's layer table, sorted by key, to a read-only grid and moves data
 * between it and the edit boxes below. Selecting a row loads it into the boxes, New empties them
 * and unlocks the key box, and Apply adds or changes a row. Which of the two Apply does depends on
 * the key box's ReadOnly flag, which ShowLayer sets. Rows the document refuses arrive as a
 * ValidationException and are shown as a warning. All edits stay in the in-memory tables until OK;
 * a failed save keeps the dialog open.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Melleren.Common;
using Melleren.Documents;
using Melleren.Facade;

namespace Melleren
{
	/// <summary>
	/// Edits the layers of a plant document: key, name, description and colour. The key of an
	/// existing layer stays fixed, since figures refer to it. The document validates each row
	/// (LayerValidator) and refuses an invalid one. OK saves the document, Cancel rejects the
	/// changes.
	/// </summary>
	internal class EditLayersForm : Form
	{
		private UiPlantDocument m_Doc;
		private MellerenApplication m_App = MellerenApplication.Current;

		private GridEX grid;
		private Label lblKey;
		private Label lblName;
		private Label lblDescription;
		private Label lblColor;
		private EditBox txtKey;
		private EditBox txtName;
		private EditBox txtDescription;
		private UIColorButton btnColor;
		private UIButton btnNew;
		private UIButton btnApply;
		private UIButton btnDelete;
		private UIButton btnOK;
		private UIButton btnCancel;

		public EditLayersForm(UiPlantDocument doc)
		{
			InitializeComponent();
			FormUtil.SetAppIcon(this);
			Util.LocalizeGrid(grid);
			m_Doc = doc;

			// The CurrentRows filter drops deleted rows from the grid at once.
			DataView view = new DataView(m_Doc.Layer, null, "LayerKey", DataViewRowState.CurrentRows);
			grid.SetDataBinding(view, null);
			// Any other column in the root table is hidden.
			foreach (GridEXColumn col in grid.RootTable.Columns)
				col.Visible = col.Key == "LayerKey" || col.Key == "Name" || col.Key == "Description";

			// Read-only users can only look; Cancel stays enabled so they can still leave.
			bool canEdit = !m_App.Perms.ReadOnly;
			btnNew.Enabled = canEdit;
			btnApply.Enabled = canEdit;
			btnDelete.Enabled = canEdit;
			btnOK.Enabled = canEdit;

			// The grid may have no current row yet; null then prepares the boxes for a new layer.
			ShowLayer(SelectedLayer);
		}

		/// <summary>
		/// Null when there is no current row, when it is not a record row, or when it is not backed
		/// by a DataRowView.
		/// </summary>
		private PlantDocumentData.LayerRow SelectedLayer
		{
			get
			{
				GridEXRow row = grid.GetRow();
				if (row != null && row.RowType == RowType.Record && row.DataRow is DataRowView)
					return ((DataRowView)row.DataRow).Row as PlantDocumentData.LayerRow;
				return null;
			}
		}

		/// <summary>
		/// Fills the edit boxes from the row; null empties them for a new layer.
		/// </summary>
		private void ShowLayer(PlantDocumentData.LayerRow row)
		{
			if (row == null)
			{
				txtKey.Text = string.Empty;
				txtKey.ReadOnly = false;
				txtName.Text = string.Empty;
				txtDescription.Text = string.Empty;
				btnColor.SelectedColor = Color.Black;
				return;
			}
			txtKey.Text = row.LayerKey;
			// Locking the key is what later tells ApplyLayer to change this row instead of adding
			// one.
			txtKey.ReadOnly = true;
			txtName.Text = row.Name;
			txtDescription.Text = row.IsDescriptionNull() ? string.Empty : row.Description;
			// The colour is kept as a packed ARGB int; for example, opaque black round-trips as
			// -16777216.
			btnColor.SelectedColor = Color.FromArgb(row.LayerColor);
		}

		private void NewLayer()
		{
			ShowLayer(null);
			txtKey.Focus();
		}

		/// <summary>
		/// Adds a layer when the key box is editable (new layer), else changes the selected one.
		/// </summary>
		private void ApplyLayer()
		{
			// An editable key box means New was pressed, so null selects the add branch.
			PlantDocumentData.LayerRow row = txtKey.ReadOnly ? SelectedLayer : null;
			string description = txtDescription.Text.Trim();
			// The document refuses only an invalid row; a name the validator warns about is stored when the user agrees.
			ValidationResult nameResult = new LayerValidator(m_Doc).IsValidName(txtName.Text.Trim());
			// Only a warning asks the user; any other level goes on and is left to the document's
			// own check.
			if (nameResult.Level == ErrorLevel.Warning && MellerenApplication.ShowYesNoQuestion(nameResult.Text + "\r\nSoll die Ebene trotzdem übernommen werden?", MessageType.Warning, HelpId.NoHelpAvailiable, this) != DialogResult.Yes)
				return;
			try
			{
				if (row == null)
				{
					// The new row stays detached until AddLayerRow, so a refused row is never in
					// the table.
					row = m_Doc.Layer.NewLayerRow();
					row.LayerKey = txtKey.Text.Trim();
					row.Name = txtName.Text.Trim();
					// An empty description is left as DBNull, not stored as an empty string.
					if (description.Length > 0)
						row.Description = description;
					row.LayerColor = btnColor.SelectedColor.ToArgb();
					m_Doc.Layer.AddLayerRow(row);
				}
				else
				{
					// If EndEdit throws, the catch cancels the edit and the old values come back.
					row.BeginEdit();
					row.Name = txtName.Text.Trim();
					if (description.Length > 0)
						row.Description = description;
					else
						row.SetDescriptionNull();
					row.LayerColor = btnColor.SelectedColor.ToArgb();
					row.EndEdit();
				}
				grid.Refetch();
				ShowLayer(row);
			}
			catch (ValidationException ex)
			{
				// A detached row was never added and has no edit to cancel.
				if (row != null && row.RowState != DataRowState.Detached)
					row.CancelEdit();
				MellerenApplication.ShowWarning(ex.Message, HelpId.NoHelpAvailiable, this);
			}
		}

		private void DeleteLayer()
		{
			PlantDocumentData.LayerRow row = SelectedLayer;
			if (row == null)
				return;
			string msg = String.Format("Soll die Ebene '{0}' gelöscht werden?\r\nDie Kennzahlen der Ebene bleiben erhalten und werden keiner Ebene mehr zugeordnet.", row.LayerKey);
			if (MellerenApplication.ShowYesNoQuestion(msg, MessageType.Warning, HelpId.NoHelpAvailiable, this) != DialogResult.Yes)
				return;
			// A row loaded from the document is only marked Deleted, so RejectChanges in OnClosed
			// can bring it back; a row added in this dialog is removed at once.
			row.Delete();
			grid.Refetch();
			ShowLayer(SelectedLayer);
		}

		private void grid_SelectionChanged(object sender, EventArgs e)
		{
			PlantDocumentData.LayerRow row = SelectedLayer;
			// A null selection leaves the boxes alone, so a new layer being typed stays.
			if (row != null)
				ShowLayer(row);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				// If Save throws, DialogResult is not OK, so a later close still rejects the
				// edits.
				m_Doc.Save();
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Fehler beim Speichern der Ebenen!", ex, this);
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			// Anything but a saved OK discards the edits made in this dialog; figures moved off a
			// deleted layer get their layer back.
			if (DialogResult != DialogResult.OK)
			{
				m_Doc.Layer.RejectChanges();
				m_Doc.Figure.RejectChanges();
			}
			base.OnClosed(e);
		}

		private static Label NewLabel(string text, int top)
		{
			Label label = new Label();
			// Labels and boxes are bottom-anchored so they stay under the grid when it grows.
			label.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			label.AutoSize = true;
			label.Location = new Point(12, top + 3);
			label.Text = text;
			return label;
		}

		private static EditBox NewBox(int top)
		{
			EditBox box = new EditBox();
			box.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			box.Location = new Point(100, top);
			box.Size = new Size(212, 20);
			return box;
		}

		private void InitializeComponent()
		{
			this.grid = new GridEX();
			this.lblKey = NewLabel("Kennung:", 230);
			this.lblName = NewLabel("Name:", 256);
			this.lblDescription = NewLabel("Beschreibung:", 282);
			this.lblColor = NewLabel("Farbe:", 308);
			this.txtKey = NewBox(230);
			this.txtName = NewBox(256);
			this.txtDescription = NewBox(282);
			this.btnColor = new UIColorButton();
			this.btnNew = new UIButton();
			this.btnApply = new UIButton();
			this.btnDelete = new UIButton();
			this.btnOK = new UIButton();
			this.btnCancel = new UIButton();
			((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			this.SuspendLayout();

			string[] keys = { "LayerKey", "Name", "Description" };
			string[] captions = { "Kennung", "Name", "Beschreibung" };
			for (int i = 0; i < keys.Length; i++)
			{
				GridEXColumn col = new GridEXColumn(keys[i], ColumnType.Text, EditType.NoEdit);
				col.DataMember = keys[i];
				col.Caption = captions[i];
				col.Width = 95;
				this.grid.RootTable.Columns.Add(col);
			}
			this.grid.AllowAddNew = InheritableBoolean.False;
			this.grid.AllowDelete = InheritableBoolean.False;
			this.grid.AllowEdit = InheritableBoolean.False;
			this.grid.GroupByBoxVisible = false;
			this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.grid.Location = new Point(12, 12);
			this.grid.Size = new Size(300, 205);
			this.grid.Name = "grid";
			this.grid.SelectionChanged += new EventHandler(this.grid_SelectionChanged);

			this.txtKey.Name = "txtKey";
			this.txtName.Name = "txtName";
			this.txtDescription.Name = "txtDescription";

			this.btnColor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnColor.Location = new Point(100, 308);
			this.btnColor.Size = new Size(80, 23);
			this.btnColor.Name = "btnColor";

			this.btnNew.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnNew.Location = new Point(322, 12);
			this.btnNew.Size = new Size(90, 23);
			this.btnNew.Text = "Neu";
			this.btnNew.Click += delegate { NewLayer(); };

			this.btnApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnApply.Location = new Point(322, 308);
			this.btnApply.Size = new Size(90, 23);
			this.btnApply.Text = "Übernehmen";
			this.btnApply.Click += delegate { ApplyLayer(); };

			this.btnDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnDelete.Location = new Point(322, 41);
			this.btnDelete.Size = new Size(90, 23);
			this.btnDelete.Text = "Löschen";
			this.btnDelete.Click += delegate { DeleteLayer(); };

			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Location = new Point(256, 345);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);

			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(337, 345);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Abbrechen";

			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(424, 380);
			this.Controls.Add(this.grid);
			this.Controls.Add(this.lblKey);
			this.Controls.Add(this.txtKey);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.lblColor);
			this.Controls.Add(this.btnColor);
			this.Controls.Add(this.btnNew);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Ebenen bearbeiten";
			this.Name = "EditLayersForm";
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
