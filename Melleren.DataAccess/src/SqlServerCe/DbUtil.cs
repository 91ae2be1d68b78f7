using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using Melleren.Common;

namespace Melleren.DataAccess.SqlServerCe {
    /// <summary>
    /// MELLEREN-Datenbank Suite: Hilfsmethoden bei der Arbeit mit Datenbank-Providern für Datenbanken vom Typ "SQL Server Mobile"
    /// PERSONAL/Expert-EDITION
    /// </summary>
    internal sealed class DbUtil {
        /// <summary>
        /// Bereitet einen C#-DateTime-Wert für die Verwendung in einem SQL-Kommando auf.
        /// <para>Der SQL-Code für "Tag 05.10.2008 16.10 Uhr" lautet: <c>CONVERT(DATETIME, '2008-10-05 16:10:00', 120)</c>.</para>
        /// </summary>
        /// <param name="dt">Ein Zeitpunkt aus .NET-Sicht</param>
        /// <returns>Ein SQL-Fragment entsprechend der bestehenden Kompatibilität</returns>
        internal static string ToSqlDateString(DateTime dt) {
            // Style 120 is the ODBC canonical form, so the literal is read the same whatever the
            // database locale; the seconds are kept but the fraction is dropped, so 16:10:00.750
            // becomes '16:10:00'.
            return String.Format("CONVERT(DATETIME, '{0:yyyy-MM-dd HH:mm:ss}', 120)", dt);
        }

        #region FillProviderInfo: Ermittlung der Versionsinfo aus der Datenbank

        /// <summary>
        /// Initialisiert unter Verwendung eines Datenbankanschlusses eine <see cref="DbVersionInfo"/>-Belegung.
        /// </summary>
        /// <param name="connection">Ein Datenbankanschluss (geöffnet)</param>
        /// <param name="transaction">Eine gegebenenfalls mitzuverwendende Transaktion (Voreinstellung: null)</param>
        /// <returns>Die <see cref="DbVersionInfo"/>-Belegung</returns>
        internal static DbVersionInfo QueryDbVessionInfo(SqlCeConnection connection, SqlCeTransaction transaction) {
            // The caller owns the connection and must have opened it; reader and command are
            // closed here.
            using (SqlCeCommand command = GetCommand(connection, transaction))
            using (SqlCeDataReader reader = command.ExecuteReader()) {
            string SName, SValue;
            // Each part stays "0" when its row is missing, so an empty SysVars table yields
            // "0.0.0".
            string VersionMinor = "0", VersionMajor = "0", VersionRelease = "0";
            while (reader.Read()) {
                object fieldValue = reader["Name"];
                // A DBNull or non-string column value counts as an empty string, so a NULL SValue
                // gives an empty version part, e.g. "3..1".
                SName = (fieldValue is string) ? (string)fieldValue : string.Empty;
                fieldValue = reader["SValue"];
                SValue = (fieldValue is string) ? (string)fieldValue : string.Empty;

                SName = SName.Trim();
                SValue = SValue.Trim();

                // The names are trimmed and compared ignoring case, so a padded or differently
                // cased name still matches; when a name occurs twice, the last row read wins.
                if (String.Equals(SName, "DBVerMajor", StringComparison.InvariantCultureIgnoreCase)) {
                    VersionMajor = SValue;
                }
                if (String.Equals(SName, "DBVerMinor", StringComparison.InvariantCultureIgnoreCase)) {
                    VersionMinor = SValue;
                }
                if (String.Equals(SName, "DBVerRelease", StringComparison.InvariantCultureIgnoreCase)) {
                    VersionRelease = SValue;
                }
            }
            // Example: rows Major=3, Minor=1, Release=12 give "3.1.12".
            return new DbVersionInfo(VersionMajor + "." + VersionMinor + "." + VersionRelease);
            }
        }

        /// <summary>
        /// Erzeugt ein konfiguriertes SqlCeCommand-Objekt zur Ermittlung der in der Datenbank hinterlegten Versions-Info.
        /// </summary>
        private static SqlCeCommand GetCommand(SqlCeConnection connection, SqlCeTransaction transaction) {
            string selectCommandText = "Select Name, SValue FROM SysVars WHERE (Name='DBVerMajor') OR (Name='DBVerMinor') OR (Name='DBVerRelease')";

            SqlCeCommand cmdSql = new SqlCeCommand();
            cmdSql.Connection = connection;
            cmdSql.CommandText = selectCommandText;
            if (transaction != null) {
                // Transaktion zuweisen, wenn angegeben
                if (transaction.Connection == null)
                    throw new ArgumentException(Properties.Resources.ExTransNotActive, "transaction");
                cmdSql.Transaction = transaction;
            }
            cmdSql.CommandType = CommandType.Text;
            return cmdSql;
        }
        #endregion
    }
}
