/*
 * Reads, writes and appends protocol rows for one plant in SQL Server. UpdateProtocols sends the
 * pending changes of the data set's Protocol table through insert, update and delete stored
 * procedures on a single connection, then marks the rows as unchanged. LoadProtocols fills that
 * table through a select procedure. AddProtocol writes one row directly, with the next free
 * ProtocolId for the plant, using two separate calls: one reads the current maximum and one
 * inserts.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Melleren.Common;
using Melleren.Framework;

namespace Melleren.DataAccess.SqlServer
{
    internal sealed class ProtocolAccess
    {
        #region UpdateProtocols

        internal static void UpdateProtocols(string connectionString, PlantDocumentData data, Guid plantGuid)
        {
            SqlConnection connection = null;
            try
            {
                try
                {
                    connection = SqlHelper.GetConnection(connectionString);
                }
                catch (Exception ex)
                {
                    // Any failure to connect is wrapped in an ApplicationException with a fixed
                    // German message, and the original exception is kept as the inner exception.
                    throw new ApplicationException("Es konnte keine Verbindung zur Datenbank erstellt werden!", ex);
                }

                SqlCommand insertCommand = SqlHelper.CreateCommand(connection, "SpProtocolInsert",
                    "PlantGuid", "ProtocolId", "ProtocolType", "ProtocolDate", "FirstDay", "LastDay", "RecordCount", "ProtocolText", "UserInfo");

                SqlCommand updateCommand = SqlHelper.CreateCommand(connection, "SpProtocolUpdate",
                    "PlantGuid", "ProtocolId", "ProtocolType", "ProtocolDate", "FirstDay", "LastDay", "RecordCount", "ProtocolText", "UserInfo");

                SqlCommand deleteCommand = SqlHelper.CreateCommand(connection, "SpProtocolDelete",
                    "PlantGuid", "ProtocolId");

                // The plant GUID is set on all three commands before the adapter runs, so every
                // insert, update and delete is sent with this plant's GUID.
                SqlHelper.SetParameterValue(insertCommand.Parameters["@PlantGuid"], plantGuid);
                SqlHelper.SetParameterValue(updateCommand.Parameters["@PlantGuid"], plantGuid);
                SqlHelper.SetParameterValue(deleteCommand.Parameters["@PlantGuid"], plantGuid);

                using (SqlDataAdapter da = new SqlDataAdapter())
                {
                    da.InsertCommand = insertCommand;
                    da.UpdateCommand = updateCommand;
                    da.DeleteCommand = deleteCommand;

                    // Update sends each added, modified or deleted row through the matching
                    // command. AcceptChanges then resets the row states across the whole table.
                    da.Update(data.Protocol);
                    data.Protocol.AcceptChanges();
                }
            }
            finally
            {
                // The connection is null only if GetConnection threw, and then there is nothing to
                // dispose.
                if (connection != null)
                    connection.Dispose();
                }
        }

        #endregion UpdateProtocols

        #region LoadProtocols

        internal static void LoadProtocols(string connectionString, PlantDocumentData data, Guid plantGuid)
        {
            SqlHelper.FillDataset(connectionString, "SpProtocolSelect", data, new string[] { data.Protocol.TableName }, plantGuid);
        }

        #endregion LoadProtocols	

		#region AddProtocol

		internal static void AddProtocol(string connectionString, Guid plantGuid, string pType, 
			DateTime dt, DateTime first, DateTime last, int recCount, string sProtocol, string sUserInfo)
		{
			// MAX returns NULL when the plant has no rows yet.
			string sql = "SELECT MAX(ProtocolId) FROM Protocol Where PlantGuid = @PlantGuid";
			object idObj = SqlHelper.ExecuteScalar (connectionString, CommandType.Text, sql,
				new SqlParameter ("@PlantGuid", plantGuid));
			// A NULL comes back as DBNull, which is not an int, so numbering starts at 1. For
			// existing ids 1, 2 and 5, MAX is 5 and the new id is 6.
			int recordId = (idObj is int) ? (int) idObj + 1 : 1;

			// Every value is passed as a parameter, not concatenated into the SQL text.
			sql = "INSERT INTO Protocol\r\n" +
				"(PlantGuid, ProtocolId, ProtocolType, ProtocolDate, FirstDay, LastDay, RecordCount, ProtocolText, UserInfo)\r\n" +
				"VALUES (@PlantGuid, @ProtocolId, @ProtocolType, @ProtocolDate, @FirstDay, @LastDay, @RecordCount, @ProtocolText, @UserInfo)";
												
			SqlHelper.ExecuteNonQuery (connectionString, CommandType.Text, sql, 
				new SqlParameter ("@PlantGuid", plantGuid), 
				new SqlParameter ("@ProtocolId", recordId), 
				new SqlParameter ("@ProtocolType", pType), 
				new SqlParameter ("@ProtocolDate", FWUtil.SqlAdjustDate (dt)), 
				new SqlParameter ("@FirstDay", FWUtil.SqlAdjustDate (first)), 
				new SqlParameter ("@LastDay", FWUtil.SqlAdjustDate (last)), 
				new SqlParameter ("@RecordCount", recCount), 
				new SqlParameter ("@ProtocolText", sProtocol),
				new SqlParameter ("@UserInfo", sUserInfo));
		}

		private static string ToSqlDateString (DateTime dt)
		{
			// Produces a CONVERT expression with style 120, which reads the text as yyyy-mm-dd
			// hh:mi:ss.
			return string.Format ("CONVERT(DATETIME, '{0:yyyy-MM-dd HH:mm:ss}', 120)", dt);
		}

		#endregion AddProtocol
    }
}
