/*
 * Reads delimited text files through an OLE DB text provider whose Data Source is the folder of
 * DefDataSource, so each file in that folder is a table. Sheet names are the schema's table names
 * with '#' turned back into '.'. Both queries select the whole file and then pick rows and columns
 * by counting. Each call opens and disposes its own connection and closes its reader before
 * returning.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;
using System.Data.OleDb;
using Melleren.Common;

#endregion

namespace Melleren.DataExchange.Default
{
    internal class OledbTextImport : Import
    {
        internal override List<string> QuerySheetNames()
        {
            List<string> ret = new List<string>();
            using (OleDbConnection cn = new OleDbConnection(this.BuildCnnString()))
            {
                cn.Open();
                DataTable sheetsTable = cn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                if (sheetsTable != null)
                {
                    foreach (DataRow sheetRow in sheetsTable.Rows)
                    {
                        string sheetName = sheetRow["TABLE_NAME"].ToString();
                        // The provider lists a file such as data.csv as data#csv; restoring the
                        // dot gives the file name.
                        sheetName = sheetName.Replace("#", ".");
                        ret.Add(sheetName);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Row counting starts at the first row the reader returns, so ParamKeyRow = 2 takes the
        /// second one. With a ParamKeyRow below 1 or past the end, no row matches and the table has
        /// no columns.
        /// </summary>
        internal override DataTable QueryParamKeyRow(XLImportConfigData.WorkSheetsRow workSheetRow)
        {
            using (OleDbConnection cn = new OleDbConnection(this.BuildCnnString()))
            {
                cn.Open();

                DataTable destinationTable = new DataTable();

                int iRow = workSheetRow.ParamKeyRow;
                int count = 0;

                int colFirst = ExcelUtil.ColNameToNumber(workSheetRow.FirstColumn);
                int colLast = ExcelUtil.ColNameToNumber(workSheetRow.LastColumn);

                // The sheet name goes into the SQL unquoted, so it must be a table name the
                // provider accepts as written.
                OleDbCommand cmd = new OleDbCommand("SELECT * FROM " + workSheetRow.Name, cn);
                OleDbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    ++count;
                    if (count == iRow)
                    {
                        //Create destination columns
                        for (int ic = colFirst - 1; ic < colLast; ic++)
                        {
                            destinationTable.Columns.Add();
                        }
                        //Append contents
                        DataRow row = destinationTable.NewRow();
                        // colFirst - 1 is the zero-based field index of FirstColumn, and Math.Min
                        // stops at the row's real field count. Example: a 3-field row read with
                        // columns 2..5 fills only table columns 0 and 1.
                        int j0 = colFirst - 1;
                        for (int j = j0; j < Math.Min(reader.FieldCount, destinationTable.Columns.Count + j0); j++)
                        {
                            row[j - j0] = reader.GetValue(j);
                        }
                        destinationTable.Rows.Add(row);

                        // Only one row is needed; the reader is closed below and the connection by
                        // the using block.
                        break;
                    }
                }
                reader.Close();

                return destinationTable;
            }
        }

        /// <summary>
        /// Returns rows FirstRow to FirstRow + MaxRows - 1, or all rows to the end when MaxRows is
        /// negative, with the key row skipped. Example: FirstRow 2, MaxRows 3, ParamKeyRow 1
        /// returns rows 2 to 4.
        /// </summary>
        internal override DataTable QueryData(XLImportConfigData.WorkSheetsRow workSheetRow, Melleren.Facade.Period queryPeriod)
        {
            using (OleDbConnection cn = new OleDbConnection(this.BuildCnnString()))
            {
                cn.Open();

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

                OleDbCommand cmd = new OleDbCommand("SELECT * FROM " + workSheetRow.Name, cn);
                OleDbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // Read comes before counting, so count 1 is the first row the reader returns;
                    // the loop ends right after the last wanted row.
                    if (++count > iEnd)
                        break;

                    if (count != iKeys && count >= iStart)
                    {
                        // A false return cancels the import: a warning is logged and the rows
                        // collected so far are returned.
                        if (!FireProgress(string.Format("{0}: Zeile {1} wird eingelesen!", workSheetRow.Name, count), (float)count / iEnd))
                        {
                            this.AddLog(Facade.MessageLevel.Warning, "Der Import wurde abgebrochen!");
                            break;
                        }

                        //Create destination columns
                        if (bInitColumns)
                        {
                            // Columns are added once, on the first copied row, so no rows in range
                            // means a table without columns.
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
                reader.Close();

                return destinationTable;
            }
        }

        internal override string SupportedFileExtensions
        {
            get
            {
                return "csv;txt;dat";
            }
        }

        internal override bool HasConfigString
        {
            get
            {
                return true;
            }
        }

        internal override string Name
        {
            get
            {
                return "Veraltet - CSV-Import (OLEDB)";
            }
        }

        internal override string Description
        {
            get
            {
                return "Implementiert den Import von Arbeitsblättern aus Exceldateien (csv;txt;dat) mittels OLEDB.\r\n" +
                    "Dieser Importprozessor sollte nicht mehr verwendet werden! Verwenden Sie stattdessen den Importprozessor ‚CSV-Import (Direkt)‘.";
            }
        }

        private string BuildCnnString()
        {
            StringBuilder connetionStringBuilder = new StringBuilder();
            if (m_Config.ConfigString.Length > 0)
                connetionStringBuilder.Append(m_Config.ConfigString).Append(';');
            // The text provider takes the folder, not the file, as its Data Source; the file
            // itself is named in each SELECT.
            connetionStringBuilder.AppendFormat(@"Data Source={0}", Path.GetDirectoryName(m_Config.DefDataSource));
            return connetionStringBuilder.ToString();
        }
    }
}
