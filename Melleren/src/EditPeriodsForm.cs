/*
 * Binds a view of the document's period table, sorted by first day, to a read-only grid and moves
 * data between it and two date pickers. The pickers are shared state. They hold either a proposed
 * next period or the selected row. Add always takes whatever they show, while Change writes them
 * into the selected row. Delete also deletes the period's figure values. Refused rows arrive as a
 * ValidationException and are shown as a warning. Nothing is written until OK saves the document.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Melleren.Common;
using Melleren.Documents;
using Melleren.Facade;

namespace Melleren
{
	/// <summary>
	/// Edits the periods of a plant document: the list shows every period, the date boxes add a
	/// new one or change the selected one. The document validates each row (PeriodValidator) and
	/// refuses an invalid one. OK saves the document, Cancel rejects the changes.
	/// </summary>
	internal class EditPeriodsForm : Form
	{
		private UiPlantDocument m_Doc;
		private MellerenApplication m_App = MellerenApplication.Current;

		private GridEX grid;
		private Label lblFirstDay;
		private Label lblLastDay;
		private DateTimePicker dtFirstDay;
		private DateTimePicker dtLastDay;
		private UIButton btnAdd;
		private UIButton btnChange;
		private UIButton btnDelete;
		private UIButton btnOK;
		private UIButton btnCancel;

		public EditPeriodsForm(UiPlantDocument doc)
		{
			InitializeComponent();
			FormUtil.SetAppIcon(this);
			Util.LocalizeGrid(grid);
			m_Doc = doc;

			// The CurrentRows filter drops deleted periods from the grid at once.
			DataView view = new DataView(m_Doc.Period, null, "FirstDay", DataViewRowState.CurrentRows);
			grid.SetDataBinding(view, null);
			// Only the two dates are shown; the data columns the grid adds itself stay hidden.
			foreach (GridEXColumn col in grid.RootTable.Columns)
				col.Visible = col.Key == "FirstDay" || col.Key == "LastDay";

			bool canEdit = !m_App.Perms.ReadOnly;
			btnAdd.Enabled = canEdit;
			btnChange.Enabled = canEdit;
			btnDelete.Enabled = canEdit;
			btnOK.Enabled = canEdit;

			// Fills the pickers before the form is shown.
			ProposeNextPeriod();
			// Shown, the grid makes its first row current; the proposal stays until the user picks a row.
			Shown += delegate { ProposeNextPeriod(); };
		}

		private PlantDocumentData.PeriodRow SelectedPeriod
		{
			get
			{
				GridEXRow row = grid.GetRow();
				if (row != null && row.RowType == RowType.Record && row.DataRow is DataRowView)
					return ((DataRowView)row.DataRow).Row as PlantDocumentData.PeriodRow;
				return null;
			}
		}

		/// <summary>
		/// Offers the month after the last period (or the current month when there is none).
		/// </summary>
		private void ProposeNextPeriod()
		{
			DateTime first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			// Select skips deleted rows, and only the latest LastDay is read. With no rows the
			// loop does not run and the current month stays.
			foreach (PlantDocumentData.PeriodRow row in m_Doc.Period.Select(null, "LastDay DESC"))
			{
				first = row.LastDay.Date.AddDays(1);
				break;
			}
			dtFirstDay.Value = first;
			// A last period ending on 31 March proposes 1 to 30 April; one ending on 15 March
			// proposes 16 March to 15 April.
			dtLastDay.Value = first.AddMonths(1).AddDays(-1);
		}

		private void AddPeriod()
		{
			try
			{
				// After a successful add the proposal moves on, so repeated Adds give consecutive
				// periods.
				m_Doc.Period.AddPeriodRow(dtFirstDay.Value.Date, dtLastDay.Value.Date, null);
				grid.Refetch();
				ProposeNextPeriod();
			}
			catch (ValidationException ex)
			{
				MellerenApplication.ShowWarning(ex.Message, HelpId.NoHelpAvailiable, this);
			}
		}

		private void ChangePeriod()
		{
			PlantDocumentData.PeriodRow row = SelectedPeriod;
			if (row == null)
				return;
			try
			{
				row.BeginEdit();
				// Only the dates are taken, so a time of day in the pickers never reaches the row.
				row.FirstDay = dtFirstDay.Value.Date;
				row.LastDay = dtLastDay.Value.Date;
				row.EndEdit();
				grid.Refetch();
			}
			catch (ValidationException ex)
			{
				// Restores the dates the row had before BeginEdit.
				row.CancelEdit();
				MellerenApplication.ShowWarning(ex.Message, HelpId.NoHelpAvailiable, this);
			}
		}

		private void DeletePeriod()
		{
			PlantDocumentData.PeriodRow row = SelectedPeriod;
			if (row == null)
				return;
			string msg = String.Format("Soll der Zeitraum {0} - {1} gelöscht werden?\r\nDie berechneten Kennzahlen dieses Zeitraums werden ebenfalls gelöscht.",
				row.FirstDay.ToShortDateString(), row.LastDay.ToShortDateString());
			if (MellerenApplication.ShowYesNoQuestion(msg, MessageType.Warning, HelpId.NoHelpAvailiable, this) != DialogResult.Yes)
				return;
			// The period's figure values are deleted before the period itself, as the question
			// tells the user.
			foreach (PlantDocumentData.FigureValueRow valueRow in row.GetFigureValueRows())
				valueRow.Delete();
			row.Delete();
			grid.Refetch();
		}

		private void grid_SelectionChanged(object sender, EventArgs e)
		{
			// A null selection keeps the current proposal in the pickers.
			PlantDocumentData.PeriodRow row = SelectedPeriod;
			if (row != null)
			{
				dtFirstDay.Value = row.FirstDay;
				dtLastDay.Value = row.LastDay;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				// If Save throws, the dialog stays open and a later close rejects the period
				// changes.
				m_Doc.Save();
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Fehler beim Speichern der Zeiträume!", ex, this);
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			// Anything but a saved OK discards the edits made in this dialog.
			if (DialogResult != DialogResult.OK)
				m_Doc.Period.RejectChanges();
			base.OnClosed(e);
		}

		private void InitializeComponent()
		{
			this.grid = new GridEX();
			this.lblFirstDay = new Label();
			this.lblLastDay = new Label();
			this.dtFirstDay = new DateTimePicker();
			this.dtLastDay = new DateTimePicker();
			this.btnAdd = new UIButton();
			this.btnChange = new UIButton();
			this.btnDelete = new UIButton();
			this.btnOK = new UIButton();
			this.btnCancel = new UIButton();
			((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			this.SuspendLayout();

			GridEXColumn colFirst = new GridEXColumn("FirstDay", ColumnType.Text, EditType.NoEdit);
			colFirst.DataMember = "FirstDay";
			colFirst.Caption = "Erster Tag";
			colFirst.FormatString = "d";
			colFirst.Width = 120;
			GridEXColumn colLast = new GridEXColumn("LastDay", ColumnType.Text, EditType.NoEdit);
			colLast.DataMember = "LastDay";
			colLast.Caption = "Letzter Tag";
			colLast.FormatString = "d";
			colLast.Width = 120;
			this.grid.RootTable.Columns.Add(colFirst);
			this.grid.RootTable.Columns.Add(colLast);
			this.grid.AllowAddNew = InheritableBoolean.False;
			this.grid.AllowDelete = InheritableBoolean.False;
			this.grid.AllowEdit = InheritableBoolean.False;
			this.grid.GroupByBoxVisible = false;
			this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.grid.Location = new Point(12, 12);
			this.grid.Size = new Size(300, 240);
			this.grid.Name = "grid";
			this.grid.SelectionChanged += new EventHandler(this.grid_SelectionChanged);

			this.lblFirstDay.AutoSize = true;
			this.lblFirstDay.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.lblFirstDay.Location = new Point(12, 268);
			this.lblFirstDay.Text = "Von:";
			this.dtFirstDay.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.dtFirstDay.Format = DateTimePickerFormat.Short;
			this.dtFirstDay.Location = new Point(50, 264);
			this.dtFirstDay.Size = new Size(100, 20);

			this.lblLastDay.AutoSize = true;
			this.lblLastDay.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.lblLastDay.Location = new Point(162, 268);
			this.lblLastDay.Text = "Bis:";
			this.dtLastDay.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.dtLastDay.Format = DateTimePickerFormat.Short;
			this.dtLastDay.Location = new Point(195, 264);
			this.dtLastDay.Size = new Size(100, 20);

			this.btnAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnAdd.Location = new Point(322, 12);
			this.btnAdd.Size = new Size(90, 23);
			this.btnAdd.Text = "Hinzufügen";
			this.btnAdd.Click += delegate { AddPeriod(); };

			this.btnChange.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnChange.Location = new Point(322, 41);
			this.btnChange.Size = new Size(90, 23);
			this.btnChange.Text = "Ändern";
			this.btnChange.Click += delegate { ChangePeriod(); };

			this.btnDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnDelete.Location = new Point(322, 70);
			this.btnDelete.Size = new Size(90, 23);
			this.btnDelete.Text = "Löschen";
			this.btnDelete.Click += delegate { DeletePeriod(); };

			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Location = new Point(256, 300);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);

			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(337, 300);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Abbrechen";

			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(424, 335);
			this.Controls.Add(this.grid);
			this.Controls.Add(this.lblFirstDay);
			this.Controls.Add(this.dtFirstDay);
			this.Controls.Add(this.lblLastDay);
			this.Controls.Add(this.dtLastDay);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnChange);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Zeiträume bearbeiten";
			this.Name = "EditPeriodsForm";
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
