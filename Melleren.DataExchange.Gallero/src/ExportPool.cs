/*
 * Exports daily recorded plant values into an Excel workbook by copying a configured template to
 * the destination path and writing one sheet per mapping. The host must call Init first: it loads
 * the configuration from the export definition row, or applies defaults, and fixes the export
 * period. ShowConfigDialog and ExportRecValues throw until Init has run. The configuration lives
 * in m_Config and is stored as XML bytes in the definition row. During an export, each sheet's
 * column expressions are loaded into a RecordedValueTable and handed to ExcelFileExporter, while
 * the Progress event reports progress and can cancel the run.
 */
using System;
using Melleren.Facade.ImportExport;
using Melleren.Facade;
using Melleren.Common;
using static Melleren.Common.PlantDocumentData;
using System.IO;
using Melleren.Framework;
using System.Windows.Forms;

namespace Melleren.DataExchange.Gallero {
    public class ExportPool : IExport {
        /// <summary>
        /// Column expressions equal to this tag are not added as columns to the value table in
        /// QueryData.
        /// </summary>
        internal const string DateTag = "<Date>";
        /// <summary>
        /// Used as the fallback result of DataSourceExtensions when the template has no extension,
        /// and quoted in the format-mismatch error.
        /// </summary>
        private const string FileExtensions = "xlsx;xls";
        /// <summary>
        /// Set by Init; ExportRecValues copies it into the result, and that range bounds the values
        /// loaded.
        /// </summary>
        private Period m_ExportPeriod = new Period();
        /// <summary>
        /// Backing delegate for the explicit Progress event; FireProgress treats null as no
        /// listeners.
        /// </summary>
        private ProgressEventHandler m_Progress = null;
        internal PlantDocument m_PlantDoc = null;
        internal ExportDefinitionRow m_ExportDefRow = null;
        /// <summary>
        /// Set only by Init; ShowConfigDialog and ExportRecValues check it.
        /// </summary>
        private bool m_bIsInitialized = false;
        /// <summary>
        /// Rebuilt on every export from the configuration and the template path.
        /// </summary>
        private SheetMappings m_SheetMappings = null;
        /// <summary>
        /// Set by Tbl_Progress when a listener cancels while values load; QueryData resets it
        /// before each load.
        /// </summary>
        private bool m_Canceled = false;

        #region IExportInterface Members

        event ProgressEventHandler IExport.Progress {
            add { m_Progress += value; }
            remove { m_Progress -= value; }
        }

        string IExport.Name {
            get { return "Excel-Datei-Direkt (*.xlsx, *.xls)"; }
        }

        string IExport.Description {
            get { return "Implementierung des Exports von Betriebsdaten in eine "
                       + "Excel-Arbeitsmappe (*.xlsx, *.xls). Excel muss nicht "
                       + "installiert sein, da keine Excel-Automation verwendet wird."; }
        }

        bool IExport.Init(PlantDocument doc, ExportDefinitionRow exportDefRow) {
            return this.Init(doc, exportDefRow);
        }

        /// <summary>
        /// The setter does nothing when the value is unchanged; otherwise it stores the value and
        /// writes the whole configuration back to the definition row at once.
        /// </summary>
        string IExport.DataDestination {
            get { return this.m_Config.DefDataDest; }
            set {
                if( this.m_Config.DefDataDest != value ) {
                    this.m_Config.DefDataDest = value;
                    this.SaveConfig();
                }
            }
        }

        bool IExport.HasConfigDialog {
            get { return true; }
        }

        bool IExport.CanSelectDataDestinationFile {
            get { return true; }
        }

        /// <summary>
        /// Path.GetExtension keeps the dot, so a template "C:\t\report.xlsx" yields ".xlsx"; if
        /// there is no template path or no extension, this returns "xlsx;xls".
        /// </summary>
        string IExport.DataSourceExtensions {
            get {
                string reftplFile = ( m_Config != null ) ? m_Config.TemplatePath : string.Empty;
                string ext = ( !string.IsNullOrEmpty(reftplFile) ) ? Path.GetExtension(reftplFile) : string.Empty;
                ext = ( !string.IsNullOrEmpty(ext) ) ? ext : ExportPool.FileExtensions;
                return ext;
            }
        }

        Period IExport.ExportPeriod {
            get { return this.m_ExportPeriod; }
        }

        ExportResult IExport.ExportRecValues() {
            return this.ExportRecValues();
        }

        void IExport.ShowConfigDialog(PlantDocument doc, object owner) {
            this.ShowConfigDialog(doc, owner);
        }

        #endregion

        /// <summary>
        /// Both arguments are required. The period is chosen after the configuration is loaded,
        /// because it reads UseCurrentPeriod and DefPeriod from it.
        /// </summary>
        private bool Init(PlantDocument doc, ExportDefinitionRow exportDefRow) {
            if( doc == null ) throw new ArgumentNullException("doc", "Es muss ein Anlagendokument übergeben werden!");
            if( exportDefRow == null ) throw new ArgumentNullException("exportDefRow", "Es muss ein Datensatz mit den Exportdefinitionen übergeben werden!");

            this.m_PlantDoc = doc;
            this.m_ExportDefRow = exportDefRow;

            if( this.m_ExportDefRow.IsConfigNull() ) {
                m_Config.ApplyConfigDefaults();
            } else {
                this.DeSerializeConfig(this.m_ExportDefRow.Config);
            }
            // With DefPeriod 7, the fallback range ends today and starts six days earlier,
            // covering seven days inclusive; DefPeriod 1 gives today alone.
            if( this.m_Config.UseCurrentPeriod && doc.SelectedPeriodRow != null ) {
                this.m_ExportPeriod.Last = doc.SelectedPeriodRow.LastDay;
                this.m_ExportPeriod.First = doc.SelectedPeriodRow.FirstDay;
            } else {
                this.m_ExportPeriod.Last = DateTime.Now.Date;
                this.m_ExportPeriod.First = this.m_ExportPeriod.Last.AddDays(-(this.m_Config.DefPeriod - 1));
            }

            m_bIsInitialized = true;
            return m_bIsInitialized;
        }

        /// <summary>
        /// Working configuration read by every step; DeSerializeConfig refills this same instance
        /// rather than replacing it.
        /// </summary>
        public ExportExcelConfigData m_Config = new ExportExcelConfigData();

        #region Config handling

        /// <summary>
        /// On any failure the exception is traced and null is returned, which SaveConfig turns into
        /// false.
        /// </summary>
        internal byte[] SerializeConfig() {
            byte[] config = null;
            try {
                using( MemoryStream stream = new MemoryStream() ) {
                    this.m_Config.WriteXml(stream);
                    config = stream.ToArray();
                    stream.Close();
                }
            } catch( Exception x ) {
                FWTrace.TraceException(x, "Fehler beim Serialisieren der Exportkonfiguration.");
            }
            return config;
        }

        /// <summary>
        /// A null array means no stored configuration, so defaults apply. If reading fails partway,
        /// the traced error is followed by a reset to defaults.
        /// </summary>
        public void DeSerializeConfig(byte[] config) {
            if( config == null ) {
                this.m_Config.ApplyConfigDefaults();
                return;
            }
            try {
                using( MemoryStream stream = new MemoryStream(config) ) {
                    // Emptied first so the configuration holds only what is read from this array.
                    m_Config.Clear();
                    m_Config.ReadXml(stream);
                    stream.Close();
                }
            } catch( Exception x ) {
                FWTrace.TraceException(x, "Fehler beim erstellen der Exportkonfiguration aus den serialisierten Daten.");
                this.m_Config.ApplyConfigDefaults();
            }
        }

        /// <summary>
        /// The form receives this instance. The owner becomes the dialog's parent only if it is an
        /// IWin32Window; otherwise the dialog opens without an owner.
        /// </summary>
        private void ShowConfigDialog(PlantDocument doc, object owner) {
            if( !m_bIsInitialized ) throw new InvalidOperationException("Die Schnittstelle muss initialisiert werden bevor die Methode 'ShowConfigDialog()' aufgerufen werden kann!");

            using( ExportConfigForm dlg = new ExportConfigForm(this) ) {
                if( owner is IWin32Window ) {
                    dlg.ShowDialog((IWin32Window)owner);
                } else {
                    dlg.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Returns false and leaves the definition row untouched when serialization failed.
        /// </summary>
        public bool SaveConfig() {
            byte[] config = this.SerializeConfig();
            if( config == null ) return false;

            this.m_ExportDefRow.Config = config;
            return true;
        }

        #endregion

        #region Export

        /// <summary>
        /// Setup failures throw: the template must exist, and its extension must match the
        /// destination's ignoring case, so ".XLSX" with ".xlsx" passes but ".xlsx" with ".xls"
        /// throws. The template then overwrites the destination file. After that, problems become
        /// messages in the result.
        /// </summary>
        private ExportResult ExportRecValues() {
            if( !m_bIsInitialized ) throw new InvalidOperationException("Die Schnittstelle muss vor der Verwendung initialisiert werden!");

            string templateFile = ExportPool.SubstitutePathPlaceholder(m_Config.TemplatePath);
            if( !File.Exists(templateFile) ) throw new InvalidOperationException(string.Format("Die Excel-Vorlage '{0}' wurde nicht gefunden!", templateFile));
            if( !string.Equals(Path.GetExtension(templateFile), Path.GetExtension(this.m_Config.DefDataDest), StringComparison.InvariantCultureIgnoreCase) ) {
                throw new InvalidOperationException(string.Format("Die Excel-Vorlage und die Ausgabedatei müssen das gleiche Dateiformat ({0}) haben!", ExportPool.FileExtensions));
            }
            try {
                File.Copy(templateFile, m_Config.DefDataDest, true);
            } catch( IOException x ) {
                throw new InvalidOperationException("Fehler beim Kopieren der Excel-Vorlage!" + Environment.NewLine + x.Message);
            }

            ExportResult res = new ExportResult();
            m_SheetMappings = new SheetMappings(m_Config, res, templateFile);
            res.FirstDayExported = this.m_ExportPeriod.First;
            res.LastDayExported = this.m_ExportPeriod.Last;

            // Export
            float progress = 0;
            // Held as float so that workUnits / Count is a fraction: with three sheets, progress
            // reads 0, 0.33 and 0.67 before each sheet and 1 after the loop.
            float workUnits = 0;
            try {
                ExcelFileExporter excelExport = new ExcelFileExporter(this.m_PlantDoc, res, m_Config.DefDataDest);
                foreach( SheetMapping sheetMapping in this.m_SheetMappings ) {
                    // A cancel here adds an error and stops the loop; the workbook is still saved
                    // with the sheets already written.
                    if( !this.FireProgress("Arbeitsblatt '" + sheetMapping.SheetName + "'...", progress) ) {
                        Messages.AddError(res, "Der Export wurde abgebrochen!");
                        break;
                    }

                    RecordedValueTable rvt = this.QueryData(sheetMapping, res);
                    if( rvt != null ) {
                        excelExport.Export(sheetMapping, rvt);
                    } else {
                        Messages.AddWarning(res, "Der Export für das Arbeitsblatt '{0}' wurde abgebrochen!", sheetMapping.SheetName);
                    }
                    workUnits++;
                    progress = workUnits / this.m_SheetMappings.Count;
                }
                // Reached after a normal end or a cancel.
                excelExport.SaveAndExit();
                this.FireProgress("Export wurde beendet!", progress);
                if( res.RecordsExported < 1 ) Messages.AddWarning(res, "Es wurden keine Daten exportiert!");
            } catch( Exception x ) {
                this.FireProgress("Beim Export sind Fehler aufgetreten!", progress);
                ExceptionInfo xInfo = new ExceptionInfo(x);
                Messages.AddError(res, "Der Export wurde mit einem schwerwiegenden Fehler abgebrochen!{0}{1}", Environment.NewLine, xInfo.ToString());
            }

            // Errors win over warnings: any error gives Failed, otherwise any warning gives
            // OkWithErrors, otherwise Ok.
            if( this.HasErrors(res) ) {
                res.ResultCode = ResultCode.Failed;
            } else if( this.HasWarnings(res) ) {
                res.ResultCode = ResultCode.OkWithErrors;
            } else {
                res.ResultCode = ResultCode.Ok;
            }
            return res;
        }

        private bool HasWarnings(ExportResult res) {
            return HasMessage(res, MessageLevel.Warning);
        }

        private bool HasErrors(ExportResult res) {
            return HasMessage(res, MessageLevel.Error);
        }

        /// <summary>
        /// Scans the messages in order and returns true at the first one with the given level.
        /// </summary>
        private bool HasMessage(ExportResult res, MessageLevel level) {
            foreach( DataExchangeMessage msg in res.Messages ) {
                if( msg.Level == level ) return true;
            }
            return false;
        }

        /// <summary>
        /// A column whose expression is rejected is skipped with a warning, and the sheet still
        /// loads with the remaining columns.
        /// </summary>
        private RecordedValueTable QueryData(SheetMapping sheet, ExportResult res) {
            RecordedValueTable rvt = new RecordedValueTable(this.m_PlantDoc);

            // Add Columns
            foreach( ColumnMapping col in sheet.Values ) {
                if( col.Expression == DateTag ) continue;
                try {
                    rvt.AddColumn(col.Expression);
                } catch( OutOfMemoryException ) { throw;
                } catch( StackOverflowException ) { throw;
                } catch( Exception x ) {
                    string msg = "Ungültiger Ausdruck '{0}' in Spaltenreferenz '{1}'!" + Environment.NewLine + "    -> {2}";
                    // The cell reference is the sheet name, "$", and the name that
                    // ExcelUtil.ColNumberToName gives for col.Column + 1.
                    Messages.AddWarning(res, msg, col.Expression, sheet.SheetName + "$" + ExcelUtil.ColNumberToName(col.Column + 1), x.Message);
                }
            }

            // Query
            try {
                // Reset so a cancel from an earlier sheet does not mark this load as cancelled.
                m_Canceled = false;
                rvt.Progress += new ProgressEventHandler(this.Tbl_Progress);
                rvt.LoadRecordedValues(res.FirstDayExported, res.LastDayExported, ValueBase.Day);
                // A cancelled load adds an error, but the table is still returned and exported.
                if( m_Canceled ) Messages.AddError(res, "Das Laden der Daten wurde abgebrochen!");
            } finally {
                // Runs even when loading throws, so the handler never stays attached to the table.
                rvt.Progress -= new ProgressEventHandler(this.Tbl_Progress);
            }
            return rvt;
        }

        /// <summary>
        /// Forwards the table's progress to this export's listeners; a listener's cancel is
        /// recorded in m_Canceled and passed back to stop the load.
        /// </summary>
        private void Tbl_Progress(object sender, ProgressEventArgs args) {
            m_Canceled = !this.FireProgress(args.Message, args.Progress);
            if( m_Canceled ) args.Cancel = true;
        }

        /// <summary>
        /// Returns true to continue. It returns false only when a listener set Cancel; with no
        /// subscribers it returns true.
        /// </summary>
        private bool FireProgress(string msg, float progress) {
            if( this.m_Progress == null ) return true;
            ProgressEventArgs args = new ProgressEventArgs(msg, progress);
            this.m_Progress(this, args);
            return !args.Cancel;
        }

        #endregion

        #region Hilfsmethoden

        /// <summary>
        /// Replaces every "%TemplatePath%" (case-sensitive) with the application's startup folder
        /// plus "Templates\", so "%TemplatePath%Report.xlsx" becomes a file in that folder. Null or
        /// empty input is returned unchanged.
        /// </summary>
        internal static string SubstitutePathPlaceholder(string s) {
            if( string.IsNullOrEmpty(s) ) return s;
            s = s.Replace("%TemplatePath%", Path.Combine(Application.StartupPath, @"Templates\"));
            return s;
        }

        #endregion
    }
}
