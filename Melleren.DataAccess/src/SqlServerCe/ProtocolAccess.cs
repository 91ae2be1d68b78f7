/*
 * Reads and writes the Protocol rows of one plant in a SQL Server CE database. UpdateProtocols and
 * LoadProtocols each open their own connection, build the protocol table adapter, bind the plant
 * GUID to its @PlantGuid parameters, and then write or fill data.Protocol. AddProtocol skips the
 * dataset: it derives the next ProtocolId for the plant from the stored maximum and inserts a
 * single row with parameterized SQL.
 */
using System;
using System.Data.SqlServerCe;
using Melleren.Common;
using Melleren.DataAccess.SqlServerCe.Adapters;
using Melleren.Framework;

namespace Melleren.DataAccess.SqlServerCe {
    /// <summary>
    /// MELLEREN-Datenbank: Zugriff an die Datenbank für Protokollierung
    /// PERSONAL/Expert-EDITION
    /// </summary>
    internal sealed class ProtocolAccess {

        #region Update
        #region UpdateProtocols

        /// <summary>
        /// Schreibt die <see cref="PlantDocumentData.Protocol"/>-Belegung in das Datenbanksystem.
        /// </summary>
        internal static void UpdateProtocols(string connectionString, PlantDocumentData data, Guid plantGuid) {
            // The connection is opened and disposed within this call, and no transaction is passed
            // to the adapter commands.
            using (SqlCeConnection cnn = new SqlCeConnection(connectionString)) {
                cnn.Open();

                SqlCeDataAdapter adapter = new ProtocolTableAdapter(cnn).Adapter;

                // Alle Parameter mit Anlagenkennung belegen:
                SqlCeHelper.SetParameterValue(adapter.InsertCommand.Parameters["@PlantGuid"], plantGuid);
                // Only the insert, update and delete commands get the plant GUID, because Update
                // never runs the select command.
                SqlCeHelper.SetParameterValue(adapter.UpdateCommand.Parameters["@PlantGuid"], plantGuid);
                SqlCeHelper.SetParameterValue(adapter.DeleteCommand.Parameters["@PlantGuid"], plantGuid);

                // Update sends the added, modified and deleted rows of data.Protocol through the
                // matching commands.
                adapter.Update(data.Protocol);
                // This line runs only if Update did not throw, so after a failure the row states
                // stay pending and a later call sends them again.
                data.Protocol.AcceptChanges();
            }
        }

        #endregion

        #region LoadProtocols

        /// <summary>
        /// Holt alle <see cref="PlantDocumentData.Protocol"/>-Datensätze einer Anlage aus dem Datenbanksystem
        /// </summary>
        internal static void LoadProtocols(string connectionString, PlantDocumentData data, Guid plantGuid) {
            using (SqlCeConnection cnn = new SqlCeConnection(connectionString)) {
                cnn.Open();
                // Only the select command needs the plant GUID here; Fill then adds the rows it
                // returns to data.Protocol.
                SqlCeDataAdapter adapter = new ProtocolTableAdapter(cnn).Adapter;
                // Alle Parameter mit Anlagenkennung belegen:
                SqlCeHelper.SetParameterValue(adapter.SelectCommand.Parameters["@PlantGuid"], plantGuid);
                // Protokolle eintragen
                adapter.Fill(data.Protocol);
            }
        }
        #endregion

        #region AddProtocol

        /// <summary>
        /// Fügt direkt ohne Verwendung von <see cref="PlantDocumentData.Protocol"/>-Belegung einen Datensatz im Datenbanksystem hinzu.
        /// </summary>
        internal static void AddProtocol(string connectionString, Guid plantGuid, string pType, DateTime dt, DateTime first, DateTime last, int recCount, string sProtocol, string sUserInfo) {
            // ProtocolId beschaffen...(MAX(ProtocolId)+1)
            string sql = "SELECT MAX(ProtocolId) FROM Protocol Where PlantGuid = '" + plantGuid.ToString() + "'";
            // If the plant has no protocol rows, MAX yields a database null rather than an int.
            object value = SqlCeHelper.ExecuteScalar(connectionString, sql);
            // Example: a stored maximum of 7 gives ProtocolId 8; a null result gives 1.
            int ProtocolId = (value is int) ? ((int)value) + 1 : 1;

            sql =
                "INSERT INTO Protocol (PlantGuid, ProtocolId, ProtocolType, ProtocolDate, FirstDay, LastDay, RecordCount, ProtocolText, UserInfo) " +
                "VALUES (@PlantGuid, @ProtocolId, @ProtocolType, @ProtocolDate, @FirstDay, @LastDay, @RecordCount, @ProtocolText, @UserInfo)";
            // Every value, including the three dates after SqlAdjustDate, is passed as a parameter
            // instead of being concatenated into the SQL text.
            SqlCeHelper.ExecuteNonQuery(connectionString, sql,
                new SqlCeParameter("@PlantGuid", plantGuid),
                new SqlCeParameter("@ProtocolId", ProtocolId),
                new SqlCeParameter("@ProtocolType", pType),
                new SqlCeParameter("@ProtocolDate", FWUtil.SqlAdjustDate(dt)),
                new SqlCeParameter("@FirstDay", FWUtil.SqlAdjustDate(first)),
                new SqlCeParameter("@LastDay", FWUtil.SqlAdjustDate(last)),
                new SqlCeParameter("@RecordCount", recCount),
                new SqlCeParameter("@ProtocolText", sProtocol),
                new SqlCeParameter("@UserInfo", sUserInfo)
                );
        }
        #endregion
        #endregion

    }
}
