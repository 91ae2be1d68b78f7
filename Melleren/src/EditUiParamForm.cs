/*
 * A modal dialog that edits how the parameters of a plant document are assigned to UI parameter
 * groups, and edits those groups. On the first tab, the left grid lists active parameters,
 * filtered by module. The right grid lists the chosen group's UiParam rows in Position order.
 * Insert, remove and move change the document's UiParam rows directly and then rebuild both
 * unbound grids from the document. The second tab binds a grid straight to the UiParamGroup table,
 * and its row events refill the group combo. OK saves the document after a confirmation, and every
 * close unsubscribes the events and rolls back pending changes in the two UI tables.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using Melleren.Common;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Properties;

using Janus.Windows.GridEX;
using Janus.Windows.EditControls;
using Janus.Windows.UI.Tab;

namespace Melleren
{
	/// <summary>
	/// Expects a non-null document; every grid, combo and validator reads from or writes to it.
	/// </summary>
	internal class EditUiParamForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Value of the "[Alle Module]" combo item; RefreshParamsGrid compares the selection
		/// against it to drop the module condition from its filter.
		/// </summary>
		private const string ShowAllKey = "\0";
		private const string NoParamFilter = "ParamGroupKey IS NULL";
		private const string ParamSort = "Position";
		private const string UiParamSort = "Position";

		/// <summary>
		/// Shared state of the whole form: the tables edited here live in this document, and the
		/// grids only mirror them.
		/// </summary>
		private UiPlantDocument doc;
		/// <summary>
		/// Column handles resolved once in InitControls by their layout keys, then used to read and
		/// write cells in the unbound grids.
		/// </summary>
		private GridEXColumn colParamKey;
		private GridEXColumn colParamName;
		private GridEXColumn colCalcValue;
		private GridEXColumn colMandatory;
		private GridEXColumn colUiParamPosition;
		private GridEXColumn colUiParamKey;
		private GridEXColumn colUiParamName;
		private GridEXColumn colGrpPosition;
		private GridEXColumn colGrpUiParamGroupKey;
		private GridEXColumn colGrpName;
		private GridEXColumn colGrpIsActive;
		/// <summary>
		/// Checks group key, name, position and key uniqueness against this document before a group
		/// grid row is committed.
		/// </summary>
		private UiParamGroupValidator grpValidator;
		private System.ComponentModel.IContainer components = null;
		private UIButton btnCancel;
		private UIButton btnOK;
		private UITab tabStrip;
		private UITabPage uiTabPage1;
		private UITabPage uiTabPage2;
		private System.Windows.Forms.Label lblParamGroup;
		private UIComboBox cboUiParamGroup;
		private System.Windows.Forms.Label lblUiParamGroup;
		private UIComboBox cboParamGroup;
		private GridEX gridParam;
		private UIButton btnRemove;
		private UIButton btnInsert;
		private UIButton btnUp;
		private UIButton btnDown;
		private GridEX gridUiParam;
		private TableLayoutPanel tableLayoutPanel1;
		private Panel panel2;
		private Panel panel3;
		private UICheckBox chkShowAssignedParams;
		private GridEX gridGroups;
		private UIButton btnDefault;
		private UIGroupBox uiGroupBox1;
		private UIGroupBox uiGroupBox2;
		private UIGroupBox uiGroupBox3;
		private UIGroupBox uiGroupBox4;
		private UIGroupBox uiGroupBox5;
		private MellerenApplication app = MellerenApplication.Current;

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="doc">Dokument mit zu editierenden UI-Parameter</param>
		internal EditUiParamForm(UiPlantDocument doc)
		{
			// InitializeComponent must run first because InitControls looks up columns in the grid
			// layouts created here.
			InitializeComponent();
			FormUtil.SetAppIcon(this);

			this.doc = doc;
			this.grpValidator = new UiParamGroupValidator(doc);
			SubscribeEvents();
			InitControls();
		}

		private void SubscribeEvents()
		{
			// Each add or edit of a group row on the second tab refills the UI group combo, so new
			// or renamed groups appear there at once.
			this.doc.UiParamGroup.RowChanged += new DataRowChangeEventHandler(UiParamGroup_RowChanged);
			this.doc.UiParamGroup.RowDeleted += new DataRowChangeEventHandler(UiParamGroup_RowDeleted);
		}

		private void UnSubscribeEvents()
		{
			// Removing with a new delegate works because delegate equality compares the target and
			// the method.
			this.doc.UiParamGroup.RowChanged -= new DataRowChangeEventHandler(UiParamGroup_RowChanged);
			this.doc.UiParamGroup.RowDeleted -= new DataRowChangeEventHandler(UiParamGroup_RowDeleted);
		}

		/// <summary>
		/// Steuerelemente initialisieren
		/// </summary>
		private void InitControls()
		{
			this.colParamKey = gridParam.RootTable.Columns["ParamKey"];
			this.colParamName = gridParam.RootTable.Columns["Name"];
			this.colCalcValue = gridParam.RootTable.Columns["CalcValue"];
			this.colMandatory = gridParam.RootTable.Columns["Mandatory"];
			this.colUiParamKey = gridUiParam.RootTable.Columns["ParamKey"];
			this.colUiParamName = gridUiParam.RootTable.Columns["Name"];
			this.colUiParamPosition = gridUiParam.RootTable.Columns["Position"];
			this.colGrpPosition = gridGroups.RootTable.Columns["Position"];
			this.colGrpUiParamGroupKey = gridGroups.RootTable.Columns["UiParamGroupKey"];
			this.colGrpName = gridGroups.RootTable.Columns["Name"];
			this.colGrpIsActive = gridGroups.RootTable.Columns["IsActive"];
			
			// These defaults fill a new row in the group grid; the fixed default key must still
			// pass the uniqueness check in ValidateGroupInput before the row is added.
			this.colGrpPosition.DefaultValue = 0;
			this.colGrpName.DefaultValue = StringResources.NewUiGroupName;
			this.colGrpUiParamGroupKey.DefaultValue = StringResources.NewUiParamGroupKey;
			this.colGrpIsActive.DefaultValue = true;

			// Selecting an item while filling a combo raises its SelectedValueChanged handler, and
			// that is how both grids get their first rows.
			PopulateParamGroupCombo();
			PopulateUiParamGroupCombo();
			BindGroupGrid();
		}

		private void PopulateParamGroupCombo()
		{
			// The previous selection is kept so the rebuilt list can reselect the same module.
			// Clearing the selection first makes the restore count as a change, so the grid
			// reloads even when the same key comes back.
			object groupKey = this.cboParamGroup.SelectedValue;
			this.cboParamGroup.SelectedValue = null;

			this.cboParamGroup.Items.Clear();
			// Added first, so with no earlier selection the all-modules item is the one chosen.
			this.cboParamGroup.Items.Add("[Alle Module]", ShowAllKey);

			string filter = "IsActive = 1";
			// Only active modules are listed, ordered by key; the item shows the name and carries
			// the key as its value.
			foreach (PlantDocumentData.ParamGroupRow row in this.doc.ParamGroup.Select(filter, "ParamGroupKey"))
				this.cboParamGroup.Items.Add(row.Name, row.ParamGroupKey);

			if (this.cboParamGroup.Items.Contains(groupKey))
				this.cboParamGroup.SelectedValue = groupKey;
			else if (this.cboParamGroup.Items.Count > 0)
				this.cboParamGroup.SelectedIndex = 0;
			else
			{
				this.cboParamGroup.SelectedValue = null;
				this.cboParamGroup.Text = null;
			}
		}

		private void PopulateUiParamGroupCombo()
		{
			// Same rebuild-and-restore pattern as the module combo, but ordered by group Position
			// and with no all entry.
			object groupKey = this.cboUiParamGroup.SelectedValue;
			this.cboUiParamGroup.SelectedValue = null;

			this.cboUiParamGroup.Items.Clear();
			string filter = "IsActive = 1";
			foreach (PlantDocumentData.UiParamGroupRow row in this.doc.UiParamGroup.Select(filter, "Position"))
				this.cboUiParamGroup.Items.Add(row.Name, row.UiParamGroupKey);

			if (this.cboUiParamGroup.Items.Contains(groupKey))
				this.cboUiParamGroup.SelectedValue = groupKey;
			else if (this.cboUiParamGroup.Items.Count > 0)
				this.cboUiParamGroup.SelectedIndex = 0;
			else
			{
				// With no active groups, nothing is selected, so RefreshUiParamsGrid leaves the
				// right grid empty.
				this.cboUiParamGroup.SelectedValue = null;
				this.cboUiParamGroup.Text = null;
			}
		}

		/// <summary>
		/// Parameterliste aktualisieren
		/// Alle aktiven Parameter nachladen
		/// </summary>
		private void RefreshParamsGrid()
		{
			// Cleared before the type check, so a missing selection leaves an empty grid instead
			// of stale rows.
			this.gridParam.ClearItems();
			if (!(this.cboParamGroup.SelectedValue is string)) return;
			string paramGroupKey = (string)this.cboParamGroup.SelectedValue;
			string filter;
			// Example: the all item gives "IsActive = 1"; a module key M1 gives "IsActive = 1 AND
			// ParamGroupKey = 'M1'". Both are sorted by Position.
			if (paramGroupKey == ShowAllKey)
				filter = string.Format("IsActive = 1");
			else
				filter = string.Format("IsActive = 1 AND ParamGroupKey = '{0}'", paramGroupKey);
			foreach (Melleren.Common.PlantDocumentData.ParamRow row in doc.Param.Select(filter, "Position"))
			{
				// With the box unchecked, a parameter assigned to any UI group is hidden, not only
				// one assigned to the selected group.
				if (this.chkShowAssignedParams.Checked || !IsAssignedToUiParamGroup(row.ParamKey))
					AddParamGridRow(row);
			}
		}

		/// <summary>
		/// Ermittelt ob der Parameter bereits in einer UI-Gruppe zugeordnet ist
		/// </summary>
		/// <param name="paramKey"></param>
		/// <returns></returns>
		private bool IsAssignedToUiParamGroup(string paramKey)
		{
			// Matches UiParam rows of every group, whatever their IsActive value, and runs one
			// table select per listed parameter.
			string filter = "ParamKey = '" + paramKey + "'";
			return this.doc.UiParam.Select(filter).Length > 0;
		}

		/// <summary>
		/// Neue Zeile mit Parameter in Grid einfügen
		/// </summary>
		/// <param name="row"></param>
		private void AddParamGridRow(PlantDocumentData.ParamRow row)
		{
			// The grid is unbound, so each row is built cell by cell; CalcValue shows the result
			// of IsCalculatedValue, not a stored field.
			GridEXRow gridRow = gridParam.AddItem();
			gridRow.BeginEdit();
			gridRow.Cells[colParamKey].Value = row.ParamKey;
			gridRow.Cells[colParamName].Value = row.Name;
			gridRow.Cells[colCalcValue].Value = row.IsCalculatedValue();
			gridRow.Cells[colMandatory].Value = row.IsMandatory;
			gridRow.EndEdit();
		}

		/// <summary>
		/// UI-Parameter aller UI-Ansichten nachladen
		/// </summary>
		private void RefreshUiParamsGrid()
		{
			// The grid is rebuilt from the document on every call, so its row order always follows
			// the sorted UiParam rows.
			this.gridUiParam.ClearItems();
			if (!(cboUiParamGroup.SelectedValue is string)) return;
			string uiGroupKey = (string)this.cboUiParamGroup.SelectedValue;
			string filter = string.Format("UiParamGroupKey = '{0}'", uiGroupKey);
			// Renumbers the group's rows to 1..n in sorted order and writes them back to the
			// document. Example: positions 2, 5, 9 become 1, 2, 3. This keeps grid index i equal
			// to Position i+1, which the move and insert code relies on.
			int position = 1;
			foreach (PlantDocumentData.UiParamRow row in doc.UiParam.Select(filter, "Position"))
			{
				// Positionierung der Daten neu setzen
				row.Position = position++;
				AddUiParamGridRow(row);
			}
		}

		/// <summary>
		/// Neue Zeile mit UI-Parameter in Grid einfügen
		/// </summary>
		/// <param name="row"></param>
		private void AddUiParamGridRow(PlantDocumentData.UiParamRow row)
		{
			GridEXRow gridRow = gridUiParam.AddItem();
			gridRow.BeginEdit();
			gridRow.Cells[colUiParamKey].Value = row.ParamKey;
			// Reads the name through the row's parent Param row, so each UiParam row needs a
			// matching parameter row.
			gridRow.Cells[colUiParamName].Value = row.ParamRow.Name;
			gridRow.Cells[colUiParamPosition].Value = row.Position;
			gridRow.EndEdit();
		}

		/// <summary>
		/// Selektierte Parameter der UI-Parameterliste hinzufügen
		/// </summary>
		private void InsertSelectedParams()
		{
			// Returns without any change when no UI group is selected.
			if (!(this.cboUiParamGroup.SelectedValue is string)) return;
			string uiGroupKey = (string)this.cboUiParamGroup.SelectedValue;
			// Already excludes parameters that are in this group, so an insert never duplicates a
			// key within a group.
			List<string> keys = GetSelectedParamKeys(uiGroupKey);
			// Example: group positions 1..4, current grid row index 1 and two new keys give an
			// insert position of 3. The loop keeps rows 0 and 1 at 1 and 2, shifts rows 2 and 3 to
			// 5 and 6, and the new rows take 3 and 4.
			int position = GetInsertPosition();
			PlantDocumentData.UiParamRow[] rows = (PlantDocumentData.UiParamRow[])this.doc.UiParam.Select("UiParamGroupKey = '" + uiGroupKey + "'", "Position");

			// Vor einfügen der Parameter Position bestehender Parameter aktualisieren
			for (int i = 0; i < rows.Length; i++)
			{
				// Reihenfolge der bestehenden Parameter aktualisieren
				if ((i + 1) < position)
				{
					// This assumes the positions are contiguous from 1, which the last
					// RefreshUiParamsGrid call ensured.
					rows[i].Position = (i + 1);
				}
				else
				{
					rows[i].Position = (i + 1 + keys.Count);
				}
			}

			// Neue Parameter an Position einfügen
			foreach (string key in keys)
			{
				Melleren.Common.PlantDocumentData.UiParamRow row = doc.UiParam.NewUiParamRow();
				row.ParamKey = key;
				row.UiParamGroupKey = uiGroupKey;
				row.Position = position++;
				row.IsActive = true;
				doc.UiParam.AddUiParamRow(row);
			}

			// Dokument und Grids neu einlesen
			RefreshParamsGrid();
			// The parameter grid is rebuilt first, so newly assigned parameters drop out of the
			// left list when assigned ones are hidden.
			RefreshUiParamsGrid();

			// Neu Eingefügte Paramter selektieren
			SelectUiParamKeys(keys);
		}

		/// <summary>
		/// Aktuell selektierte Parameter ermitteln, die nicht in einer UI-Parametergruppe enthalten sind.
		/// </summary>
		/// <param name="uiGroupKey"></param>
		/// <returns></returns>
		private List<string> GetSelectedParamKeys(string uiGroupKey)
		{
			// Collects the selected record rows whose parameter has no UiParam row in this group;
			// header and group rows are skipped.
			List<string> keys = new List<string>();
			foreach (GridEXSelectedItem item in this.gridParam.SelectedItems)
			{
				if (item.RowType == RowType.Record)
				{
					string paramKey = (string)item.GetRow().Cells[colParamKey].Value;
					if (this.doc.UiParam.FindByKeys(paramKey, uiGroupKey) == null)
						keys.Add(paramKey);
				}
			}
			return keys;
		}

		/// <summary>
		/// Parameterschlüssel im Grid selektieren.
		/// </summary>
		/// <param name="keys"></param>
		private void SelectUiParamKeys(List<string> keys)
		{
			// Grid row Position is the row's index in the grid; matching record rows are added to
			// the selection unless already selected.
			foreach (GridEXRow row in this.gridUiParam.GetRows())
			{
				if (row.RowType == RowType.Record)
				{
					if (keys.Contains((string)row.Cells[this.colUiParamKey].Value) && !row.Selected)
						this.gridUiParam.SelectedItems.Add(row.Position);
				}
			}
		}

		private int GetInsertPosition()
		{
			// The grid Position is zero-based, so +2 turns it into the 1-based Position just after
			// the current row. With no current record the new rows are appended after the last
			// one.
			GridEXRow row = this.gridUiParam.GetRow();
			if (row != null && row.RowType == RowType.Record)
				return row.Position + 2;
			else
				return this.gridUiParam.RowCount + 1;
		}

		/// <summary>
		/// Selektierte Parameter der UI-Parameterliste entfernen, nicht aber löschen
		/// </summary>
		private void RemoveSelectedParams()
		{
			// The grid is unbound, so deleting document rows does not change the selection being
			// walked; the grid is rebuilt afterwards, and the renumbering closes the gap.
			if (!(this.cboUiParamGroup.SelectedValue is string)) return;
			string uiGroupKey = (string)this.cboUiParamGroup.SelectedValue;
			foreach (GridEXSelectedItem item in this.gridUiParam.SelectedItems)
			{
				if (item.RowType == RowType.Record)
				{
					string paramKey = (string)item.GetRow().Cells[colUiParamKey].Value;
					PlantDocumentData.UiParamRow uiRow = this.doc.UiParam.FindByKeys(paramKey, uiGroupKey);
					// Delete only marks the row, so the rollback in RejectChanges can restore it
					// if the dialog is not saved.
					if (uiRow != null)
						uiRow.Delete();
				}
			}

			// Dokument und Grids neu einlesen
			RefreshParamsGrid();
			RefreshUiParamsGrid();
		}

		/// <summary>
		/// Gewählten Parametern um eine Position hinaufschieben.
		/// </summary>
		private void MoveUp()
		{
			if (!(this.cboUiParamGroup.SelectedValue is string)) return;
			// Moves only the current row. Its grid index doubles as an index into the sorted rows
			// because of the renumbering invariant.
			GridEXRow row = this.gridUiParam.GetRow();
			if (row == null || row.RowType != RowType.Record) return;
			int position = row.Position;
			// Index 0 is already the top row and has no row above it to swap with.
			if (position < 1) return;

			string rowFilter = string.Format("UiParamGroupKey = '{0}'", this.cboUiParamGroup.SelectedValue);
			PlantDocumentData.UiParamRow[] rows = (PlantDocumentData.UiParamRow[])this.doc.UiParam.Select(rowFilter, UiParamSort);
			if (rows.Length < position + 1) return;

			// Example: index 2 swaps Position 3 with the Position 2 of index 1. After the refresh,
			// the current row is set to index 1 so it follows the moved parameter.
			int temp = rows[position].Position;
			rows[position].Position = rows[position - 1].Position;
			rows[position - 1].Position = temp;

			RefreshUiParamsGrid();
			this.gridUiParam.Row = position - 1;
		}

		/// <summary>
		/// Gewählten Parametern um eine Position hinunterschieben.
		/// </summary>
		private void MoveDown()
		{
			if (!(this.cboUiParamGroup.SelectedValue is string)) return;
			GridEXRow row = this.gridUiParam.GetRow();
			if (row == null || row.RowType != RowType.Record) return;

			int position = row.Position;

			string rowFilter = string.Format("UiParamGroupKey = '{0}'", this.cboUiParamGroup.SelectedValue);
			PlantDocumentData.UiParamRow[] rows = (PlantDocumentData.UiParamRow[])this.doc.UiParam.Select(rowFilter, UiParamSort);
			// Needs a row at position + 1 to swap with, so the last row cannot move down.
			if (rows.Length < position + 2) return;

			int temp = rows[position].Position;
			rows[position].Position = rows[position + 1].Position;
			rows[position + 1].Position = temp;

			RefreshUiParamsGrid();
			this.gridUiParam.Row = position + 1;
		}

		/// <summary>
		/// Diese Methode überprüft ob mindestens einer der selektierten Parameter
		/// noch nicht in der gewählten Parametergruppe ist.
		/// </summary>
		/// <returns></returns>
		private bool IsOneParamNotInUiGroup()
		{
			// Returns true at the first selected record not yet in the chosen group, and false
			// when no group is selected or none qualifies.
			if (!(this.cboUiParamGroup.SelectedValue is string)) return false;
			string uiGroupKey = (string)this.cboUiParamGroup.SelectedValue;
			foreach (GridEXSelectedItem item in this.gridParam.SelectedItems)
			{
				if (item.RowType == RowType.Record)
				{
					string paramKey = (string)item.GetRow().Cells[colParamKey].Value;
					if (this.doc.UiParam.FindByKeys(paramKey, uiGroupKey) == null) return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Buttons der Parameterliste je nach Selektierung aktivieren oder deaktivieren
		/// </summary>
		private void UpdateParamGridButtons()
		{
			// Insert is enabled only when it would add at least one parameter.
			btnInsert.Enabled = IsOneParamNotInUiGroup();
		}

		/// <summary>
		/// Buttons der UI-Parameterliste je nach Selektierung aktivieren oder deaktivieren
		/// </summary>
		private void UpdateUiParamGridButtons()
		{
			// Up and down need exactly one selected row. Example: with 5 rows, index 0 disables up
			// and index 4 disables down.
			this.btnRemove.Enabled = this.gridUiParam.SelectedItems.Count > 0;
			if (this.gridUiParam.SelectedItems.Count == 1)
			{
				int position = this.gridUiParam.SelectedItems[0].Position;
				this.btnUp.Enabled = (position > 0);
				this.btnDown.Enabled = (position < (this.gridUiParam.RowCount - 1));
			}
			else
			{
				this.btnUp.Enabled = false;
				this.btnDown.Enabled = false;
			}
		}

		/// <summary>
		/// Setzt die UI-Parameterznordung auf die Standardwerte
		/// </summary>
		private void ResetToDefaults()
		{
			// Nothing changes unless the user confirms with OK.
			if (!PromptResetDefaults()) return;

			// Zuweisung rücksetzen
			UiParamSetup setup = new UiParamSetup(doc);
			setup.ResetToDefaults();

			// UI initialisieren
			PopulateParamGroupCombo();
			PopulateUiParamGroupCombo();
		}

		/// <summary>
		/// Fragt vor der Rücksetzung der UI-Parameterzuordnung auf Standardwerte ab
		/// ob diese wirklich war sein soll.
		/// </summary>
		private bool PromptResetDefaults()
		{
			if (MellerenApplication.ShowOKCancelQuestion(StringResources.MsgResetUiParam, HelpId.NoHelpAvailiable) == DialogResult.OK)
				return true;
			else return false;
		}

		/// <summary>
		/// Fragt das Speichern des Dokument ab und gibt true zurück wenn gespeichert werden soll.
		/// </summary>
		/// <returns></returns>
		private bool PromptSaveDocument()
		{
			if (MellerenApplication.ShowOKCancelQuestion(StringResources.MsgSavePlantDoc, HelpId.NoHelpAvailiable) == DialogResult.OK)
				return true;
			else return false;
		}

		private RB13Data LoadRB13Template()
		{
			// Returns the application's RB13 template object as held by the current application
			// instance.
			return this.app.RB13Template;
		}

		/// <summary>
		/// Bestätigung der Dialogeingaben
		/// Speichert das Dokument.
		/// </summary>
		private void Apply()
		{
			// Called only from btnOK_Click after the user confirms the save.
			doc.Save();
		}

		/// <summary>
		/// Abweisung des Dialogs und Zurücksetzen aller Änderungen
		/// </summary>
		private void RejectChanges()
		{
			// Rolls back only the UI group and UI assignment tables, the two tables this form
			// edits.
			try
			{
				// Validierungen deaktivieren. Ansonsten kann es beim RejectChanges
				// zu Ausnamen kommen, wenn Felder null enthalten.
				doc.EnforceConstraints = false;
				doc.EnableValidation = false;
				
				// RB13-Parameter werden nicht geändert.
				doc.UiParamGroup.RejectChanges();
				doc.UiParam.RejectChanges();
			}
			finally
			{
				// Validierung wieder aktivieren
				doc.EnableValidation = true;
				doc.EnforceConstraints = true;
			}
		}

		// --------------------------------------------------------------------
		// Ereignisverarbeitung
		// --------------------------------------------------------------------

		private void cboParamGroup_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// Every UI handler below shows errors in the application's exception dialog, so no
			// exception leaves an event handler.
			try
			{
				RefreshParamsGrid();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException(StringResources.ExCommonTitle, ex);
			}
		}

		private void btnInsert_Click(object sender, System.EventArgs e)
		{
			try
			{
				InsertSelectedParams();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException(StringResources.ExCommonTitle, ex);
			}
		}

		private void cboUiParamGroup_SelectedValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				RefreshUiParamsGrid();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException(StringResources.ExCommonTitle, ex);
			}
		}

		private void btnUp_Click(object sender, System.EventArgs e)
		{
			try
			{
				MoveUp();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException(StringResources.ExCommonTitle, ex);
			}
		}

		private void btnDown_Click(object sender, System.EventArgs e)
		{
			try
			{
				MoveDown();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException(StringResources.ExCommonTitle, ex);
			}
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			try
			{
				RemoveSelectedParams();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException(StringResources.ExCommonTitle, ex);
			}
		}

		private void gridParam_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				UpdateParamGridButtons();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException(StringResources.ExCommonTitle, ex);
			}
		}

		private void gridUiParam_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				UpdateUiParamGridButtons();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException(StringResources.ExCommonTitle, ex);
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Cancelling the save prompt leaves the dialog open with all edits in place.
				if (PromptSaveDocument())
				{
					Apply();
					// Set before Close so the caller of ShowDialog receives OK; FormClosing still
					// runs afterwards.
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException(StringResources.ExCommonTitle, ex);
			}
		}

		private void EditUiParamForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// Runs on every close, including after OK and through the cancel button.
				// Unsubscribing first keeps the row events raised by the rollback from refilling
				// the combo of a closing form.
				UnSubscribeEvents();
				RejectChanges();
			}
			catch (Exception ex)
			{
				// Errors are shown only when the user closed the dialog; for other close reasons
				// they are swallowed.
				if (e.CloseReason == CloseReason.UserClosing)
					MellerenApplication.ShowException(StringResources.ExCommonTitle, ex);
			}
		}

		private void chkShowAssignedParams_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				RefreshParamsGrid();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException(StringResources.ExCommonTitle, ex);
			}
		}

		private void btnDefault_Click(object sender, EventArgs e)
		{
			try
			{
				ResetToDefaults();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException(StringResources.ExCommonTitle, ex);
			}
		}

		private void UiParamGroup_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			// Also fires for edits committed from the group grid, so the combo always lists
			// current active groups.
			PopulateUiParamGroupCombo();
		}

		private void UiParamGroup_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			PopulateUiParamGroupCombo();
		}

		private void BindGroupGrid()
		{
			// Bound mode: committed grid edits go straight into the document's UiParamGroup table.
			this.gridGroups.SetDataBinding(doc, "UiParamGroup");
		}

		private void gridGroups_AddingRecord(object sender, CancelEventArgs e)
		{
			// Cancelling keeps an invalid new group from being committed to the table.
			if (!ValidateGroupInput())
				e.Cancel = true;
		}

		private void gridGroups_UpdatingRecord(object sender, CancelEventArgs e)
		{
			if (!ValidateGroupInput())
				e.Cancel = true;
		}

		private void gridGroups_Error(object sender, Janus.Windows.GridEX.ErrorEventArgs e)
		{
			if (e.DisplayErrorMessage && e.Exception != null)
			{
				// A failed new row is discarded entirely, while a failed existing row stays in
				// edit. The grid's own message is replaced by the application's error dialog.
				if (this.gridGroups.GetRow().RowType == RowType.NewRecord)
					this.gridGroups.CancelCurrentEdit();

				// Fehlermeldung unterdrücken
				e.DisplayErrorMessage = false;
				MellerenApplication.ShowError(
					string.Format(StringResources.MsgUiParamGroupGridError, e.Exception.Message),
					HelpId.NoHelpAvailiable);
			}
		}

		private bool ValidateGroupInput()
		{
			// Reads the values being edited in the current grid row, before they are committed.
			object uiGroupKey = this.gridGroups.GetValue(this.colGrpUiParamGroupKey);
			object position = this.gridGroups.GetValue(this.colGrpPosition);
			object name = this.gridGroups.GetValue(this.colGrpName);
			object isActive = this.gridGroups.GetValue(this.colGrpIsActive);

			// Gruppenparameter validieren
			if (ShowGroupValidationResult(this.grpValidator.IsValidUiParamGroupKey(uiGroupKey))
				&& ShowGroupValidationResult(this.grpValidator.IsValidName(name))
				&& ShowGroupValidationResult(this.grpValidator.IsValidPosition(position))
				&& ShowGroupValidationResult(this.grpValidator.IsUniqueKey(GetUiParamGroupRow(), (string)uiGroupKey)))
				return true;
			else 
				return false;
		}

		private PlantDocumentData.UiParamGroupRow GetUiParamGroupRow()
		{
			// Reaches the document row behind the current grid row through its DataRowView, for
			// both existing and new records; any other row type gives null.
			GridEXRow row = this.gridGroups.GetRow();
			if (row != null)
			{
				if ((row.RowType == RowType.Record || row.RowType == RowType.NewRecord) && row.DataRow is DataRowView)
				{
					DataRowView view = (DataRowView)row.DataRow;
					if (view.Row is PlantDocumentData.UiParamGroupRow)
						return (PlantDocumentData.UiParamGroupRow)view.Row;
				}
			}
			return null;
		}

		/// <summary>
		/// Diese Methode zeigt die Prüfergebnisse eines Steuerelements an.
		/// </summary>
		/// <param name="result"></param>
		/// <returns>Liefert true zurück, wenn die Eingabe gültig ist oder eine Warnung bestätigt wurde.</returns>
		private bool ShowGroupValidationResult(ValidationResult result)
		{
			// Keine Meldung bei OK Status
			if (result.Level == ErrorLevel.Success) return true;

			// A warning lets the user keep the input with Yes; any other answer cancels the edit,
			// and the commit is rejected.
			if (result.Level == ErrorLevel.Warning)
			{
				// Bei Warning den Anwender fragen ob Eingabe korrigiert werden soll
				DialogResult answer =
					MellerenApplication.ShowYesNoQuestion(string.Format(StringResources.MsgUpdateUiParamGroupWarning, result.Text),
					MessageType.Warning,
					HelpId.NoHelpAvailiable);

				if (answer != DialogResult.Yes)
					this.gridGroups.CancelCurrentEdit();

				return (answer == DialogResult.Yes);
			}
			else
			{
				// An error leaves the edit open without cancelling it, so the user can correct the
				// value and commit again.
				MellerenApplication.ShowError(
					string.Format(StringResources.MsgUpdateUiParamGroupError, result.Text),
					HelpId.NoHelpAvailiable);
				return false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Releases the designer components; the controls themselves are disposed by the base
			// form.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout; the grid column sets come from resource layout strings whose column
		/// keys InitControls depends on.
		/// </summary>
		private void InitializeComponent()
		{
			Janus.Windows.GridEX.GridEXLayout gridParamLayout = new Janus.Windows.GridEX.GridEXLayout();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditUiParamForm));
			Janus.Windows.GridEX.GridEXLayout gridUiParamLayout = new Janus.Windows.GridEX.GridEXLayout();
			Janus.Windows.GridEX.GridEXLayout gridGroupsLayout = new Janus.Windows.GridEX.GridEXLayout();
			this.btnCancel = new UIButton();
			this.btnOK = new UIButton();
			this.tabStrip = new UITab();
			this.uiTabPage1 = new UITabPage();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.gridParam = new GridEX();
			this.uiGroupBox1 = new UIGroupBox();
			this.btnDown = new UIButton();
			this.btnInsert = new UIButton();
			this.btnUp = new UIButton();
			this.btnRemove = new UIButton();
			this.uiGroupBox3 = new UIGroupBox();
			this.gridUiParam = new GridEX();
			this.panel2 = new Panel();
			this.uiGroupBox2 = new UIGroupBox();
			this.chkShowAssignedParams = new UICheckBox();
			this.cboParamGroup = new UIComboBox();
			this.lblParamGroup = new System.Windows.Forms.Label();
			this.panel3 = new Panel();
			this.uiGroupBox4 = new UIGroupBox();
			this.lblUiParamGroup = new System.Windows.Forms.Label();
			this.cboUiParamGroup = new UIComboBox();
			this.uiTabPage2 = new UITabPage();
			this.gridGroups = new GridEX();
			this.btnDefault = new UIButton();
			this.uiGroupBox5 = new UIGroupBox();
			((ISupportInitialize)(this.tabStrip)).BeginInit();
			this.tabStrip.SuspendLayout();
			this.uiTabPage1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize)(this.gridParam)).BeginInit();
			((ISupportInitialize)(this.uiGroupBox1)).BeginInit();
			this.uiGroupBox1.SuspendLayout();
			((ISupportInitialize)(this.uiGroupBox3)).BeginInit();
			((ISupportInitialize)(this.gridUiParam)).BeginInit();
			this.panel2.SuspendLayout();
			((ISupportInitialize)(this.uiGroupBox2)).BeginInit();
			this.uiGroupBox2.SuspendLayout();
			this.panel3.SuspendLayout();
			((ISupportInitialize)(this.uiGroupBox4)).BeginInit();
			this.uiGroupBox4.SuspendLayout();
			this.uiTabPage2.SuspendLayout();
			((ISupportInitialize)(this.gridGroups)).BeginInit();
			((ISupportInitialize)(this.uiGroupBox5)).BeginInit();
			this.uiGroupBox5.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(642, 6);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "A&bbrechen";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Location = new Point(561, 6);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// tabStrip
			// 
			this.tabStrip.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tabStrip.Location = new Point(7, 7);
			this.tabStrip.Name = "tabStrip";
			this.tabStrip.Size = new Size(710, 481);
			this.tabStrip.TabIndex = 0;
			this.tabStrip.TabPages.AddRange(new UITabPage[] { this.uiTabPage1, this.uiTabPage2 });
			// 
			// uiTabPage1
			// 
			this.uiTabPage1.Controls.Add(this.tableLayoutPanel1);
			this.uiTabPage1.Location = new Point(1, 21);
			this.uiTabPage1.Name = "uiTabPage1";
			this.uiTabPage1.Size = new Size(706, 457);
			this.uiTabPage1.TabStop = true;
			this.uiTabPage1.Text = "Parameterzuordnung";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = Color.Transparent;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.gridParam, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.uiGroupBox1, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.uiGroupBox3, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.gridUiParam, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.panel3, 2, 0);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(0, 0);
			this.tableLayoutPanel1.Margin = new Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 54F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new Size(706, 457);
			this.tableLayoutPanel1.TabIndex = 11;
			// 
			// gridParam
			// 
			this.gridParam.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
			this.gridParam.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.gridParam.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
			this.gridParam.ColumnAutoResize = true;
			gridParamLayout.LayoutString = resources.GetString("gridParam_DesignTimeLayout.LayoutString");
			this.gridParam.DesignTimeLayout = gridParamLayout;
			this.gridParam.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseSelectedFormatStyle;
			this.gridParam.GroupByBoxVisible = false;
			this.gridParam.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
			this.gridParam.Location = new Point(3, 57);
			this.gridParam.Name = "gridParam";
			this.gridParam.SelectedInactiveFormatStyle.BackColor = Color.Empty;
			this.gridParam.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
			this.gridParam.Size = new Size(297, 397);
			this.gridParam.TabIndex = 0;
			this.gridParam.SelectionChanged += new System.EventHandler(this.gridParam_SelectionChanged);
			// 
			// uiGroupBox1
			// 
			this.uiGroupBox1.BackColor = Color.Transparent;
			this.uiGroupBox1.Controls.Add(this.btnDown);
			this.uiGroupBox1.Controls.Add(this.btnInsert);
			this.uiGroupBox1.Controls.Add(this.btnUp);
			this.uiGroupBox1.Controls.Add(this.btnRemove);
			this.uiGroupBox1.Dock = DockStyle.Fill;
			this.uiGroupBox1.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.uiGroupBox1.Location = new Point(306, 57);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Size = new Size(94, 397);
			this.uiGroupBox1.TabIndex = 12;
			this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
			// 
			// btnDown
			// 
			this.btnDown.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnDown.Image = Melleren.Properties.Resources.ImgDown;
			this.btnDown.Location = new Point(65, 369);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new Size(27, 23);
			this.btnDown.TabIndex = 3;
			this.btnDown.ToolTipText = "Ausgewählten Parameter eine Position hinunterschieben.";
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnInsert
			// 
			this.btnInsert.Image = Melleren.Properties.Resources.ImgTableAdd;
			this.btnInsert.Location = new Point(4, 0);
			this.btnInsert.Name = "btnInsert";
			this.btnInsert.Size = new Size(87, 23);
			this.btnInsert.TabIndex = 0;
			this.btnInsert.ToolTipText = "Ausgewählte Parameter in Gruppe einfügen.";
			this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
			// 
			// btnUp
			// 
			this.btnUp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnUp.Image = Melleren.Properties.Resources.ImgUp;
			this.btnUp.Location = new Point(65, 340);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new Size(27, 23);
			this.btnUp.TabIndex = 2;
			this.btnUp.ToolTipText = "Ausgewählten Parameter eine Position hinaufschieben";
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnRemove.Image = Melleren.Properties.Resources.ImgRowDelete;
			this.btnRemove.Location = new Point(65, 311);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new Size(26, 23);
			this.btnRemove.TabIndex = 1;
			this.btnRemove.ToolTipText = "Ausgewählte Parameter aus Gruppe entfernen.";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// uiGroupBox3
			// 
			this.uiGroupBox3.BackColor = Color.Transparent;
			this.uiGroupBox3.Dock = DockStyle.Fill;
			this.uiGroupBox3.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.uiGroupBox3.Location = new Point(306, 3);
			this.uiGroupBox3.Name = "uiGroupBox3";
			this.uiGroupBox3.Size = new Size(94, 48);
			this.uiGroupBox3.TabIndex = 14;
			this.uiGroupBox3.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Standard;
			// 
			// gridUiParam
			// 
			this.gridUiParam.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
			this.gridUiParam.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.gridUiParam.AutomaticSort = false;
			this.gridUiParam.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
			this.gridUiParam.ColumnAutoResize = true;
			gridUiParamLayout.LayoutString = resources.GetString("gridUiParam_DesignTimeLayout.LayoutString");
			this.gridUiParam.DesignTimeLayout = gridUiParamLayout;
			this.gridUiParam.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseSelectedFormatStyle;
			this.gridUiParam.GroupByBoxVisible = false;
			this.gridUiParam.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
			this.gridUiParam.Location = new Point(406, 57);
			this.gridUiParam.Name = "gridUiParam";
			this.gridUiParam.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
			this.gridUiParam.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
			this.gridUiParam.Size = new Size(297, 397);
			this.gridUiParam.TabIndex = 1;
			this.gridUiParam.SelectionChanged += new System.EventHandler(this.gridUiParam_SelectionChanged);
			// 
			// panel2
			// 
			this.panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.panel2.Controls.Add(this.uiGroupBox2);
			this.panel2.Location = new Point(3, 3);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(297, 48);
			this.panel2.TabIndex = 12;
			// 
			// uiGroupBox2
			// 
			this.uiGroupBox2.Controls.Add(this.chkShowAssignedParams);
			this.uiGroupBox2.Controls.Add(this.cboParamGroup);
			this.uiGroupBox2.Controls.Add(this.lblParamGroup);
			this.uiGroupBox2.Dock = DockStyle.Fill;
			this.uiGroupBox2.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.uiGroupBox2.Location = new Point(0, 0);
			this.uiGroupBox2.Name = "uiGroupBox2";
			this.uiGroupBox2.Size = new Size(297, 48);
			this.uiGroupBox2.TabIndex = 13;
			this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
			// 
			// chkShowAssignedParams
			// 
			this.chkShowAssignedParams.BackColor = Color.Transparent;
			this.chkShowAssignedParams.Location = new Point(50, 25);
			this.chkShowAssignedParams.Name = "chkShowAssignedParams";
			this.chkShowAssignedParams.Size = new Size(208, 17);
			this.chkShowAssignedParams.TabIndex = 1;
			this.chkShowAssignedParams.Text = "Bereits zugeordnete Parameter anzeigen";
			this.chkShowAssignedParams.CheckedChanged += new System.EventHandler(this.chkShowAssignedParams_CheckedChanged);
			// 
			// cboParamGroup
			// 
			this.cboParamGroup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.cboParamGroup.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.cboParamGroup.Location = new Point(50, 3);
			this.cboParamGroup.Name = "cboParamGroup";
			this.cboParamGroup.Size = new Size(244, 20);
			this.cboParamGroup.TabIndex = 0;
			this.cboParamGroup.SelectedValueChanged += new System.EventHandler(this.cboParamGroup_SelectedValueChanged);
			// 
			// lblParamGroup
			// 
			this.lblParamGroup.AutoSize = true;
			this.lblParamGroup.BackColor = Color.Transparent;
			this.lblParamGroup.Location = new Point(5, 7);
			this.lblParamGroup.Name = "lblParamGroup";
			this.lblParamGroup.Size = new Size(39, 13);
			this.lblParamGroup.TabIndex = 0;
			this.lblParamGroup.Text = "Modul:";
			// 
			// panel3
			// 
			this.panel3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.panel3.Controls.Add(this.uiGroupBox4);
			this.panel3.Location = new Point(406, 3);
			this.panel3.Name = "panel3";
			this.panel3.Size = new Size(297, 48);
			this.panel3.TabIndex = 13;
			// 
			// uiGroupBox4
			// 
			this.uiGroupBox4.Controls.Add(this.lblUiParamGroup);
			this.uiGroupBox4.Controls.Add(this.cboUiParamGroup);
			this.uiGroupBox4.Dock = DockStyle.Fill;
			this.uiGroupBox4.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.uiGroupBox4.Location = new Point(0, 0);
			this.uiGroupBox4.Name = "uiGroupBox4";
			this.uiGroupBox4.Size = new Size(297, 48);
			this.uiGroupBox4.TabIndex = 15;
			this.uiGroupBox4.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
			// 
			// lblUiParamGroup
			// 
			this.lblUiParamGroup.AutoSize = true;
			this.lblUiParamGroup.BackColor = Color.Transparent;
			this.lblUiParamGroup.Location = new Point(2, 7);
			this.lblUiParamGroup.Name = "lblUiParamGroup";
			this.lblUiParamGroup.Size = new Size(45, 13);
			this.lblUiParamGroup.TabIndex = 4;
			this.lblUiParamGroup.Text = "Gruppe:";
			// 
			// cboUiParamGroup
			// 
			this.cboUiParamGroup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.cboUiParamGroup.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.cboUiParamGroup.Location = new Point(49, 3);
			this.cboUiParamGroup.Name = "cboUiParamGroup";
			this.cboUiParamGroup.Size = new Size(245, 20);
			this.cboUiParamGroup.TabIndex = 0;
			this.cboUiParamGroup.SelectedValueChanged += new System.EventHandler(this.cboUiParamGroup_SelectedValueChanged);
			// 
			// uiTabPage2
			// 
			this.uiTabPage2.Controls.Add(this.gridGroups);
			this.uiTabPage2.Location = new Point(1, 21);
			this.uiTabPage2.Name = "uiTabPage2";
			this.uiTabPage2.Size = new Size(706, 457);
			this.uiTabPage2.TabStop = true;
			this.uiTabPage2.Text = "Parametergruppen";
			// 
			// gridGroups
			// 
			this.gridGroups.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
			this.gridGroups.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
			this.gridGroups.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.gridGroups.ColumnAutoResize = true;
			gridGroupsLayout.LayoutString = resources.GetString("gridGroups_DesignTimeLayout.LayoutString");
			this.gridGroups.DesignTimeLayout = gridGroupsLayout;
			this.gridGroups.GroupByBoxVisible = false;
			this.gridGroups.Location = new Point(3, 3);
			this.gridGroups.Name = "gridGroups";
			this.gridGroups.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
			this.gridGroups.Size = new Size(700, 451);
			this.gridGroups.TabIndex = 0;
			this.gridGroups.Error += new Janus.Windows.GridEX.ErrorEventHandler(this.gridGroups_Error);
			this.gridGroups.UpdatingRecord += new CancelEventHandler(this.gridGroups_UpdatingRecord);
			this.gridGroups.AddingRecord += new CancelEventHandler(this.gridGroups_AddingRecord);
			// 
			// btnDefault
			// 
			this.btnDefault.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnDefault.Location = new Point(7, 6);
			this.btnDefault.Name = "btnDefault";
			this.btnDefault.Size = new Size(126, 23);
			this.btnDefault.TabIndex = 3;
			this.btnDefault.Text = "Standardzuordnung";
			this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
			// 
			// uiGroupBox5
			// 
			this.uiGroupBox5.BackColor = Color.Transparent;
			this.uiGroupBox5.Controls.Add(this.btnCancel);
			this.uiGroupBox5.Controls.Add(this.btnDefault);
			this.uiGroupBox5.Controls.Add(this.btnOK);
			this.uiGroupBox5.Dock = DockStyle.Bottom;
			this.uiGroupBox5.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.uiGroupBox5.Location = new Point(0, 488);
			this.uiGroupBox5.Name = "uiGroupBox5";
			this.uiGroupBox5.Size = new Size(724, 36);
			this.uiGroupBox5.TabIndex = 15;
			this.uiGroupBox5.UseThemes = false;
			// 
			// EditUiParamForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(724, 524);
			this.Controls.Add(this.uiGroupBox5);
			this.Controls.Add(this.tabStrip);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(530, 274);
			this.Name = "EditUiParamForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Show;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Parameterzuordnung";
			this.FormClosing += new FormClosingEventHandler(this.EditUiParamForm_FormClosing);
			((ISupportInitialize)(this.tabStrip)).EndInit();
			this.tabStrip.ResumeLayout(false);
			this.uiTabPage1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			((ISupportInitialize)(this.gridParam)).EndInit();
			((ISupportInitialize)(this.uiGroupBox1)).EndInit();
			this.uiGroupBox1.ResumeLayout(false);
			((ISupportInitialize)(this.uiGroupBox3)).EndInit();
			((ISupportInitialize)(this.gridUiParam)).EndInit();
			this.panel2.ResumeLayout(false);
			((ISupportInitialize)(this.uiGroupBox2)).EndInit();
			this.uiGroupBox2.ResumeLayout(false);
			this.uiGroupBox2.PerformLayout();
			this.panel3.ResumeLayout(false);
			((ISupportInitialize)(this.uiGroupBox4)).EndInit();
			this.uiGroupBox4.ResumeLayout(false);
			this.uiGroupBox4.PerformLayout();
			this.uiTabPage2.ResumeLayout(false);
			((ISupportInitialize)(this.gridGroups)).EndInit();
			((ISupportInitialize)(this.uiGroupBox5)).EndInit();
			this.uiGroupBox5.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
