/*
 * Writes columns of recorded values into named worksheets of an existing Excel workbook through
 * COM automation, and can rename the print-area and print-title names for German Excel. The Excel
 * application and the workbook are opened lazily the first time the private properties are read,
 * so the first call to Export or ApplyLocalizedRanges starts Excel and opens the file. Problems
 * are written as error messages into the shared ExportResult, which also counts the exported
 * records. The caller finishes with SaveAndExit to keep the changes, or Dispose to close without
 * saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Melleren.Facade;
using Melleren.Facade.ImportExport;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using System.Threading;

namespace Melleren.DataExchange.Gallero
{
    internal class ExcelAutomationExporter : IDisposable
    {
        /// <summary>
        /// Kept only so Dispose can clear it; no other member reads it.
        /// </summary>
        private PlantDocument m_PlantDoc;
        private ExportResult m_Result;
        private Workbook m_xlWB;
        private Application m_xlApp;
        private string m_FileName;

        public ExcelAutomationExporter(PlantDocument doc, ExportResult res, string fileName)
        {
            m_PlantDoc = doc;
            m_Result = res;
            m_FileName = fileName;
        }

        /// <summary>
        /// Only "de" is handled; any other culture name throws before the workbook is touched.
        /// </summary>
        public void ApplyLocalizedRanges(string cultureName)
        {
            if (cultureName == "de")
                ReplaceNamedRangesNames(m_NamedRanges_DE);
            else
                throw new ArgumentOutOfRangeException("cultureName", "The culture " + cultureName + " is not supported!");
        }

        private void ReplaceNamedRangesNames(Dictionary<string, string> items)
        {
            foreach (Name name in XlWB.Names)
            {
                // Sheet-scoped names look like "Sheet1!Print_Area", so splitting at the first '!'
                // yields the sheet and the bare name; names without a sheet prefix have one part
                // and are left alone.
                string[] parts = name.Name.Split(new char[] { '!' }, 2);
                if (parts.Length >= 2 && items.ContainsKey(parts[1]))
                {
                    // The new name is set without the sheet prefix.
                    name.Name = items[parts[1]];
                }
            }
        }

        private static Dictionary<string, string> m_NamedRanges_DE = new Dictionary<string, string>
        {
            { "Print_Area", "Druckbereich" },
            { "Print_Titles", "Drucktitel"}
        };


        public void Export(SheetMapping sheet, RecordedValueTable tbl)
        {
            // Reading XlWB here opens the workbook on first use.
            Worksheet xlWS = FindSheet(XlWB, sheet.SheetName);
            if (xlWS == null)
            {
                AddError("Es existiert kein Arbeitsblatt mit der Bezeichnung '{0}'.", sheet.SheetName);
                return;
            }

            if (!WaitForExcelReady(5))
            {
                AddError("Timeout nach 5 Sekunden: Die Excel Anwendung ist nicht bereit.");
                return;
            }

            foreach (ColumnMapping col in sheet.Values)
            {
                // The array has one row and one entry per table row, which is why Transpose is
                // needed below to fill a single column.
                object[,] arrData = BuildRangeArray(tbl, col);
                // Both the start row and the column are turned from 0-based to 1-based; with
                // StartRow 2, Column 0 and 3 rows, the target range is A3:A5.
                string startCell = ExcelUtil.RCToName(sheet.StartRow + 1, col.Column + 1);
                // An empty table is skipped, as its end row would lie above the start cell.
                if (tbl.Rows.Count == 0)
                    continue;
                string endCell = ExcelUtil.RCToName(sheet.StartRow + tbl.Rows.Count, col.Column + 1);
                xlWS.get_Range(startCell, endCell).Value2 = XlApp.WorksheetFunction.Transpose( arrData );
                // GetLength(1) is the number of table rows written for this column, so every
                // mapped column adds the full row count.
                m_Result.RecordsExported += arrData.GetLength(1);
            }
        }

        public void SaveAndExit()
        {
            // Close the Workbook
            if (m_xlWB != null)
            {
                // Passing true saves the workbook before closing; it must be closed before Excel
                // is quitted.
                m_xlWB.Close(true);
                // Releases the COM reference so the Excel process can actually end.
                Marshal.FinalReleaseComObject(m_xlWB);
                m_xlWB = null;
            }

            // Quit the Excel applicaiton
            if (m_xlApp != null)
            {
                m_xlApp.Quit();
                Marshal.FinalReleaseComObject(m_xlApp);
                m_xlApp = null;
            }
        }

        #region +++ Private helper functions +++

        private Application XlApp
        {
            get
            {
                if (m_xlApp == null)
                {
                    m_xlApp = new ApplicationClass();
                    // Turns off Excel dialogs so that automation does not block on a prompt.
                    m_xlApp.DisplayAlerts = false;
                }
                return m_xlApp;
            }
        }


        private Workbook XlWB
        {
            get
            {
                // Open the workbook, if it is currently not open
                if (m_xlWB == null)
                {
                    m_xlWB = XlApp.Workbooks.Open(m_FileName,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing);
                }
                return m_xlWB;
            }
        }

        private void AddError(string fmt, params object[] args)
        {
            var msg = new DataExchangeMessage { Level = MessageLevel.Error, Text = string.Format(fmt, args) };
            m_Result.Messages.Add(msg);
        }

        private bool WaitForExcelReady(int seconds)
        {
            DateTime start = DateTime.Now;
            TimeSpan limit = TimeSpan.FromSeconds(seconds);
            // Polls Excel's Ready flag every 100 ms and gives up once more than the given number
            // of seconds have passed.
            while (XlApp.Ready == false)
            {
                TimeSpan diff = DateTime.Now - start;
                if (diff > limit)
                    return false;
                else
                    Thread.Sleep(100);
            }
            return true;
        }

        private Worksheet FindSheet(Workbook xlWB, string workSheetName)
        {
            foreach (Worksheet ws in xlWB.Worksheets)
            {
                if (ws.Name == workSheetName)
                    return ws;
            }
            return null;
        }

        private object[,] BuildRangeArray(RecordedValueTable tbl, ColumnMapping colMapping)
        {
            object[,] result = new object[1, tbl.Rows.Count];
            // The date tag selects the table's recording-date column; any other expression is
            // looked up by column name, and if no column is found, every cell stays null.
            DataColumn recValCol = colMapping.Expression == ExportPool.DateTag ? tbl.RecDateColumn : tbl.Columns[colMapping.Expression];

            int i = 0;
            foreach (DataRow row in tbl.Rows)
            {
                object val = recValCol == null ? null : row[recValCol];
                // DBNull and NaN both become null so that Excel leaves the cell empty rather than
                // writing an error or a placeholder.
                if (val == Convert.DBNull)
                    val = null;
                else if (val is double && double.IsNaN((double)val))
                    val = null;

                result[0, i++] = val;
            }
            return result;
        }


        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Close the Workbook
            if (m_xlWB != null)
            {
                // Unlike SaveAndExit, this closes without saving, so changes not saved before are
                // discarded.
                m_xlWB.Close(false);
                Marshal.FinalReleaseComObject(m_xlWB);
                m_xlWB = null;
            }

            // Quit the Excel applicaiton
            if (m_xlApp != null)
            {
                m_xlApp.Quit();
                Marshal.FinalReleaseComObject(m_xlApp);
                m_xlApp = null;
            }

            m_PlantDoc = null;
            m_Result = null;
            m_FileName = null;

            // Forces a collection so that COM wrappers that are no longer reachable are finalized
            // and Excel can shut down.
            GC.Collect();
        }

        #endregion
    }
}
