/*
 * Reads Excel sheets through an OLE DB provider given in the config string, with the workbook path
 * appended as Data Source. Sheet names come from the provider's table schema. Both queries select
 * an explicit cell range such as [Sheet$B3:F3], so the provider decides headers and column types.
 * Each call opens and disposes its own connection.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OleDb;

#endregion

namespace Melleren.DataExchange.Default
{
    internal class OledbExcelImport : Import
    {
        /// <summary>
        /// Schema table names arrive as, for example, 'My Sheet$' or Data$. The quotes are trimmed
        /// before the '$' because a quoted name ends with the quote, so 'My Sheet$' becomes My
        /// Sheet.
        /// </summary>
        internal override List<string> QuerySheetNames()
        {
            using (OleDbConnection cn = new OleDbConnection(this.BuildCnnString()))
            {
                cn.Open();

                List<string> ret = new List<string>();
                DataTable sheetsTable = cn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                if (sheetsTable != null)
                {
                    foreach (DataRow sheetRow in sheetsTable.Rows)
                    {
                        string sheetName = sheetRow["TABLE_NAME"].ToString();
                        sheetName = sheetName.Trim(new char[] { '\'' });
                        sheetName = sheetName.TrimEnd(new char[] { '$' });
                        ret.Add(sheetName);
                    }
                }
                return ret;
            }
        }

        internal override DataTable QueryParamKeyRow(XLImportConfigData.WorkSheetsRow workSheetRow)
        {
            using (OleDbConnection cn = new OleDbConnection(this.BuildCnnString()))
            {
                cn.Open();

                DataTable keyTable = new DataTable();
                // The range covers a single row: FirstColumn B, ParamKeyRow 3 and LastColumn F
                // give [Name$B3:F3].
                OleDbDataAdapter da = new OleDbDataAdapter(
                    String.Format("SELECT * FROM [{0}${1}{2}:{3}{2}]", workSheetRow.Name, workSheetRow.FirstColumn, workSheetRow.ParamKeyRow, workSheetRow.LastColumn), 
                    cn);
                da.Fill(keyTable);
                return keyTable;
            }
        }

        /// <summary>
        /// Selects rows FirstRow through the last wanted row in one range query; FirstRow 2 and
        /// MaxRows 100 give [Name$A2:F101] for columns A to F. A negative MaxRows means no limit,
        /// and the end is then capped at the sheet's maximum row.
        /// </summary>
        internal override DataTable QueryData(XLImportConfigData.WorkSheetsRow workSheetRow, Melleren.Facade.Period queryPeriod)
        {
            int iEnd = int.MaxValue;
            if (workSheetRow.MaxRows >= 0)
                iEnd = workSheetRow.MaxRows + workSheetRow.FirstRow - 1;

            using (OleDbConnection cn = new OleDbConnection(this.BuildCnnString()))
            {
                cn.Open();

                //Excel Tabellenübersicht
                //65536 = 2^16 (xls), 1048576 = 2^20 (xlsx)
                int maxSheetRows = Convert.ToString(m_Config.DefDataSource).EndsWith(".xls", StringComparison.OrdinalIgnoreCase) ? ExcelUtil.MaxExcelRows : 1048576;
                // The cap depends on the file name: .xls, checked case-insensitively (a null path
                // reads as empty), uses ExcelUtil.MaxExcelRows, and any other name uses the .xlsx
                // limit.
                string sqlSelect = 
                    String.Format("SELECT * FROM [{0}${1}{2}:{3}{4}]", workSheetRow.Name, workSheetRow.FirstColumn, workSheetRow.FirstRow, workSheetRow.LastColumn, 
                    Math.Min(iEnd, maxSheetRows));

                DataTable destinationTable = new DataTable();
                OleDbDataAdapter da = new OleDbDataAdapter(sqlSelect, cn);
                da.Fill(destinationTable);

                return destinationTable;
            }
        }

        internal override string SupportedFileExtensions
        {
            get
            {
                return "xls;xlsx";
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
                return "Veraltet - Excel-Import (OLEDB)";
            }
        }

        internal override string Description
        {
            get
            {
                return "Implementiert den Import von Arbeitsblättern aus Excel-Dateien (xls;xslx) mittels OLEDB.\r\n" +
                    "Dieser Importprozessor sollte nicht mehr verwendet werden! Verwenden Sie stattdessen den Importprozessor ‚Excel-Import (Direkt)‘";
            }
        }

        /// <summary>
        /// Config string followed by ';' and Data Source=&lt;path&gt;; an empty config string
        /// yields only the Data Source part.
        /// </summary>
        private string BuildCnnString()
        {
            StringBuilder connetionStringBuilder = new StringBuilder();
            if (m_Config.ConfigString.Length > 0)
                connetionStringBuilder.Append(m_Config.ConfigString).Append(';');
            connetionStringBuilder.AppendFormat(@"Data Source={0}", m_Config.DefDataSource);
            return connetionStringBuilder.ToString();
        }
    }
}
