/*
 * Reads worksheets from .xls and .xlsx files through ExcelDataReader, without any external driver,
 * and returns them as plain DataTables. Each public query opens the file named by
 * m_Config.DefDataSource again and lets CreateReader pick the binary or Open XML reader by file
 * extension. It then walks the result sets until the sheet name matches and passes the
 * already-positioned reader to a private worker. The workers count rows from 1 and copy only the
 * column range FirstColumn..LastColumn into untyped columns, so no state is shared between calls.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using ExcelDataReader;
using Melleren.Common;

#endregion

namespace Melleren.DataExchange.Default
{
    internal class ExcelImport : Import
    {
        /// <summary>
        /// Collects sheet names in workbook order; sheets whose Name is null or empty are left out.
        /// </summary>
        internal override List<string> QuerySheetNames()
        {
            List<string> ret = new List<string>();

            // Opened read-only; the stream's using block closes the file even when CreateReader
            // throws for an unsupported extension.
            using (FileStream fileStream = File.Open(m_Config.DefDataSource, FileMode.Open, FileAccess.Read))
            {
                using (IExcelDataReader excelReader = CreateReader(fileStream))
                {
                    //Enumerate sheets
                    do
                    {
                        excelReader.Read();
                        if (!string.IsNullOrEmpty(excelReader.Name))
                            ret.Add(excelReader.Name);
                    }
                    while (excelReader.NextResult());
                }
            }

            return ret;
        }

        /// <summary>
        /// Finds the sheet whose name equals workSheetRow.Name exactly (case-sensitive) and returns
        /// its parameter key row. The Read before the name test leaves the reader on row 1, which
        /// the private overload counts as its first row; sheets with no rows are passed over
        /// because Read returns false.
        /// </summary>
        internal override DataTable QueryParamKeyRow(XLImportConfigData.WorkSheetsRow workSheetRow)
        {
            using (FileStream fileStream = File.Open(m_Config.DefDataSource, FileMode.Open, FileAccess.Read))
            {
                using (IExcelDataReader excelReader = CreateReader(fileStream))
                {
                    //Enumerate sheets
                    do
                    {
                        if (excelReader.Read())
                        {
                            if (excelReader.Name == workSheetRow.Name)
                                return QueryParamKeyRow(excelReader, workSheetRow);
                        }
                    }
                    while (excelReader.NextResult());
                }
            }

            // No sheet of that name: an empty table without columns is returned rather than an
            // exception.
            return new DataTable();
        }

        /// <summary>
        /// Same sheet search as QueryParamKeyRow, then copies the data rows of the matching sheet.
        /// </summary>
        internal override DataTable QueryData(XLImportConfigData.WorkSheetsRow workSheetRow, Melleren.Facade.Period queryPeriod)
        {
            using (FileStream fileStream = File.Open(m_Config.DefDataSource, FileMode.Open, FileAccess.Read))
            {
                using (IExcelDataReader excelReader = CreateReader(fileStream))
                {
                    //Enumerate sheets
                    do
                    {
                        if (excelReader.Read())
                        {
                            if (excelReader.Name == workSheetRow.Name)
                                return QueryData(excelReader, workSheetRow);
                        }
                    }
                    while (excelReader.NextResult());
                }
            }

            // A missing sheet yields an empty table, so callers see zero rows instead of an error.
            return new DataTable();
        }

        internal override string SupportedFileExtensions
        {
            get
            {
                // Semicolon-separated list, extensions without dots.
                return "xls;xlsx";
            }
        }

        internal override bool HasConfigString
        {
            get
            {
                // No config string: everything this importer needs comes from the file path and
                // the sheet settings.
                return false;
            }
        }

        internal override string Name
        {
            get
            {
                return "Excel-Import (Direkt)";
            }
        }

        internal override string Description
        {
            get
            {
                return "Implementiert den direkten Import aus Excel-Dateien (xls;xlsx) ohne Zusatzkomponenten.";
            }
        }

        /// <summary>
        /// Expects the reader to sit on the sheet's first row already, so count becomes 1 on the
        /// first pass. Example: ParamKeyRow = 3 stops on the third row and returns a one-row table;
        /// if the sheet has fewer rows, the loop ends and the table has no columns.
        /// </summary>
        private DataTable QueryParamKeyRow(IExcelDataReader reader, XLImportConfigData.WorkSheetsRow workSheetRow)
        {
            // Row numbers are one-based; 0 or a negative value would never match count, so it is
            // rejected up front.
            if (workSheetRow.ParamKeyRow < 1)
                throw new ArgumentException("Die Zeilennummer für Zeile mit den Parameterkennzeichen muss > 0 sein!"); 

            int iRow = workSheetRow.ParamKeyRow;
            int count = 0;
            DataTable destinationTable = new DataTable();

            int colFirst = ExcelUtil.ColNameToNumber(workSheetRow.FirstColumn);
            int colLast = ExcelUtil.ColNameToNumber(workSheetRow.LastColumn);

            do
            {
                ++count;
                // On the key row, one untyped column is added per sheet column in the range:
                // colFirst = 2 and colLast = 4 add three columns.
                if (count == iRow)
                {
                    //Create destination columns
                    for (int ic = colFirst - 1; ic < colLast; ic++)
                    {
                        destinationTable.Columns.Add();
                    }
                    //Append contents
                    DataRow row = destinationTable.NewRow();
                    // The range is treated as one-based, so j0 is the reader's zero-based index of
                    // FirstColumn and field j lands in table column j - j0. The Math.Min bound
                    // stops at the row's actual field count, leaving trailing cells DBNull when
                    // the row is shorter than the range.
                    int j0 = colFirst - 1;
                    for (int j = j0; j < Math.Min(reader.FieldCount, destinationTable.Columns.Count + j0); j++)
                    {
                        row[j - j0] = reader.GetValue(j);
                    }
                    destinationTable.Rows.Add(row);

                    // Only the key row is wanted, so reading stops here.
                    break;
                }
            }
            while (reader.Read());

            return destinationTable;
        }

        /// <summary>
        /// Copies rows FirstRow to FirstRow + MaxRows - 1, or to the sheet's end when MaxRows is
        /// negative, skipping the parameter key row if it falls inside that window. Example:
        /// FirstRow = 5, MaxRows = 10, ParamKeyRow = 7 gives iEnd = 14 and returns rows 5, 6 and 8
        /// to 14, nine rows in all.
        /// </summary>
        private DataTable QueryData(IExcelDataReader reader, XLImportConfigData.WorkSheetsRow workSheetRow)
        {
            // 0 never matches count, so a key row number below 1 disables the skip.
            int iKeys = workSheetRow.ParamKeyRow > 0 ? workSheetRow.ParamKeyRow : 0;
            int count = 0;
            DataTable destinationTable = new DataTable();

            int colFirst = ExcelUtil.ColNameToNumber(workSheetRow.FirstColumn);
            int colLast = ExcelUtil.ColNameToNumber(workSheetRow.LastColumn);

            int iStart = workSheetRow.FirstRow;
            int iEnd = int.MaxValue;
            if (workSheetRow.MaxRows >= 0)
                iEnd = workSheetRow.MaxRows + iStart - 1;
            bool bInitColumns = true;

            do
            {
                // Stops once past the last wanted row instead of reading the rest of the sheet.
                if (++count > iEnd)
                    break;

                if (count != iKeys && count >= iStart)
                {
                    // The progress fraction is count / iEnd, so with no row limit (iEnd =
                    // int.MaxValue) it stays near zero. A false return from FireProgress cancels:
                    // a warning is logged and the rows read so far are returned.
                    if (!FireProgress(string.Format("{0}: Zeile {1} wird eingelesen!", workSheetRow.Name, count), (float)count / iEnd))
                    {
                        this.AddLog(Facade.MessageLevel.Warning, "Der Import wurde abgebrochen!");
                        break;
                    }

                    //Create destination columns
                    if (bInitColumns)
                    {
                        // Columns are created on the first copied row only, so a sheet with no
                        // rows in range returns a table without columns.
                        for (int ic = colFirst - 1; ic < colLast; ic++)
                        {
                            destinationTable.Columns.Add();
                        }
                        bInitColumns = false;
                    }
                    //Append contents
                    DataRow row = destinationTable.NewRow();
                    int j0 = colFirst - 1;
                    for (int j = j0; j < Math.Min(reader.FieldCount, destinationTable.Columns.Count + j0); j++)
                    {
                        row[j - j0] = reader.GetValue(j);
                    }
                    destinationTable.Rows.Add(row);
                }
            }
            while (reader.Read());

            return destinationTable;
        }

        /// <summary>
        /// Picks the reader by the extension of DefDataSource, compared case-insensitively, not by
        /// the stream's content.
        /// </summary>
        private IExcelDataReader CreateReader(FileStream stream)
        {
            if (Path.HasExtension(m_Config.DefDataSource))
            {
                string ext = Path.GetExtension(m_Config.DefDataSource);
                if (string.Equals(ext, ".XLS", StringComparison.InvariantCultureIgnoreCase))
                {
                    return ExcelReaderFactory.CreateBinaryReader(stream);
                }
                else if (string.Equals(ext, ".XLSX", StringComparison.InvariantCultureIgnoreCase))
                {
                    return ExcelReaderFactory.CreateOpenXmlReader(stream);
                }
            }

            // No extension, or any extension other than .xls or .xlsx, ends in a
            // NotSupportedException naming that extension.
            throw new NotSupportedException(string.Format("Dateien mit der Erweiterung '{0}' werden nicht unterstützt!", Path.GetExtension(m_Config.DefDataSource)));
        }
    }
}
