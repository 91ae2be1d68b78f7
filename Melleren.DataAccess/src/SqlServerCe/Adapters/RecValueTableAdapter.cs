/*
 * Builds the SqlCeDataAdapter that loads and saves the RecValue rows of one plant. The SELECT
 * filters by a caller-supplied @PlantGuid, and a table mapping sends the result into the DataSet
 * table RecValue. The adapter's Update then routes added, changed and deleted rows to the INSERT,
 * UPDATE and DELETE set up here. A stored row is identified by PlantGuid, ParamKey and RecDate
 * together, with the last two taken from the row's original version.
 */
using System;
using System.Data.SqlServerCe;
using System.Data;

namespace Melleren.DataAccess.SqlServerCe.Adapters
{
    /// <summary>
    /// Has the same shape as PropertyTableAdapter: a pass-through constructor and an InitAdapter
    /// override that holds this table's SQL and mapping.
    /// </summary>
    class RecValueTableAdapter:TableAdapterBase
    {
        internal RecValueTableAdapter(SqlCeConnection cnn)
            :base(cnn)
        {
        }

        /// <summary>
        /// Replaces the adapter's four commands and adds one table mapping, with every command
        /// bound to the inherited Connection.
        /// </summary>
        protected override void InitAdapter(SqlCeDataAdapter adapter)
        {

            adapter.DeleteCommand = new System.Data.SqlServerCe.SqlCeCommand();
            // Matches a row on a three-part key. RecDate is compared for exact equality, so the
            // original DateTime must equal the stored one. If nothing matches, zero rows are
            // affected and Update reports a concurrency violation.
            adapter.DeleteCommand.CommandText = @"DELETE FROM [RecValue] WHERE (([PlantGuid] = @PlantGuid) AND ([ParamKey] = @Original_ParamKey) AND ([RecDate] = @Original_RecDate))";
            adapter.DeleteCommand.CommandType = System.Data.CommandType.Text;
            adapter.DeleteCommand.Connection = Connection;
            // All delete parameters read the Original version, because a deleted row has no
            // current values.
            adapter.DeleteCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid",
                System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, 0, 0, "PlantGuid",
                System.Data.DataRowVersion.Original, null));
            adapter.DeleteCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_ParamKey",
                System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ParamKey",
                System.Data.DataRowVersion.Original, null));
            adapter.DeleteCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_RecDate", 
                System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RecDate", 
                System.Data.DataRowVersion.Original, null));
            adapter.InsertCommand = new System.Data.SqlServerCe.SqlCeCommand();
            // Writes all six columns except Stamp, and every parameter is flagged not nullable.
            adapter.InsertCommand.CommandText = @"INSERT INTO [RecValue] ([PlantGuid], [ParamKey], [RecDate], [ImportBatchId], [OrgValue], [NumValue]) VALUES (@PlantGuid, @ParamKey, @RecDate, @ImportBatchId, @OrgValue, @NumValue)";
            adapter.InsertCommand.CommandType = System.Data.CommandType.Text;
            adapter.InsertCommand.Connection = Connection;
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, 0, 0, "PlantGuid", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@ParamKey", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ParamKey", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@RecDate", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RecDate", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@ImportBatchId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ImportBatchId", System.Data.DataRowVersion.Current, null));
            // OrgValue is bound as NVarChar, while NumValue is bound as Float, SQL's 8-byte
            // floating-point type.
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@OrgValue", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "OrgValue", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@NumValue", System.Data.SqlDbType.Float, 0, System.Data.ParameterDirection.Input, false, 0, 0, "NumValue", System.Data.DataRowVersion.Current, null));
            adapter.SelectCommand = new System.Data.SqlServerCe.SqlCeCommand();
            // Filters on PlantGuid without returning it, and returns Stamp even though this
            // adapter never writes it.
            adapter.SelectCommand.CommandText = @"SELECT ParamKey, RecDate, ImportBatchId, OrgValue, NumValue, Stamp FROM RecValue WHERE PlantGuid = @PlantGuid";
            adapter.SelectCommand.CommandType = System.Data.CommandType.Text;
            adapter.SelectCommand.Connection = Connection;
            // The parameter starts with a null value, so the plant's Guid has to be set as its
            // Value before Fill; its source column matters only for updates.
            adapter.SelectCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", 
                System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, 0, 0, "PlantGuid", 
                System.Data.DataRowVersion.Original, null));
            adapter.UpdateCommand = new System.Data.SqlServerCe.SqlCeCommand();
            // The key columns come from the original version. Example: moving a reading for
            // ParamKey A from one RecDate to another sends the new date in @RecDate and the old
            // one in @Original_RecDate, so the stored row at the old date is rewritten rather than
            // a new row being added.
            adapter.UpdateCommand.CommandText = @"UPDATE [RecValue] SET [PlantGuid] = @PlantGuid, [ParamKey] = @ParamKey, [RecDate] = @RecDate, [ImportBatchId] = @ImportBatchId, [OrgValue] = @OrgValue, [NumValue] = @NumValue WHERE (([PlantGuid] = @PlantGuid) AND ([ParamKey] = @Original_ParamKey) AND ([RecDate] = @Original_RecDate))";
            adapter.UpdateCommand.CommandType = System.Data.CommandType.Text;
            adapter.UpdateCommand.Connection = Connection;
            // The single @PlantGuid parameter serves both the SET list and the WHERE clause and
            // reads the current value.
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, 0, 0, "PlantGuid", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@ParamKey", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ParamKey", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@RecDate", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RecDate", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@ImportBatchId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ImportBatchId", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@OrgValue", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "OrgValue", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@NumValue", System.Data.SqlDbType.Float, 0, System.Data.ParameterDirection.Input, false, 0, 0, "NumValue", System.Data.DataRowVersion.Current, null));
            // Only these two update parameters read DataRowVersion.Original; they carry the key as
            // it was when the row was loaded or last accepted.
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_ParamKey", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ParamKey", System.Data.DataRowVersion.Original, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_RecDate", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RecDate", System.Data.DataRowVersion.Original, null));
            // Maps the default source table Table onto the DataSet table RecValue. Unlike the
            // Property mapping, this one lists no PlantGuid column, matching the SELECT, which
            // does not return it.
            System.Data.Common.DataTableMapping tableMapping6 = new System.Data.Common.DataTableMapping();
            tableMapping6.SourceTable = "Table";
            tableMapping6.DataSetTable = "RecValue";
            tableMapping6.ColumnMappings.Add("ParamKey", "ParamKey");
            tableMapping6.ColumnMappings.Add("RecDate", "RecDate");
            tableMapping6.ColumnMappings.Add("ImportBatchId", "ImportBatchId");
            tableMapping6.ColumnMappings.Add("OrgValue", "OrgValue");
            tableMapping6.ColumnMappings.Add("NumValue", "NumValue");
            // Stamp is mapped so that filled rows receive it, while INSERT and UPDATE leave it
            // out.
            tableMapping6.ColumnMappings.Add("Stamp", "Stamp");
            adapter.TableMappings.Add(tableMapping6);

        }
    }
}
