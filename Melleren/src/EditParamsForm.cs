/*
 * Shows the parameter table of one plant document in a grid and lets the user add, duplicate,
 * edit, delete, activate and re-alias parameters as in-memory changes to that document until Save
 * is pressed. Row changes on the document's Param table, and the grid's first inline edit, set
 * IsModified, which is kept in the Save button's Enabled state and drives the discard prompt on
 * closing. Saving calls the document's Save and then closes, while every close unsubscribes from
 * the table's events and rejects its pending changes. The grid layout is snapshotted at load for
 * reset and written back to the user settings on close.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Melleren.Common;
using Melleren.Common.Data;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.Export;
using Melleren.Facade;
using System.Drawing;
using Melleren.Documents;
using Melleren.DataExchange.Default;
using Melleren.Properties;
using Melleren.Framework;

namespace Melleren
{
	public partial class EditParamsForm : Form
	{
		/// <summary>
		/// Holds one parsed clipboard line: the target row and alias data built from the row's
		/// current SelectionList, so all lines are validated before any row is written.
		/// </summary>
		private class ParamKeyAliasItem
		{
			public PlantDocumentData.ParamRow Row;
			public ParamInfoData Data;
		}

		private MellerenApplication m_App = MellerenApplication.Current;
		private UiPlantDocument m_Doc = null;
		/// <summary>
		/// Snapshot of the designer layout, taken in Load before the saved layout replaces it;
		/// ResetLayout rewinds and reloads it.
		/// </summary>
		private MemoryStream m_InitialLayout = null;

		#region p u b l i c

		/// <summary>
		/// Binds the grid to the document's Param table and unlocks editing by permission; the
		/// column settings need InitializeComponent to have run first, and the table's events are
		/// subscribed only after binding.
		/// </summary>
		internal EditParamsForm(UiPlantDocument doc)
		{
			InitializeComponent();
			this.m_Doc = doc;
			FormUtil.SetAppIcon(this);
			Util.LocalizeGrid(grid);

			// aktiviere Bearbeitung bei Berechtigung
			if (m_App.Perms.EditSchema || m_App.Perms.AdminUiParam)
			{
                // Either EditSchema or AdminUiParam allows inline checkbox editing of IsActive;
                // IsOpState becomes editable only with EditSchema.
                grid.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;
				grid.RootTable.Columns["IsActive"].EditType = EditType.CheckBox;
				if ( m_App.Perms.EditSchema )
					grid.RootTable.Columns["IsOpState"].EditType = EditType.CheckBox;
			}

			// Bearbeitung der Parameterdefinition
			bool pEdit = (m_App.Perms.AdminUiParam || m_App.Perms.EditSchema);
			this.btnActivate.Enabled = pEdit;
			this.btnUpdateParamKeyAlias.Enabled = pEdit;

			grid.SetDataBinding(doc, this.m_Doc.Param.TableName);

			// abschießend die Eveneinträge einrichten
			SubscribeEvents();
		}

		#endregion

		#region p r i v a t e 

		private void SubscribeEvents()
		{
			this.m_Doc.Param.RowChanged += new DataRowChangeEventHandler(Param_RowChanged);
			this.m_Doc.Param.RowDeleted += new DataRowChangeEventHandler(Param_RowDeleted);
		}

		private void UnSubscribeEvents()
		{
			// Removing with new delegate instances works because delegate removal matches on
			// target and method, not on instance.
			this.m_Doc.Param.RowChanged -= new DataRowChangeEventHandler(Param_RowChanged);
			this.m_Doc.Param.RowDeleted -= new DataRowChangeEventHandler(Param_RowDeleted);
		}

		private bool PromptSaveDocument()
		{
			return MellerenApplication.ShowOKCancelQuestion(
				StringResources.MsgSavePlantDoc,
				MessageType.Info,
				HelpId.NoHelpAvailiable, this) == DialogResult.OK;
		}

		/// <summary>
		/// Order matters: Save, then UpdateOperationState, then clear IsModified so the Close that
		/// follows in btnOK_Click does not ask to discard.
		/// </summary>
		private void Apply()
		{
			this.m_Doc.Save();
			m_Doc.UpdateOperationState();
			IsModified = false;
		}

		private void RejectChanges()
		{
			this.m_Doc.Param.RejectChanges();
		}

		/// <summary>
		/// Checks run in a fixed order and stop at the first failure, so the warning names only the
		/// first reason found. With showMsg false it is a silent test, which UpdateCommandState
		/// uses to enable the delete button. System rows need EditSchema and user rows need
		/// AdminUiParam; holding only the other permission is not enough.
		/// </summary>
		private bool CanDelete(PlantDocumentData.ParamRow paramRow, bool showMsg)
		{
			// 1. programmatische Berechtigung
			if (paramRow == null)
				return false;

			// 2. Berechtigung
			if (paramRow.IsSystem)
			{
				if (this.m_App.Perms.EditSchema == false)
				{
					if (showMsg)
						MellerenApplication.ShowWarning(@"Keine ausreichende Berechtigung!" + "\r\n" +
								@"Der Systemparamter kann nicht gelöscht werden, da der angemeldete Benutzer nicht die erforderlichen Berechtigungen hat.",
								HelpId.NoHelpAvailiable, this);
					return false;
				}
			}
			else
			{
				if (this.m_App.Perms.AdminUiParam == false)
				{
					if (showMsg)
						MellerenApplication.ShowWarning(@"Keine ausreichende Berechtigung!" + "\r\n" +
								@"Der Paramter kann nicht gelöscht werden, da der angemeldete Benutzer nicht die erforderlichen Berechtigungen hat.",
								HelpId.NoHelpAvailiable, this);
					return false;
				}
			}

			// 3. Eingabedefinitionen
			if (CheckExistingUiParam(paramRow))
			{
				if (showMsg)
					MellerenApplication.ShowWarning(@"Der Parameter ist einer Parametergruppe zugeordnet!" + "\r\n" +
								@"Der Paramter kann nicht gelöscht werden solange er einer Parametergruppe (Betriebsdateneingabe) zugeordnet ist.",
								HelpId.NoHelpAvailiable, this);
				return false;
			}

			// 4. Importdefinitionen
			if (CheckExistingImoortRef(paramRow))
			{
				if (showMsg)
					MellerenApplication.ShowWarning(@"Der Parameter wird in einer Importdefinition verwendet!" + "\r\n" +
								@"Der Paramter kann nicht gelöscht werden solange er in einer Importdefinition verwendet wird.",
								HelpId.NoHelpAvailiable, this);
				return false;
			}

			// 5. Betriebsdaten
			if (CheckExistingRecValues(paramRow))
			{
				if (showMsg)
					MellerenApplication.ShowWarning(@"Es existieren bereits Betriebsdaten für den Parameter!" + "\r\n" +
								@"Der Paramter kann nicht gelöscht werden solange es zugehörige Betriebsdaten gibt.",
								HelpId.NoHelpAvailiable, this);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Looks first in the stored recorded values through PlantSystem, then in the document's
		/// in-memory child rows, so values not yet saved also block deletion. Since
		/// UpdateCommandState calls CanDelete on each selection change, this query also runs then
		/// whenever the earlier checks pass.
		/// </summary>
		private bool CheckExistingRecValues(PlantDocumentData.ParamRow paramRow)
		{
			// in melleRen 2.1 sind Betriebsdaten immer in einer eigenen Datenbank, wenn diese abgefragt wird,
			// muss das Schema nicht aktualisert werden, d.h. das sind die einzig verfügbaren Testdaten
			PlantSystem mgr = new PlantSystem(m_App.Perms);
			DataTable dt = mgr.QueryRecValues(this.m_Doc.SourcePath, this.m_Doc.Key, paramRow.ParamKey);
			if (dt.Rows.Count > 0)
				return true;

			// wenn testweise keine Betriebsdaten gefunden worden sind, dann noch die im Memeory auf Grund
			// vielleicht ausstehender Änderungen prüfen. Auch die Abfrage der ausstehenden Betriebsdaten bei
			// neue noch nicht gespeicherten Anlage muss berøckichtigt werden.
			if (paramRow.GetRecValueRows().Length > 0)
				return true;

			return false;
		}

		private bool CheckExistingUiParam(PlantDocumentData.ParamRow paramRow)
		{
			return paramRow.GetUiParamRows().Length > 0;
		}

		private bool CheckExistingImoortRef(PlantDocumentData.ParamRow paramRow)
		{
			return paramRow.GetImportRefRows().Length > 0;
		}

		/// <summary>
		/// The flag has no field of its own: the Save button's Enabled state is the flag, and
		/// setting it also shows or clears the status hint.
		/// </summary>
		private bool IsModified
		{
			get
			{
				return btnOK.Enabled;
			}
			set
			{
				btnOK.Enabled = value;
				this.lblStatus.Text = value ? "Änderungen werden erst beim Speichern übernommen!" : string.Empty;
			}
		}

		private PlantDocumentData.ParamRow GetSelecteParamRow()
		{
			return GetSelecteParamRow(grid.GetRow());
		}

		/// <summary>
		/// Returns null for group headers, a null row or any row not backed by a ParamRow; callers
		/// use this null instead of checking row types themselves.
		/// </summary>
		private PlantDocumentData.ParamRow GetSelecteParamRow(GridEXRow gridRow)
		{
			if (gridRow != null &&
				gridRow.RowType == RowType.Record &&
				gridRow.DataRow is DataRowView)
			{
				DataRowView rowView = (DataRowView)gridRow.DataRow;
				if (rowView.Row is PlantDocumentData.ParamRow)
				{
					return (PlantDocumentData.ParamRow)rowView.Row;
				}
			}
			return null;
		}

		private GridEXFormatStyle UserParamStyle
		{
			get
			{
				return grid.FormatStyles["UserParam"];
			}
		}

		/// <summary>
		/// Runs on each grid selection change. Copy needs a selection plus the add permission,
		/// delete goes through CanDelete without messages, edit only needs a selection; the two
		/// import buttons show only with EditSchema.
		/// </summary>
		private void UpdateCommandState()
		{
			PlantDocumentData.ParamRow cur = GetSelecteParamRow();
			this.btnAdd.Enabled = this.m_App.Perms.AdminUiParam;
			this.btnCopy.Enabled = cur != null && btnAdd.Enabled;
			this.btnDelete.Enabled = this.CanDelete(cur, false);
			this.btbEdit.Enabled = cur != null;
			this.btnRB13Update.Visible = this.m_App.Perms.EditSchema;
			this.btnAddPlantParam.Visible = this.m_App.Perms.EditSchema;
		}

		/// <summary>
		/// Erzeugt die erweiterbaren Parameter-Aliase.
		/// </summary>
		/// <param name="pRow"></param>
		/// <returns></returns>
		private ParamInfoData CreateExtendedParamProperties(PlantDocumentData.ParamRow pRow)
		{
			// A null row or a null or empty SelectionList gives an empty ParamInfoData; a parse
			// exception is traced with the parameter key and also yields an empty one, so callers
			// always receive an object.
			try
			{
				string listStr = pRow != null && !pRow.IsSelectionListNull() ? pRow.SelectionList : null;
				if (string.IsNullOrEmpty(listStr))
					return new ParamInfoData();

				return ParamInfoData.Create(listStr);
			}
			catch
			{
				FWTrace.TraceError(string.Format("Fehler in den erweiterten Eigenschaften des Parameters '{0}'.", pRow.ParamKey));
				return new ParamInfoData();
			}
		}

		/// <summary>
		/// Es muss die Information aus der Zwischenablage extrahiert werden.
		/// Die "Rows" in der ClipBoard Information sind mit einem Linefeed mit Tabulatoren getrennt.
		/// Ausserdem wird das Linefeed noch mit einem Returnzeichen ergänzt.
		/// </summary>
		private void ActivateParamsFromClipboard()
		{
			// Rows are activated only after the user confirms their count; each IsActive
			// assignment raises RowChanged and so marks the form modified.
			List<PlantDocumentData.ParamRow> paramKeys = QueryParamsFromClipBoard();
			if (paramKeys.Count < 1)
			{
				MellerenApplication.ShowWarning(StringResources.MsgNoParamKeyInClipboard, HelpId.NoHelpAvailiable, this);
				return;
			}

			if (PromptActivateParamsFromClipboard(paramKeys.Count))
			{
				foreach (PlantDocumentData.ParamRow paramRow in paramKeys)
				{
					paramRow.IsActive = true;
				}
			}
		}

		private List<PlantDocumentData.ParamRow> QueryParamsFromClipBoard()
		{
			List<PlantDocumentData.ParamRow> rows = new List<PlantDocumentData.ParamRow>();
			IDataObject data = Clipboard.GetDataObject();
			if (data.GetDataPresent(DataFormats.UnicodeText))
			{
				string cb = (string)data.GetData(DataFormats.UnicodeText);

				// CRLF becomes LF and one trailing LF is dropped, e.g. "P1\tP2\r\nP3\r\n" gives
				// the lines "P1\tP2" and "P3" and so the keys P1, P2 and P3.
				cb = cb.Replace(Environment.NewLine, "\n");
				if (cb.EndsWith("\n"))
					cb = cb.Substring(0, cb.Length - 1);

				string[] arr = cb.Split(new char[] { '\n' });
				foreach (string line in arr)
				{
					PasteLine(rows, line);
				}
			}
			return rows;
		}

		private bool PromptActivateParamsFromClipboard(int count)
		{
			return MellerenApplication.ShowOKCancelQuestion(
				string.Format(StringResources.MsgActivateParamsFromClipboard, count),
				HelpId.NoHelpAvailiable, this) == DialogResult.OK;
		}

		/// <summary>
		/// Every tab-separated cell is tried as a key: blank cells and keys not in the table are
		/// skipped without a message, and a row already collected is not added twice.
		/// </summary>
		private void PasteLine(List<PlantDocumentData.ParamRow> paramKeys, string line)
		{
			string[] arr = line.Split(new char[] { '\t' });
			foreach (string item in arr)
			{
				string paramKey = item.Trim();
				if (paramKey.Length > 0)
				{
					PlantDocumentData.ParamRow paramRow = m_Doc.Param.FindByParamKey(paramKey);
					if (paramRow != null && !paramKeys.Contains(paramRow))
					{
						paramKeys.Add(paramRow);
					}
				}
			}
		}

		private void UpdateParamKeyAliasesFromClipboard()
		{
			// Parses all lines first, collecting per-line problems in errors, and writes to the
			// rows only after the user has agreed.
			List<string> errors = new List<string>();
			List<ParamKeyAliasItem> paramKeys = QueryParamKeyAliasesFromClipBoard(errors);
			if (errors.Count > 0)
			{
				// With errors, this prompt doubles as the confirmation: OK with valid items goes
				// straight to writing, OK with none ends without a further message.
				if (!PromptContinueUpdateParamAliasOnError(errors, paramKeys.Count))
					return;
				if (paramKeys.Count < 1)
					return;
			}

			if (paramKeys.Count < 1)
			{
				MellerenApplication.ShowWarning(StringResources.MsgNoParamKeyAlieasInClipboard, HelpId.NoHelpAvailiable, this);
				return;
			}

			// Without errors the user confirms the item count here instead.
			if (errors.Count < 1 && !PromptUpdateParamAliasFromClipboard(paramKeys.Count))
				return;

			// An alias set that ends up empty sets SelectionList to null instead of storing an
			// empty serialized string.
			foreach (ParamKeyAliasItem item in paramKeys)
			{
				if (item.Data.IsEmpty())
					item.Row.SetSelectionListNull();
				else
					item.Row.SelectionList = item.Data.SaveAsString();
			}
		}

		/// <summary>
		/// Splits lines exactly as QueryParamsFromClipBoard does, but each line is one parameter
		/// with its aliases rather than a list of keys.
		/// </summary>
		private List<ParamKeyAliasItem> QueryParamKeyAliasesFromClipBoard(List<string> errors)
		{
			List<ParamKeyAliasItem> paramKeys = new List<ParamKeyAliasItem>();
			IDataObject data = Clipboard.GetDataObject();
			if (data.GetDataPresent(DataFormats.UnicodeText))
			{
				string cb = (string)data.GetData(DataFormats.UnicodeText);

				cb = cb.Replace(Environment.NewLine, "\n");
				if (cb.EndsWith("\n"))
					cb = cb.Substring(0, cb.Length - 1);

				string[] arr = cb.Split(new char[] { '\n' });
				foreach (string line in arr)
				{
					PasteParamKeyAliasItem(paramKeys, line, errors);
				}
			}
			return paramKeys;
		}

		private bool PromptUpdateParamAliasFromClipboard(int count)
		{
			return MellerenApplication.ShowOKCancelQuestion(
				string.Format(StringResources.MsgUpdataParamKeyAliasesFromClipboard, count),
				HelpId.NoHelpAvailiable, this) == DialogResult.OK;
		}

		private bool PromptContinueUpdateParamAliasOnError(List<string> errors, int count)
		{
			// Lists the errors one per line; the format string receives the error text and the
			// count of valid items.
			StringBuilder sb = new StringBuilder();
			foreach (string s in errors)
			{
				sb.AppendLine(s);
			}

			return MellerenApplication.ShowOKCancelQuestion(
				string.Format(StringResources.MsgContinueUpdateParamAliasOnError, sb.ToString(), count),
				HelpId.NoHelpAvailiable, this) == DialogResult.OK;
		}

		private void PasteParamKeyAliasItem(List<ParamKeyAliasItem> items, string line, List<string> errors)
		{
			string[] arr = line.Split(new char[] { '\t' });
			if (arr.Length < 1)
				return;

			ParamValidator validator = new ParamValidator(m_Doc);
			string paramKey = arr[0].Trim();
			if (paramKey.Length > 0)
			{
				PlantDocumentData.ParamRow paramRow = m_Doc.Param.FindByParamKey(paramKey);
				if (paramRow != null)
				{
					// A key named on two lines gives two items built from the same original data,
					// so the later line's item is written last and replaces the earlier one.
					ParamKeyAliasItem item = new ParamKeyAliasItem();
					item.Row = paramRow;
					item.Data = CreateExtendedParamProperties(paramRow);

					// Alias 1
					string alias;
					if (arr.Length > 1)
					{
						alias = arr[1].Trim();
						ValidationResult result = validator.IsValidParameterKeyAlias(alias);
						if (result.IsValid)
							item.Data.ParamKeyAlias1 = alias;
						else
							errors.Add(string.Format("{0}, Kennung I: {1}", paramKey, result.Text));
					}

					// Alias 2
					if (arr.Length > 2)
					{
						alias = arr[2].Trim();
						ValidationResult result = validator.IsValidParameterKeyAlias(alias);
						if (result.IsValid)
							item.Data.ParamKeyAlias2 = alias;
						else
							errors.Add(string.Format("{0}, Kennung II: {1}", paramKey, result.Text));
					}

					// Alias 3
					if (arr.Length > 3)
					{
						alias = arr[3].Trim();
						ValidationResult result = validator.IsValidParameterKeyAlias(alias);
						if (result.IsValid)
							item.Data.ParamKeyAlias3 = alias;
						else
							errors.Add(string.Format("{0}, Kennung III: {1}", paramKey, result.Text));
					}

					items.Add(item);
				}
				else
				{
					errors.Add(string.Format("Ungültiges Parameterkennzeichen: {0}", paramKey));
				}
			}
		}

		#endregion

		#region e v e n t s

		private void btnAdd_Click(object sender, EventArgs e)
		{
			try
			{
				// AddParam receives the current selection, which may be null.
				using (EditParamForm dlg = new EditParamForm(this.m_Doc))
				{
					dlg.AddParam(GetSelecteParamRow());
				}
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Fehler beim Anlegen des Parameters!", ex, this);
			}
		}

		private void btnCopy_Click(object sender, EventArgs e)
		{
			try
			{
				PlantDocumentData.ParamRow cur = GetSelecteParamRow();
				if (cur == null)
					return;

				cur = m_Doc.Param.Duplicate(cur);
				// The copy is always made a user parameter, whatever the source was, so it gets
				// the UserParam style and needs only AdminUiParam to delete.
				cur.IsSystem = false;
				this.m_Doc.Param.AddParamRow(cur);
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Fehler beim Kopieren des Parameters!", ex, this);
			}
		}

		private void btbEdit_Click(object sender, EventArgs e)
		{
			try
			{
				PlantDocumentData.ParamRow cur = GetSelecteParamRow();
				if (cur == null)
					return;

				using (EditParamForm dlg = new EditParamForm(this.m_Doc))
				{
					dlg.EditParam(cur);
				}
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Fehler beim Bearbeiten der Parameters!", ex, this);
			}
		}

		private void btnActivate_Click(object sender, EventArgs e)
		{
			try
			{
				ActivateParamsFromClipboard();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Fehler beim Aktivieren der Parameter!", ex, this);
			}
		}

		private void btnUpdateParamKeyAlias_Click(object sender, EventArgs e)
		{
			try
			{
				UpdateParamKeyAliasesFromClipboard();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Fehler beim Aktualisieren der Parameterkennungen!", ex, this);
			}
		}

		private void btnRB13Update_Click(object sender, EventArgs e)
		{
			try
			{
				using (UpdateParamsForm dlg = new UpdateParamsForm(this.m_Doc))
				{
					dlg.ShowDialog(this);
				}
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Fehler beim Aktualisieren der Paramter!", ex, this);
			}
		}

		private void btnAddPlantParam_Click(object sender, EventArgs e)
		{
			try
			{
				ImportPlanParameter();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Fehler Importieren der Parameter!", ex, this);
			}
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			try
			{
				PlantDocumentData.ParamRow cur = GetSelecteParamRow();
				// CanDelete returns false for a null selection, so Delete is never reached with
				// null. Delete only changes the in-memory table, which the rollback on closing
				// undoes unless it was saved.
				if (CanDelete(cur, true))
				{
					cur.Delete();
				}
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Fehler beim Löschen des Parameters!", ex, this);
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				if (PromptSaveDocument())
				{
					// After Apply the flag is false, so the FormClosing raised by Close shows no
					// discard prompt.
					Apply();
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
			catch (Exception ex)
			{
				// Shown without an owner window, unlike the other handlers' errors.
				MellerenApplication.ShowException(StringResources.ExCommonTitle, ex);
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Goes through FormClosing, which asks before discarding unsaved changes and may
			// cancel the close.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void btnExcelExport_Click(object sender, EventArgs e)
		{
			ExportToExcel();
		}

		private void btnFieldChooser_Click(object sender, EventArgs e)
		{
			if (grid.IsFieldChooserVisible())
			{
				grid.HideFieldChooser();
			}
			else
			{
				grid.ShowFieldChooser(this, "Spaltenauswahl");
			}
		}

		private void btnResetLayout_Click(object sender, EventArgs e)
		{
			try
			{
				ResetLayout();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException(StringResources.ExCommonTitle, ex);
			}
		}

		private void EditParamsForm_Load(object sender, EventArgs e)
		{
			// save initial layout
			m_InitialLayout = new MemoryStream();
			// The designer layout must be stored before LoadLayout replaces it; otherwise reset
			// and the load fallback would restore the user's layout instead.
			grid.SaveLayoutFile(m_InitialLayout);

			LoadLayout();
			// Groups always start collapsed, whatever the loaded layout holds.
			grid.CollapseGroups();
		}

		private void EditParamsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// Only closes with reason UserClosing, which includes calls to Close, ask first;
				// other reasons discard without asking.
				if (IsModified && e.CloseReason == CloseReason.UserClosing)
				{
					string msg = "Änderungen verwerfen?\r\nAn den Paramtern wurden Änderungen durchgeführt. Wenn Sie fortfahren, werden diese Änderungen nicht gespeichert. Möchten Sie die Änderungen wirklich verwerfen?";
					if (MellerenApplication.ShowMessageBox(MessageType.Warning, msg, HelpId.NoHelpAvailiable, 
							MessageBoxButtons.OKCancel, false, new Size(300, 200), this) == DialogResult.Cancel)
					{
						e.Cancel = true;
						return;
					}
				}

				// abschließend überflüssige Ereigniss beenden und Änderungen löschen
				UnSubscribeEvents();
				// Handlers were removed first, so row events raised by the rollback no longer
				// reach this form and the document no longer references it. The rollback runs on
				// every close, including after Apply.
				RejectChanges();
				SaveLayout();
			}
			catch (Exception ex)
			{
				// Errors during closing are shown only for user closes; otherwise they are
				// dropped.
				if (e.CloseReason == CloseReason.UserClosing)
					MellerenApplication.ShowException(StringResources.ExCommonTitle, ex);
			}
		}

		private void grid_FormattingRow(object sender, RowLoadEventArgs e)
		{
			if (e.Row.RowType == RowType.GroupHeader)
			{
				if (e.Row.Group.Column.Key == "ParamGroupKey")
				{
					// ParamGroupKey group rows show the group's name when the key is found, else
					// the default caption; boolean groups show "Ja" or "Nein".
					PlantDocumentData.ParamGroupRow paramGroup = this.m_Doc.ParamGroup.FindByParamGroupKey(e.Row.GroupValue.ToString());
					if (paramGroup != null)
					{
						e.Row.GroupCaption = paramGroup.Name;
					}
				}
				else if (e.Row.GroupValue is bool)
				{
					e.Row.GroupCaption = (bool)e.Row.GroupValue ? "Ja" : "Nein";
				}
			}
			else if (e.Row.RowType == RowType.Record)
			{
				// Record rows not backed by a ParamRow are left unformatted.
				PlantDocumentData.ParamRow paramRow = GetSelecteParamRow(e.Row);
				if (paramRow == null)
					return;

				if (paramRow.IsSystem == false)
					e.Row.RowStyle = this.UserParamStyle;

				if (!paramRow.IsParamTypeNull())
				{
					// Type names map to display words: "System.Double" shows as "Numerisch",
					// "System.String" as "Text", and any other value shows trimmed as stored.
					string s = paramRow.ParamType.Trim();
					if (s == "System.Double")
						s = "Numerisch";
					else if (s == "System.String")
						s = "Text";

					e.Row.Cells["ParamType"].Text = s;
				}

				// Parameter Aliase aus dem ParamInfoData ableiten
				if (!paramRow.IsSelectionListNull())
				{
					// Alias cells are filled during formatting from the parsed SelectionList; rows
					// with a null list are not touched here.
					ParamInfoData info = CreateExtendedParamProperties(paramRow);
					e.Row.Cells["ParamKeyAlias1"].Text = info.ParamKeyAlias1;
					e.Row.Cells["ParamKeyAlias2"].Text = info.ParamKeyAlias2;
					e.Row.Cells["ParamKeyAlias3"].Text = info.ParamKeyAlias3;
				}
			}
		}

		private void grid_RowDoubleClick(object sender, RowActionEventArgs e)
		{
			// Double-click and Enter reuse the edit handler, which ignores its sender and
			// arguments.
			btbEdit_Click(null, null);
		}

		private void grid_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				GridEXRow row = grid.GetRow();
				// Enter opens the editor only on a record row and is then marked handled; on other
				// rows the key passes on.
				if (row != null && row.RowType == RowType.Record)
				{
					btbEdit_Click(null, null);
					e.Handled = true;
				}
			}
		}

		private void grid_SelectionChanged(object sender, EventArgs e)
		{
			UpdateCommandState();
		}

		private void grid_FirstChange(object sender, RowActionEventArgs e)
		{
			// Inline grid edits mark the form modified at the first change, before the row is
			// written to the table.
			IsModified = true;
		}

		private void Param_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			IsModified = true;
		}

		private void Param_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			IsModified = true;
		}

		#endregion

		#region m e n u e

		/// <summary>
		/// Stops with no changes when no file is chosen or when the warning about standard
		/// parameters gets any answer but Yes. The file is read through RB13Import with the name
		/// "Betriebsdaten", RB13ParamSetup adds the parameters, and the text it returns is shown as
		/// the result.
		/// </summary>
		private void ImportPlanParameter()
		{
			string fileName = SelectImportFile();
			if (string.IsNullOrEmpty(fileName))
				return;

			// lese die Parameter aus Schittstelle
			RB13Data data = new RB13Data();

			RB13Import importer = new RB13Import(data);
			importer.ImportFromRB13List(fileName, "Betriebsdaten");

			RB13ParamSetup setup = new RB13ParamSetup(m_App.Perms, m_Doc, data);
			if (setup.HasStandardParams())
			{
				string msg = StringResources.MsgUpdateRB13StandardParams;
				if (MellerenApplication.ShowMessageBox(
                    MessageType.Warning,
                    msg, 
                    HelpId.NoHelpAvailiable,
					MessageBoxButtons.YesNo, 
                    false, 
                    new Size(400, 200), 
                    this) != DialogResult.Yes)
				{
					return;
				}
			}

			// füge alle Parameter hinzu, die nicht bereits vorhanden sind
			string result = setup.ImportPlantParams();

			MellerenApplication.ShowMessageBox(MessageType.Info, result, HelpId.NoHelpAvailiable,
					MessageBoxButtons.OK, false, new Size(500, 300), this);
		}

		/// <summary>
		/// Returns the chosen path, or null when the dialog is cancelled.
		/// </summary>
		private string SelectImportFile()
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.DefaultExt = @"xls";
				dlg.Title = "Parameterdatei auswählen!";
				dlg.AddExtension = true;
				dlg.Filter = Util.BuildFileFilter("Excel Dateien", new string[] { @".xls", @"xlsx" });
				dlg.FilterIndex = 1;
				dlg.RestoreDirectory = true;

				if (dlg.ShowDialog() == DialogResult.OK)
					return dlg.FileName;
			}
			return null;
		}

		/// <summary>
		/// Writes all grid rows, not only the filtered ones, to one fixed file in the temp folder,
		/// replacing any earlier export, then opens it with Excel; failures show the exception
		/// message.
		/// </summary>
		private void ExportToExcel()
		{
			string path = Path.GetTempPath();
			path = Path.Combine(path, "melleRenExport.xml");

			try
			{
				using (FileStream fs = File.Create(path))
				{
					GridEXExporter exporter = new GridEXExporter();
					exporter.SheetName = "Parameter";
					exporter.ExportMode = ExportMode.AllRows;
					exporter.GridEX = this.grid;
					exporter.Export(fs);
				}

				FWUtil.OpenWithExcel(path);
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowError(@"Fehler beim Export!" + Environment.NewLine + ex.Message,
					 HelpId.NoHelpAvailiable, this);
			}
		}

		private void ResetLayout()
		{
			// SaveLayoutFile leaves the stream at its end, so it is rewound before each load.
			m_InitialLayout.Position = 0;
			grid.LoadLayoutFile(m_InitialLayout);
		}

		private void LoadLayout()
		{
			// Layout aus den Einstellungen laden
			try
			{
				// No stored layout keeps the designer layout as loaded.
				if (string.IsNullOrEmpty(Settings.Default.EditParamsFormGridLayout))
					return;

				Janus.Windows.GridEX.GridEXLayout layout = new Janus.Windows.GridEX.GridEXLayout();
				layout.LayoutString = Settings.Default.EditParamsFormGridLayout;
				this.grid.DesignTimeLayout = layout;

				// Filters stored with the layout are cleared so the grid opens unfiltered.
				this.grid.RemoveFilters();
			}
			catch (Exception ex)
			{
				FWTrace.TraceException(ex, "Fehler beim Laden des Layouts (EditParamsForm)!");
				FWTrace.TraceWarning("Standard-Layout wird geladen (EditParamsForm)!");
				// Any failure falls back to the snapshot taken in Load.
				ResetLayout();
			}
		}

		/// <summary>
		/// Only assigns the setting; Settings.Default.Save is not called here.
		/// </summary>
		private void SaveLayout()
		{
			// externes Layout in den Einstellungen speichern
			Settings.Default.EditParamsFormGridLayout = grid.DesignTimeLayout.LayoutString;
		}

		#endregion

		/// <summary>
		/// Act on every group row of the grid at once.
		/// </summary>
		private void btnCollapse_Click(object sender, EventArgs e)
		{
			grid.CollapseGroups();
		}

		private void btnExpand_Click(object sender, EventArgs e)
		{
			grid.ExpandGroups();
		}
	}
}
