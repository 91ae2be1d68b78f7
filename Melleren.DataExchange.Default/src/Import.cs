/*
 * Runs an import from a tabular source into the record-value table of a plant document, with
 * subclasses supplying the sheet names, a parameter key row and the raw rows of a sheet. Init must
 * run first: it binds the plant document and import-definition row and loads the XML configuration
 * stored in that row, or applies defaults. QueryRecValues then clears the target table. For each
 * configured sheet that the source lists, it builds column and parameter mappings, reads the
 * sheet's rows, converts dates and values and adds one record per parameter mapping and day.
 * Result messages collect in a shared ImportResult through AddLog, which also raises the Progress
 * event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using Melleren.Common;
using Melleren.Facade;
using Melleren.Framework;
using Melleren.Facade.ImportExport;
using NCalc;


namespace Melleren.DataExchange.Default
{
    /// <summary>
    /// Basisklasse für alle Importe in den Melleren-Framework
    /// </summary>
    internal abstract class Import: IImport
    {

        /// <summary>
        /// Typed configuration dataset; it is round-tripped as XML through
        /// ImportDefinitionRow.Config by SaveConfig and DeSerializeConfig, and XLMappings and the
        /// subclasses read it directly.
        /// </summary>
        internal XLImportConfigData m_Config = new  XLImportConfigData();
		/// <summary>
        /// Methode mit der die Konfiguration der Schnittstelle serialisiert wird.
        /// </summary>
        /// <returns></returns>
		internal byte[] SerializeConfig()
		{
            // Stays null if writing fails, so SaveConfig can tell a failed serialization from a
            // usable result.
            byte[] configData = null;
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    m_Config.WriteXml(stream);
                    configData = stream.ToArray();
                    stream.Close();
                }
            }
            catch (System.Exception ex)
            {
                FWTrace.TraceException(ex, "Fehler beim serialisieren der Importkonfiguration.");
            }

            return configData;
		}
		/// <summary>
		/// Methode mit der die serialisierte Konfigurationsdaten in die Einstellungen der Schnittstelle zurückgewandelt werden koennen
		/// </summary>
		/// <param name="config"></param>
		internal void DeSerializeConfig(byte[] config)
		{
            // With no stored blob the import starts from defaults rather than from an empty
            // dataset.
            if (config == null)
            {
                ApplyConfigDefaults();
                return;
            }

            try
            {
                using (MemoryStream stream = new MemoryStream(config))
                {
                    // ReadXml adds to what the dataset already holds, so clearing first makes the
                    // stored configuration replace the current one instead of merging with it.
                    m_Config.Clear();
                    m_Config.ReadXml(stream);
                    stream.Close();
                }
            }
            catch (System.Exception ex)
            {
                // Unreadable data is traced and the defaults are applied, so the interface still
                // has a configuration to work with.
                FWTrace.TraceException(ex, "Fehler beim erstellen der Importkonfiguration aus den serialisierten Daten.");
                ApplyConfigDefaults();
            }
		}

        /// <summary>
        /// Oeffnet den Konfigurationsdialog fuer die DataExchange-Schnittstelle
        /// </summary>
		private void ShowConfigDialog(PlantDocument doc, Object owner)
		{
			// Init loads m_Config and sets the import-definition row that the dialog works on.
			if (!m_bIsInitialized) 
				throw new InvalidOperationException("Die Schnittstelle muss initialisiert werden bevor die Methode 'ShowConfigDialog()' aufgerufen werden kann!");

            using (ImportConfigForm dlg = new ImportConfigForm(this))
            {
                // The owner becomes the parent only when it is a window; any other object, or
                // null, shows the dialog without one.
                if (owner is IWin32Window)
                {
                    dlg.ShowDialog((IWin32Window) owner);
                }
                else
                {
                    dlg.ShowDialog();
                }
            }

            
		}

        /// <summary>
        /// Methode mit der der Konfigurations-String in den Anlagen-Datensatz geschrieben wird.
        /// </summary>
        /// <returns></returns>
		internal Boolean SaveConfig()
        {
            // Only the in-memory import-definition row is changed; on a serialization failure it
            // keeps its previous Config and false is returned.
            Byte[] configData = SerializeConfig();
            
            if (configData == null) return false;

            m_ImportDefRow.Config = configData;
            return true;
        }

        /// <summary>
        /// ruft die Werte aus der Datenquelle ab
        /// </summary>
        /// <returns></returns> 
        internal abstract System.Collections.Generic.List<string> QuerySheetNames();

        /// <summary>
        /// Returns the key row of a sheet as a table whose Rows[0] holds one cell per column from
        /// FirstColumn to LastColumn; XLMappings searches it for the date key and parameter keys
        /// and treats an empty table as having no key row.
        /// </summary>
        internal abstract DataTable QueryParamKeyRow(XLImportConfigData.WorkSheetsRow workSheetRow);

        /// <summary>
        /// Returns the data rows of a sheet with column 0 at FirstColumn; the period passed in has
        /// already been shifted by the sheet's DateOffset.
        /// </summary>
        internal abstract DataTable QueryData(XLImportConfigData.WorkSheetsRow workSheetRow,Period queryPeriod);


        /// <summary>
        /// Culture for ConvertToDouble and the string branch of ConvertToDay; it defaults to the
        /// current culture, and TextImport replaces it from its CULTURE setting.
        /// </summary>
        protected CultureInfo Culture
        {
            get {return m_Culture;}
            set {m_Culture = value;}
        }

        /// <summary>
        /// When true, which is the default, configured sheet names match the source's names
        /// case-insensitively under the current culture.
        /// </summary>
        internal Boolean IgnoreSheetNameCase
        {
            get { return m_bIgnoreSheetNameCase; }
            set { m_bIgnoreSheetNameCase = value; }
        }

	    /// <summary>
	    /// Null arguments throw before any state changes. The row is stored before the
	    /// configuration is loaded, and m_bIsInitialized is set even when the stored blob is
	    /// unreadable, because DeSerializeConfig then falls back to defaults.
	    /// </summary>
	    private Boolean Init(PlantDocument doc, PlantDocumentData.ImportDefinitionRow importDefRow)
	    {
            if (doc == null)
                throw new ArgumentNullException("doc", "Es muss ein Anlagendokument übergeben werden!");

            if (importDefRow == null)
                throw new ArgumentNullException("importDefRow", "Es muss ein Datensatz mit den Importdefinitionen übergeben werden!");

            m_PlantDoc = doc;
            m_ImportDefRow = importDefRow;
            
            // Konfiguration auf Default-Werte setzen
            if (m_ImportDefRow.IsConfigNull())
            {
                ApplyConfigDefaults();
            }
            else
            {
                DeSerializeConfig(m_ImportDefRow.Config);
            }
            m_bIsInitialized = true;
            return m_bIsInitialized;
	    }

        /// <summary>
        /// setzt Config auf Standardwert zurück
        /// </summary>
        /// <returns></returns> 
        internal virtual void ApplyConfigDefaults()
        {
            m_Config.ApplyConfigDefaults();
        }
        /// <summary>
        /// Holt Revisionswerte aus der Quelle
        /// </summary>
        /// <param name="period"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private ImportResult QueryRevValues(Period period, PlantDocumentData.RecValueDataTable data)
        {
            // Requires Init. The data table must not be null; it is emptied, so afterwards it
            // holds only the records of this call.
            if (!m_bIsInitialized)
                throw new InvalidOperationException("Die Schnittstelle muss initialisiert werden bevor die Methode 'Import(bool bImport)' aufgrufen werden kann!");            

            // Prüfen ob data gültig?
            if (data == null)
                throw new ArgumentException("Die Tabelle darf nicht null sein.", "data");

            // A fresh result for each call; AddLog writes into it, so messages and counters of
            // earlier runs are dropped.
            m_Result = new ImportResult();

            // Daten zurücksetzen
            data.Clear();
           
            try
            {                
                m_fProgress = 0.0f;

                // Alle in der Konfiguration angegebenen Arbeitsblätter prüfen und 
                // falls vorhanden die Zuordnungen für alle Zellen erstellen.
                List<String> sheetNames = QuerySheetNames();
                // Progress is the share of configured sheets found so far, raised before the sheet
                // is read: with four configured sheets, finding the second sets 0.5. With no
                // configured sheets the loop body never runs, so there is no division by zero.
                float finishedSheets = 0, totalSheets = m_Config.WorkSheets.Rows.Count;
                foreach (XLImportConfigData.WorkSheetsRow sheetrow in m_Config.WorkSheets.Rows)
                {
                    // A missing sheet is logged and skipped, and the other sheets are still
                    // imported. Through AddLog an Error message only raises the result code to
                    // Warning; ResultCode.Error is set only by the exception handler below.
                    if (!FindSheetName(sheetNames, sheetrow.Name))
                    {
                        AddLog(MessageLevel.Error, "Das Arbeitsblatt '{0}' konnte nicht gefunden werden.", sheetrow.Name);
                        continue;
                    }

                    finishedSheets++;
                    m_fProgress = finishedSheets / totalSheets;
                    QueryData(period, sheetrow, data);
                }
            }
            catch (System.Exception e)
            {
                // Any exception aborts the remaining sheets; records already added stay in data
                // and are counted below.
                ExceptionInfo ei = new ExceptionInfo(e);
                AddLog(MessageLevel.Error, "Der Import wurde wegen einer Ausnahme abgebrochen!{0}{1}", System.Environment.NewLine, ei.ToString());
                m_Result.ResultCode = ResultCode.Error;
            }

            // Because data was cleared at the start, its row count is the number of records added
            // by this call.
            m_Result.RecordsImported += data.Rows.Count;

            // Rückgabe
            return m_Result;
        }

        /// <summary>
        /// Uses exact, case-sensitive List.Contains unless IgnoreSheetNameCase is set.
        /// </summary>
        private bool FindSheetName(List<string> sheets, string name)
        {
            if (!m_bIgnoreSheetNameCase)
            {
                return sheets.Contains(name);
            }

            foreach (string sheet in sheets)
            {
                if (string.Equals(sheet, name, StringComparison.CurrentCultureIgnoreCase)) return true;
            }
            return false;
        }

        /// <summary>
        /// Imports one sheet in this order: build the mappings, read the raw rows, then convert and
        /// period-filter each row's date before handing the row to ApplyData.
        /// </summary>
        private void QueryData(Period period, XLImportConfigData.WorkSheetsRow row, PlantDocumentData.RecValueDataTable data)
        {
            // Mappings are rebuilt for each sheet because their column indexes are relative to
            // that sheet's FirstColumn.
            XLMappings mappings = new XLMappings(this);
            mappings.BuildMappings(row);

            if (!mappings.HasDateColumn)
            {
                AddLog(MessageLevel.Warning, "Aus dem Arbeitsblatt '{0}' können keine Daten importiert werden, da keine Datumsspalte zugeordnet wurde.", row.Name);
                return;
            }

            if (mappings.ColMappings.Count < 1)
            {
                AddLog(MessageLevel.Warning, "Aus dem Arbeitsblatt '{0}' können keine Daten importiert werden, da es keine Spaltenzuordnung(en) gibt.", row.Name);
                return;
            }

            // Datum bestimmen. Es ist noch ein Offset einzuberechnen damit die Zeitraumüberprüfung 
            // auch stimmt (bei einem Tages-Offset muss das Start- und Enddatum entsprechend angepasst werden.)
            Period newPeriod = new Period(period.First, period.Last);
            // DateOffset shifts the source's day convention. With offset 1 and a requested period
            // from the 2nd to the 5th, the source is asked for the 1st to the 4th, and each day
            // read is moved forward by 1 below. Open bounds (MinValue, MaxValue) are left alone,
            // since shifting them would leave the DateTime range.
            if (row.DateOffset != 0)
            {
                if (newPeriod.First != DateTime.MinValue)
                    newPeriod.First = newPeriod.First.AddDays(-row.DateOffset);
                if (newPeriod.Last != DateTime.MaxValue)
                    newPeriod.Last = newPeriod.Last.AddDays(-row.DateOffset);
            }

            // Daten aus der Exceltabelle lesen
            DataTable xlData = QueryData(row, newPeriod);
            if (xlData.Rows.Count <= 0)
            {
                AddLog(MessageLevel.Warning, "Das Arbeitsblatt '{0}' enthält keine Datensätze.", row.Name);
                return;
            }

            if (m_Config.AddDebugInfo)
            {
                // Debug-Ausgabe --------------------------------------------
                System.Text.StringBuilder text = new System.Text.StringBuilder();
                text.AppendFormat("=== Spaltenzuordnungen für das Arbeitsblatt '{0}' (aus {1}) ===",
                        row.Name,
                        (row.ParamKeyRow > 0 ? "Zeile " + row.ParamKeyRow.ToString() : "Spaltenzuordnung"));
                // The length is taken before the line break, so the closing '=' line is exactly as
                // long as the header.
                int sepLen = text.Length;
                text.AppendLine();
                foreach (XLColumnMapping colmap in mappings.ColMappings.Values)
                {
                    // The absolute column letter is the sheet's first column plus the mapping's
                    // 0-based index: FirstColumn 'B' (2) and ColIndex 3 give 5, i.e. 'E'.
                    String colName = ExcelUtil.ColNumberToName(ExcelUtil.ColNameToNumber(row.FirstColumn) + colmap.ColIndex);
                    text.AppendFormat("'{0}' <-> '{1}${2}{3}:{4}{5}'", colmap.XlColumnRef, 
                                                                       row.Name, 
                                                                       colName, row.FirstRow, 
                                                                       colName, row.FirstRow + xlData.Rows.Count);
                    text.AppendLine();
                }
                text.Append(new string('=', sepLen));
                AddLog(MessageLevel.Info, "{0}", text.ToString());
                //------------------------------------------------------------
            }
                
            // Importdaten verarbeiten
            DateTime day;
            // This is the 1-based position of the row in xlData. The error message derives the
            // cell row as index + FirstRow - 1, so FirstRow 3 and the third row give row 5.
            Int32 index = 0;
            foreach (DataRow dataRow in xlData.Rows)
            {
                // Aktuellen Tag abfragen
                index++;
                Object oDate = dataRow[mappings.DateColumnIndex];
                day = ConvertToDay(oDate);
                // MinValue is the sentinel ConvertToDay returns for anything it cannot read; such
                // rows are logged and skipped.
                if (day == DateTime.MinValue)
                {
                    string sColName = ExcelUtil.ColNumberToName(ExcelUtil.ColNameToNumber(row.FirstColumn) + mappings.DateColumnIndex);
                    AddLog(MessageLevel.Error, "Ungültiges Datum '{0}' im Arbeitsblatt '{1}', Zelle '{2}{3}'", oDate, row.Name, sColName, index + row.FirstRow - 1);
                    continue;
                }

                // Auf Tageskonvention der Exceltabelle umrechnen
                if (row.DateOffset != 0) day = day.AddDays(row.DateOffset);

                // The shifted day is checked against the requested, unshifted period, so rows
                // outside it that the source still returned are dropped here.
                if (period.Comprises(day))
                {
                    // Aktuellen importierten Zeitraum merken
                    if (m_Result.FirstDayImported > day) m_Result.FirstDayImported = day;
                    if (m_Result.LastDayImported < day) m_Result.LastDayImported = day;

                    ApplyData(data, day, mappings, dataRow);
                }
            }
        }

        /// <summary>
        /// Adds one record per parameter mapping for the given day. A missing or invalid value
        /// still produces a record, with NumValue and OrgValue left unset as needed.
        /// </summary>
        private void ApplyData(PlantDocumentData.RecValueDataTable data, DateTime dtDay, XLMappings mappings, DataRow dataRow)
        {
            // Alle Kennzeichenzuordnungen durchlaufen
            Double valueAsDouble;
            String valueAsString = null;
            foreach (XLParamMapping paramMapping in mappings.ParamMappings.Values)
            {
                // Wert aus Excel lesen
                if (paramMapping.IsExpression)
                {
                    // Ausdruck auswerten
                    valueAsDouble = GetValueFromExpression(dtDay, mappings.ColMappings, paramMapping, dataRow);
                    // Expression results have no source text, so OrgValue is never set for them.
                    valueAsString = null;
                }
                else
                {
                    // Die Spalte mit den Werten entspricht der rechten Seite der Kennzeichenzuordnung:
                    valueAsDouble = GetValueFromXlColRef(dtDay, mappings.ColMappings, paramMapping, dataRow, out valueAsString);
                }

                // es wird in jedem Fall ein Datensatz angelegt, auch wenn einer oder mehrere Werte fehlen!
                // Möglicherweise ist der Wert aber nicht double, sondern ein String (z.B. für Protokolle etc)
                PlantDocumentData.RecValueRow newRow = data.NewRecValueRow();
                newRow.ParamKey = paramMapping.ParamKey;
                newRow.RecDate = dtDay;
                // NaN marks a missing or unconvertible value; NumValue then stays unset.
                if (!Double.IsNaN(valueAsDouble)) newRow.NumValue = valueAsDouble;
                if (!String.IsNullOrEmpty(valueAsString)) newRow.OrgValue = valueAsString;
                
                // Adding can throw a DataException, such as a ConstraintException from the table's
                // constraints; it is logged, and the remaining mappings of the row are still
                // processed.
                try
                {
                    data.AddRecValueRow(newRow);
                }
                catch(System.Data.DataException dataExc)
                {
                    AddLog(MessageLevel.Error, "Datum '{0}, Kennzeichen '{1}'': Fehler beim Anlegen des Datensatzes!{2}", newRow.RecDate.ToShortDateString(), newRow.ParamKey, 
                                                                                                                          Environment.NewLine + dataExc.Message);
                }
            }
        }

        /// <summary>
        /// Each entry of XlColReferences at position i becomes parameter xi, matching the [xi]
        /// placeholders that XLMappings wrote into the expression. The Expression object belongs to
        /// the mapping and is reused for every row, with its parameters overwritten each time. An
        /// empty referenced cell returns NaN without a log message; a non-numeric one is logged.
        /// </summary>
        private double GetValueFromExpression(DateTime dtDay, Dictionary<string,XLColumnMapping> colMappings, XLParamMapping paramMapping, DataRow row)
        {
            Expression exp = paramMapping.Expression;
            XLColumnMapping colmap;
            Double valueAsDouble;
            Object value;

            for (int i = 0; i < paramMapping.XlColReferences.Count; i++)
            {
                String varName = paramMapping.XlColReferences[i];
                colmap = colMappings[varName];
                // Wert lesen
                value = row[colmap.ColIndex];
                if (IsNullValue(value)) return Double.NaN;
                // Konvertieren
                valueAsDouble = ConvertToDouble(value);
                if (Double.IsNaN(valueAsDouble))
                {
                    AddLog(MessageLevel.Error, "Datum '{0}', Excel-Spalte '{1}': Ungültiger Wert '{2}'!", dtDay.ToShortDateString(), colmap.XlColumnRef, value);
                    return Double.NaN;
                }
                // Parameter setzen
                exp.Parameters["x" + i.ToString()] = valueAsDouble;
            }
            // ausdruck auswerten            
            try
            {
                // Evaluation errors such as a syntax error or an unknown function are logged with
                // the mapping text and yield NaN.
                value = exp.Evaluate();                
            }
            catch (System.Exception ex)
            {
                AddLog(MessageLevel.Error, "Datum '{0}': Fehler beim Berechnen des Ausdrucks '{1}' -> {2}!", dtDay.ToShortDateString(), paramMapping.Mapping, ex.Message);
                return Double.NaN;
            }
            // Only a numeric result is accepted (NCalc gives Double for the double parameters,
            // Decimal or Int32 for constants). Other result types are logged and give NaN.
            if (!(value is Decimal || value is Double || value is Single || value is Int32 || value is Int64))
            {
                AddLog(MessageLevel.Error, "Datum '{0}': Unerwarteter Ergebnistyp beim Berechnen des Ausdrucks '{1}' -> {2}!", dtDay.ToShortDateString(), paramMapping.Mapping, value);                
                return Double.NaN;
            }
            // Boxed numeric types convert without text parsing, so the culture has no effect here.
            valueAsDouble = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            // A NaN result is logged instead of being passed on silently as a missing value.
            if (Double.IsNaN(valueAsDouble))
            {
                AddLog(MessageLevel.Error, "Datum '{0}': Ungültiger Wert beim Berechnen des Ausdrucks '{1}' -> {2}!", dtDay.ToShortDateString(), paramMapping.Mapping, valueAsDouble);                
                return Double.NaN;
            }
            return valueAsDouble;
        }

        /// <summary>
        /// Looks up the column by the mapping text, which for a direct mapping is the
        /// 'Sheet$Column' key. Any non-empty cell sets orgValue to its text, even when numeric
        /// conversion then fails. Text parameters return NaN together with that text, so only
        /// OrgValue gets filled.
        /// </summary>
        private double GetValueFromXlColRef(DateTime dtDay, Dictionary<string, XLColumnMapping> colMappings, XLParamMapping paramMapping, DataRow row, out string orgValue)
        {
            XLColumnMapping colmap = colMappings[paramMapping.Mapping];
            // der Wert kann ein String sein. In diesem Fall wird er im Kennzeichen als orgValue geschrieben.
            object value = row[colmap.ColIndex];
            orgValue = null;
            if (IsNullValue(value)) return Double.NaN;
            orgValue = value.ToString();
            // Wenn das Kennzeichen kein Numerischer Wert ist dann auf Double.Nan!
            if (paramMapping.IsTextParam) return Double.NaN;
            // Konvertieren
            Double valueAsDouble = ConvertToDouble(value);
            if (Double.IsNaN(valueAsDouble))
            {
                AddLog(MessageLevel.Error, "Datum '{0}', Excel-Spalte '{1}': Ungültiger Wert '{2}'!", dtDay.ToShortDateString(), colmap.XlColumnRef, value);
                return Double.NaN;
            }
            return valueAsDouble;
        }
        /// <summary>
        /// Only null, DBNull and the empty string count as empty. A whitespace-only string does not
        /// count as empty, so for numeric parameters the conversion then reports it as an invalid
        /// value.
        /// </summary>
        private Boolean IsNullValue(object o)
        {
            if ( (o == null) || (o == System.Convert.DBNull) ) return true;
            if ( (o is String) && ((string)o).Length < 1)           return true;
            return false;
        }

        /// <summary>
        /// Parses the value's text with Culture. Surrounding whitespace, a leading sign, a decimal
        /// point, group separators and an exponent are allowed, but a currency symbol or
        /// parentheses are not: under de-DE, '1.234,5' gives 1234.5. Failure gives NaN.
        /// </summary>
        private Double ConvertToDouble(object oValue)
        {
            if (oValue == null || oValue == System.DBNull.Value)
                return Double.NaN;
            // Prüfe auf NumBer
            Double result;
            // Kultur handling
            if (Double.TryParse(oValue.ToString(), System.Globalization.NumberStyles.AllowLeadingWhite |
                                                   System.Globalization.NumberStyles.AllowTrailingWhite |
                                                   System.Globalization.NumberStyles.AllowLeadingSign |
                                                   System.Globalization.NumberStyles.AllowDecimalPoint |
                                                   System.Globalization.NumberStyles.AllowThousands |
                                                   System.Globalization.NumberStyles.AllowExponent, Culture, out result))
            {
                return result;
            }            
            return Double.NaN;
        }

        /// <summary>
        /// DateTime values give their date part. Strings are parsed with Culture and, failing that,
        /// read as an OLE Automation serial number. Any other type, numbers included, gives the
        /// MinValue sentinel.
        /// </summary>
        private DateTime ConvertToDay(object o)
        {
            if (o == null || o == System.DBNull.Value) 
                return DateTime.MinValue;
            
            if (o is DateTime)
                return ((DateTime)o).Date;

            if (o is String)
            {
                String sVal = (string)o;
                DateTime dtVal;
                if (DateTime.TryParse(sVal, Culture, DateTimeStyles.None, out dtVal))
                {
                    return dtVal.Date;
                }
                else
                {
                    // Only the date part is kept, so '45000.75' read as a serial number gives the
                    // same day as '45000'.
                    dtVal = ConvertToOADate(sVal);
                    if (dtVal!=DateTime.MinValue)
                    {
                        return dtVal.Date;
                    }
                }
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Versucht, den String in einen Double-Wert zu wandeln und als OADateTime zu interpretieren
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private DateTime ConvertToOADate(string s)
        {
            Double dVal;
            // The string is parsed with the thread's current culture, not with Culture.
            if (Double.TryParse(s, out dVal))
            {
                try
                {                        
                    // FromOADate throws ArgumentException for values outside its range; the
                    // exception is swallowed and MinValue returned.
                    return DateTime.FromOADate(dVal);
                }
                catch
                {                    
                }
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Formats the message with String.Format, so literal braces in format must be doubled.
        /// Info leaves the result code as it is; Warning and Error raise it to Warning unless it is
        /// already Error. Each message is also raised as a progress event with the current
        /// progress, and a cancel request from that handler is ignored here.
        /// </summary>
        internal void AddLog(MessageLevel level, string format, params object[] args)
        {
            DataExchangeMessage m = new DataExchangeMessage();
            m.Text = String.Format(format, args);
            m.Level = level;
            m_Result.Messages.Add(m);
            if (level != MessageLevel.Info && m_Result.ResultCode != ResultCode.Error) m_Result.ResultCode = ResultCode.Warning;

            FireProgress(m.ToString(), m_fProgress);
        }

        /// <summary>
        /// Clamps progress to the range 0..1 and returns false when a handler set Cancel. Without
        /// subscribers it returns true, so the import goes on.
        /// </summary>
        protected bool FireProgress(string msg, float progress)
        {
            if (m_Progress == null) return true; // nicht abbrechen wenn es nichts gibt...
            if (progress < 0.0f) progress = 0.0f; else if (progress > 1.0f) progress = 1.0f;
            ProgressEventArgs e = new ProgressEventArgs(msg, progress);
            m_Progress(this, e);
            return !e.Cancel;
        }

        /// <summary>
        /// Set by Init. XLMappings reads both fields directly: the plant document's Param and
        /// ImportRef tables and the definition's ImportDefId.
        /// </summary>
        internal PlantDocumentData.ImportDefinitionRow m_ImportDefRow;
        internal PlantDocument m_PlantDoc;

        // Schnittstellen-Membervariablen
        private   ProgressEventHandler m_Progress;
        private   System.Globalization.CultureInfo m_Culture = System.Globalization.CultureInfo.CurrentCulture;
        private   Boolean m_bIsInitialized = false;
        /// <summary>
        /// Replaced at the start of each QueryRecValues; messages logged before the first query go
        /// into this initial instance.
        /// </summary>
        private   ImportResult m_Result = new ImportResult();
        private   Boolean m_bIgnoreSheetNameCase = true;
        /// <summary>
        /// Share of sheets found, between 0 and 1, attached to every progress event raised by
        /// AddLog.
        /// </summary>
        private   Single m_fProgress; // Fortschritt im Import





        #region IImport-Member
        
        #region Ereignisse
        /// <summary>
        /// Handlers are kept in m_Progress and called by FireProgress.
        /// </summary>
        event ProgressEventHandler IImport.Progress
		{
			add    { m_Progress += value; }
			remove { m_Progress -= value; }
		}
		#endregion

		string IImport.Name
		{
			get { return Name; }
		}

		string IImport.Description
		{
			get { return Description; }
		}

		Boolean IImport.Init(PlantDocument doc, PlantDocumentData.ImportDefinitionRow importDefRow)
		{
			return Init(doc, importDefRow);
		}

		Boolean IImport.HasConfigDialog
		{
			get { return true; }
		}

		Boolean IImport.CanSelectDataSourceFile
		{
			get { return CanSelectDataSource; }
		}

        /// <summary>
        /// Reported through IImport.CanSelectDataSourceFile; it is true unless a subclass overrides
        /// it.
        /// </summary>
        internal virtual bool CanSelectDataSource
        {
            get { return true; }
        }
		String IImport.DataSource
		{
			get 
            {
                return m_Config.DefDataSource;
            }
			set 
            {
                // Only a changed value is stored, and it is serialized into the import-definition
                // row at once.
                if (m_Config.DefDataSource != value)
                {
                    m_Config.DefDataSource = value; 
                    SaveConfig(); // Config-Änderungen gleich speichern
                }
            }
		}

        String IImport.DataSourceExtensions
		{
			get { return SupportedFileExtensions; }
		}

		ImportResult IImport.QueryRecValues(Period period, PlantDocumentData.RecValueDataTable data)
		{
			return QueryRevValues(period, data);
		}



        void IImport.ShowConfigDialog(PlantDocument doc, Object owner)
        {
            ShowConfigDialog(doc, owner);
        }

        /// <summary>
        /// Returned unchanged through IImport.DataSourceExtensions.
        /// </summary>
        internal abstract string SupportedFileExtensions { get; }
        internal abstract bool HasConfigString { get; }
        internal abstract string Name { get; }
        internal abstract string Description { get; }

        #endregion //IImport-Member

    }
}
