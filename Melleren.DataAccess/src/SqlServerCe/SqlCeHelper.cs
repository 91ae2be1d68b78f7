using System;
using System.Data.SqlServerCe;

namespace Melleren.DataAccess.SqlServerCe {
    /// <summary>
    /// MELLEREN-Datenbank: kleine Hilfsmethoden für Kommandos an Datenbanken vom Typ "SQL Server Mobile".
    /// </summary>
    internal static class SqlCeHelper {

        /// <summary>
        /// Belegt einen Parameter mit einem festen Wert. Die Quellspalte wird entfernt, damit ein DataAdapter
        /// den Wert nicht aus der Datenzeile liest (die Tabellen des Dokuments haben keine Spalte PlantGuid).
        /// </summary>
        internal static void SetParameterValue(SqlCeParameter parameter, object value) {
            parameter.SourceColumn = String.Empty;
            parameter.Value = value;
        }

        /// <summary>
        /// Führt eine Abfrage auf einer eigenen Verbindung aus und liefert den ersten Wert der ersten Zeile.
        /// </summary>
        internal static object ExecuteScalar(string connectionString, string sql, params SqlCeParameter[] parameters) {
            using (SqlCeConnection cnn = new SqlCeConnection(connectionString)) {
                cnn.Open();
                using (SqlCeCommand cmd = CreateCommand(cnn, null, sql, parameters)) {
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Führt ein Kommando auf einer eigenen Verbindung aus und liefert die Anzahl der betroffenen Datensätze.
        /// </summary>
        internal static int ExecuteNonQuery(string connectionString, string sql, params SqlCeParameter[] parameters) {
            using (SqlCeConnection cnn = new SqlCeConnection(connectionString)) {
                cnn.Open();
                using (SqlCeCommand cmd = CreateCommand(cnn, null, sql, parameters)) {
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Erzeugt ein Textkommando auf einer geöffneten Verbindung, gegebenenfalls in einer Transaktion.
        /// </summary>
        internal static SqlCeCommand CreateCommand(SqlCeConnection cnn, SqlCeTransaction trans, string sql, params SqlCeParameter[] parameters) {
            SqlCeCommand cmd = new SqlCeCommand() { Connection = cnn, Transaction = trans, CommandText = sql };
            foreach (SqlCeParameter parameter in parameters) {
                cmd.Parameters.Add(parameter);
            }
            return cmd;
        }
    }
}
