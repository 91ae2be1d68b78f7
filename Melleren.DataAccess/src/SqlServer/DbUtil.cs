/*
 * Reads version numbers and server metadata straight from an open SQL Server connection. Each
 * public query method gets a text command from its private builder, which attaches the optional
 * transaction, then reads the rows and folds them into strings. It returns a DbVersionInfo or
 * DbMetaInfo, and `using` disposes the command and reader in either case.
 */
using System;
using System.Data;

using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;

using Melleren.Common;
using Melleren.DataAccess.Properties;

namespace Melleren.DataAccess.SqlServer
{
    /// <summary>
    /// Implementiert nur die Funktionen die alleine von einer Datenbankverbindung aus nutzbar sind.
    /// Für weitergehende Funktionen muss die Klasse SqlDataAccess benutzt werden, die auch 
    /// von einem Anwendungsserver aus benutzbar sein kann.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
        Justification = "Die Klasse wird indirekt per Reflektion instanziert.")]    
    internal sealed class DbUtil
    {
        #region Versionsabfragen

        /// <summary>
        /// Scans the SysVars rows by trimmed, case-insensitive name. A value that is not a string,
        /// such as a database null, becomes empty, and if a name repeats, the last row wins.
        /// </summary>
        internal static DbVersionInfo QueryDbVersionInfo(SqlConnection connection,
        SqlTransaction transaction)
        {            
            using (SqlCommand cmd = GetVersionInfoCommand(connection, transaction))
            using (SqlDataReader reader = cmd.ExecuteReader())
            {

            string key; 
            string value;
            // Any key without a row keeps "0". For example, rows DBVerMajor=" 2 " and
            // DBVerMinor="1" with no release row yield "2.1.0".
            string release = "0";
            string minorversion = "0";
            string majorversion = "0";
            while (reader.Read())
            {
                object ov = reader["Name"];
                key = (ov is String) ? (string)ov : String.Empty;
                ov = reader["SValue"];
                value = (ov is String) ? (string)ov : String.Empty;
                key = key.Trim();
                value = value.Trim();

                if (String.Equals(key, "DBVerMajor", StringComparison.InvariantCultureIgnoreCase))
                {
                    majorversion = value;
                } 
                
                if (String.Equals(key, "DBVerMinor", StringComparison.InvariantCultureIgnoreCase))
                {
                    minorversion = value;
                } 
                
                if (String.Equals(key, "DBVerRelease", StringComparison.InvariantCultureIgnoreCase))
                {
                    release = value;
                }
            }

            return new DbVersionInfo(majorversion + "." + minorversion + "." + release);
            }
        }

        private static SqlCommand GetVersionInfoCommand(SqlConnection connection, SqlTransaction transaction)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = connection;
            cmd.CommandText = "Select Name, SValue FROM SysVars WHERE (Name='DBVerMajor') OR "
                + "(Name='DBVerMinor') OR (Name='DBVerRelease')";

            // A null transaction runs the command outside any transaction. A SqlTransaction whose
            // Connection is null has already been committed or rolled back, so it is rejected.
            if (transaction != null)
            {
                if (transaction.Connection == null)
                {
                    throw new ArgumentException(Resources.ExTransNotActive, "transaction");
                }
                cmd.Transaction = transaction;
            }

            cmd.CommandType = CommandType.Text;
            return cmd;
        }

        #endregion

        #region Metainformationen zur SQL-Server Datenbank

        /// <summary>
        /// The SUM without GROUP BY makes the query return one aggregate row, so the loop's last
        /// values are the result.
        /// </summary>
        internal static DbMetaInfo QueryDbMetaInfo(SqlConnection connection,
        SqlTransaction transaction)
        {
            using (SqlCommand cmd = GetMetaInfoNameCommand(connection, transaction))
            using (SqlDataReader reader = cmd.ExecuteReader())
            {

            string version = "?";
            string edition = "?";
            double size_mb = 0; ;
            double maxsize_mb = 0;
            while (reader.Read())
            {
                object ov = reader["Version"];
                version = (ov is String) ? (string)ov : String.Empty;
                ov = reader["Edition"];
                edition = (ov is String) ? (string)ov : String.Empty;
                ov = reader["SIZE_MB"];
                size_mb = Convert.ToDouble(ov);
            }

            // Only an edition name starting with "Express Edition" gets a maximum of 10240 MB.
            // Every other edition reports 0.
            maxsize_mb = edition.StartsWith("Express Edition") ? 10240 : 0;

            return new DbMetaInfo("SQL Server " + version + " - " + edition, size_mb, maxsize_mb);
            }
        }


        private static SqlCommand GetMetaInfoNameCommand(SqlConnection connection, SqlTransaction transaction)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = connection;
            // SIZE counts 8 KB pages, so *8/1024 gives megabytes: 1280 pages give 1280*8/1024 = 10
            // MB. The filter type = 0 sums only data files, so log files are left out.
            cmd.CommandText = @"
SELECT 
	SERVERPROPERTY('ProductVersion') AS Version,
	SERVERPROPERTY('Edition') AS Edition,
	SUM(CONVERT(DECIMAL, DF.SIZE)*8 / 1024) AS SIZE_MB
FROM sys.database_files DF WHERE DF.type = 0
";

            // Same transaction rule as in the version query: a finished transaction is rejected
            // before the command is returned.
            if (transaction != null)
            {
                if (transaction.Connection == null)
                {
                    throw new ArgumentException(Resources.ExTransNotActive, "transaction");
                }
                cmd.Transaction = transaction;
            }

            cmd.CommandType = CommandType.Text;
            return cmd;
        }

        #endregion
    }
}
