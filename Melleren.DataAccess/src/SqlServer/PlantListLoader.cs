/*
 * Reads every row of the PlantList table, ordered by name, into a dictionary keyed by plant GUID.
 * Load gets its query from GetCommand, which attaches the optional transaction, and then builds
 * one PlantListItem per row, filling in a generated name or an empty description where those
 * columns hold no string.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Melleren.Common;
using Melleren.DataAccess.Properties;

namespace Melleren.DataAccess.SqlServer
{
	internal sealed class PlantListLoader
	{
		#region Load
		internal static void Load (PlantListDictionary list, SqlConnection connection, SqlTransaction transaction)
		{
			using (SqlCommand command = GetCommand (connection, transaction))
			using (SqlDataReader reader = command.ExecuteReader())
			{
			while (reader.Read())
			{
				PlantListItem item = new PlantListItem();
				item.PlantGuid = (Guid) reader["PlantGuid"];
				object v = reader["Name"];
				// A Name that is not a string, such as DBNull, becomes the resource text plus "
				// GUID=" and the GUID, so each item still has a name to show.
				item.Name = (v is string) ? (string) v : Resources.NoPlantName + " GUID=" + item.PlantGuid.ToString();
				v = reader["Description"];
				item.Description = (v is string) ? (string) v : string.Empty;

				list.Add (item.PlantGuid, item);
			}
			}
		}

		private static SqlCommand GetCommand(SqlConnection connection, SqlTransaction transaction)
		{
			SqlCommand command = new SqlCommand();
			command.Connection = connection;
			command.CommandText = "Select PlantGuid, Name, Description FROM PlantList Order By Name";

			if (transaction != null)
			{
				// A transaction whose Connection is null is rejected here rather than being
				// attached to the command.
				if (transaction.Connection == null)
					throw new ArgumentException (Resources.ExTransNotActive, "transaction");

				command.Transaction = transaction;
			}

			command.CommandType = CommandType.Text;
			return command;
		}
		#endregion Load
    }
}
