/*
 * Writes recorded values to a UTF-8 CSV file. Four header lines describe the active parameters in
 * Position order. Then one line per table row follows: the formatted date, then one field per
 * parameter. The delimiter, date format and number format come from the configuration, and the
 * culture is resolved once in the constructor. Each cell whose parameter column exists in the
 * table increments RecordsExported on the shared result. The caller uses that count to warn when
 * nothing was exported.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using Melleren.Facade;
using Melleren.Common;
using Melleren.Facade.ImportExport;

namespace Melleren.DataExchange.CsvExport
{
    internal class CsvExporter
    {
        private PlantDocument m_PlantDoc;
        private ExportResult m_Result;
        private string m_FileName;
        private RecValueExportConfig m_Config;
        /// <summary>
        /// Culture for all date and number output, resolved once so every row is formatted alike.
        /// </summary>
        private CultureInfo m_Culture;

        /// <summary>
        /// Erstellt eine neue Instanz der Klasse.
        /// </summary>
        public CsvExporter(RecValueExportConfig config, PlantDocument plantDoc, ExportResult res, string fileName)
        {
            this.m_Config = config;
            this.m_PlantDoc = plantDoc;
            this.m_Result = res;
            this.m_FileName = fileName;

            try
            {
                // A null or empty name falls back to the thread's UI culture. An unknown name
                // throws an ArgumentException-derived exception, which is caught below and gets
                // the same fallback.
                if (!string.IsNullOrEmpty(config.Culture))
                {
                    m_Culture = new CultureInfo(config.Culture);
                }
                else
                {
                    m_Culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                }
            }
            catch (ArgumentException)
            {
                m_Culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            }
        }

        /// <summary>
        /// Führt den Export aus.
        /// </summary>
        public void Export(RecordedValueTable tbl)
        {
            // CSV-Export der Betriebsdaten
            using (StreamWriter outfile = new StreamWriter(m_FileName, false, System.Text.Encoding.UTF8))
            {
                // The header lines and the data lines both loop over this one array, so every line
                // has one leading field plus one field per active parameter.
                PlantDocumentData.ParamRow[] rows = (PlantDocumentData.ParamRow[])m_PlantDoc.Param.Select("IsActive=1", "Position");
                // The header lines come in a fixed order: caption, unit, key, position.
                ExportHeader(outfile, 1, rows);
                ExportHeader(outfile, 2, rows);
                ExportHeader(outfile, 3, rows);
                ExportHeader(outfile, 4, rows);
                ExportRows(outfile, tbl, rows);
            }
        }

        private void ExportHeader(StreamWriter outfile, int line, PlantDocumentData.ParamRow[] paramRows)
        {
            if (line == 1)
            {
                outfile.Write("Bezeichnung");
            }
            else if (line == 2)
            {
                outfile.Write("Einheit");
            }
            else if (line == 3)
            {
                outfile.Write("Kennzeichen");
            }
            else if (line == 4)
            {
                outfile.Write("ID");
            }

            foreach (PlantDocumentData.ParamRow row in paramRows)
            {
                if (line == 1)
                {
                    outfile.Write(m_Config.Delimiter);
                    // In captions, " ~ " collapses to one space, e.g. "Pump ~ Flow" becomes "Pump
                    // Flow"; the result then passes through ToCsvString.
                    outfile.Write(row.IsColCaptionNull() ? string.Empty : ToCsvString(row.ColCaption.Replace(" ~ ", " ")));
                }
                else if (line == 2)
                {
                    outfile.Write(m_Config.Delimiter);
                    outfile.Write(row.IsParamUnitNull() ? string.Empty : ToCsvString(row.ParamUnit));
                }
                else if (line == 3)
                {
                    outfile.Write(m_Config.Delimiter);
                    outfile.Write(row.ParamKey);
                }
                else if (line == 4)
                {
                    outfile.Write(m_Config.Delimiter);
                    outfile.Write(row.Position.ToString());
                }
            }

            outfile.WriteLine();
        }

        private string ToCsvString(string s)
        {
            // Fields are never quoted. Instead, delimiters and line breaks inside a value become
            // spaces so they cannot split a field or a line. With ';', "a;b\nc" becomes "a b c".
            // The separate '\r' and '\n' passes clear breaks that do not match
            // Environment.NewLine.
            s = s.Replace(m_Config.Delimiter, ' ');
            s = s.Replace(Environment.NewLine, " ");
            s = s.Replace('\r', ' ');
            s = s.Replace('\n', ' ');
            return s;
        }

        private void ExportRows(StreamWriter outfile, RecordedValueTable tbl, PlantDocumentData.ParamRow[] paramRows)
        {
            foreach (DataRow tblRow in tbl.Rows)
            {
                // The date column must hold a DateTime; otherwise the cast throws and the export
                // ends in the caller's catch.
                DateTime d = (DateTime)tblRow[tbl.RecDateColumn];
                outfile.Write(d.ToString(m_Config.DateFormat, m_Culture));

                foreach (PlantDocumentData.ParamRow paramRow in paramRows)
                {
                    // A delimiter is written for every parameter, even when its column is missing
                    // or the value is neither double nor string. That leaves an empty field and
                    // keeps the columns aligned with the header.
                    outfile.Write(m_Config.Delimiter);
                    if (tbl.Columns.Contains(paramRow.ParamKey))
                    {
                        object obj = tblRow[paramRow.ParamKey];
                        if (obj is double)
                        {
                            // An empty NumberFormat gives the culture's default formatting, with
                            // all decimal places.
                            outfile.Write(((double)obj).ToString(m_Config.NumberFormat, m_Culture));
                        }
                        else if (obj is string)
                        {
                            outfile.Write(ToCsvString(obj.ToString()));
                        }
                        // Counted for each cell whose column exists, including DBNull cells that
                        // write nothing.
                        m_Result.RecordsExported++;
                    }
                }

                outfile.WriteLine();
            }
        }
    }
}
