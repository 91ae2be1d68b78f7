/*
 * Runs an export for one export definition chosen in the configuration. Execute resolves the
 * definition row by ID or by name, derives the export period from the configured PeriodMode, and
 * hands both to DoExport. DoExport creates the export processor through the module manager and
 * points it at the destination after replacing tokens. It then runs the export, printing a dot per
 * progress event, and prints a summary built from the result's messages. The exit code tells a
 * missing period apart from a failed or empty export. All settings come from
 * Program.AppConfig.ExportCommand, and the data comes from the base class's lazily loaded
 * Document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melleren.Common;
using Melleren.Facade;
using Melleren.Facade.ImportExport;
using Melleren.Framework;
using ExportDefinitionRow = Melleren.Common.PlantDocumentData.ExportDefinitionRow;

namespace Melleren.Cmd.Util
{
    internal class CmdExport : CommandBase
    {
        private float m_progress;

        #region Public Methods (1) 

        /// <summary>
        /// The row is resolved first because its ID feeds the period lookup. GetExportDefRow throws
        /// ApplicationException instead of returning an exit code when nothing matches. Only
        /// PeriodMode None yields InvalidExportPeriod, while a failed export and one with zero
        /// records both map to ExitCodes.Error.
        /// </summary>
        public override ExitCodes Execute()
        {
            ExportDefinitionRow row = GetExportDefRow();
            Period period = GetExportPeriod(row.ExportDefId);
            if (period == Period.Empty)
                return ExitCodes.InvalidExportPeriod;
            if (!DoExport(row, period))
                return ExitCodes.Error;
            return ExitCodes.OK;
        }

        #endregion Public Methods 

        #region Private Methods (9) 

        /// <summary>
        /// Returns Period.Empty only when PeriodMode is None; an unhandled mode falls through with
        /// First = MaxValue and Last = MinValue.
        /// </summary>
        private Period GetExportPeriod(int exportDefId)
        {
            Config.ExportCommandOptions opts = Program.AppConfig.ExportCommand;
            DateTime last = DateTime.MinValue;
            DateTime first = DateTime.MaxValue;
            if (opts.PeriodMode == ExportPeriodMode.None)
            {
                ShowWarning("Es ist kein Zeitraum für den Export angegeben!");
                ShowWarning("   -> Verwenden Sie die Option 'PeriodMode' um anzugeben wie der Exportzeitraum ermittelt wird.");
                return Period.Empty;
            }
            if (opts.PeriodMode == ExportPeriodMode.DateRange)
            {
                // Both ends are taken as configured and are not compared with each other here.
                // Their defaults are DateTime.MinValue.
                first = opts.DateRangeFirst;
                last = opts.DateRangeLast;
            }
            else if (opts.PeriodMode == ExportPeriodMode.AutoExport)
            {
                // The range ends yesterday and spans AutoExportMaxDays days, both ends included.
                // With AutoExportMaxDays = 7, last is yesterday and first is six days before it,
                // which makes seven days.
                last = DateTime.Now.AddDays(-1).Date;
                first = last.AddDays(1 - opts.AutoExportMaxDays);
            }
            else if (opts.PeriodMode == ExportPeriodMode.CurrentYear)
            {
                last = DateTime.Now.AddDays(-1).Date;
                // The range runs from January 1 of yesterday's year to yesterday. A run on January
                // 1 therefore covers the whole previous year.
                first = new DateTime(last.Year, 1, 1).Date;
            }
            else if (opts.PeriodMode == ExportPeriodMode.CurrentYearCW)
            {
                last = DateTime.Now.AddDays(-1).Date;
                // The start comes from CalendarHelper.GetFirstDayOfIsoYear for the ISO
                // week-numbering year that contains yesterday, not from the calendar year.
                first = CalendarHelper.GetFirstDayOfIsoYear(last);
            }

            return new Period(first, last);
        }

        /// <summary>
        /// Returns false when the export ended with an error or exported no records; warnings
        /// alone are reported and still count as success.
        /// </summary>
        private bool DoExport(ExportDefinitionRow row, Period period)
        {
            IExport exportProc = GetExportProcessor(row);
            // Tokens in the configured destination are filled from the period and the current time
            // by ReplaceFileNameTokens.
            exportProc.DataDestination = ReplaceFileNameTokens(Program.AppConfig.ExportCommand.Destination, period);
            exportProc.ExportPeriod.First = period.First;
            exportProc.ExportPeriod.Last = period.Last;
            try
            {
                // The handler is attached inside the try, so the finally detaches it even if
                // ExportRecValues throws. Removing a new delegate instance works because delegates
                // compare equal by target and method.
                exportProc.Progress += new ProgressEventHandler(ExportProc_Progress);
                Write("Export...");
                ExportResult res = exportProc.ExportRecValues();
                // This ends the line of progress dots before the summary is printed.
                WriteLine("");
                int iErrors;
                int iWarnings;
                int iInfos;
                // The counts come back as out parameters, but DoExport only prints the text.
                string logEntry = BuildQueryLogEntry(res, out iErrors, out iWarnings, out iInfos);
                WriteLine(logEntry);
                // An empty result is reported and treated as an error.
                if (res.RecordsExported < 1)
                {
                    WriteLine("Es wurden keine Datensätze in der angegebene Periode gefunden!");
                    return false;
                }
                // Any result code ordered below Error counts as success. Error and anything
                // ordered above it fail.
                return res.ResultCode < ResultCode.Error;
            }
            finally
            {
                exportProc.Progress -= new ProgressEventHandler(ExportProc_Progress);
            }
        }

        /// <summary>
        /// Each progress event adds one dot to the "Export..." line, and the event arguments are
        /// not read.
        /// </summary>
        private void ExportProc_Progress(object sender, ProgressEventArgs args)
        {
            Write(".");
        }

        private void ShowStatus(string msg, float progress)
        {
            Write(".");
        }

        /// <summary>
        /// Messages are sorted by level into three buffers while being counted. The entry then gets
        /// a timestamped headline chosen by ResultCode, the record count and the exported date
        /// range, followed by one section per level that has messages. Messages of any other level
        /// are neither counted nor printed.
        /// </summary>
        private string BuildQueryLogEntry(ExportResult res, out int iErrors, out int iWarnings, out int iInfos)
        {
            StringBuilder warningText = new StringBuilder();
            StringBuilder errorText = new StringBuilder();
            StringBuilder infoText = new StringBuilder();
            iErrors = 0;
            iWarnings = 0;
            iInfos = 0;
            foreach (DataExchangeMessage msg in res.Messages)
            {
                if (msg.Level == MessageLevel.Error)
                {
                    iErrors++;
                    errorText.AppendLine(msg.Text);
                }
                else if (msg.Level == MessageLevel.Warning)
                {
                    iWarnings++;
                    warningText.AppendLine(msg.Text);
                }
                else if (msg.Level == MessageLevel.Info)
                {
                    iInfos++;
                    infoText.AppendLine(msg.Text);
                }
            }
            StringBuilder logEntry = new StringBuilder();
            // DateTime.Now.ToString() formats the timestamp with the current culture.
            logEntry.AppendFormat("{0}: ", DateTime.Now.ToString());

            if (res.ResultCode == ResultCode.Success)
                logEntry.AppendFormat("Die Daten wurden erfolgreich exportiert.");
            else if (res.ResultCode == ResultCode.Warnings)
                logEntry.AppendFormat("Beim Exportieren der Daten sind Fehler oder Warnungen aufgetreten!");
            else if (res.ResultCode == ResultCode.Error)
                logEntry.AppendFormat("Beim Exportieren der Daten ist ein schwerwiegender Fehler aufgetreten!");
            else
                logEntry.AppendFormat("Unbekanntes Exportergebnis ({0})", res.ResultCode);
            logEntry.AppendLine();
            logEntry.AppendFormat("Datensätze: {0}", res.RecordsExported).AppendLine();
            logEntry.AppendFormat("Zeitraum: {0} - {1}", res.FirstDayExported.ToShortDateString(), res.LastDayExported.ToShortDateString()).AppendLine();
            // The blank line separates the summary from the message sections, and it is written
            // only when at least one section follows.
            if (iErrors > 0 || iWarnings > 0 || iInfos > 0)
                logEntry.AppendLine();
            if (iErrors > 0)
            {
                logEntry.AppendFormat("Fehler ({0}):", iErrors).AppendLine();
                logEntry.AppendLine(errorText.ToString());
            }
            if (iWarnings > 0)
            {
                logEntry.AppendFormat("Warnungen ({0}):", iWarnings).AppendLine();
                logEntry.AppendLine(warningText.ToString());
            }
            if (iInfos > 0)
            {
                logEntry.AppendFormat("Infos ({0}):", iInfos).AppendLine();
                logEntry.AppendLine(infoText.ToString());
            }

            return logEntry.ToString();
        }

        /// <summary>
        /// A negative ID, such as the default -1 in ExportCommandOptions, switches to lookup by
        /// name. A non-negative ID must exist, or an ApplicationException is thrown.
        /// </summary>
        private ExportDefinitionRow GetExportDefRow()
        {
            int expDefId = Program.AppConfig.ExportCommand.ID;
            if (expDefId < 0)
                return QueryRowByName();
            ExportDefinitionRow row = Document.ExportDefinition.FindByExportDefId(expDefId);
            if (row == null)
                throw new ApplicationException(string.Format("Es wurde keine Exportdefinition ('ExportDefId = {0}') gefunden!", expDefId));
            return row;
        }

        /// <summary>
        /// Trimmed row names are compared with the trimmed configured name, case-sensitively under
        /// the current culture. Exactly one match is required. For example, rows named " Monthly"
        /// and "Monthly" both match "Monthly", so the lookup throws and reports a count of 2.
        /// </summary>
        private ExportDefinitionRow QueryRowByName()
        {
            string expDefName = Program.AppConfig.ExportCommand.Name ?? string.Empty;
            expDefName = expDefName.Trim();
            if (expDefName.Length < 1)
                throw new ApplicationException("Es muss eine Bezeichnung der Exportdefinition (ExportDefName) angegeben werden wenn keine ID (ExportDefId) angegeben wird!");
            IEnumerable<ExportDefinitionRow> query = from row in Document.ExportDefinition.Cast<ExportDefinitionRow>()
                                                     where string.Equals(row.Name.Trim(), expDefName, StringComparison.CurrentCulture)
                                                     select row;
            int count = query.Count();
            if (count == 1)
                return query.First();
            if (count > 1)
                throw new ApplicationException("Die Bezeichnung der Exportdefinition  (ExportDefName) '" + expDefName + "' ist nicht eindeutig!" + string.Format("Es gibt {0} Exportdefinitionen mit dieser Bezeichnung!", count));
            throw new ApplicationException("Die Exportdefinition mit der Bezeichnung '" + expDefName + "' konnte nicht in der Datenbank gefunden werden!");
        }

        /// <summary>
        /// ModuleManager picks the processor class from row.ExportDefType. Init binds the processor
        /// to the document and row before DoExport sets the destination and period, and it is
        /// called only when a processor was created.
        /// </summary>
        private IExport GetExportProcessor(ExportDefinitionRow row)
        {
            IExport exportProc = null;
            // export processors can be any user modules so we use Module Manager load an export processor
            ModuleManager mgr = new ModuleManager();
            exportProc = mgr.CreateExportProcessor(row.ExportDefType);
            if(exportProc != null)
                exportProc.Init(Document, row);
            return exportProc;
        }

        #endregion Private Methods 
    }
}
