/*
 * Reads delimited text files for the import base class. The directory of the first ';'-separated
 * entry of the data source acts as the workbook, and each file name in it acts as a sheet name.
 * Settings come from ConfigString as KEY=value pairs, which InitCsvSettings parses through
 * SplitCSV each time a reader is opened; the CULTURE key also replaces the base Culture used for
 * number and date conversion. QueryParamKeyRow and QueryData count records from 1 and copy the
 * fields from FirstColumn to LastColumn into string columns of a new table.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Melleren.Facade;
using Melleren.Framework;
using System.Data.OleDb;
using System.Data;
using System.IO;
using Obrotro.IO.Csv;

namespace Melleren.DataExchange.Default
{
	/// <summary>
	/// Schnittstelle zum direkten Import aus Text-Dateien (CSV)
	/// </summary>
	internal class TextImport:Import
	{
        /// <summary>
        /// Every file directly in that directory is listed, whatever its extension; subdirectories
        /// are not searched.
        /// </summary>
        internal override List<string> QuerySheetNames()
        {
            string[] sFiles = m_Config.DefDataSource.Split(new char[] { ';' });
            string sDir = Path.GetDirectoryName(sFiles[0]);            
            List<string> listShFiles = new List<string>();
            foreach (string sFile in Directory.GetFiles(sDir, "*.*", SearchOption.TopDirectoryOnly))
            {
                listShFiles.Add(Path.GetFileName(sFile));
            }
            return listShFiles;
        }

        /// <summary>
        /// Returns a one-row table for record number ParamKeyRow. The table is empty when the file
        /// has fewer records, or when ParamKeyRow is 0 or less, because the counter starts at 1 and
        /// never matches.
        /// </summary>
        internal override DataTable QueryParamKeyRow(XLImportConfigData.WorkSheetsRow workSheetRow)
        {
            using (CsvReader reader = GetCsvReader(workSheetRow.Name))
            {
                DataTable data = new DataTable();
                int startRow = workSheetRow.ParamKeyRow;
                int row = 0;
                int startCol = ExcelUtil.ColNameToNumber(workSheetRow.FirstColumn);
                int lastCol = ExcelUtil.ColNameToNumber(workSheetRow.LastColumn);
                // Records are counted as the reader returns them, so any line the reader skips
                // does not advance the row number.
                while (reader.ReadNextRecord())
                {
                    row++;
                    if (row == startRow)
                    {
                        // One column is added per letter from FirstColumn to LastColumn, so 'B' to
                        // 'E' gives four columns.
                        for (int col = startCol - 1; col < lastCol; ++col)
                        {
                            data.Columns.Add();
                        }
                        DataRow dr = data.NewRow();
                        int startColIndex = startCol - 1;
                        // Math.Min stops at the record's last field, so a shorter line leaves the
                        // trailing cells DBNull; fields beyond LastColumn are ignored.
                        int endIndex = Math.Min(reader.FieldCount, data.Columns.Count + startColIndex);
                        for (int i= startColIndex; i < endIndex; i++)
                        {
                            dr[i - startColIndex] = reader[i];
                        }
                        data.Rows.Add(dr);
                        break;
                    }
                }
                return data;
            }
        }		

		internal override DataTable QueryData(XLImportConfigData.WorkSheetsRow workSheetRow, Period queryPeriod)
        {
            using (CsvReader reader = GetCsvReader(workSheetRow.Name))
            {
                // Parse errors are logged and the offending line is skipped instead of ending the
                // read.
                reader.ParseError += new EventHandler<ParseErrorEventArgs>(ParseErrorAdvanceToNextLine);

                int iParamRow = (workSheetRow.ParamKeyRow > 0 ? workSheetRow.ParamKeyRow : 0);

                int row = 0;
                // Ergebnistabelle initialisieren                
                DataTable data = new DataTable();
                int startCol = ExcelUtil.ColNameToNumber(workSheetRow.FirstColumn);
                int lastCol = ExcelUtil.ColNameToNumber(workSheetRow.LastColumn);
                int dateCol = ExcelUtil.ColNameToNumber(workSheetRow.DateColumnOrKey);

                int startRow = workSheetRow.FirstRow;
                // MaxRows counts records from FirstRow, so FirstRow 3 and MaxRows 10 stop after
                // record 12. A negative MaxRows means no limit, and 0 gives a limit below
                // FirstRow, so no data rows are read.
                int maxRowNo = int.MaxValue;
                if (workSheetRow.MaxRows >= 0)
                {
                    maxRowNo = workSheetRow.MaxRows + startRow - 1;
                }                 
            
                bool createCols = true;
  
                
                while(reader.ReadNextRecord())
                {
                    row++;
                    if (row > maxRowNo) break;

                    // The key row is excluded even when it lies inside the data range.
                    if ((row != iParamRow) && (row >= startRow))
                    {
                        // Progress is row/maxRowNo, which stays close to zero when there is no
                        // limit. A cancel from a progress handler stops reading, and the rows read
                        // so far are returned.
                        if (false == FireProgress(String.Format("{0}: Zeile {1} wird eingelesen!", workSheetRow.Name, row), (float)row / (float)maxRowNo))
                        {
                            AddLog(MessageLevel.Error, "Der Import wurde abgebrochen!");
                            break;
                        }

                        // Columns are created with the first data row, so a file without data rows
                        // yields a table with no columns and no rows.
                        if (createCols)
                        {
                            for (int col = startCol - 1; col < lastCol; ++col)
                            {
                                data.Columns.Add();
                            }
                            createCols = false;
                        }

                        DataRow dr = data.NewRow();
                        int startColIndex = startCol - 1;
                        int endIndex = Math.Min(reader.FieldCount, data.Columns.Count + startColIndex);
                        for (int i = startColIndex; i < endIndex; i++)
                        {
                            dr[i - startColIndex] = reader[i];
                        }
                        data.Rows.Add(dr);
                    }
                }
                return data;
            }
        }

        /// <summary>
        /// Short lines are logged as Info and other parse errors as Warning; both continue with the
        /// next line. Record and field indexes are shown 1-based.
        /// </summary>
        void ParseErrorAdvanceToNextLine(object sender, ParseErrorEventArgs e)
        {
            if (e.Error == null) return;

            if (e.Error is MissingFieldCsvException)
            {
                AddLog(MessageLevel.Info, "Die Zeile {0}, enthält nur {1} Spalten! Der Import wird mit der nächsten Zeile fortgesetzt.", e.Error.CurrentRecordIndex + 1, e.Error.CurrentFieldIndex + 1);
            }
            else
            {
                AddLog(MessageLevel.Warning, "Beim Parsen der Zeile {0}, Spalte {1} ist ein Fehler aufgetreten! Der Import wird mit der nächsten Zeile fortgesetzt.\r\n{2}", e.Error.CurrentRecordIndex + 1, e.Error.CurrentFieldIndex + 1, e.Error.Message);
            }
            e.Action = ParseErrorAction.AdvanceToNextLine;
        }
        
        internal override string SupportedFileExtensions
        {
            get { return "csv;txt;dat"; }
        }

        internal override bool HasConfigString
        {
            get { return true; }
        }
        
        internal override string Name
        {
            get { return "CSV-Import (Direkt)"; }
        }

        internal override string Description
        {
            get { return "Implementiert den direkten Import aus Text-Dateien (csv;txt;dat) ohne Zusatzkomponenten."; }
        }

        internal override void ApplyConfigDefaults()
        {
            base.ApplyConfigDefaults();
            // The string reads DELIMITER=";";QUOTE=\";ESCAPE=\";... In SplitCSV the quoted ';'
            // stays inside its entry and \" becomes a plain quote, so InitCsvSettings yields
            // delimiter ';', quote '"' and escape '"'. CULTURE takes the current culture's name.
            m_Config.ConfigString = "DELIMITER=\";\";QUOTE=\\\";ESCAPE=\\\";COMMENT=#;CULTURE=" + System.Globalization.CultureInfo.CurrentCulture.Name +";ENCODING=default;SKIPEMPTYLINES=1";
        }

        /// <summary>
        /// Settings are re-read from ConfigString on every open, so changes take effect for the
        /// next reader. The file path is the sheet name joined to the directory of the first
        /// data-source entry. The reader gets no header row, trims both quoted and unquoted values
        /// and does not allow fields to span lines.
        /// </summary>
        private CsvReader GetCsvReader(string fileName)
        {
            InitCsvSettings();
            return new CsvReader(
                                    new StreamReader(Path.Combine(Path.GetDirectoryName(m_Config.DefDataSource.Split(new char[] { ';' })[0]), fileName) , CsvSettings.Encoding),
                                    false,
                                    CsvSettings.Delimiter,
                                    CsvSettings.Quote,
                                    CsvSettings.Escape,
                                    CsvSettings.Comment,
                                    ValueTrimmingOptions.UnquotedOnly | ValueTrimmingOptions.QuotedOnly
                                )
                        {
                            SupportsMultiline = false,
                            SkipEmptyLines = CsvSettings.SkipEmptyLines,
                            DefaultParseErrorAction = ParseErrorAction.RaiseEvent
                        };
        }

        /// <summary>
        /// These values apply when ConfigString is empty or lacks a key; only keys with a valid
        /// value override them.
        /// </summary>
        class CsvSettingData
        {
            public Char Delimiter = ',';
            public Char Quote = '"';
            public Char Escape = '"';
            public Char Comment = '#';
            public Boolean SkipEmptyLines = true;
            public System.Text.Encoding Encoding = System.Text.Encoding.Default;
        }

        private TextImport.CsvSettingData m_CsvSettings = null;
        /// <summary>
        /// GetCsvReader calls InitCsvSettings first, so the lazy branch only matters if this
        /// property is read before any reader is opened.
        /// </summary>
        private TextImport.CsvSettingData CsvSettings
        {
            get
            {
                if (m_CsvSettings == null)
                {
                    InitCsvSettings();
                }
                return m_CsvSettings;
            }
        }

        /// <summary>
        /// Rebuilds the settings from the defaults each time. Culture changes only when a CULTURE
        /// key is present: an empty value maps to the invariant culture, and an unknown name throws
        /// CultureNotFoundException out of GetCsvReader.
        /// </summary>
        private void InitCsvSettings()
        {
            m_CsvSettings = new CsvSettingData();
            if (string.IsNullOrEmpty(m_Config.ConfigString)) return;

            string[] sSettings = SplitCSV(m_Config.ConfigString);
            foreach(string sSetting in sSettings)
            {
                // The split is at the first '=' only, so values may contain '='. Entries without
                // '=' are ignored, and keys are case-insensitive.
                string[] s = sSetting.Split(new char[] { '=' },2);
                if (s.Length==2)
                {
                    string sKey = s[0].Trim().ToUpper();
                    string sValue = s[1].Trim();
                    // Surrounding quotes are removed only when the value has at least two
                    // characters, so a single '"' stays a valid QUOTE value.
                    if (sValue.Length>1 && sValue.StartsWith("\"") && sValue.EndsWith("\""))
                    {
                        sValue = sValue.Trim(new char[]{'"'}).Trim();
                    }

                    switch (sKey)
                    { 
                        case "DELIMITER":
                            if (sValue.Length == 1)
                            {
                                m_CsvSettings.Delimiter = sValue[0];
                            }
                            else if (sValue == "{TAB}")
                            {
                                // '{TAB}' is what SplitCSV makes of an escaped t, so DELIMITER=\t
                                // selects a tab.
                                m_CsvSettings.Delimiter = '\t';
                            }
                            break;
                        case "QUOTE":
                            if (sValue.Length == 1)
                            {
                                m_CsvSettings.Quote = sValue[0];
                            }
                            break;
                        case "ESCAPE":
                            if (sValue.Length == 1)
                            {
                                m_CsvSettings.Escape = sValue[0];
                            }
                            break;
                        case "COMMENT":
                            if (sValue.Length == 1)
                            {
                                m_CsvSettings.Comment = sValue[0];
                            }
                            break;
                        case "CULTURE":
                            Culture = System.Globalization.CultureInfo.GetCultureInfo(GetFullCultureName(sValue));
                            break;
                        case "ENCODING":
                            // The name is passed to Encoding.GetEncoding, for example 'utf-8'; an
                            // unknown name throws ArgumentException.
                            if (sValue.Length == 0 || sValue.ToLower() == "default")
                            {
                                m_CsvSettings.Encoding = System.Text.Encoding.Default;
                            }
                            else
                            {
                                m_CsvSettings.Encoding = System.Text.Encoding.GetEncoding(sValue);
                            }
                            break;
                        case "SKIPEMPTYLINES":
                            // Any value other than '0' turns skipping on.
                            m_CsvSettings.SkipEmptyLines = (sValue != "0");
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Expands two-letter codes: 'de' gives 'de-DE' and 'en' gives 'en-US'. Longer names pass
        /// unchanged, and one-letter values are returned upper-cased.
        /// </summary>
        private string GetFullCultureName(string sVal)
        {
            if (string.IsNullOrEmpty(sVal)) return string.Empty;
            if (sVal.Length > 2)
            {
                return sVal;
            }
            sVal = sVal.ToUpper();
            if (sVal == "EN") return "en-US";
            if (sVal.Length == 2) return sVal.ToLower() + "-" + sVal.ToUpper();
            return sVal;
        }

        /// <summary>
        /// Aufteilung einer CSV-Zeile auf einzelne Zellen
        /// </summary>
        public string[] SplitCSV(string input)
        {
            // Splits on ';' outside double quotes and keeps the quotes in the entries. A backslash
            // makes the next character literal, except that \t becomes '{TAB}'. An escaped quote
            // does not toggle quoting, and a trailing backslash is dropped.
            List<string> list = new List<string>();
            bool inQuotes = false;
            bool inEscape = false;
            System.Text.StringBuilder buf = new System.Text.StringBuilder();

            for (int i = 0; i < input.Length; ++i)
            {
                char c = input[i];
                if (inEscape)
                {
                    if (c == 't')
                    {
                        buf.Append("{TAB}");
                    }
                    else
                    {
                        buf.Append(c);
                    }
                    inEscape = false;
                }
                else if (c == '\\')
                {
                    inEscape = true;
                }
                else if (c == '"')
                {
                    buf.Append(c);
                    inQuotes = !inQuotes;
                }
                else if (c == ';' && !inQuotes)
                {
                    // Empty entries, such as the one between ';;', are dropped rather than
                    // returned as empty strings.
                    if (buf.Length > 0)
                    {
                        list.Add(buf.ToString());
                    }
                    buf.Length = 0;
                }
                else
                {
                    buf.Append(c);
                }
            }
            // Letzten Eintrag anhängen
            if (buf.Length > 0)
            {
                list.Add(buf.ToString());
            }
            return list.ToArray();
        }
    }
}
