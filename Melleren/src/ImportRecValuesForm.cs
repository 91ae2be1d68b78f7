/*
 * Runs a tabbed dialog that imports recorded values into a plant document, exports them to a
 * destination, and lists the protocols kept from earlier runs. Picking a definition in either
 * combo box builds a processor through ModuleManager, initialised with the document and the
 * definition row, and UpdateControls copies that processor's source or destination, period and
 * settings-dialog availability into the controls. Apply runs DoImport or DoExport; both save
 * pending edits, switch the form into a cancellable busy state, relay processor progress to the
 * status bar, build a text log and append a protocol row. Import runs in two stages: values are
 * first read into a detached table, then written to the document only after the user confirms, and
 * the affected periods are recalculated. Protocols added during the session are saved and then
 * cleared when the form closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Melleren.Common;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Facade.ImportExport;
using Melleren.Framework;
using Melleren.Properties;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.UI.Tab;

namespace Melleren
{
	/// <summary>
	/// Dialog für das Importieren und Exportieren von Betriebsdaten
	/// </summary>
	internal class ImportRecValuesForm : PlantDocumentFormBase
	{
		/// <summary>
		/// Document that supplies the definitions, settings and protocol table and receives
		/// imported values; it is set once in the constructor and used by nearly every method.
		/// </summary>
		private UiPlantDocument m_PlantDoc;

		// mark some states to control the execution of operations
		private bool m_cancelOperation = false;
		/// <summary>
		/// True only between BeginBackgroundOperation and EndBackgroundOperation; OnCancel reads it
		/// to decide whether Cancel stops the running operation or closes the dialog.
		/// </summary>
		private bool m_backgroundOperation = false;
		/// <summary>
		/// Last locked day of recorded values, or DateTime.MinValue when there is none or it could
		/// not be read; import-all starts the day after it, and it bounds m_dtpImpFirst.
		/// </summary>
		private DateTime m_RecValuesLockedDate = DateTime.MinValue;

		#region Constructors

		/// <summary>
		/// The order matters: controls must exist before they are localized or configured, and
		/// m_PlantDoc must be set before InitControls, because SetImportFirstDate reads its
		/// SourcePath and Key and AddBindings binds the combos and the grid to it.
		/// </summary>
		public ImportRecValuesForm(UiPlantDocument doc)
		{
			InitializeComponent();
			Util.LocalizeGrid(m_ProtocolGrid);

			m_PlantDoc = doc;

			InitControls();
			AddBindings();
		}

		#endregion

		#region Private Methods

		private void InitControls()
		{
			// Users with read-only permissions never see the import tab, so they can only export
			// or view protocols.
			m_tabImport.TabVisible = !_app.Perms.ReadOnly;

			CancelButtonText = StringResources.CloseButtonText;
			ApplyButtonText = StringResources.StartButtonText;
			OKButtonVisible = false;

			// if there is no initial date for export period assume to export the last day
			SetDateValue(m_dtpExpFirst, DateTime.Now.AddDays(-1));
			// this will correct the m_dtpFrom value if it isn't allowed (min/maxDate)
			SetDateValue(m_dtpExpFirst, m_dtpExpFirst.Value);

			// Checking import-all disables both import date pickers through
			// m_chkImpAll_CheckedChanged.
			m_chkImpAll.Checked = true;
			SetImportFirstDate();
		}

		/// <summary>
		/// Reads the lock date and derives the earliest day the import pickers allow. If the lookup
		/// throws, the error is only traced and m_RecValuesLockedDate keeps its previous value,
		/// which is MinValue on first use, so no lower limit beyond the clamp applies. For a lock
		/// day D, the minimum becomes D plus one day.
		/// </summary>
		private void SetImportFirstDate()
		{
			try
			{
				PlantSystem system = new PlantSystem(_app.Perms);
				m_RecValuesLockedDate = system.GetRecValuesLockedDate(m_PlantDoc.SourcePath, m_PlantDoc.Key);
			}
			catch(Exception ex)
			{
				FWTrace.TraceException(ex, "Das Datum der Betriebstdatensperre konnte nicht ermittelt werden!");
			}

			DateTime minDate = m_RecValuesLockedDate;
			// MinValue means "no lock"; adding a day is skipped so the year-1 value reaches the
			// clamp below unchanged.
			if (minDate > DateTime.MinValue)
				minDate = minDate.AddDays(1);
			// DateTimePicker rejects a MinDate below its own lowest supported date, so year-1
			// MinValue is lifted into 1900 (keeping month and day) before it is assigned.
			if (minDate.Year < 1900)
				minDate = new DateTime(1900, minDate.Month, minDate.Day);

			// The value is raised to minDate before MinDate is set, so the picker never holds a
			// value below its minimum; if today is already past the lock, it simply shows today.
			m_dtpImpFirst.Value = DateTime.Now.Date;
			if (minDate > m_dtpImpFirst.Value)
				m_dtpImpFirst.Value = minDate;
			m_dtpImpFirst.MinDate = minDate;
		}

		/// <summary>
		/// Binds both definition combos to the document's definition tables and selects a default.
		/// The stored DefaultImportDefId or DefaultExportDefId is used only if a row with that id
		/// still exists; otherwise the first item is taken. With an empty table nothing is
		/// selected, and DoImport or DoExport then warns. The SelectedValueChanged handlers call
		/// UpdateControls.
		/// </summary>
		private void AddBindings()
		{
			// Import
			m_cboImportDef.DataMember = "ImportDefinition";
			m_cboImportDef.DisplayMember = "Name";
			m_cboImportDef.ValueMember = "ImportDefId";
			// DataSource is assigned last so the member names are already in place when the combo
			// reads the table.
			m_cboImportDef.DataSource = m_PlantDoc;
			if (m_PlantDoc.ImportDefinition.FindByImportDefId(m_PlantDoc.DocumentSettings.DefaultImportDefId) != null)
			{
				m_cboImportDef.SelectedValue = m_PlantDoc.DocumentSettings.DefaultImportDefId;
			}
			else if (m_cboImportDef.Items.Count > 0)
			{
				m_cboImportDef.SelectedIndex = 0;
			}

			// Export
			m_cboExportDef.DataMember = "ExportDefinition";
			m_cboExportDef.DisplayMember = "Name";
			m_cboExportDef.ValueMember = "ExportDefId";
			m_cboExportDef.DataSource = m_PlantDoc;
			if (m_PlantDoc.ExportDefinition.FindByExportDefId(m_PlantDoc.DocumentSettings.DefaultExportDefId) != null)
			{
				m_cboExportDef.SelectedValue = m_PlantDoc.DocumentSettings.DefaultExportDefId;
			}
			else if (m_cboExportDef.Items.Count > 0)
			{
				m_cboExportDef.SelectedIndex = 0;
			}
			// Starts with no export destination; UpdateControls later fills it from the selected
			// processor's DataDestination.
			m_txtExportSource.Text = string.Empty;
			// The grid shows the document's Protocol table; its rows are loaded by LoadProtocols
			// when the protocol tab is selected.
			m_ProtocolGrid.SetDataBinding(m_PlantDoc, "Protocol");
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Called for the Apply (start) button. The import tab runs DoImport, and any other
		/// selected tab runs DoExport. Any exception escaping them is shown with its message and
		/// reported as false, so the caller never sees it thrown.
		/// </summary>
		public override bool ApplyChanges()
		{
			try
			{
				if (m_tabImport.Selected)
					return DoImport();
				else
					return DoExport();
			}
			catch(Exception ex)
			{
				MellerenApplication.ShowError("Beim Datenaustausch ist eine Fehler aufgetreten!" + Environment.NewLine + ex.Message,
					HelpId.NoHelpAvailiable, this);
			}
			return false;
		}

		// saves and clears the Planttdocument
		protected override void OnClosed(EventArgs e)
		{
			// SaveProtocols must come before ClearProtocols, or the protocol rows added by
			// AddImportProtocol and AddExportProtocol during this session would be discarded
			// unsaved. A failure is shown to the user, and base.OnClosed still runs afterwards.
			try
			{
				// save and clear at the end...
				// this clears protocols and imports/exports because here we could have many of them 
				m_PlantDoc.SaveProtocols();
				m_PlantDoc.ClearProtocols();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException(
					"Beim aktualisieren der Protokolldatensätze ist ein Fehler aufgetreten.", ex, this);
			}
			base.OnClosed(e);
		}

		/// <summary>
		/// While an operation is running, Cancel only raises m_cancelOperation; the progress
		/// handlers turn that into args.Cancel and DoImport or DoExport check it afterwards.
		/// Otherwise the base class handles Cancel as closing the dialog.
		/// </summary>
		protected override void OnCancel()
		{
			if (m_backgroundOperation)
			{
				// hitting the cancel button during a background operation will cancel it
				this.m_cancelOperation = true;
			}
			else
			{
				base.OnCancel();
			}
		}

		#endregion

		#region Import Methods

		/// <summary>
		/// Validates the selection, processor and source, each failure returning false, and then
		/// runs the two import stages. Stage one queries the source into a detached table and logs
		/// the result; stage two, reached only if not cancelled and the user confirms in
		/// ShowResult, writes the table into the document, logs it, adds a protocol row and
		/// recalculates affected periods. The finally block always detaches the progress handler,
		/// clears the status and leaves the busy state, even if a stage throws.
		/// </summary>
		private bool DoImport()
		{
			// SelectedValue is null or not an int when the combo has no selection, for example
			// when no import definitions exist.
			if (! (m_cboImportDef.SelectedValue is int))
			{
				MellerenApplication.ShowWarning("Keine Importdefinition ausgewählt!", HelpId.NoHelpAvailiable, this);
				return false;
			}

			int iErrors, iWarnings, iInfos;
			PlantDocumentData.ImportDefinitionRow row = m_PlantDoc.ImportDefinition.FindByImportDefId((int)this.m_cboImportDef.SelectedValue);
			if (row == null)
			{
				FWTrace.TraceError(string.Format("Es konne keine ImportDefinition mit ImportDefId = {0} gefunden werden!", this.m_cboImportDef.SelectedValue));
				return false;
			}
			IImport importProcessor = GetImportProcessor(row);
			if (importProcessor == null)
			{
				MellerenApplication.ShowWarning("Der Importprozessor konnte nicht erstellt werden!", HelpId.NoHelpAvailiable, this);
				return false;
			}
			if (!SetImportSource(importProcessor))
			{
				return false;
			}
			// Pending edits are saved before the recorded values are unloaded, so the unload below
			// does not drop them.
			if (m_PlantDoc.IsRecordedValuesModified)
			{
				m_PlantDoc.Save();
			}
			m_PlantDoc.UnLoadRecordedValues();

			// From here on, Cancel no longer closes the form; it sets m_cancelOperation. The
			// matching EndBackgroundOperation is in the finally block.
			BeginBackgroundOperation();
			try
			{
				// set default import definition id
				if (m_PlantDoc.DocumentSettings.DefaultImportDefId < 0)
				{
					// Only writes the default when none is stored yet (negative id), so the first
					// definition used becomes the default and later choices do not replace it.
					m_PlantDoc.DocumentSettings.DefaultImportDefId = row.ImportDefId;
				}
				// Progress from the query stage goes to the status bar, and a pending cancel is
				// passed back through args.Cancel.
				importProcessor.Progress +=new ProgressEventHandler(importProcessor_Progress);
				this.m_txtImportProtocol.Text = string.Empty; 

				Period period;
				// Import-all reads from the day after the lock to DateTime.MaxValue; for a lock
				// day D the period starts at D plus one day. Otherwise the picker dates are used
				// with their time part removed by .Date.
				if (m_chkImpAll.Checked)
					period = new Period(m_RecValuesLockedDate.AddDays(1), DateTime.MaxValue);
				else
					period = new Period(m_dtpImpFirst.Value.Date, m_dtpImpLast.Value.Date);

				// Values are collected in this separate table and not in the document, so nothing
				// is written until the user has reviewed the result and agreed to continue.
				PlantDocumentData.RecValueDataTable table = new PlantDocumentData.RecValueDataTable();

// first read the data from datasource
				ImportResult res = importProcessor.QueryRecValues(period, table);
				
				// Added after the query so it is counted as a warning in the log and in the
				// ShowResult summary; it names the first day that is not locked.
				if (m_chkImpAll.Checked && m_RecValuesLockedDate > DateTime.MinValue)
				{
					res.Messages.Add(new DataExchangeMessage() { Level = MessageLevel.Warning, 
						Text = string.Format("Gesperrte Betriebsdatensätze vor dem {0} werden übersprungen!", this.m_RecValuesLockedDate.AddDays(1).ToShortDateString()) });
				}

				// Replaces the log text with a section heading, then appends the query entry,
				// which also fills the three counters passed to ShowResult.
				this.m_txtImportProtocol.Text = "### Einlesen aus der Datenquelle ###" + Environment.NewLine;
				this.m_txtImportProtocol.Text += this.BuildQueryLogEntry(res, out iErrors, out iWarnings, out iInfos);

				// Cancellation is checked first, so a cancelled query never shows the confirmation
				// box. ShowResult returns true only when records were read, the result is Success
				// or Warning and the user answers Yes.
				if (!m_cancelOperation && ShowResult(res, iErrors, iWarnings, iInfos))
				{
// now do the real import operation
					Refresh();
					// Redraws the form after the message box closes and resets the status to zero
					// before the second stage.
					ShowStatus("Übernahme in Datenbank...", 0);
					this.m_txtImportProtocol.Text += "### Übernahme in Datenbank ###" + Environment.NewLine;
					// With an empty table, res stays the query result, so the protocol row and the
					// period recalculation below use the query's figures.
					if (table.Rows.Count > 0)
					{
						try
						{
							// The document's progress handler is attached only around
							// ImportRecValues, and the finally block removes it even if the import
							// throws.
							m_PlantDoc.Progress +=new ProgressEventHandler(m_PlantDoc_Progress);
							res = m_PlantDoc.ImportRecValues(table);
							// A cancel during this stage only adds a note to the log; res still
							// holds what ImportRecValues returned, and the protocol and period
							// recalculation below still run.
							if (m_cancelOperation)
							{
								this.m_txtImportProtocol.Text += "*** Die Übernahme in die Datenbank wurde abgebrochen! ***" + Environment.NewLine;
							}
						}
						finally
						{
							m_PlantDoc.Progress -= new ProgressEventHandler(m_PlantDoc_Progress);
						}
						// This overwrites the counters from the query stage; they are not read
						// again afterwards.
						this.m_txtImportProtocol.Text += this.BuildImportLogEntry(res, out iErrors, out iWarnings, out iInfos);
					}
					// AddImportProtocol calls CheckDates, which replaces both days in res with
					// FWUtil.SqlDateMin when RecordsImported is below 1, so CalcEffectedPeriods
					// below then receives those values.
					AddImportProtocol(res);
					//  now calc effected days, months and years....
					// create a BackgroundWorkerForm..
					using (BackgroundWorkerForm form = new BackgroundWorkerForm())
					{
						// Recalculates the days, months and years touched by the imported range;
						// the using block disposes the helper form straight after the call.
						form.CalcEffectedPeriods(m_PlantDoc, res.FirstDayImported, res.LastDayImported, null);
					}

					// Reported as success once the second stage has run, even if it was cancelled
					// part way.
					return true;
				}
				else
				{
					// Reached on cancellation, when the user declines, or when ShowResult refuses
					// the result; no protocol row is added on this path.
					this.m_txtImportProtocol.Text += "*** Der Import wurde abgebrochen. ***";
					return false;
				}
			}
			finally
			{
				importProcessor.Progress -= new ProgressEventHandler(importProcessor_Progress);
				ClearStatus();
				EndBackgroundOperation();
			}
		}

		/// <summary>
		/// Enters the busy state. The cancel flag is reset so that a cancel from an earlier run
		/// cannot stop this one. Disabling the tab strip and Apply prevents switching tabs or
		/// starting a second run, and the Cancel button is relabelled and focused.
		/// </summary>
		private void BeginBackgroundOperation()
		{
			m_backgroundOperation = true;
			m_cancelOperation = false;
			CancelButtonText = "Abbrechen";
			FocusCancelButton();
			m_TabStrip.Enabled = false;
			ApplyButtonEnabled = false;
		}

		/// <summary>
		/// Restores the idle state. m_cancelOperation is left as it is; the next
		/// BeginBackgroundOperation resets it.
		/// </summary>
		private void EndBackgroundOperation()
		{
			CancelButtonText = StringResources.CloseButtonText;
			m_backgroundOperation = false;
			m_TabStrip.Enabled = true;
			ApplyButtonEnabled = true;
		}


		#region Progress

		/// <summary>
		/// Relays the document's progress during ImportRecValues; cancelling is a request via
		/// args.Cancel, and the document decides when to stop.
		/// </summary>
		private void m_PlantDoc_Progress(object sender, ProgressEventArgs args)
		{
			this.ShowStatus(args.Message, args.Progress);
			if (m_cancelOperation)
			{
				args.Cancel = true;
			}
		}

		#endregion
		#region Show Result

		/// <summary>
		/// Summarises the query result and decides whether the import continues; the counters come
		/// from BuildQueryLogEntry. Zero records always warns and returns false, whatever the
		/// result code. Success and Warning ask Yes/No and continue only on Yes; ErrorOccured and
		/// any unknown code show an error and return false. Example: 120 records with 2 warnings
		/// and code Warning show "Fehler (0), Warnungen (2), Infos (0)" and continue only if the
		/// user answers Yes.
		/// </summary>
		private bool ShowResult(ImportResult res, int iErrors, int iWarnings, int iInfos)
		{
			string msg;
			
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("Fehler ({0}), Warnungen ({1}), Infos ({2})", iErrors, iWarnings, iInfos).AppendLine();
			if (res.RecordsImported > 0)
			{
				sb.AppendFormat("Datensätze: {0}", res.RecordsImported).AppendLine();
				sb.AppendFormat("Zeitraum: {0} - {1}", res.FirstDayImported.ToShortDateString(), res.LastDayImported.ToShortDateString()).AppendLine();
			}
			else
			{
				msg = "Es wurden keine Datensätze eingelesen.";
				// The pointer to the import protocol is added only for errors or warnings; infos
				// alone do not add it.
				if (iErrors + iWarnings > 0)
				{
					sb.AppendLine();
					sb.Append("Weitere Informationen entnehmen Sie bitte dem Importprotokoll.");
				}
				
				msg += Environment.NewLine + sb.ToString();
				MellerenApplication.ShowMessageBox(MessageType.Warning, msg, 
					HelpId.NoHelpAvailiable, MessageBoxButtons.OK, false, new Size(500, 230), this);
				return false;
			}

			if (res.ResultCode == ResultCode.Success)
			{
				msg = "Die Daten wurden erfolgreich eingelesen.";
				sb.AppendLine();
				sb.Append("Wenn der Import fortgesetzt wird, werden eventuell vorhandene Betriebsdaten mit den importierten Werten überschrieben.");
				sb.Append("Die Werte werden beim Import sofort in die Datenbank übernommen. Dieser Vorgang kann nicht rückgängig gemacht werden.");
				sb.AppendLine().AppendLine();
				sb.Append("Möchten sie den Import forsetzen?");
				msg += Environment.NewLine + sb.ToString();
				return (MellerenApplication.ShowMessageBox(MessageType.Info, msg, 
					HelpId.NoHelpAvailiable, MessageBoxButtons.YesNo, false, new Size(500, 250), this) == DialogResult.Yes);
			}

			if (res.ResultCode == ResultCode.Warning)
			{
				msg = "Beim Einlesen der Daten sind Fehler oder Warnungen aufgetreten!";
				sb.AppendLine();
				sb.Append("Weitere Informationen entnehmen Sie bitte dem Importprotokoll. ");
				sb.Append("Wenn der Import fortgesetzt wird, werden eventuell vorhandene Betriebsdaten mit den importierten Werten überschrieben. ");
				sb.Append("Die Werte werden beim Import sofort in die Datenbank übernommen. Dieser Vorgang kann nicht rückgängig gemacht werden.");
				sb.AppendLine().AppendLine();
				sb.Append("Möchten sie den Import forsetzen?");
				msg += Environment.NewLine + sb.ToString();
				return (MellerenApplication.ShowMessageBox(MessageType.Warning, msg, 
					HelpId.NoHelpAvailiable, MessageBoxButtons.YesNo, false, new Size(500, 260), this) == DialogResult.Yes);
			}

			if (res.ResultCode == ResultCode.ErrorOccured)
			{
				msg = "Beim Einlesen der Daten ist ein schwerwiegender Fehler aufgetreten!";
				sb.AppendLine();
				sb.Append("Weitere Informationen entnehmen Sie bitte dem Importprotokoll. ");
				sb.Append("Der Import wurde abgebrochen. Es werden keine Daten übernommen. ");
				msg += Environment.NewLine + sb.ToString();
				MellerenApplication.ShowError(msg, HelpId.NoHelpAvailiable, this);
				return false;
			}

			msg = string.Format("Unbekanntes Importergebnis ({0})", res.ResultCode);
			sb.AppendLine();
			sb.Append("Weitere Informationen entnehmen Sie bitte dem Importprotokoll. ");
			sb.Append("Der Import wurde abgebrochen. Es werden keine Daten übernommen. ");
			msg += Environment.NewLine + sb.ToString();
			MellerenApplication.ShowError(msg, HelpId.NoHelpAvailiable, this);
			return false;
		}

		/// <summary>
		/// Builds the query-stage log entry and counts messages through the out parameters.
		/// Messages are sorted by level into three buffers; a level other than Error, Warning or
		/// Info is neither counted nor logged. The entry contains a timestamp, the result sentence,
		/// the record count, the period only when records exist, then error, warning and info
		/// sections in that order, each headed by its count. For example, one error and one info
		/// give "Fehler (1):" and "Infos (1):" sections.
		/// </summary>
		private string BuildQueryLogEntry(ImportResult res, 
			out int iErrors, out int iWarnings, out int iInfos)
		{
			StringBuilder warnings = new StringBuilder();
			StringBuilder errors = new StringBuilder();
			StringBuilder infos = new StringBuilder();
			iErrors = 0;
			iWarnings = 0;
			iInfos = 0;
			// build the log text
			foreach(DataExchangeMessage msg in res.Messages)
			{
				if (msg.Level == MessageLevel.Error)
				{
					iErrors++;
					errors.AppendLine(msg.Text);
				}
				else if (msg.Level == MessageLevel.Warning)
				{
					iWarnings++;
					warnings.AppendLine(msg.Text);
				}
				else if (msg.Level == MessageLevel.Info)
				{
					iInfos++;
					infos.AppendLine(msg.Text);
				}
			}

			StringBuilder log = new StringBuilder();

			log.AppendFormat("{0}: ", DateTime.Now.ToString());
			if (res.ResultCode == ResultCode.Success)
			{
				log.AppendFormat("Die Daten wurden erfolgreich eingelesen.");
			}
			else if (res.ResultCode == ResultCode.Warning)
			{
				log.AppendFormat("Beim Einlesen der Daten sind Fehler oder Warnungen aufgetreten!");
			}
			else if (res.ResultCode == ResultCode.ErrorOccured)
			{
				log.AppendFormat("Beim Einlesen der Daten ist ein schwerwiegender Fehler aufgetreten!");
			}
			else
			{
				log.AppendFormat("Unbekanntes Importergebnis ({0})", res.ResultCode);
			}

			log.AppendLine();
			log.AppendFormat("Datensätze: {0}", res.RecordsImported).AppendLine();
			// With no records the first and last days carry no meaning, so the period line is left
			// out.
			if (res.RecordsImported > 0)
			{
				log.AppendFormat("Zeitraum: {0} - {1}", res.FirstDayImported.ToShortDateString(), res.LastDayImported.ToShortDateString()).AppendLine();
			}
			if (iErrors > 0 || iWarnings > 0 || iInfos > 0)
			{
				log.AppendLine();
			}

			if (iErrors > 0)
			{
				log.AppendFormat("Fehler ({0}):", iErrors).AppendLine();
				log.AppendLine(errors.ToString());
			}

			if (iWarnings > 0)
			{
				log.AppendFormat("Warnungen ({0}):", iWarnings).AppendLine();
				log.AppendLine(warnings.ToString());
			}

			if (iInfos > 0)
			{
				log.AppendFormat("Infos ({0}):", iInfos).AppendLine();
				log.AppendLine(infos.ToString());
			}

			return log.ToString();
		}

		/// <summary>
		/// Same layout and counting as BuildQueryLogEntry, with sentences that describe the second
		/// stage, when the values are written into the database.
		/// </summary>
		private string BuildImportLogEntry(ImportResult res, 
			out int iErrors, out int iWarnings, out int iInfos)
		{
			StringBuilder warnings = new StringBuilder();
			StringBuilder errors = new StringBuilder();
			StringBuilder infos = new StringBuilder();
			iErrors = 0;
			iWarnings = 0;
			iInfos = 0;
			// build the log text
			foreach(DataExchangeMessage msg in res.Messages)
			{
				if (msg.Level == MessageLevel.Error)
				{
					iErrors++;
					errors.AppendLine(msg.Text);
				}
				else if (msg.Level == MessageLevel.Warning)
				{
					iWarnings++;
					warnings.AppendLine(msg.Text);
				}
				else if (msg.Level == MessageLevel.Info)
				{
					iInfos++;
					infos.AppendLine(msg.Text);
				}
			}

			StringBuilder log = new StringBuilder();

			log.AppendFormat("{0}: ", DateTime.Now.ToString());
			if (res.ResultCode == ResultCode.Success)
			{
				log.AppendFormat("Die Daten wurden erfolgreich übernommen.");
			}
			else if (res.ResultCode == ResultCode.Warning)
			{
				log.AppendFormat("Beim Übernehmen der Daten sind Fehler oder Warnungen aufgetreten!");
			}
			else if (res.ResultCode == ResultCode.ErrorOccured)
			{
				log.AppendFormat("Beim Übernehmen der Daten ist ein schwerwiegender Fehler aufgetreten!");
			}
			else
			{
				log.AppendFormat("Unbekanntes Importergebnis ({0})", res.ResultCode);
			}

			log.AppendLine();
			log.AppendFormat("Datensätze: {0}", res.RecordsImported).AppendLine();
			if (res.RecordsImported > 0)
			{
				log.AppendFormat("Zeitraum: {0} - {1}", res.FirstDayImported.ToShortDateString(), res.LastDayImported.ToShortDateString()).AppendLine();
			}
			if (iErrors > 0 || iWarnings > 0 || iInfos > 0)
			{
				log.AppendLine();
			}

			if (iErrors > 0)
			{
				log.AppendFormat("Fehler ({0}):", iErrors).AppendLine();
				log.AppendLine(errors.ToString());
			}

			if (iWarnings > 0)
			{
				log.AppendFormat("Warnungen ({0}):", iWarnings).AppendLine();
				log.AppendLine(warnings.ToString());
			}

			if (iInfos > 0)
			{
				log.AppendFormat("Infos ({0}):", iInfos).AppendLine();
				log.AppendLine(infos.ToString());
			}

			return log.ToString();
		}

		#endregion

		#region impoer progress

		/// <summary>
		/// Relays the processor's progress during QueryRecValues and passes a pending cancel back
		/// through args.Cancel.
		/// </summary>
		private void importProcessor_Progress(object sender, ProgressEventArgs args)
		{
			ShowStatus(args.Message, args.Progress);
			if (m_cancelOperation)
			{
				args.Cancel = true;
			}
		}

		#endregion

		#region Import Source
		/// <summary>
		/// Processors without a file source pass straight through and keep their own DataSource.
		/// For file-based processors, the path must be non-empty and readable; DataSource is
		/// assigned only after both checks pass, so a failed check leaves the processor's previous
		/// value.
		/// </summary>
		private bool SetImportSource(IImport importProcessor)
		{
			if (!importProcessor.CanSelectDataSourceFile)
			{
				return true;
			}
			string source = m_txtImportSource.Text;
			if (source == null || source.Length < 1)
			{
				MellerenApplication.ShowWarning("Es muss eine Importquelle ausgewählt werden!", 
						  HelpId.NoHelpAvailiable, this);
				return false;
			}
			if (importProcessor.CanSelectDataSourceFile && !Melleren.Framework.FileSystem.CheckReadAccess(source))
			{
				MellerenApplication.ShowWarning("Die Importdatei kann nicht gelesen werden!\r\nBitte überprüfen Sie ob die Datei mit einem anderen Programm geöffnet wurde.", 
					HelpId.NoHelpAvailiable, this);
				return false;
			}
			importProcessor.DataSource = source;
			return true;
		}

		/// <summary>
		/// Builds a new processor for the current combo selection each time it is called; nothing
		/// is cached, so UpdateControls and SelectImportSource each work with their own instance.
		/// </summary>
		private IImport GetImportProcessor()
		{
			// get the select import definition
			PlantDocumentData.ImportDefinitionRow row = GetImportDefRow();
			if (row != null)
			{
				return GetImportProcessor(row);
			}
			return null;
		}

		/// <summary>
		/// The processor class is chosen by the row's ImportDefType through ModuleManager and then
		/// given the document and row. Exceptions from creation or Init are traced and not
		/// rethrown; a null row or a null factory result gives null.
		/// </summary>
		private IImport GetImportProcessor(PlantDocumentData.ImportDefinitionRow row)
		{
			if (row == null)
			{
				return null;
			}

			IImport importProcessor = null;
			try
			{
				ModuleManager modMgr = new ModuleManager();
				importProcessor = modMgr.CreateImportProcessor(row.ImportDefType);
				if (importProcessor != null)
				{
					importProcessor.Init(m_PlantDoc, row);
				}
			
			}
			catch (Exception ex)
			{
				String msg = string.Format("Fehler beim Erstellen einer Instanz des Importobjekts '{0}'!", row.ImportDefType);
				FWTrace.TraceException(ex, msg);
			}
			return importProcessor;
		}

		/// <summary>
		/// Returns null when nothing is selected or the selected id no longer has a row in the
		/// document.
		/// </summary>
		private PlantDocumentData.ImportDefinitionRow GetImportDefRow()
		{
			if (m_cboImportDef.SelectedValue is int)
			{
				return m_PlantDoc.ImportDefinition.FindByImportDefId((int)m_cboImportDef.SelectedValue);
			}
			else
			{
				return null;
			}
		}
		#endregion

        #region Import Source selector

		/// <summary>
		/// The browse dialog opens in the folder of the current path; if Path.GetDirectoryName
		/// throws, for example on invalid characters, the user's Personal folder is used instead.
		/// </summary>
		private string GetInitialImportDirectory()
		{
			try
			{
				return Path.GetDirectoryName(m_txtImportSource.Text);
			}
			catch
			{
                return System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}
		}

		/// <summary>
		/// Preselects only the file name part; an unparsable path gives an empty name.
		/// </summary>
		private string GetInitialImportFileName()
		{
			try
			{
				return Path.GetFileName(m_txtImportSource.Text);
			}
			catch
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Only file-based processors get a browse dialog. The filter comes from the
		/// semicolon-separated DataSourceExtensions, so a value with two extensions yields two
		/// patterns. Only the text box is updated here; the path reaches the processor later in
		/// SetImportSource.
		/// </summary>
		private void SelectImportSource()
		{
			IImport importProcessor = GetImportProcessor();
			if (importProcessor == null || !importProcessor.CanSelectDataSourceFile)
			{
				return;
			}

			m_OpenFileDialog.Title = "Importdatei auswählen";
			m_OpenFileDialog.CheckFileExists = true;
			m_OpenFileDialog.CheckPathExists = true;
			m_OpenFileDialog.FileName = GetInitialImportFileName();
			m_OpenFileDialog.InitialDirectory = GetInitialImportDirectory();
			m_OpenFileDialog.Filter = Melleren.Util.BuildFileFilter("Import Quellen", importProcessor.DataSourceExtensions.Split(';'));
			if (m_OpenFileDialog.ShowDialog() == DialogResult.OK)
			{
				m_txtImportSource.Text = m_OpenFileDialog.FileName;
			}
		}
		#endregion
		#endregion

		#region Export Methods
		/// <summary>
		/// Mirrors the validation chain of DoImport, then runs a single export stage. Pending edits
		/// are saved first but recorded values are not unloaded. A protocol row is added only when
		/// the export was not cancelled and ShowResult accepts the result; the finally block always
		/// detaches progress and leaves the busy state.
		/// </summary>
		private bool DoExport()
		{
			if (! (m_cboExportDef.SelectedValue is int))
			{
				MellerenApplication.ShowWarning("Keine Exportdefinition ausgewählt!", HelpId.NoHelpAvailiable, this);
				return false;
			}

			PlantDocumentData.ExportDefinitionRow row = m_PlantDoc.ExportDefinition.FindByExportDefId((int)this.m_cboExportDef.SelectedValue);
			if (row == null)
			{
				FWTrace.TraceError(string.Format("Es konne keine Exportdefinition mit ExportDefId = {0} gefunden werden!", this.m_cboExportDef.SelectedValue));
				return false;
			}
			IExport exportProcessor = GetExportProcessor(row);
			if (exportProcessor == null)
			{
				MellerenApplication.ShowWarning("Der Exportprozessor konnte nicht erstellt werden!", HelpId.NoHelpAvailiable, this);
				return false;
			}
			if (!SetExportSource(exportProcessor))
			{
				return false;
			}
			// Unlike the import period, these picker values are passed without .Date, so any time
			// part held by the pickers goes with them.
			exportProcessor.ExportPeriod.First = m_dtpExpFirst.Value;
			exportProcessor.ExportPeriod.Last = m_dtpExpLast.Value;
			if (m_PlantDoc.IsRecordedValuesModified)
			{
				m_PlantDoc.Save();
			}

			BeginBackgroundOperation();
			try
			{
				// set default export definition id
				if (m_PlantDoc.DocumentSettings.DefaultExportDefId < 0)
				{
					m_PlantDoc.DocumentSettings.DefaultExportDefId = row.ExportDefId;
				}
				exportProcessor.Progress +=new ProgressEventHandler(exportProcessor_Progress);
				this.m_txtExportProtocol.Text = string.Empty; 
				ExportResult res = exportProcessor.ExportRecValues();
				// Cancellation is checked first, so a cancelled export skips ShowResult and
				// therefore its log text; only the abort note is written.
				if (!m_cancelOperation && ShowResult(res))
				{
					Refresh();
					AddExportProtocol(res);
					return true;
				}
				else
				{
					this.m_txtExportProtocol.Text += "*** Der Export wurde abgebrochen. ***";
					return false;
				}

			}
			finally
			{
				exportProcessor.Progress -= new ProgressEventHandler(exportProcessor_Progress);
				ClearStatus();
				EndBackgroundOperation();
			}
		}

		/// <summary>
		/// Writes the export log into the protocol box, replacing its text, and shows a summary.
		/// Zero records warn and return false whatever the code; Success and Warning inform and
		/// return true, so the caller records a protocol; ErrorOccured and unknown codes show an
		/// error and return false. Unlike the import, there is no Yes/No question, because the
		/// export has already happened.
		/// </summary>
		private bool ShowResult(ExportResult res)
		{
			int iErrors, iWarnings, iInfos;
			this.m_txtExportProtocol.Text = BuildLogEntry(res, out iErrors, out iWarnings, out iInfos);
			string msg;

			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("Fehler ({0}), Warnungen ({1}), Infos ({2})", iErrors, iWarnings, iInfos).AppendLine();
			sb.AppendFormat("Datensätze: {0}", res.RecordsExported).AppendLine();
			sb.AppendFormat("Zeitraum: {0} - {1}", res.FirstDayExported.ToShortDateString(), res.LastDayExported.ToShortDateString()).AppendLine();

			if (res.RecordsExported < 1)
			{
				msg = "Es wurden keine Datensätze exportiert.";
				if (iErrors + iWarnings > 0)
				{
					sb.AppendLine();
					sb.Append("Weitere Informationen entnehmen Sie bitte dem Exportprotokoll.");
				}

				msg += Environment.NewLine + sb.ToString(); 
				MellerenApplication.ShowMessageBox(MessageType.Warning, msg, 
					HelpId.NoHelpAvailiable, MessageBoxButtons.OK, false, new Size(500, 230), this);
				return false;
			}

			if (res.ResultCode == ResultCode.Success)
			{
				msg = "Die Daten wurden erfolgreich exportiert.";
				msg += Environment.NewLine + sb.ToString();
				MellerenApplication.ShowMessageBox(MessageType.Info, msg, 
					HelpId.NoHelpAvailiable, MessageBoxButtons.OK, false, new Size(500, 230), this);
				return true;
			}

			if (res.ResultCode == ResultCode.Warning)
			{
				msg = "Beim Exportieren der Daten sind Fehler oder Warnungen aufgetreten!";
				sb.AppendLine();
				sb.Append("Weitere Informationen entnehmen Sie bitte dem Exportprotokoll.");
				msg += Environment.NewLine + sb.ToString();
				MellerenApplication.ShowMessageBox(MessageType.Warning, msg, 
					HelpId.NoHelpAvailiable, MessageBoxButtons.OK, false, new Size(500, 230), this);
				return true;
			}

			if (res.ResultCode == ResultCode.ErrorOccured)
			{
				msg = "Beim Exportieren der Daten ist ein schwerwiegender Fehler aufgetreten!";
				sb.AppendLine();
				sb.Append("Weitere Informationen entnehmen Sie bitte dem Exportprotokoll.");
				msg += Environment.NewLine + sb.ToString();
				MellerenApplication.ShowError(msg, HelpId.NoHelpAvailiable, this);
				return false;
			}

			msg = string.Format("Unbekanntes Exportergebnis ({0})", res.ResultCode);
			sb.AppendLine();
			sb.Append("Weitere Informationen entnehmen Sie bitte dem Exportprotokoll.");
			msg += Environment.NewLine + sb.ToString();
			MellerenApplication.ShowError(msg, HelpId.NoHelpAvailiable, this);
			return false;
		}

		/// <summary>
		/// Same layout and counting as BuildQueryLogEntry, except that the period line is always
		/// written, even when no record was exported.
		/// </summary>
		private string BuildLogEntry(ExportResult res, out int iErrors, out int iWarnings, out int iInfos)
		{
			StringBuilder warnings = new StringBuilder();
			StringBuilder errors = new StringBuilder();
			StringBuilder infos = new StringBuilder();
			iErrors = 0;
			iWarnings = 0;
			iInfos = 0;
			// build the  log message
			foreach(DataExchangeMessage msg in res.Messages)
			{
				if (msg.Level == MessageLevel.Error)
				{
					iErrors++;
					errors.AppendLine(msg.Text);
				}
				else if (msg.Level == MessageLevel.Warning)
				{
					iWarnings++;
					warnings.AppendLine(msg.Text);
				}
				else if (msg.Level == MessageLevel.Info)
				{
					iInfos++;
					infos.AppendLine(msg.Text);
				}
			}

			StringBuilder log = new StringBuilder();

			log.AppendFormat("{0}: ", DateTime.Now.ToString());
			if (res.ResultCode == ResultCode.Success)
			{
				log.AppendFormat("Die Daten wurden erfolgreich exportiert.");
			}
			else if (res.ResultCode == ResultCode.Warning)
			{
				log.AppendFormat("Beim Exportieren der Daten sind Fehler oder Warnungen aufgetreten!");
			}
			else if (res.ResultCode == ResultCode.ErrorOccured)
			{
				log.AppendFormat("Beim Exportieren der Daten ist ein schwerwiegender Fehler aufgetreten!");
			}
			else
			{
				log.AppendFormat("Unbekanntes Importergebnis ({0})", res.ResultCode);
			}

			log.AppendLine();
			log.AppendFormat("Datensätze: {0}", res.RecordsExported).AppendLine();
			log.AppendFormat("Zeitraum: {0} - {1}", res.FirstDayExported.ToShortDateString(), res.LastDayExported.ToShortDateString()).AppendLine();
			if (iErrors > 0 || iWarnings > 0 || iInfos > 0)
			{
				log.AppendLine();
			}

			if (iErrors > 0)
			{
				log.AppendFormat("Fehler ({0}):", iErrors).AppendLine();
				log.AppendLine(errors.ToString());
			}

			if (iWarnings > 0)
			{
				log.AppendFormat("Warnungen ({0}):", iWarnings).AppendLine();
				log.AppendLine(warnings.ToString());
			}

			if (iInfos > 0)
			{
				log.AppendFormat("Infos ({0}):", iInfos).AppendLine();
				log.AppendLine(infos.ToString());
			}

			return log.ToString();
		}

		#region Export progress
		/// <summary>
		/// Relays export progress to the status bar and passes a pending cancel back through
		/// args.Cancel.
		/// </summary>
		private void exportProcessor_Progress(object sender, ProgressEventArgs args)
		{
			ShowStatus(args.Message, args.Progress);
			if (m_cancelOperation)
			{
				args.Cancel = true;
			}
		}
		#endregion

		#region Export Source
		/// <summary>
		/// Destination checks run in this order: non-empty path, overwrite confirmation when the
		/// file exists, then write access. DataDestination is cleared first, so any failed check
		/// leaves the processor with an empty destination instead of an older one. Processors
		/// without a file destination pass straight through.
		/// </summary>
		private bool SetExportSource(IExport exportProcessor)
		{
			if (!exportProcessor.CanSelectDataDestinationFile)
			{
				return true;
			}
			exportProcessor.DataDestination = string.Empty;
			string source = m_txtExportSource.Text;
			if (source == null || source.Length < 1)
			{
				MellerenApplication.ShowWarning("Es muss ein Exportziel ausgewählt werden!", 
						  HelpId.NoHelpAvailiable, this);
				return false;
			}
			if (System.IO.File.Exists(source) && 
				MellerenApplication.ShowOKCancelQuestion(
				"Exportdatei überschreiben?\r\nEs existiert bereits eine Datei mit dem angegebenen Namen. Wenn sie fortfahren wird diese Datei überschrieben.", 
				HelpId.NoHelpAvailiable, this) != DialogResult.OK)
			{
				return false;
			}
			if (exportProcessor.CanSelectDataDestinationFile && !Melleren.Framework.FileSystem.CheckWriteAccessToFile(source))
			{
				MellerenApplication.ShowWarning("Expordatei konnte nicht erstellt werden!\r\nBitte überprüfen Sie ob die Datei mit einem anderen Programm geöffnet wurde.", 
					HelpId.NoHelpAvailiable, this);
				return false;
			}
			exportProcessor.DataDestination = source;
			return true;
		}

		/// <summary>
		/// Like GetImportProcessor, this builds a new, uncached export processor for the current
		/// selection.
		/// </summary>
		private IExport GetExportProcessor()
		{
			// get the selected export definition
			PlantDocumentData.ExportDefinitionRow row = GetExportDefRow();
			if (row != null)
			{
				return GetExportProcessor(row);
			}
			return null;
		}

		/// <summary>
		/// The class is chosen by the row's ExportDefType; creation or Init exceptions are traced,
		/// not rethrown, and a null row gives null.
		/// </summary>
		private IExport GetExportProcessor(PlantDocumentData.ExportDefinitionRow row)
		{
			if (row == null)
			{
				return null;
			}

			IExport exportProcessor = null;
			try
			{
				ModuleManager modMgr = new ModuleManager();
				exportProcessor = modMgr.CreateExportProcessor(row.ExportDefType);
				if (exportProcessor != null)
				{
					exportProcessor.Init(m_PlantDoc, row);
				}
			
			}
			catch (Exception ex)
			{
				String msg = string.Format("Fehler beim Erstellen einer Instanz des Exportobjekts '{0}'!", row.ExportDefType);
				FWTrace.TraceException(ex, msg);
			}
			return exportProcessor;
		}

		/// <summary>
		/// Returns null when nothing is selected or the id has no row in the document.
		/// </summary>
		private PlantDocumentData.ExportDefinitionRow GetExportDefRow()
		{
			if (m_cboExportDef.SelectedValue is int)
			{
				return m_PlantDoc.ExportDefinition.FindByExportDefId((int)m_cboExportDef.SelectedValue);
			}
			else
			{
				return null;
			}
		}
		#endregion

        #region Export Source selector

		/// <summary>
		/// Falls back to the Personal folder when the current text cannot be parsed as a path.
		/// </summary>
		private string GetInitialExportDirectory()
		{
			try
			{
				return Path.GetDirectoryName(m_txtExportSource.Text);
			}
			catch
			{
				return System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}
		}

		/// <summary>
		/// Preselects the full path; relative text is resolved against the current directory, and
		/// text that GetFullPath rejects, such as an empty string, gives an empty name.
		/// </summary>
		private string GetInitialExportFileName()
		{
			try
			{
				return Path.GetFullPath(m_txtExportSource.Text);
			}
			catch
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Uses the open-file dialog with CheckFileExists off, so a new file name can be chosen as
		/// the target; an existing file is confirmed later in SetExportSource.
		/// </summary>
		private void SelectExportSource()
		{
			IExport exportProcessor = GetExportProcessor();
			if (exportProcessor == null || !exportProcessor.CanSelectDataDestinationFile)
			{
				return;
			}

			m_OpenFileDialog.Title = "Exportdatei auswählen";
			m_OpenFileDialog.CheckFileExists = false;
			m_OpenFileDialog.CheckPathExists = true;
			m_OpenFileDialog.FileName = GetInitialExportFileName();
			m_OpenFileDialog.InitialDirectory = GetInitialExportDirectory();
			m_OpenFileDialog.Filter = Melleren.Util.BuildFileFilter("Export Ziele", exportProcessor.DataSourceExtensions.Split(';'));
			if (m_OpenFileDialog.ShowDialog() == DialogResult.OK)
			{
				m_txtExportSource.Text = m_OpenFileDialog.FileName;
			}
		}
		#endregion

		#endregion

		#region Protocol Methods
		/// <summary>
		/// Stores an "Import" protocol row with the period, record count, the full log text and the
		/// current user name. Errors are shown and not rethrown, so DoImport still goes on to the
		/// period recalculation.
		/// </summary>
		private void AddImportProtocol(ImportResult res)
		{
			try
			{
				CheckDates(res);
				m_PlantDoc.AddProtocol("Import", new Period(res.FirstDayImported, res.LastDayImported), 
					res.RecordsImported, this.m_txtImportProtocol.Text.ToString(), 
					MellerenApplication.Current.Perms.CurrentUserName);
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Fehler beim Erstellen des Protokolldatensatz", ex, this);
			}
		}

		/// <summary>
		/// Export counterpart of AddImportProtocol; the row is kept in the document until
		/// SaveProtocols runs when the form closes.
		/// </summary>
		private void AddExportProtocol(ExportResult res)
		{
			try
			{
				CheckDates(res);
				m_PlantDoc.AddProtocol("Export", new Period(res.FirstDayExported, res.LastDayExported), 
					res.RecordsExported, this.m_txtExportProtocol.Text.ToString(), 
					MellerenApplication.Current.Perms.CurrentUserName);
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Fehler beim Erstellen des Protokolldatensatz", ex, this);
			}
		}

		/// <summary>
		/// With no records imported, both days are set to FWUtil.SqlDateMin; res is changed in
		/// place, so the caller sees the new values afterwards.
		/// </summary>
		private void CheckDates(ImportResult res)
		{
			if (res.RecordsImported < 1)
			{
				res.FirstDayImported = FWUtil.SqlDateMin;
				res.LastDayImported  = FWUtil.SqlDateMin;
			}
		}

		/// <summary>
		/// Export counterpart: with no records exported, both days become FWUtil.SqlDateMin in the
		/// result object itself.
		/// </summary>
		private void CheckDates(ExportResult res)
		{
			if (res.RecordsExported < 1)
			{
				res.FirstDayExported = FWUtil.SqlDateMin;
				res.LastDayExported  = FWUtil.SqlDateMin;
			}
		}

		/// <summary>
		/// Fills the Period column as first and last day in the short date pattern "d"; rows not
		/// backed by a ProtocolRow are left unchanged.
		/// </summary>
		private void m_ProtocolGrid_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
		{
			PlantDocumentData.ProtocolRow row = GetProtocolRow(e.Row);
			if (row == null)
			{
				return;
			}
			e.Row.Cells["Period"].Text = string.Format("{0:d} - {1:d}", row.FirstDay, row.LastDay);
		}

		/// <summary>
		/// Unwraps a grid row to its typed ProtocolRow, returning null for a null row, a row
		/// without a DataRowView, or a row of another type.
		/// </summary>
		private PlantDocumentData.ProtocolRow GetProtocolRow(GridEXRow gridRow)
		{

			if (gridRow != null && gridRow.DataRow is DataRowView)
			{
				DataRowView rowView = (DataRowView) gridRow.DataRow;
				if (rowView.Row is PlantDocumentData.ProtocolRow)
				{
					return (PlantDocumentData.ProtocolRow) rowView.Row;
				}
			}
			return null;
		}


		/// <summary>
		/// Opens the stored log text in a separate modeless window owned by this form; each call
		/// opens a new window.
		/// </summary>
		private void ShowProtocolText(GridEXRow gridRow)
		{
			PlantDocumentData.ProtocolRow row = GetProtocolRow(gridRow);
			if (row == null)
			{
				return;
			}
			ViewProtocolForm frm = new ViewProtocolForm();
			frm.ProtocolText = row.ProtocolText;
			frm.Show(this);
		}

		private void m_ProtocolGrid_RowDoubleClick(object sender, Janus.Windows.GridEX.RowActionEventArgs e)
		{
			ShowProtocolText(e.Row);
		}

		/// <summary>
		/// The column button uses the grid's current row, not a row carried by the event.
		/// </summary>
		private void m_ProtocolGrid_ColumnButtonClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
		{
			if (e.Column.Key == "ProtocolText")
			{
				ShowProtocolText(m_ProtocolGrid.GetRow());
			}
		}

		#endregion

		/// <summary>
		/// Syncs both tabs with freshly built processors. HasChanges is true when the visible tab's
		/// combo holds an int value, because &amp;&amp; binds tighter than ||. The source and
		/// destination texts and the export dates are overwritten from the processors, so a path
		/// typed by the user is replaced whenever a combo or the tab changes, and import-all is
		/// checked again. The settings buttons also require AdminPlantDocs permission.
		/// </summary>
		private void UpdateControls()
		{
			HasChanges = (m_cboImportDef.SelectedValue is int) && m_tabImport.Selected 
				         || (m_cboExportDef.SelectedValue is int) && m_ExportTab.Selected;
			
			// import page
			IImport imp = GetImportProcessor();
			this.m_txtImportSource.Enabled = (imp != null && imp.CanSelectDataSourceFile);
			m_btnConfig.Enabled = MellerenApplication.Current.Perms.AdminPlantDocs && (imp != null && imp.HasConfigDialog);
			m_chkImpAll.Checked = true;
			this.m_txtImportSource.Text = (imp != null) ? imp.DataSource : string.Empty;
			
			// export page
			IExport exp = GetExportProcessor();
			this.m_txtExportSource.Enabled = (exp != null && exp.CanSelectDataDestinationFile);
			m_btnExportConfig.Enabled = MellerenApplication.Current.Perms.AdminPlantDocs && (exp != null && exp.HasConfigDialog);
			m_dtpExpFirst.Enabled = (exp != null);
			m_dtpExpLast.Enabled = (exp != null);
			SetDateValue(m_dtpExpFirst, (exp != null) ? exp.ExportPeriod.First : DateTime.Now);
			SetDateValue(m_dtpExpLast, (exp != null) ? exp.ExportPeriod.Last : DateTime.Now);
			this.m_txtExportSource.Text = (exp != null) ? exp.DataDestination : string.Empty;
		}

		/// <summary>
		/// Values outside the picker's range fall back to MinDate instead of throwing; for example,
		/// an export processor whose period starts at DateTime.MinValue shows the picker's minimum.
		/// </summary>
		private void SetDateValue(DateTimePicker ctl, DateTime dt)
		{
			if (dt >= ctl.MinDate && dt <= ctl.MaxDate)
			{
				ctl.Value = dt;
			}
			else
			{
				ctl.Value = ctl.MinDate;
			}
		}

		private void m_cboImportDef_SelectedValueChanged(object sender, EventArgs e)
		{
			UpdateControls();
		}

		/// <summary>
		/// The controls are refreshed on every tab switch; protocols are loaded only when the
		/// protocol tab is opened.
		/// </summary>
		private void m_TabStrip_SelectedTabChanged(object sender, TabEventArgs e)
		{
			UpdateControls();

			if (this.m_TabStrip.SelectedTab == m_tabProtocol)
			{
				m_PlantDoc.LoadProtocols();
			}
		}

		private void m_txtImportSource_ButtonClick(object sender, EventArgs e)
		{
			SelectImportSource();
		}

		private void m_txtExportSource_ButtonClick(object sender, EventArgs e)
		{
			SelectExportSource();
		}

		/// <summary>
		/// Opens the settings dialog of the selected import processor. The ThreadException hook is
		/// attached only for this call and removed in finally, which also runs on the early return
		/// when the processor has no dialog.
		/// </summary>
		private void m_btnConfig_Click(object sender, EventArgs e)
		{
			PlantDocumentData.ImportDefinitionRow row = GetImportDefRow();
			if (row == null)
			{
				return;
			}

			try
			{
				// hack: because some import objects may show their dialog within the background thread,
				// we need to catch the exception on the main thread on their behalf. 
				Application.ThreadException += new ThreadExceptionEventHandler(ConfigDialogException);

				IImport importProcessor = GetImportProcessor(row);
				if (importProcessor == null || !importProcessor.HasConfigDialog)
				{
					return;
				}

				importProcessor.ShowConfigDialog(m_PlantDoc, this);
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Beim Konfigurieren der Importschnittstelle ist ein Fehler aufgetreten!", ex, this);
			}
			finally
			{
				Application.ThreadException -= new ThreadExceptionEventHandler(ConfigDialogException);
			}
		}

		/// <summary>
		/// Rethrows the exception passed to Application.ThreadException while the hook is attached,
		/// so it leaves the event instead of being handled there.
		/// </summary>
		private void ConfigDialogException(object sender, ThreadExceptionEventArgs e)
		{
			throw e.Exception;
		}

		/// <summary>
		/// Export counterpart of m_btnConfig_Click, without the ThreadException hook; failures are
		/// shown to the user.
		/// </summary>
		private void m_btnExportConfig_Click(object sender, EventArgs e)
		{
			PlantDocumentData.ExportDefinitionRow row = GetExportDefRow();
			if (row == null)
			{
				return;
			}

			try
			{
				IExport exportProcessor = GetExportProcessor(row);
				if (exportProcessor == null || !exportProcessor.HasConfigDialog)
				{
					return;
				}

				exportProcessor.ShowConfigDialog(m_PlantDoc, this);
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Beim Konfigurieren der Exportschnittstelle ist ein Fehler aufgetreten!", ex, this);
			}
		}

		private void m_cboExportDef_SelectedValueChanged(object sender, EventArgs e)
		{
			UpdateControls();
		}

		/// <summary>
		/// Date pickers are editable only when a limited period is chosen; import-all ignores them
		/// in DoImport.
		/// </summary>
		private void m_chkImpAll_CheckedChanged(object sender, EventArgs e)
		{
			m_dtpImpFirst.Enabled = !m_chkImpAll.Checked;
			m_dtpImpLast.Enabled = !m_chkImpAll.Checked;
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Container for designer-created components; Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Janus.Windows.UI.Tab.UITab m_TabStrip;
		private Janus.Windows.UI.Tab.UITabPage m_tabImport;
		private Janus.Windows.UI.Tab.UITabPage m_tabProtocol;
		private System.Windows.Forms.Label m_lblImportDef;
		private Janus.Windows.EditControls.UIComboBox m_cboImportDef;
		private Janus.Windows.GridEX.EditControls.EditBox m_txtImportSource;
		private System.Windows.Forms.Label m_lblImportSource;
		private System.Windows.Forms.Label m_lblImportProtocol;
		private Janus.Windows.GridEX.EditControls.EditBox m_txtImportProtocol;
		private System.Windows.Forms.OpenFileDialog m_OpenFileDialog;
		private Janus.Windows.EditControls.UIButton m_btnConfig;
		private Janus.Windows.GridEX.GridEX m_ProtocolGrid;
		private Janus.Windows.UI.Tab.UITabPage m_ExportTab;
		private Janus.Windows.EditControls.UIButton m_btnExportConfig;
		private System.Windows.Forms.Label m_lblExportProtocol;
		private Janus.Windows.GridEX.EditControls.EditBox m_txtExportProtocol;
		private Janus.Windows.GridEX.EditControls.EditBox m_txtExportSource;
		private System.Windows.Forms.Label m_lblDest;
		private Janus.Windows.EditControls.UIComboBox m_cboExportDef;
		private System.Windows.Forms.Label m_lblExportDef;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker m_dtpExpLast;
		private System.Windows.Forms.DateTimePicker m_dtpExpFirst;
		private System.Windows.Forms.Label m_lblExpPeriod;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker m_dtpImpLast;
		private System.Windows.Forms.DateTimePicker m_dtpImpFirst;
		private System.Windows.Forms.Label label3;
		private Janus.Windows.EditControls.UICheckBox m_chkImpAll;

		/// <summary>
		/// Disposes the designer container only on explicit disposal, then lets the base form
		/// release the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-built layout of the three tabs, pickers, combos and protocol grid; it also
		/// wires every event handler in this class. OKButtonVisible set true here is overridden by
		/// InitControls, which runs afterwards in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			Janus.Windows.GridEX.GridEXLayout m_ProtocolGrid_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportRecValuesForm));
			this.m_TabStrip = new Janus.Windows.UI.Tab.UITab();
			this.m_tabImport = new Janus.Windows.UI.Tab.UITabPage();
			this.m_chkImpAll = new Janus.Windows.EditControls.UICheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_dtpImpLast = new System.Windows.Forms.DateTimePicker();
			this.m_dtpImpFirst = new System.Windows.Forms.DateTimePicker();
			this.label3 = new System.Windows.Forms.Label();
			this.m_btnConfig = new Janus.Windows.EditControls.UIButton();
			this.m_lblImportProtocol = new System.Windows.Forms.Label();
			this.m_txtImportProtocol = new Janus.Windows.GridEX.EditControls.EditBox();
			this.m_txtImportSource = new Janus.Windows.GridEX.EditControls.EditBox();
			this.m_lblImportSource = new System.Windows.Forms.Label();
			this.m_cboImportDef = new Janus.Windows.EditControls.UIComboBox();
			this.m_lblImportDef = new System.Windows.Forms.Label();
			this.m_ExportTab = new Janus.Windows.UI.Tab.UITabPage();
			this.label1 = new System.Windows.Forms.Label();
			this.m_dtpExpLast = new System.Windows.Forms.DateTimePicker();
			this.m_dtpExpFirst = new System.Windows.Forms.DateTimePicker();
			this.m_lblExpPeriod = new System.Windows.Forms.Label();
			this.m_btnExportConfig = new Janus.Windows.EditControls.UIButton();
			this.m_lblExportProtocol = new System.Windows.Forms.Label();
			this.m_txtExportProtocol = new Janus.Windows.GridEX.EditControls.EditBox();
			this.m_txtExportSource = new Janus.Windows.GridEX.EditControls.EditBox();
			this.m_lblDest = new System.Windows.Forms.Label();
			this.m_cboExportDef = new Janus.Windows.EditControls.UIComboBox();
			this.m_lblExportDef = new System.Windows.Forms.Label();
			this.m_tabProtocol = new Janus.Windows.UI.Tab.UITabPage();
			this.m_ProtocolGrid = new Janus.Windows.GridEX.GridEX();
			this.m_OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.backFrame)).BeginInit();
			this.backFrame.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_TabStrip)).BeginInit();
			this.m_TabStrip.SuspendLayout();
			this.m_tabImport.SuspendLayout();
			this.m_ExportTab.SuspendLayout();
			this.m_tabProtocol.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_ProtocolGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// backFrame
			// 
			this.backFrame.Controls.Add(this.m_TabStrip);
			this.backFrame.Size = new System.Drawing.Size(534, 325);
			// 
			// m_TabStrip
			// 
			this.m_TabStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_TabStrip.Location = new System.Drawing.Point(7, 7);
			this.m_TabStrip.Name = "m_TabStrip";
			this.m_TabStrip.Size = new System.Drawing.Size(520, 318);
			this.m_TabStrip.TabIndex = 0;
			this.m_TabStrip.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
				this.m_tabImport,
				this.m_ExportTab,
				this.m_tabProtocol});
			this.m_TabStrip.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.m_TabStrip_SelectedTabChanged);
			// 
			// m_tabImport
			// 
			this.m_tabImport.Controls.Add(this.m_chkImpAll);
			this.m_tabImport.Controls.Add(this.label2);
			this.m_tabImport.Controls.Add(this.m_dtpImpLast);
			this.m_tabImport.Controls.Add(this.m_dtpImpFirst);
			this.m_tabImport.Controls.Add(this.label3);
			this.m_tabImport.Controls.Add(this.m_btnConfig);
			this.m_tabImport.Controls.Add(this.m_lblImportProtocol);
			this.m_tabImport.Controls.Add(this.m_txtImportProtocol);
			this.m_tabImport.Controls.Add(this.m_txtImportSource);
			this.m_tabImport.Controls.Add(this.m_lblImportSource);
			this.m_tabImport.Controls.Add(this.m_cboImportDef);
			this.m_tabImport.Controls.Add(this.m_lblImportDef);
			this.m_tabImport.Location = new System.Drawing.Point(1, 21);
			this.m_tabImport.Name = "m_tabImport";
			this.m_tabImport.Size = new System.Drawing.Size(516, 294);
			this.m_tabImport.TabStop = true;
			this.m_tabImport.Text = "Importieren";
			// 
			// m_chkImpAll
			// 
			this.m_chkImpAll.BackColor = System.Drawing.Color.Transparent;
			this.m_chkImpAll.Location = new System.Drawing.Point(323, 64);
			this.m_chkImpAll.Name = "m_chkImpAll";
			this.m_chkImpAll.Size = new System.Drawing.Size(179, 23);
			this.m_chkImpAll.TabIndex = 9;
			this.m_chkImpAll.Text = "Alle Werte aus der Datenquelle";
			this.m_chkImpAll.CheckedChanged += new System.EventHandler(this.m_chkImpAll_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(203, 68);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(10, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "-";
			// 
			// m_dtpImpLast
			// 
			this.m_dtpImpLast.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.m_dtpImpLast.Location = new System.Drawing.Point(218, 66);
			this.m_dtpImpLast.Name = "m_dtpImpLast";
			this.m_dtpImpLast.Size = new System.Drawing.Size(98, 20);
			this.m_dtpImpLast.TabIndex = 8;
			// 
			// m_dtpImpFirst
			// 
			this.m_dtpImpFirst.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.m_dtpImpFirst.Location = new System.Drawing.Point(100, 66);
			this.m_dtpImpFirst.Name = "m_dtpImpFirst";
			this.m_dtpImpFirst.Size = new System.Drawing.Size(98, 20);
			this.m_dtpImpFirst.TabIndex = 6;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(3, 68);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(51, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "Zeitraum:";
			// 
			// m_btnConfig
			// 
			this.m_btnConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnConfig.Location = new System.Drawing.Point(413, 12);
			this.m_btnConfig.Name = "m_btnConfig";
			this.m_btnConfig.Size = new System.Drawing.Size(100, 23);
			this.m_btnConfig.TabIndex = 2;
			this.m_btnConfig.Text = "Einstellungen...";
			this.m_btnConfig.Click += new System.EventHandler(this.m_btnConfig_Click);
			// 
			// m_lblImportProtocol
			// 
			this.m_lblImportProtocol.AutoSize = true;
			this.m_lblImportProtocol.BackColor = System.Drawing.Color.Transparent;
			this.m_lblImportProtocol.Location = new System.Drawing.Point(3, 107);
			this.m_lblImportProtocol.Name = "m_lblImportProtocol";
			this.m_lblImportProtocol.Size = new System.Drawing.Size(79, 13);
			this.m_lblImportProtocol.TabIndex = 10;
			this.m_lblImportProtocol.Text = "Importprotokoll:";
			// 
			// m_txtImportProtocol
			// 
			this.m_txtImportProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_txtImportProtocol.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_txtImportProtocol.Location = new System.Drawing.Point(3, 123);
			this.m_txtImportProtocol.Multiline = true;
			this.m_txtImportProtocol.Name = "m_txtImportProtocol";
			this.m_txtImportProtocol.ReadOnly = true;
			this.m_txtImportProtocol.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.m_txtImportProtocol.Size = new System.Drawing.Size(510, 168);
			this.m_txtImportProtocol.TabIndex = 11;
			this.m_txtImportProtocol.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
			// 
			// m_txtImportSource
			// 
			this.m_txtImportSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_txtImportSource.ButtonStyle = Janus.Windows.GridEX.EditControls.EditButtonStyle.Ellipsis;
			this.m_txtImportSource.Location = new System.Drawing.Point(100, 40);
			this.m_txtImportSource.Name = "m_txtImportSource";
			this.m_txtImportSource.Size = new System.Drawing.Size(413, 20);
			this.m_txtImportSource.TabIndex = 4;
			this.m_txtImportSource.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
			this.m_txtImportSource.ButtonClick += new System.EventHandler(this.m_txtImportSource_ButtonClick);
			// 
			// m_lblImportSource
			// 
			this.m_lblImportSource.AutoSize = true;
			this.m_lblImportSource.BackColor = System.Drawing.Color.Transparent;
			this.m_lblImportSource.Location = new System.Drawing.Point(4, 43);
			this.m_lblImportSource.Name = "m_lblImportSource";
			this.m_lblImportSource.Size = new System.Drawing.Size(67, 13);
			this.m_lblImportSource.TabIndex = 3;
			this.m_lblImportSource.Text = "Datenquelle:";
			// 
			// m_cboImportDef
			// 
			this.m_cboImportDef.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_cboImportDef.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.m_cboImportDef.Location = new System.Drawing.Point(100, 14);
			this.m_cboImportDef.Name = "m_cboImportDef";
			this.m_cboImportDef.Size = new System.Drawing.Size(307, 20);
			this.m_cboImportDef.TabIndex = 1;
			this.m_cboImportDef.SelectedValueChanged += new System.EventHandler(this.m_cboImportDef_SelectedValueChanged);
			// 
			// m_lblImportDef
			// 
			this.m_lblImportDef.AutoSize = true;
			this.m_lblImportDef.BackColor = System.Drawing.Color.Transparent;
			this.m_lblImportDef.Location = new System.Drawing.Point(3, 18);
			this.m_lblImportDef.Name = "m_lblImportDef";
			this.m_lblImportDef.Size = new System.Drawing.Size(81, 13);
			this.m_lblImportDef.TabIndex = 0;
			this.m_lblImportDef.Text = "Importdefinition:";
			// 
			// m_ExportTab
			// 
			this.m_ExportTab.Controls.Add(this.label1);
			this.m_ExportTab.Controls.Add(this.m_dtpExpLast);
			this.m_ExportTab.Controls.Add(this.m_dtpExpFirst);
			this.m_ExportTab.Controls.Add(this.m_lblExpPeriod);
			this.m_ExportTab.Controls.Add(this.m_btnExportConfig);
			this.m_ExportTab.Controls.Add(this.m_lblExportProtocol);
			this.m_ExportTab.Controls.Add(this.m_txtExportProtocol);
			this.m_ExportTab.Controls.Add(this.m_txtExportSource);
			this.m_ExportTab.Controls.Add(this.m_lblDest);
			this.m_ExportTab.Controls.Add(this.m_cboExportDef);
			this.m_ExportTab.Controls.Add(this.m_lblExportDef);
			this.m_ExportTab.Location = new System.Drawing.Point(1, 21);
			this.m_ExportTab.Name = "m_ExportTab";
			this.m_ExportTab.Size = new System.Drawing.Size(516, 294);
			this.m_ExportTab.TabStop = true;
			this.m_ExportTab.Text = "Exportieren";
			this.m_ExportTab.Visible = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(203, 68);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(10, 13);
			this.label1.TabIndex = 7;
			this.label1.Text = "-";
			// 
			// m_dtpExpLast
			// 
			this.m_dtpExpLast.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.m_dtpExpLast.Location = new System.Drawing.Point(218, 66);
			this.m_dtpExpLast.Name = "m_dtpExpLast";
			this.m_dtpExpLast.Size = new System.Drawing.Size(98, 20);
			this.m_dtpExpLast.TabIndex = 8;
			// 
			// m_dtpExpFirst
			// 
			this.m_dtpExpFirst.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.m_dtpExpFirst.Location = new System.Drawing.Point(100, 66);
			this.m_dtpExpFirst.Name = "m_dtpExpFirst";
			this.m_dtpExpFirst.Size = new System.Drawing.Size(98, 20);
			this.m_dtpExpFirst.TabIndex = 6;
			// 
			// m_lblExpPeriod
			// 
			this.m_lblExpPeriod.AutoSize = true;
			this.m_lblExpPeriod.BackColor = System.Drawing.Color.Transparent;
			this.m_lblExpPeriod.Location = new System.Drawing.Point(3, 68);
			this.m_lblExpPeriod.Name = "m_lblExpPeriod";
			this.m_lblExpPeriod.Size = new System.Drawing.Size(51, 13);
			this.m_lblExpPeriod.TabIndex = 5;
			this.m_lblExpPeriod.Text = "Zeitraum:";
			// 
			// m_btnExportConfig
			// 
			this.m_btnExportConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnExportConfig.Location = new System.Drawing.Point(413, 12);
			this.m_btnExportConfig.Name = "m_btnExportConfig";
			this.m_btnExportConfig.Size = new System.Drawing.Size(100, 23);
			this.m_btnExportConfig.TabIndex = 2;
			this.m_btnExportConfig.Text = "Einstellungen...";
			this.m_btnExportConfig.Click += new System.EventHandler(this.m_btnExportConfig_Click);
			// 
			// m_lblExportProtocol
			// 
			this.m_lblExportProtocol.AutoSize = true;
			this.m_lblExportProtocol.BackColor = System.Drawing.Color.Transparent;
			this.m_lblExportProtocol.Location = new System.Drawing.Point(3, 107);
			this.m_lblExportProtocol.Name = "m_lblExportProtocol";
			this.m_lblExportProtocol.Size = new System.Drawing.Size(80, 13);
			this.m_lblExportProtocol.TabIndex = 9;
			this.m_lblExportProtocol.Text = "Exportprotokoll:";
			// 
			// m_txtExportProtocol
			// 
			this.m_txtExportProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_txtExportProtocol.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_txtExportProtocol.Location = new System.Drawing.Point(3, 123);
			this.m_txtExportProtocol.Multiline = true;
			this.m_txtExportProtocol.Name = "m_txtExportProtocol";
			this.m_txtExportProtocol.ReadOnly = true;
			this.m_txtExportProtocol.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.m_txtExportProtocol.Size = new System.Drawing.Size(510, 168);
			this.m_txtExportProtocol.TabIndex = 10;
			this.m_txtExportProtocol.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
			// 
			// m_txtExportSource
			// 
			this.m_txtExportSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_txtExportSource.ButtonStyle = Janus.Windows.GridEX.EditControls.EditButtonStyle.Ellipsis;
			this.m_txtExportSource.Location = new System.Drawing.Point(100, 40);
			this.m_txtExportSource.Name = "m_txtExportSource";
			this.m_txtExportSource.Size = new System.Drawing.Size(413, 20);
			this.m_txtExportSource.TabIndex = 4;
			this.m_txtExportSource.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
			this.m_txtExportSource.ButtonClick += new System.EventHandler(this.m_txtExportSource_ButtonClick);
			// 
			// m_lblDest
			// 
			this.m_lblDest.AutoSize = true;
			this.m_lblDest.BackColor = System.Drawing.Color.Transparent;
			this.m_lblDest.Location = new System.Drawing.Point(4, 43);
			this.m_lblDest.Name = "m_lblDest";
			this.m_lblDest.Size = new System.Drawing.Size(27, 13);
			this.m_lblDest.TabIndex = 3;
			this.m_lblDest.Text = "Ziel:";
			// 
			// m_cboExportDef
			// 
			this.m_cboExportDef.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_cboExportDef.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.m_cboExportDef.Location = new System.Drawing.Point(100, 14);
			this.m_cboExportDef.Name = "m_cboExportDef";
			this.m_cboExportDef.Size = new System.Drawing.Size(307, 20);
			this.m_cboExportDef.TabIndex = 1;
			this.m_cboExportDef.SelectedValueChanged += new System.EventHandler(this.m_cboExportDef_SelectedValueChanged);
			// 
			// m_lblExportDef
			// 
			this.m_lblExportDef.AutoSize = true;
			this.m_lblExportDef.BackColor = System.Drawing.Color.Transparent;
			this.m_lblExportDef.Location = new System.Drawing.Point(3, 18);
			this.m_lblExportDef.Name = "m_lblExportDef";
			this.m_lblExportDef.Size = new System.Drawing.Size(82, 13);
			this.m_lblExportDef.TabIndex = 0;
			this.m_lblExportDef.Text = "Exportdefinition:";
			// 
			// m_tabProtocol
			// 
			this.m_tabProtocol.Controls.Add(this.m_ProtocolGrid);
			this.m_tabProtocol.Location = new System.Drawing.Point(1, 21);
			this.m_tabProtocol.Name = "m_tabProtocol";
			this.m_tabProtocol.Size = new System.Drawing.Size(516, 294);
			this.m_tabProtocol.TabStop = true;
			this.m_tabProtocol.Text = "Protokolle";
			// 
			// m_ProtocolGrid
			// 
			this.m_ProtocolGrid.AllowColumnDrag = false;
			this.m_ProtocolGrid.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
			this.m_ProtocolGrid.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
			this.m_ProtocolGrid.ColumnAutoResize = true;
			m_ProtocolGrid_DesignTimeLayout.LayoutString = resources.GetString("m_ProtocolGrid_DesignTimeLayout.LayoutString");
			this.m_ProtocolGrid.DesignTimeLayout = m_ProtocolGrid_DesignTimeLayout;
			this.m_ProtocolGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ProtocolGrid.GroupByBoxVisible = false;
			this.m_ProtocolGrid.Location = new System.Drawing.Point(0, 0);
			this.m_ProtocolGrid.Name = "m_ProtocolGrid";
			this.m_ProtocolGrid.Size = new System.Drawing.Size(516, 294);
			this.m_ProtocolGrid.TabIndex = 0;
			this.m_ProtocolGrid.RowDoubleClick += new Janus.Windows.GridEX.RowActionEventHandler(this.m_ProtocolGrid_RowDoubleClick);
			this.m_ProtocolGrid.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.m_ProtocolGrid_FormattingRow);
			this.m_ProtocolGrid.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.m_ProtocolGrid_ColumnButtonClick);
			// 
			// ImportRecValuesForm
			// 
			this.ApplyButtonEnabled = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(534, 361);
			this.Name = "ImportRecValuesForm";
			this.OKButtonVisible = true;
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Import und Export von Betriebsdaten";
			((System.ComponentModel.ISupportInitialize)(this.backFrame)).EndInit();
			this.backFrame.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_TabStrip)).EndInit();
			this.m_TabStrip.ResumeLayout(false);
			this.m_tabImport.ResumeLayout(false);
			this.m_tabImport.PerformLayout();
			this.m_ExportTab.ResumeLayout(false);
			this.m_ExportTab.PerformLayout();
			this.m_tabProtocol.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_ProtocolGrid)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
