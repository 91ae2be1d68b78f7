/*
 * Implements the host's export interface for CSV. Init binds a plant document and an export
 * definition row, loads the stored configuration or the defaults, and sets the export period to
 * the current calendar year. ExportRecValues then loads the active parameters' values for that
 * period and passes them to CsvExporter. The configuration object is read by CsvExporter and
 * edited by ConfigForm, and SaveConfig writes it back to the definition row as a binary blob. Init
 * must run before the dialog or the export; both throw otherwise. Progress goes to the host, whose
 * Cancel flag stops the data load.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Melleren.Common;
using Melleren.Facade;
using Melleren.Facade.ImportExport;
using Melleren.Framework;

namespace Melleren.DataExchange.CsvExport
{
    /// <summary>
    /// Export in eine CSV-Datei.
    /// </summary>
    public class RecValueExport : IExport
    {
        /// <summary>
        /// Init sets this to 1 Jan through 31 Dec of the current year. ExportRecValues copies its
        /// bounds into the result, and QueryData loads data for those bounds.
        /// </summary>
        private Period m_ExportPeriod = new Period();

        /// <summary>
        /// ConfigForm reads this field through the export each time, and CsvExporter gets it per
        /// export run. DeSerializeConfig may replace the instance.
        /// </summary>
        internal RecValueExportConfig m_Config = new RecValueExportConfig();
        private ProgressEventHandler m_Progress;
        internal PlantDocument m_PlantDoc;
        internal PlantDocumentData.ExportDefinitionRow m_ExportDefRow;
        private bool m_bIsInitialized;
        /// <summary>
        /// Set by Tbl_Progress when the host cancels during loading; reset before each load.
        /// </summary>
        private bool m_Canceled;

        /// <summary>
        /// Lässt beim Deserialisieren nur die Klasse der Exportkonfiguration zu.
        /// </summary>
        private sealed class ConfigBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Only the type name is compared; the assembly name is ignored. Any other type
                // makes deserialization throw, and DeSerializeConfig catches that.
                if (typeName == typeof(RecValueExportConfig).FullName)
                {
                    return typeof(RecValueExportConfig);
                }
                throw new SerializationException("Unerwarteter Typ in der Exportkonfiguration: " + typeName);
            }
        }

        internal byte[] SerializeConfig()
        {
            // Stays null if serialization throws; SaveConfig treats null as failure.
            byte[] config = null;
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(ms, m_Config);
                    config = ms.ToArray();
                    ms.Close();
                }
            }
            catch (Exception ex)
            {
                FWTrace.TraceException(ex, "Fehler beim Serialisieren der Exportkonfiguration.");
            }

            return config;
        }

        internal void DeSerializeConfig(byte[] config)
        {
            // Defaults are applied first, so a null blob or a failed deserialization still leaves
            // complete settings.
            m_Config.ApplyConfigDefaults();
            if (config == null)
            {
                return;
            }
            try
            {
                using (MemoryStream ms = new MemoryStream(config))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new ConfigBinder();
                    m_Config = (RecValueExportConfig)formatter.Deserialize(ms);
                    ms.Close();
                }
            }
            catch (Exception ex)
            {
                FWTrace.TraceException(ex, "Fehler beim erstellen der Exportkonfiguration aus den serialisierten Daten.");
            }

            // If any string is null or the delimiter is char.MinValue, all settings are reset to
            // defaults, not just the bad one.
            if (!m_Config.CheckConfig())
            {
                m_Config.ApplyConfigDefaults();
            }
        }

        internal bool SaveConfig()
        {
            byte[] data = SerializeConfig();
            if (data == null)
            {
                return false;
            }
            // Only assigns the blob to the row in memory; this method does not store the row
            // anywhere else.
            m_ExportDefRow.Config = data;
            return true;
        }
        
        /// <summary>
        /// Zeigt den Konfigurationsdialog an.
        /// </summary>
        private void ShowConfigDialog(PlantDocument doc, object owner)
        {
            // m_ExportDefRow is needed for saving from the dialog, so Init must come first.
            if (!m_bIsInitialized)
            {
                throw new InvalidOperationException(@"Die Schnittstelle muss initialisiert werden bevor die Methode 'ShowConfigDialog()' aufgerufen werden kann!");
            }

            using (ConfigForm dlg = new ConfigForm(this))
            {
                // When the owner is a window, the dialog is modal to it and, with StartPosition
                // CenterParent, centred on it. The dialog result is not used; ConfigForm has
                // already saved on OK.
                if (owner is IWin32Window)
                    dlg.ShowDialog(((IWin32Window)owner));
                else
                    dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Initialisiert die Schnittstelle.
        /// </summary>
        private bool Init(PlantDocument doc, PlantDocumentData.ExportDefinitionRow exportDefRow)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc", "Es muss ein Anlagendokument übergeben werden!");
            }
            if (exportDefRow == null)
            {
                throw new ArgumentNullException("exportDefRow", "Es muss ein Datensatz mit den Exportdefinitionen übergeben werden!");
            }

            m_PlantDoc = doc;
            m_ExportDefRow = exportDefRow;

            // Ist die Konfiguration undefiniert, dann werden die Standardwerte verwendet.
            if (m_ExportDefRow.IsConfigNull())
            {
                m_Config.ApplyConfigDefaults();
            }
            else
            {
                DeSerializeConfig(m_ExportDefRow.Config);
            }


            // The period is reset on every Init: in year Y it becomes 1 Jan Y to 31 Dec Y,
            // whatever was set before.
            int year = DateTime.Now.Date.Year;
            m_ExportPeriod.Last = new DateTime(year, 12,31);
            m_ExportPeriod.First = new DateTime(year, 1, 1);

            m_bIsInitialized = true;
            return m_bIsInitialized;
        }

        /// <summary>
        /// Führt den Export aus.
        /// </summary>
        private ExportResult ExportRecValues()
        {
            if (!m_bIsInitialized)
            {
                throw new InvalidOperationException(@"Die Schnittstelle muss vor der Verwendung initialisiert werden!");
            }

            ExportResult res = new ExportResult();
            res.FirstDayExported = m_ExportPeriod.First;
            res.LastDayExported = m_ExportPeriod.Last;
            float progress = 0;

            try
            {
                // DefDataDest is the output path. The file is opened only inside Export, so a
                // query that returns null leaves any existing file untouched.
                CsvExporter exporter = new CsvExporter(m_Config, m_PlantDoc, res, m_Config.DefDataDest);
                FireProgress("Daten werden aus der Datenbank gelesen!", progress);

                RecordedValueTable tbl = QueryData(res);
                // Progress runs 0 before the load, 0.5 after it and 1.0 after the file is written;
                // the failure message reports the last value reached.
                progress = 0.5f;
                
                // QueryData returns null only when adding a column failed; a warning is then
                // already in res and no file is written.
                if (tbl != null)
                {
                    FireProgress("Die Exportdatei wird erstellt!", progress);
                    exporter.Export(tbl);
                    progress = 1.0f;
                }

                FireProgress("Export wurde beendet!", progress);
                
                // After a cancelled load the table is still written. The error that QueryData
                // added then sets the result code to Error.
                if (res.RecordsExported < 1)
                {
                    Messages.AddWarning(res, "Es wurden keine Daten exportiert!");
                }
            }
            catch (Exception ex)
            {
                FireProgress("Beim Export sind Fehler aufgetreten!", progress);
                // Any exception, including an IO error opening the file, becomes an error message
                // with the exception details instead of reaching the host.
                ExceptionInfo exInfo = new ExceptionInfo(ex);
                Messages.AddError(res, "Der Export wurde mit einem schwerwiegenden Fehler abgebrochen!{0}{1}", Environment.NewLine, exInfo.ToString());
            }

            // Ergebniscode ermitteln
            if (HasErrors(res))
            {
                // Errors outrank warnings: a result with both is Error, while a warning alone,
                // such as zero exported records, gives Warning.
                res.ResultCode = ResultCode.Error;
            }
            else if (HasWarnings(res))
            {
                res.ResultCode = ResultCode.Warning;
            }
            else
            {
                res.ResultCode = ResultCode.Success;
            }

            return res;
        }

        /// <summary>
        /// Gibt zurück, ob die Meldungsliste Warnungen enthält.
        /// </summary>
        private bool HasWarnings(ExportResult res)
        {
            return HasMessage(res, MessageLevel.Warning);
        }

        /// <summary>
        /// Gibt zurück, ob die Meldungsliste Fehler enthält.
        /// </summary>
        private bool HasErrors(ExportResult res)
        {
            return HasMessage(res, MessageLevel.Error);
        }

        /// <summary>
        /// Gibt zurück, ob die Meldungsliste Meldungen mit angegebenem
        /// Meldungstyp enthält.
        /// </summary>
        private bool HasMessage(ExportResult res, MessageLevel level)
        {
            // Linear scan that stops at the first message of the requested level.
            foreach (DataExchangeMessage msg in res.Messages)
            {
                if (msg.Level == level)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Lädt die Zeitlisten aus der Datenbank.
        /// </summary>
        private RecordedValueTable QueryData(ExportResult res)
        {
            // Tabelle zum laden der Tageswerte vorbereiten
            RecordedValueTable tbl = new RecordedValueTable(m_PlantDoc);

            // Tabellenschema zusammenstellen
            foreach (DataRow dr in m_PlantDoc.Param.Select("IsActive=1", "Position"))
            {
                PlantDocumentData.ParamRow row = (PlantDocumentData.ParamRow)dr;
                // A missing column is skipped when the first AddColumn returns false or throws
                // InvalidOperationException; in the throw case it is also traced.
                try
                {
                    if (!tbl.Columns.Contains(row.ParamKey))
                    {
                        try
                        {
                            if (!tbl.AddColumn(row)) continue;
                        }
                        catch (InvalidOperationException ex)
                        {
                            FWTrace.TraceException(ex);
                            continue;
                        }
                    }
                    tbl.AddColumn(row);
                }
                catch (InvalidOperationException ex)
                {
                    // An InvalidOperationException reaching here stops the whole query. A warning
                    // naming the parameter key is added and null is returned, so no file is
                    // written.
                    string msg = "Fehler beim hnzufügen der Spalte für den Parameter '{0}'!\r\n    -> {1}";
                    Messages.AddWarning(res, msg, row.ParamKey, ex.Message);
                    return null;
                }
            }

            // Betriebsdaten laden
            try
            {
                // Reset before each load so a cancel from an earlier run does not carry over.
                m_Canceled = false;
                tbl.Progress += new ProgressEventHandler(Tbl_Progress);
                // Loads values between the bounds stored in res, which ExportRecValues copied from
                // the export period.
                tbl.LoadRecordedValues(res.FirstDayExported, res.LastDayExported, ValueBase.Total);

                if (m_Canceled)
                {
                    Messages.AddError(res, "Das Laden der Daten wurde abgebrochen!");
                }
            }
            finally
            {
                // Detached in finally so the handler is removed even when loading throws.
                tbl.Progress -= new ProgressEventHandler(Tbl_Progress);
            }

            return tbl;
        }

        private void Tbl_Progress(object sender, ProgressEventArgs args)
        {
            // Forwards the table's progress to the host. The host's cancel request goes back
            // through args.Cancel so the table can stop loading, and m_Canceled records it for
            // QueryData.
            m_Canceled = !FireProgress(args.Message, args.Progress);
            if (m_Canceled)
            {
                args.Cancel = true;
            }
        }

        /// <summary>
        /// Löst das Forschrittereignis aus.
        /// </summary>
        /// <returns>Gibt false zurück, wenn die Schnittstelle abgebrochen werden
        /// soll, anderenfalls true. Die Schnittstelle fragt nach dem Forschritt,
        /// um zu testen ob der Vorgang abgebrochen werden soll.</returns>
        private bool FireProgress(string msg, float progress)
        {
            // With no subscriber, nothing can request a cancel, so the export always continues.
            if (m_Progress == null)
            {
                return true;
            }
            ProgressEventArgs e = new ProgressEventArgs(msg, progress);
            m_Progress(this, e);
            return !e.Cancel;
        }

        #region Explizite IExport Implementierung
        /// <summary>
        /// The event and the members below are reachable only through an IExport reference; they
        /// delegate to the private members above.
        /// </summary>
        event ProgressEventHandler IExport.Progress
        {
            add { m_Progress += value; }
            remove { m_Progress -= value; }
        }

        string IExport.Name
        {
            get { return "Export als CSV-Datei (*.csv)"; }
        }

        string IExport.Description
        {
            get { return "Implementierung des Exports von Betriebsdaten in eine CSV-Datei (*.csv)."; }
        }

        bool IExport.Init(PlantDocument doc, PlantDocumentData.ExportDefinitionRow exportDefRow)
        {
            return Init(doc, exportDefRow);
        }

        string IExport.DataDestination
        {
            get { return m_Config.DefDataDest; }
            set
            {
                // Saves only when the path actually changes, writing the whole configuration blob
                // to the definition row. Needs Init to have run, because SaveConfig writes to
                // m_ExportDefRow.
                if (m_Config.DefDataDest != value)
                {
                    m_Config.DefDataDest = value;
                    SaveConfig();
                }
            }
        }
        
        bool IExport.HasConfigDialog
        {
            get { return true; }
        }

        bool IExport.CanSelectDataDestinationFile
        {
            get { return true; }
        }

        string IExport.DataSourceExtensions
        {
            get { return "csv"; }
        }

        /// <summary>
        /// Returns the field set by Init; ExportRecValues copies its First and Last into the
        /// result, and the data is loaded for those bounds.
        /// </summary>
        Period IExport.ExportPeriod
        {
            get { return m_ExportPeriod; }
        }

        ExportResult IExport.ExportRecValues()
        {
            return ExportRecValues();
        }

        void IExport.ShowConfigDialog(PlantDocument doc, object owner)
        {
            ShowConfigDialog(doc, owner);
        }
        #endregion
    }
}
