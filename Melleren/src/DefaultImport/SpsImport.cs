/*
 * Imports recorded values from the control system into the plant document, either on demand for a
 * given period or automatically for the days up to yesterday. Both entry points end in
 * ImportFromSps. It takes the import processor configured in the document settings, sets its
 * source file if needed, and queries values into a separate table. In manual mode it asks the user
 * to confirm. It then writes the values into the document, updates the auto-import bookkeeping and
 * stores a protocol entry. The m_AutoImport flag must be set by the entry point before
 * ImportFromSps runs, because that method and AddImportProtocol read it. Progress goes to a
 * UserInputPanel inside the parent form, or to the application status when there is none.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;


using Melleren.Common;
using Melleren.Documents;

using Melleren.Facade;
using Melleren.Facade.ImportExport;

using Melleren.Framework;

namespace Melleren.DefaultImport
{
    internal class SpsImport
    {
        private UiPlantDocument m_Doc;
        private Form m_ParentForm;
        /// <summary>
        /// Set by DoAutoImport and DoImport before each import. When true, user confirmation is
        /// skipped, empty results abort early, the last-imported date is saved and the protocol
        /// name gets a suffix.
        /// </summary>
        private bool m_AutoImport;
        private MellerenApplication m_App = MellerenApplication.Current;        

        private Melleren.UserInput.UserInputPanel m_ParentPanel;
        /// <summary>
        /// Lets the panel search run only once. A form without a panel caches null, so it is not
        /// searched again.
        /// </summary>
        private bool m_IsParentPanelInitialized = false;

        public SpsImport(UiPlantDocument doc, Form parentFrom)
        {
            m_Doc = doc;
            m_ParentForm = parentFrom;
            m_AutoImport = false;            
        }

        /// <summary>
        /// Imports the days from the later of (yesterday minus SpsAutoImportMaxDays plus one) and
        /// the last imported day, up to yesterday. The checks that return early happen inside the
        /// try block, so the finally block still runs ShowStatus with the saved ProgressInfo on
        /// every exit.
        /// </summary>
        public void DoAutoImport()
        {            
            ProgressInfo prg = MellerenApplication.Current.ShowStatus("Automatischer Import aus Leitsystem...", 0);
            try
            {
                if (m_Doc.DocumentSettings.SpsAutoImportEnabled == false)
                {
                    return; //auto import is disabled
                }

                // Yesterday is the latest day ever requested, so today's incomplete data is never
                // imported.
                DateTime yesterday = DateTime.Now.Date.AddDays(-1);
                
                DateTime lastDayImported = m_Doc.DocumentSettings.SpsAutoImportLastDayImported.Date;

                //Ist der Datensatz des letzten importierten Tags fehlerhaft?                
                if (lastDayImported > yesterday)
                {
                    string msg = "Datum des zuletzt importierten Werts ist ungültig!\r\nDas Datum des letzten " +
                        "aus dem Leitsystem importierten Werts ({0}) liegt nach dem gestrigen Tag ({1}). Da bestenfalls die Daten des Vortags" +
                        " vorhanden sein können ist dieses Datum ungültig. Bitte überprüfen Sie die Systemzeit. " +
                        "\r\n\r\nFalls Sie fortfahren wird das Datum des zuletzt importierten Wertes zurückgesetzt. Dies hat zur " +
                        "Folge, dass Daten ggf. erneut importiert werden.";
                    msg = string.Format(msg, lastDayImported.ToShortDateString(), yesterday.ToShortDateString() );

                    if (MellerenApplication.ShowMessageBox(MessageType.Warning,
                        msg, HelpId.NoHelpAvailiable,
                        MessageBoxButtons.OKCancel, false, new System.Drawing.Size(400,250), m_ParentForm) != DialogResult.OK)
                    {
                        return;
                    }

                    m_Doc.DocumentSettings.SpsAutoImportLastDayImported = DateTime.MinValue;
                    m_Doc.Save();
                    lastDayImported = DateTime.MinValue;
                }

				// After the check above, this only matches when yesterday was already imported, so
				// there is nothing to fetch.
				if (lastDayImported >= yesterday)
				{
					return;	//performance
				}

				// A value of zero or less disables the import. It would also push the start date
				// after yesterday.
				if (m_Doc.DocumentSettings.SpsAutoImportMaxDays <= 0)
				{
					return; //auto import is disabled
				}

                m_AutoImport = true;
                
                // Worked example: yesterday is the 9th and SpsAutoImportMaxDays is 3, so from is 9
                // − 2 = the 7th and the window covers the 7th to the 9th. With MaxDays 1, from
                // equals yesterday.
                DateTime from = yesterday.AddDays(-1 * (m_Doc.DocumentSettings.SpsAutoImportMaxDays - 1));

                // If the last imported day falls inside the window, the import resumes from it.
                // Continuing the example, a last imported day of the 8th gives the period 8th to
                // 9th, so that day is requested again.
                if (from < m_Doc.DocumentSettings.SpsAutoImportLastDayImported )
                {
                    from = m_Doc.DocumentSettings.SpsAutoImportLastDayImported;
                }

                // The result is ignored here because ImportFromSps already shows its own warnings.
                ImportFromSps(new Period(from, yesterday));
                
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException(
                    "Fehler beim automatischen Import aus Leitsystem!", ex);                
            }
            finally
            {                
                MellerenApplication.Current.ShowStatus(prg);
            }
        }

        /// <summary>
        /// Resets the flag because the same instance may have run an auto import before. Returns
        /// whatever ImportFromSps returns.
        /// </summary>
        public bool DoImport(Period period)
        {
            m_AutoImport = false;
            return ImportFromSps(period);
        }

        /// <summary>
        /// Returns false when there is no processor, the source is invalid, an auto import finds no
        /// records, or the dialog stops the import. Otherwise it returns true after writing the
        /// protocol. Exceptions from querying or writing propagate to the caller.
        /// </summary>
        private bool ImportFromSps(Period period)
        {
            IImport importProcessor = null;
            
            // The processor and source are resolved outside the try block, so the finally block's
            // unsubscribe only ever runs on a non-null processor.
            importProcessor = GetImportProcessor();
            if (importProcessor == null)
            {
                return false;
            }
           
            if (!SetImportSource(importProcessor))
            {
                return false;
            }

            try
            {

                importProcessor.Progress += new ProgressEventHandler(ImportProc_Progress);

                // Values are collected in a separate table and only merged into the document at
                // the ImportRecValues call, after any confirmation.
                PlantDocumentData.RecValueDataTable data;
                data = new PlantDocumentData.RecValueDataTable();

                ImportResult res = importProcessor.QueryRecValues(period, data);

                // bei Automatischen Import duerfen leere Importergebnisse nicht
                // behandelt werden, da ansonsten die LastDayImported nicht veraendert wird.
                // Damit kann ein Import die Exceptione 
                // 'Es wurden keine Werte importiert!' und        
                // 'Die Überprüfung auf doppelt importierte Daten ist fehlgeschlagen!
                // Import-Vorgang wird rückgängig gemacht!' ausloesen
                if ( m_AutoImport == true && res.RecordsImported < 1 )
                {
                    return false;
                }

                int iErrors;
                int iWarnings;
                int iInfos;
                // The log text is built in both modes. It feeds the manual dialog and is always
                // stored in the protocol.
                string sLog = BuildLogEntry(res, out iErrors, out iWarnings, out iInfos);

                if (!m_AutoImport)
                {                    
                    // ShowResult returns false for zero records, an error result or a No answer,
                    // so nothing is written to the document in those cases.
                    if (!ShowResult(res, iErrors, iWarnings, iInfos, sLog))
                    {                        
                        return false;
                    }
                }

                m_ParentForm.Refresh();
                ShowStatus("Übernahme in Datenbank...", 0);
                // With no rows, ImportRecValues is skipped and res stays the processor's result,
                // which then drives the bookkeeping and protocol.
                if (data.Rows.Count > 0)
                {
                    try
                    {
                        // The handler is attached only around the document write. A delegate built
                        // anew from the same target and method compares equal, so the removal in
                        // the finally block detaches it even on an exception.
                        m_Doc.Progress += new ProgressEventHandler(m_Doc_Progress);
                        // res is replaced by the document's own result, so LastDayImported and the
                        // protocol reflect what the document reports taking in.
                        res = m_Doc.ImportRecValues(data);
                    }
                    finally
                    {
                        m_Doc.Progress -= new ProgressEventHandler(m_Doc_Progress);
                    }
                }

                // Only the date part is stored, which the next DoAutoImport compares against
                // yesterday. LastRun records the full timestamp, and Save persists both.
                if (m_AutoImport && res.RecordsImported > 0)
                {
                    m_Doc.DocumentSettings.SpsAutoImportLastDayImported = res.LastDayImported.Date;
                    m_Doc.DocumentSettings.SpsAutoImportLastRun = DateTime.Now;
                    m_Doc.Save();
                }

                AddImportProtocol(res, sLog);

                return true;
            }
            finally
            {
                // Runs on every exit, including the early false returns and exceptions, so the
                // handler never stays attached and the status is always cleared.
                importProcessor.Progress -= new ProgressEventHandler(ImportProc_Progress);
                ClearStatus();
            }
        }

        /// <summary>
        /// A negative SpsImportDefId means no definition is configured. A missing row and a
        /// creation exception each show a message and return null. If CreateImportProcessor itself
        /// returns null, null is returned without a message.
        /// </summary>
        private IImport GetImportProcessor()
        {
            int iImportDefId = m_Doc.DocumentSettings.SpsImportDefId;
            if (iImportDefId < 0)
            {
                MellerenApplication.ShowWarning("Es wurde keine Impordefinition festgelegt!\r\nVor dem Import aus dem Leitsystem muss eine Impordefinition (Extras->Optionen) festgelegt werden.",
                    HelpId.NoHelpAvailiable, m_ParentForm);
                return null;
            }

            PlantDocumentData.ImportDefinitionRow importDefRow = ((PlantDocumentData)m_Doc).ImportDefinition.FindByImportDefId(iImportDefId);
            if (importDefRow == null)
            {
                MellerenApplication.ShowWarning(
                    string.Format("Es wurde keine Importdefinition ('ImportDefId = {0}') gefunden!", m_Doc.DocumentSettings.SpsImportDefId),
                    HelpId.NoHelpAvailiable, m_ParentForm); 
                return null;
            }

            IImport processor = null;
            try
            {            
                ModuleManager manager = new ModuleManager();
                processor = manager.CreateImportProcessor(importDefRow.ImportDefType);
                if (processor != null)
                {
                    processor.Init(m_Doc, importDefRow);
                }                
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException("Fehler beim Erstellen des Importprozessors!",
                    ex, m_ParentForm);
                processor = null;
            }

            return processor;
        }

        /// <summary>
        /// Processors that cannot select a source file need no path. Otherwise the path must be
        /// non-empty and readable, and DataSource is set only after both checks pass.
        /// </summary>
        private bool SetImportSource(IImport importProcessor)
        {
            if (!importProcessor.CanSelectDataSourceFile)
            {
                return true; //nothing to do 
            }

            string dataSource = m_Doc.DocumentSettings.SpsImportPath;
            if (string.IsNullOrEmpty(dataSource))
            {
                MellerenApplication.ShowWarning("Es muss eine Importquelle angegeben werden!",
                    HelpId.NoHelpAvailiable, m_ParentForm);
                return false;
            }

            if (!FileSystem.CheckReadAccess(dataSource))
            {
                MellerenApplication.ShowWarning("Die Importdatei kann nicht gelesen werden!\r\nBitte überprüfen Sie ob die Datei mit einem anderen Programm geöffnet wurde.",
                    HelpId.NoHelpAvailiable, m_ParentForm);
                return false;
            }

            importProcessor.DataSource = dataSource;
            return true;
        }
        
        /// <summary>
        /// Both progress handlers forward to the same ShowStatus, so query and write progress
        /// appear in one place.
        /// </summary>
        private void m_Doc_Progress(object sender, ProgressEventArgs args)
        {
            ShowStatus(args.Message, args.Progress);
        }

        private void ImportProc_Progress(object sender, ProgressEventArgs args)
        {
            ShowStatus(args.Message, args.Progress);
        }

        /// <summary>
        /// Returns true only when there is at least one record, the result is Success or Failure,
        /// and the user answers Yes. Zero records are checked first, so a zero-record Success still
        /// ends with a warning and false.
        /// </summary>
        private bool ShowResult(ImportResult res, int iErrors, int iWarnings, int iInfos, string sProtocol)
        {
            StringBuilder sb = new StringBuilder();
						string sTmp;
			// Im Fehlerfall stehen alle Infos im Protokoll
			bool bShowProtocol = (res.ResultCode == ResultCode.Error
				|| (iErrors + iWarnings + iInfos) > 0) && !string.IsNullOrEmpty(sProtocol);

			sb.AppendFormat("Fehler ({0}), Warnungen ({1}), Infos ({2})", iErrors, iWarnings, iInfos)
					.AppendLine();
			sb.AppendFormat("Datensätze: {0}",  res.RecordsImported).AppendLine();
			if (res.RecordsImported > 0)
				sb.AppendFormat("Zeitraum: {0} - {1}", 
					res.FirstDayImported.ToShortDateString(), res.LastDayImported.ToShortDateString()).AppendLine();

            // Keine Datensaetze importiert
			if ( res.RecordsImported < 1 ) 
			{
                string sTitle = "Es wurden keine Werte eingelesen!";
				
				sb.AppendLine();
				sb.AppendLine("Der Importvorgang wird beendet.");
				if (bShowProtocol)
				{
					sb.AppendLine().AppendLine("~~~~~~~~~~~~~~~~~ Protokoll ~~~~~~~~~~~~~~~~~");
					sb.AppendLine(sProtocol);
				}
						
				// Passes Size.Empty when no protocol is appended, otherwise 500 by 250.
				Size sz = bShowProtocol ? new Size(500, 250) : Size.Empty;
				sTmp = sTitle + Environment.NewLine + sb.ToString(); 
				MellerenApplication.ShowMessageBox(MessageType.Warning, sTmp, 
					HelpId.NoHelpAvailiable, MessageBoxButtons.OK, false, sz, m_ParentForm);
				return false;
			} 

            // Importprozess fehlerfrei uebergegangen
			if ( res.ResultCode == ResultCode.Success ) 
			{
                string sTitle = "Die Daten wurden erfolgreich eingelesen.";
				
				sb.AppendLine();
				sb.Append("Wenn der Import fortgesetzt wird, werden eventuell vorhandene " 
					+ "Betriebsdaten mit den importierten Werten überschrieben.");
				sb.Append("Die Werte werden beim Import sofort in die Datenbank übernommen. Dieser Vorgang kann nicht rückgängig gemacht werden.");
				sb.AppendLine().AppendLine();
				sb.AppendLine("Möchten sie den Import forsetzen?");
				if (bShowProtocol)
				{
					sb.AppendLine().AppendLine("~~~~~~~~~~~~~~~~~ Protokoll ~~~~~~~~~~~~~~~~~");
					sb.AppendLine(sProtocol);
				}
				sTmp = sTitle + Environment.NewLine + sb.ToString(); 
				return MellerenApplication.ShowMessageBox(MessageType.Info, sTmp, 
					HelpId.NoHelpAvailiable, MessageBoxButtons.YesNo, false, 
					new Size(500, 250), m_ParentForm) == DialogResult.Yes;
			} 

            // Importprozess mit Fehlern oder Warnungen uebergegangen
			if ( res.ResultCode == ResultCode.Failure ) 
			{
                string sTitle = "Beim Einlesen der Daten sind Fehler oder Warnungen aufgetreten!";
				
				sb.AppendLine();
				sb.Append("Wenn der Import fortgesetzt wird, werden eventuell vorhandene Betriebsdaten mit den importierten Werten überschrieben. ");
				sb.Append("Die Werte werden beim Import sofort in die Datenbank übernommen. Dieser Vorgang kann nicht rückgängig gemacht werden.");
				sb.AppendLine().AppendLine();
				sb.AppendLine("Möchten sie den Import forsetzen?");
				if (bShowProtocol)
				{
					sb.AppendLine().AppendLine("~~~~~~~~~~~~~~~~~ Protokoll ~~~~~~~~~~~~~~~~~");
					sb.AppendLine(sProtocol);
				}
				sTmp = sTitle + Environment.NewLine + sb.ToString(); 
				return MellerenApplication.ShowMessageBox(MessageType.Warning, sTmp, 
					HelpId.NoHelpAvailiable, MessageBoxButtons.YesNo, false, 
					new Size(500, 300), m_ParentForm) == DialogResult.Yes;
			} 

            // Importprozess mit schwerem Fehler uebergegangen
			if ( res.ResultCode == ResultCode.Error ) 
			{		
                string sTitle = "Beim Einlesen der Daten ist ein schwerwiegender Fehler aufgetreten!";
				sb.AppendLine();
				sb.AppendLine("Der Import wurde abgebrochen. Es werden keine Daten übernommen. ");
				if (bShowProtocol)
				{
					sb.AppendLine().AppendLine("~~~~~~~~~~~~~~~~~ Protokoll ~~~~~~~~~~~~~~~~~");
					sb.AppendLine(sProtocol);
				}
				sTmp = sTitle + Environment.NewLine + sb.ToString(); 
				MellerenApplication.ShowMessageBox(MessageType.Error, sTmp, 
					HelpId.NoHelpAvailiable, MessageBoxButtons.YesNo, false,
					new Size(500, 300), m_ParentForm);
				return false;
			} 

			// NIE: Unbekannter Rueckgabewert
            string sUnknown = string.Format("Unbekanntes Importergebnis ({0})", res.ResultCode);
			sb.AppendLine();
			sb.Append("Weitere Informationen entnehmen Sie bitte dem Importprotokoll. ");
			sb.AppendLine("Der Import wurde abgebrochen. Es werden keine Daten übernommen. ");
			if (bShowProtocol)
			{
				sb.AppendLine().AppendLine("~~~~~~~~~~~~~~~~~ Protokoll ~~~~~~~~~~~~~~~~~");
				sb.AppendLine(sProtocol);
			}
			sTmp = sUnknown + Environment.NewLine + sb.ToString(); 
			MellerenApplication.ShowMessageBox(MessageType.Error, sTmp, 
				HelpId.NoHelpAvailiable, MessageBoxButtons.YesNo, false,
				new Size(500, 300), m_ParentForm);
            return false;
        }

        /// <summary>
        /// Counts the messages per level into separate builders. It then writes a timestamped
        /// result line, the record count and the period, followed by the error, warning and info
        /// blocks in that fixed order, whatever order the messages came in. Messages at any other
        /// level are neither counted nor listed. Example: two errors and one info give "Fehler
        /// (2):" with two lines, then "Infos (1):" with one line.
        /// </summary>
        private string BuildLogEntry(ImportResult res, out int iErrors, out int iWarnings, out int iInfos)
        {
            StringBuilder sbWarnings = new StringBuilder();
            StringBuilder sbErrors = new StringBuilder();
            StringBuilder sbInfos = new StringBuilder();

            iErrors = iWarnings = iInfos = 0;
            foreach (DataExchangeMessage pmsg in res.Messages)
            {
                switch (pmsg.Level)
                {
                    case MessageLevel.Error:
                        {
                            iErrors++;
                            sbErrors.AppendLine(pmsg.Text);
                            break;
                        }
                    case MessageLevel.Warning:
                        {
                            iWarnings++;
                            sbWarnings.AppendLine(pmsg.Text);
                            break;
                        }
                    case MessageLevel.Info:
                        {
                            iInfos++;
                            sbInfos.AppendLine(pmsg.Text);
                            break;
                        }
                }
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}: ", DateTime.Now.ToString());
            switch (res.ResultCode)
            {
                case ResultCode.Success:
                    sb.AppendFormat("Die Daten wurden erfolgreich eingelesen.");
                    break;
                case ResultCode.Failure:
                    sb.AppendFormat("Beim Einlesen der Daten sind Fehler oder Warnungen aufgetreten!");
                    break;
                case ResultCode.Error:
                    sb.AppendFormat("Beim Einlesen der Daten ist ein schwerwiegender Fehler aufgetreten!");
                    break;
                default:
                    sb.AppendFormat("Unbekanntes Importergebnis ({0})", res.ResultCode);
                    break;
            }
            sb.AppendLine();

			sb.AppendFormat("Datensätze: {0}", res.RecordsImported).AppendLine();
			// Unlike ShowResult, the period is written even when no records were imported.
			sb.AppendFormat("Zeitraum: {0} - {1}", 
				res.FirstDayImported.ToShortDateString(), res.LastDayImported.ToShortDateString()).AppendLine();				

			if (iErrors > 0 || iWarnings > 0 || iInfos > 0)
			{
				sb.AppendLine();	 //make it more readable
			}

			if (iErrors > 0)
			{
				sb.AppendFormat("Fehler ({0}):", iErrors).AppendLine();	
				sb.AppendLine(sbErrors.ToString());			
			}

			if (iWarnings > 0)
			{
				sb.AppendFormat("Warnungen ({0}):", iWarnings).AppendLine();	
				sb.AppendLine(sbWarnings.ToString());			
			}

			if (iInfos > 0)
			{
				sb.AppendFormat("Infos ({0}):", iInfos).AppendLine();	
				sb.AppendLine(sbInfos.ToString());			
			}

            return sb.ToString();
        }

        /// <summary>
        /// Exceptions are shown and not rethrown, so ImportFromSps still returns true when the
        /// protocol could not be stored.
        /// </summary>
        private void AddImportProtocol(ImportResult res, string sProtocol)
        {
            try
            {
                // For zero records this sets both dates to FWUtil.SqlDateMin before they form the
                // protocol period.
                CheckDates(res);
                string sName = "Leitsystemimport";
				if (m_AutoImport)
				{
					sName += " (Automatisch)";
				}
                m_Doc.AddProtocol(sName,
                        new Period(res.FirstDayImported, res.LastDayImported),
                        res.RecordsImported, sProtocol, MellerenApplication.Current.Perms.CurrentUserName);

            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException(
                    "Fehler beim Erstellen des Protokolldatensatz",
                    ex, m_ParentForm);
            }
        }

        /// <summary>
        /// Changes res in place, so the caller's ImportResult sees the replaced dates.
        /// </summary>
        private void CheckDates(ImportResult res)
        {
            if (res.RecordsImported < 1)
            {
                res.FirstDayImported = FWUtil.SqlDateMin;
                res.LastDayImported = FWUtil.SqlDateMin;
            }
        }

        #region ProgressDialog
        /// <summary>
        /// Searches the parent form on first access only. With no parent form it caches null, and
        /// every status call then goes to the application.
        /// </summary>
        private Melleren.UserInput.UserInputPanel ParentPanel
        {
            get
            {
                if (!m_IsParentPanelInitialized)
                {
                    if (m_ParentForm != null)
                    {
                        m_ParentPanel = FindUserInputPanel(m_ParentForm.Controls);
                    }
                    m_IsParentPanelInitialized = true;
                }

                return m_ParentPanel;
            }
        }

        /// <summary>
        /// Depth-first search that checks each control before its children. It returns the first
        /// panel in control order, or null when none exists.
        /// </summary>
        private Melleren.UserInput.UserInputPanel FindUserInputPanel(Control.ControlCollection controls)
        {
            foreach (Control c in controls)
            {
                Melleren.UserInput.UserInputPanel p = c as Melleren.UserInput.UserInputPanel;
                if (p != null)
                    return p;

                Melleren.UserInput.UserInputPanel found = FindUserInputPanel(c.Controls);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Each ShowStatus overload, and ClearStatus, prefers the panel and falls back to the
        /// application status.
        /// </summary>
        internal ProgressInfo ShowStatus(ProgressInfo info)
        {
            if (ParentPanel != null)
            {
                return ParentPanel.ShowStatus(info);
            }
            else
            {
                return m_App.ShowStatus(info);
            }
        }

        internal ProgressInfo ShowStatus(string msg, double progval)
        {            
            if (ParentPanel != null)
            {
                return ParentPanel.ShowStatus(msg, progval);
            }
            else
            {
                return m_App.ShowStatus(msg, progval);
            }
        }

        internal ProgressInfo ShowStatus(string msg, int current, int max)
        {            
            if (ParentPanel != null)
            {
                return ParentPanel.ShowStatus(msg, current, max);
            }
            else
            {
                return m_App.ShowStatus(msg, current, max);
            }
        }

        internal void ClearStatus()
        {
            if (ParentPanel != null)
            {
                ParentPanel.ClearStatus();
            }
            else
            {
                m_App.ClearStatus();
            }
        }
        #endregion
    }
}
