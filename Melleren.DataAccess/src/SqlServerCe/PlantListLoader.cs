using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using Melleren.Common;

namespace Melleren.DataAccess.SqlServerCe {
    /// <summary>
    /// MELLEREN-Datenbank Suite: Hilfsmethoden bei der Arbeit mit Datenbank-Providern für Datenbanken vom Typ "SQL Server Mobile"
    /// PERSONAL/Expert-EDITION
    /// </summary>
    internal sealed class PlantListLoader {
        /// <summary>
        /// Füllt eine Dictionary-Belegung mit Plant-Datensätzen
        /// </summary>
        /// <param name="list">Die Aufnahmeliste</param>
        /// <param name="connection">Der Datenbankanschluss (geöffnet)</param>
        /// <param name="transaction">Eine gegebenenfalls mitzuverwendende Transaktion (Voreinstellung: null)</param>
        internal static void Load(PlantListDictionary list, SqlCeConnection connection, SqlCeTransaction transaction) {
            using (SqlCeCommand command = GetCommand(connection, transaction))
            using (SqlCeDataReader reader = command.ExecuteReader())
            while (reader.Read()) {
                object oValue;
                PlantListItem item = new PlantListItem();
                item.PlantGuid = (Guid) reader["PlantGuid"];

                oValue = reader["Name"];
                // A plant without a name is listed under a generated name that includes its Guid,
                // so it can still be told apart.
                item.Name = oValue is string ? (string) oValue : Properties.Resources.NoPlantName + " GUID=" + item.PlantGuid.ToString();

                oValue = reader["Description"];
                item.Description = oValue is string ? (string) oValue : string.Empty;
                // Dictionary Add throws on a duplicate Guid, and also when the list already holds
                // that plant from an earlier call.
                list.Add(item.PlantGuid, item);
            }
        }

        /// <summary>
        /// Erzeugt ein konfiguriertes SqlCeCommand-Objekt zur Ermittlung der Anlagenliste.
        /// </summary>
        private static SqlCeCommand GetCommand(SqlCeConnection connection, SqlCeTransaction transaction) {
            // The query text comes from a resource; its columns must include PlantGuid, Name and
            // Description.
            string selectCommandText = ResourceFiles.QueryPlantList;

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

    }
}
