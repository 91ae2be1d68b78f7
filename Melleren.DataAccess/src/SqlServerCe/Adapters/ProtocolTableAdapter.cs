/*
 * Sets up a SQL Server Compact data adapter for a plant's protocol entries. Each entry holds a
 * type, a date, a FirstDay to LastDay range, a record count, a free text and user info. The select
 * loads one plant's entries into the "Protocol" DataSet table, and the insert writes every column.
 * Update and delete use optimistic concurrency: they match the stored row on the plant key plus
 * the original value of every column except ProtocolText. Original values go to @Original_
 * parameters and new ones to plain-named parameters. If another writer changed any compared column
 * after the fill, the command matches no row.
 */
using System.Data.Common;

namespace Melleren.DataAccess.SqlServerCe.Adapters {

	internal class ProtocolTableAdapter : TableAdapterBase {

		internal ProtocolTableAdapter(System.Data.SqlServerCe.SqlCeConnection cnn) :
			base(cnn) {
		}

		/// <summary>
		/// Populates the adapter passed in; each command is created here and tied to the connection
		/// from the base class.
		/// </summary>
		protected override void InitAdapter(System.Data.SqlServerCe.SqlCeDataAdapter adapter) {
			DataTableMapping tableMapping;
			tableMapping = new DataTableMapping();
			// "Table" is Fill's default name for the first result set, so this mapping sends that
			// result to "Protocol".
			tableMapping.SourceTable = "Table";
			tableMapping.DataSetTable = "Protocol";
			tableMapping.ColumnMappings.Add("PlantGuid", "PlantGuid");
			tableMapping.ColumnMappings.Add("ProtocolId", "ProtocolId");
			tableMapping.ColumnMappings.Add("ProtocolType", "ProtocolType");
			tableMapping.ColumnMappings.Add("ProtocolDate", "ProtocolDate");
			tableMapping.ColumnMappings.Add("FirstDay", "FirstDay");
			tableMapping.ColumnMappings.Add("LastDay", "LastDay");
			tableMapping.ColumnMappings.Add("RecordCount", "RecordCount");
			tableMapping.ColumnMappings.Add("ProtocolText", "ProtocolText");
			tableMapping.ColumnMappings.Add("UserInfo", "UserInfo");
			// Identity column mappings still matter: Update resolves each parameter's source
			// column through this mapping.
			adapter.TableMappings.Add(tableMapping);
			adapter.SelectCommand = new System.Data.SqlServerCe.SqlCeCommand();
			adapter.SelectCommand.Connection = this.Connection;
			// PlantGuid is not among the returned columns, so filled rows get their PlantGuid
			// value from the DataSet table, not from this query, although every write command
			// below binds @PlantGuid from that column. The caller sets @PlantGuid's Value before
			// Fill.
			adapter.SelectCommand.CommandText = "SELECT ProtocolId, ProtocolType, ProtocolDate, FirstDay, LastDay, RecordCount, ProtocolText, UserInfo FROM Protocol WHERE PlantGuid = @PlantGuid";
			adapter.SelectCommand.CommandType = System.Data.CommandType.Text;
			adapter.SelectCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Original, null));
			adapter.DeleteCommand = new System.Data.SqlServerCe.SqlCeCommand();
			adapter.DeleteCommand.Connection = this.Connection;
			// Every compared column must still hold its original value for the row to be deleted.
			// For example, a row filled with RecordCount 10 that another writer changed to 12 gets
			// @Original_RecordCount = 10, so the WHERE clause fails and zero rows are affected. By
			// default DbDataAdapter.Update reports a zero-row delete as a DBConcurrencyException.
			// ProtocolText is not compared. A stored NULL in any compared column never satisfies
			// "=", so such a row is never matched.
			adapter.DeleteCommand.CommandText = "DELETE FROM [Protocol] WHERE (([PlantGuid] = @PlantGuid) AND ([ProtocolId] = @Origi" +
				"nal_ProtocolId) AND ([ProtocolType] = @Original_ProtocolType) AND ([ProtocolDat" +
				"e] = @Original_ProtocolDate) AND ([FirstDay] = @Original_FirstDay) AND ([LastDay" +
				"] = @Original_LastDay) AND ([RecordCount] = @Original_RecordCount) AND ([UserInf" +
				"o] = @Original_UserInfo))";
			adapter.DeleteCommand.CommandType = System.Data.CommandType.Text;
			// This is the Original version here, while the update command binds @PlantGuid from
			// the Current version.
			adapter.DeleteCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Original, null));
			// Each placeholder in the WHERE clause has exactly one parameter, bound by name.
			// Adding a compared column needs both a SQL condition and a parameter like these.
			adapter.DeleteCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_ProtocolId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ProtocolId", System.Data.DataRowVersion.Original, null));
			adapter.DeleteCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_ProtocolType", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ProtocolType", System.Data.DataRowVersion.Original, null));
			// All three date parameters use SqlDbType.DateTime, so the comparison is at that
			// type's precision.
			adapter.DeleteCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_ProtocolDate", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ProtocolDate", System.Data.DataRowVersion.Original, null));
			adapter.DeleteCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_FirstDay", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "FirstDay", System.Data.DataRowVersion.Original, null));
			adapter.DeleteCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_LastDay", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LastDay", System.Data.DataRowVersion.Original, null));
			adapter.DeleteCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_RecordCount", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "RecordCount", System.Data.DataRowVersion.Original, null));
			// isNullable is false on all original-value parameters, consistent with the "="
			// comparisons above, which cannot match NULL.
			adapter.DeleteCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_UserInfo", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserInfo", System.Data.DataRowVersion.Original, null));
			adapter.InsertCommand = new System.Data.SqlServerCe.SqlCeCommand();
			adapter.InsertCommand.Connection = this.Connection;
			// All nine mapped columns are written, including ProtocolId, so ids come from the row
			// being inserted; this command does not generate them.
			adapter.InsertCommand.CommandText = "INSERT INTO [Protocol] ([PlantGuid], [ProtocolId], [ProtocolType], [ProtocolDate" +
				"], [FirstDay], [LastDay], [RecordCount], [ProtocolText], [UserInfo]) VALUES (@Pla" +
				"ntGuid, @ProtocolId, @ProtocolType, @ProtocolDate, @FirstDay, @LastDay, @RecordC" +
				"ount, @ProtocolText, @UserInfo)";
			adapter.InsertCommand.CommandType = System.Data.CommandType.Text;
			// Insert parameters all use DataRowVersion.Current, since a newly added row has no
			// Original version.
			adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@ProtocolId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ProtocolId", System.Data.DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@ProtocolType", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ProtocolType", System.Data.DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@ProtocolDate", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ProtocolDate", System.Data.DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@FirstDay", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "FirstDay", System.Data.DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@LastDay", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LastDay", System.Data.DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@RecordCount", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "RecordCount", System.Data.DataRowVersion.Current, null));
			// SqlDbType.NText holds the long protocol text; this column is only ever written,
			// never compared.
			adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@ProtocolText", System.Data.SqlDbType.NText, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ProtocolText", System.Data.DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@UserInfo", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserInfo", System.Data.DataRowVersion.Current, null));
			adapter.UpdateCommand = new System.Data.SqlServerCe.SqlCeCommand();
			adapter.UpdateCommand.Connection = this.Connection;
			// SET overwrites every column, including PlantGuid and ProtocolId. The WHERE clause
			// repeats the delete command's concurrency conditions. A single @PlantGuid, bound to
			// the Current version, serves both SET and WHERE, so the plant is matched on its
			// current key while the other columns are matched on their originals. For example, an
			// entry loaded with LastDay D1 and edited to D2 runs SET LastDay = D2 WHERE LastDay =
			// D1.
			adapter.UpdateCommand.CommandText = @"UPDATE [Protocol] SET [PlantGuid] = @PlantGuid, [ProtocolId] = @ProtocolId, [ProtocolType] = @ProtocolType, [ProtocolDate] = @ProtocolDate, [FirstDay] = @FirstDay, [LastDay] = @LastDay, [RecordCount] = @RecordCount, [ProtocolText] = @ProtocolText, [UserInfo] = @UserInfo WHERE (([PlantGuid] = @PlantGuid) AND ([ProtocolId] = @Original_ProtocolId) AND ([ProtocolType] = @Original_ProtocolType) AND ([ProtocolDate] = @Original_ProtocolDate) AND ([FirstDay] = @Original_FirstDay) AND ([LastDay] = @Original_LastDay) AND ([RecordCount] = @Original_RecordCount) AND ([UserInfo] = @Original_UserInfo))";
			adapter.UpdateCommand.CommandType = System.Data.CommandType.Text;
			// The nine Current parameters come first and follow the SET list; the seven Original
			// ones follow for the WHERE clause.
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@ProtocolId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ProtocolId", System.Data.DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@ProtocolType", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ProtocolType", System.Data.DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@ProtocolDate", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ProtocolDate", System.Data.DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@FirstDay", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "FirstDay", System.Data.DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@LastDay", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LastDay", System.Data.DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@RecordCount", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "RecordCount", System.Data.DataRowVersion.Current, null));
			// ProtocolText has only a Current parameter, because the WHERE clause never mentions
			// it.
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@ProtocolText", System.Data.SqlDbType.NText, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ProtocolText", System.Data.DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@UserInfo", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserInfo", System.Data.DataRowVersion.Current, null));
			// Original values are those as of the last AcceptChanges, which Fill runs by default,
			// so they reflect what this adapter last read or saved.
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_ProtocolId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ProtocolId", System.Data.DataRowVersion.Original, null));
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_ProtocolType", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ProtocolType", System.Data.DataRowVersion.Original, null));
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_ProtocolDate", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ProtocolDate", System.Data.DataRowVersion.Original, null));
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_FirstDay", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "FirstDay", System.Data.DataRowVersion.Original, null));
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_LastDay", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LastDay", System.Data.DataRowVersion.Original, null));
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_RecordCount", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "RecordCount", System.Data.DataRowVersion.Original, null));
			// This is the last WHERE parameter; as in the delete command, a stored NULL UserInfo
			// means the row cannot be matched, and the update affects zero rows.
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_UserInfo", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserInfo", System.Data.DataRowVersion.Original, null));
		}
	}
}
