/*
 * Imports tables from an ODBC data source, treating each configured worksheet name as a table name
 * and filtering rows by a date column. The config string is split lazily into the ODBC connection
 * string and two optional SQL templates; the three private properties trigger that parse on first
 * use. Each query opens its own connection and formats a template with the table name and the date
 * column taken from DateColumnOrKey. Data queries also receive the period bounds, and the result
 * is filled into a DataTable through OdbcDataAdapter.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using Melleren.Common;

#endregion

namespace Melleren.DataExchange.Default
{
    internal class OdbcDbmsImport : Import
    {
        /// <summary>
        /// Config string keys whose values replace the SQL templates; they are matched
        /// case-insensitively at the start of a part.
        /// </summary>
        private const string QueryDataSqlKey = "melleRenDataSql";
        private const string QuerySchemaSqlKey = "melleRenSchemaSql";
        /// <summary>
        /// Placeholders: {0} table, {1} date column, {2} and {3} period start and end. The doubled
        /// braces survive string.Format as single braces, so each bound is written as an ODBC date
        /// escape {d 'yyyy-MM-dd'}.
        /// </summary>
        private const string QueryDataSqlDefault = "SELECT * FROM {0} WHERE {1} >= {{d '{2:yyyy-MM-dd}'}} AND {1} <= {{d '{3:yyyy-MM-dd}'}}";
        /// <summary>
        /// Selects only rows whose date column is null; QueryParamKeyRow uses the result's column
        /// names, not its rows.
        /// </summary>
        private const string QuerySchemaSqlDefault = "SELECT * FROM {0} WHERE {1} IS NULL";

        /// <summary>
        /// Null means not parsed yet; ParseConfigString sets all three fields.
        /// </summary>
        private string m_ConnectionString = null;
        private string m_QueryDataSql = null;
        private string m_QuerySchemaSql = null;

        /// <summary>
        /// Names come from the configuration, not from the data source, so no connection is opened.
        /// </summary>
        internal override List<string> QuerySheetNames()
        {
            List<string> ret = new List<string>();

            foreach (XLImportConfigData.WorkSheetsRow workSheet in m_Config.WorkSheets.Rows)
            {
                ret.Add(workSheet.Name);
            }

            return ret;
        }

        /// <summary>
        /// Builds a one-row table of the source's column names, stored in string columns Col0, Col1
        /// and so on. Example: a result with columns Datum and Wert gives Col0 = "Datum" and Col1 =
        /// "Wert".
        /// </summary>
        internal override DataTable QueryParamKeyRow(XLImportConfigData.WorkSheetsRow workSheetRow)
        {
            using (OdbcConnection cn = new OdbcConnection(this.ConnectionString))
            {
                cn.Open();
                DataTable keyTable = new DataTable();
                OdbcDataAdapter da = new OdbcDataAdapter(string.Format(QuerySchemaSql, workSheetRow.Name, GetDateColumnName(workSheetRow)), cn);
                da.Fill(keyTable);

                DataTable returnTable = new DataTable();
                List<string> vals = new List<string>();
                foreach (DataColumn col in keyTable.Columns)
                {
                    returnTable.Columns.Add("Col" + col.Ordinal.ToString(), typeof(string));
                    vals.Add(col.ColumnName);
                }

                returnTable.Rows.Add(vals.ToArray());
                return returnTable;
            }
        }

        /// <summary>
        /// A custom template from the config string receives the same four format arguments, with
        /// the bounds taken from Period.First and Period.Last.
        /// </summary>
        internal override DataTable QueryData(XLImportConfigData.WorkSheetsRow workSheetRow, Melleren.Facade.Period queryPeriod)
        {
            using (OdbcConnection cn = new OdbcConnection(this.ConnectionString))
            {
                cn.Open();

                DataTable destinationTable = new DataTable();
                OdbcDataAdapter da = new OdbcDataAdapter(string.Format(QueryDataSql, workSheetRow.Name, GetDateColumnName(workSheetRow), queryPeriod.First, queryPeriod.Last), cn);
                da.Fill(destinationTable);

                return destinationTable;
            }
        }

        internal override string SupportedFileExtensions
        {
            get
            {
                // No file extensions, as the data comes through the connection string.
                return "";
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
                return "ODBC-Arbeitsblatt-Import";
            }
        }

        internal override string Description
        {
            get
            {
                return "Implementiert den Import von Arbeitsblättern aus ODBC-Datenquellen.";
            }
        }

        internal override bool CanSelectDataSource
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Splits the config string on ';'. A part starting with one of the SQL keys keeps
        /// everything after its first '=' as the template. Every other part, empty ones included,
        /// is re-appended with a trailing ';' to form the connection string. Example:
        /// "DSN=Lab;melleRenDataSql=SELECT ..." yields "DSN=Lab;" and the custom data SQL, while
        /// the schema SQL falls back to its default.
        /// </summary>
        private void ParseConfigString()
        {
            // Reset so that a repeated parse does not append to an earlier result.
            m_ConnectionString = String.Empty;

            string[] values = m_Config.ConfigString.Split(';');
            for (int i = 0; i < values.Length; i++)
            {
                string part = values[i].Trim();
                if (part.StartsWith(QueryDataSqlKey, StringComparison.OrdinalIgnoreCase))
                {
                    string[] args = part.Split("=".ToCharArray(), 2);
                    // A key without '=' is ignored and its default is used below.
                    if (args.Length == 2)
                    {
                        m_QueryDataSql = args[1].Trim();
                    }
                }
                else if (part.StartsWith(QuerySchemaSqlKey, StringComparison.OrdinalIgnoreCase))
                {
                    string[] args = part.Split("=".ToCharArray(), 2);
                    if (args.Length == 2)
                    {
                        m_QuerySchemaSql = args[1].Trim();
                    }
                }
                else
                {
                    m_ConnectionString += part + ";";
                }
            }

            // If nothing was left for the connection, the whole config string is used as is.
            if (string.IsNullOrEmpty(m_ConnectionString))
            {
                m_ConnectionString = m_Config.ConfigString;
            }

            if (string.IsNullOrEmpty(m_QueryDataSql))
            {
                m_QueryDataSql = OdbcDbmsImport.QueryDataSqlDefault;
            }

            if (string.IsNullOrEmpty(m_QuerySchemaSql))
            {
                m_QuerySchemaSql = OdbcDbmsImport.QuerySchemaSqlDefault;
            }
        }

        /// <summary>
        /// After a successful parse none of the three fields is null, so the parse runs at most
        /// once per instance.
        /// </summary>
        private string ConnectionString
        {
            get 
            {
                if (m_ConnectionString == null)
                {
                    ParseConfigString();
                }
                return m_ConnectionString; 
            }
        }

        private string QueryDataSql
        {
            get
            {
                if (m_QueryDataSql == null)
                {
                    ParseConfigString();
                }
                return m_QueryDataSql;
            }
        }

        private string QuerySchemaSql
        {
            get
            {
                if (m_QuerySchemaSql == null)
                {
                    ParseConfigString();
                }
                return m_QuerySchemaSql;
            }
        }

        /// <summary>
        /// Requires the form C:name with at least one character after the prefix; the prefix check
        /// is case-sensitive. Example: "C:Datum" returns "Datum", while "Datum" or "C:" throws
        /// InvalidOperationException.
        /// </summary>
        private string GetDateColumnName(XLImportConfigData.WorkSheetsRow workSheetRow)
        {
            if (workSheetRow.DateColumnOrKey.Length < 3 || !workSheetRow.DateColumnOrKey.StartsWith("C:"))
                throw new InvalidOperationException(string.Format("Die Datumsspalte muss im Format '{0}:Spaltenname' angegeben werden!", "C:")); 
            return workSheetRow.DateColumnOrKey.Substring("C:".Length, workSheetRow.DateColumnOrKey.Length - "C:".Length);
        }
    }
}
