/*
 * Sets up a SqlCeDataAdapter for the Chart table, so that one plant's charts can be filled into a
 * DataSet table named Chart and written back row by row. The base constructor first stores the
 * connection and then calls InitAdapter once, and InitAdapter binds the select, delete, insert and
 * update commands to that same connection. Reads are filtered by PlantGuid. Inserts, updates and
 * deletes address a row by the pair PlantGuid and ChartId. Stamp is read and mapped, but no
 * command writes it.
 */
namespace Melleren.DataAccess.SqlServerCe.Adapters {
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlServerCe;
    
    
    /// <summary>
    ///Represents the connection and commands used to retrieve and save the Chart rows of one plant.
    ///</summary>
    internal class ChartTableAdapter : TableAdapterBase {
        /// <summary>
        /// The body adds nothing, because the base constructor stores cnn and then runs
        /// InitAdapter, so the adapter is fully configured when this constructor returns.
        /// </summary>
        internal ChartTableAdapter(SqlCeConnection cnn) : base(cnn) { }
        /// <summary>
        /// This runs inside the base constructor, so it may rely on the Connection property and the
        /// adapter passed in, but not on anything assigned in this class's constructor body.
        /// </summary>
        protected override void InitAdapter(SqlCeDataAdapter adapter) {
            global::System.Data.Common.DataTableMapping tableMapping = new System.Data.Common.DataTableMapping();
            // Fill names its first result set "Table" when no source table name is passed, so this
            // mapping routes that result into the DataSet table Chart.
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "Chart";
            // Every column keeps its name. PlantGuid is mapped even though the SELECT below does
            // not return it, so Fill puts no value into that column.
            tableMapping.ColumnMappings.Add("PlantGuid", "PlantGuid");
            tableMapping.ColumnMappings.Add("ChartId", "ChartId");
            tableMapping.ColumnMappings.Add("ChartKey", "ChartKey");
            tableMapping.ColumnMappings.Add("Name", "Name");
            tableMapping.ColumnMappings.Add("IsSystem", "IsSystem");
            tableMapping.ColumnMappings.Add("Position", "Position");
            tableMapping.ColumnMappings.Add("Category1", "Category1");
            tableMapping.ColumnMappings.Add("Category2", "Category2");
            tableMapping.ColumnMappings.Add("Category3", "Category3");
            tableMapping.ColumnMappings.Add("Settings", "Settings");
            tableMapping.ColumnMappings.Add("Description", "Description");
            tableMapping.ColumnMappings.Add("Bindings", "Bindings");
            // Stamp is mapped for reading only: it appears in the SELECT but in neither the INSERT
            // nor the UPDATE, so a changed Stamp in a row is never sent to the database.
            tableMapping.ColumnMappings.Add("Stamp", "Stamp");
            adapter.TableMappings.Add(tableMapping);
            adapter.SelectCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.SelectCommand.Connection = this.Connection;
            // PlantGuid is the filter, not an output column. All 12 returned columns have an entry
            // in the mapping above.
            adapter.SelectCommand.CommandText = "SELECT ChartId, ChartKey, Name, IsSystem, Position, Category1, Category2, Category3, Settings, Description, Bindings, Stamp FROM Chart WHERE PlantGuid = @PlantGuid";
            adapter.SelectCommand.CommandType = global::System.Data.CommandType.Text;
            // Fill does not read source columns for the select command, so the caller must put the
            // plant's Guid into this parameter's Value before filling. The SourceColumn and
            // Original version only matter for commands that Update runs per row.
            adapter.SelectCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Original, null));
            adapter.DeleteCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.DeleteCommand.Connection = this.Connection;
            // A row is deleted by plant and original ChartId alone. No other column, Stamp
            // included, is compared, so the delete succeeds even if the stored row changed after
            // it was read. If no row matches, DataAdapter.Update raises DBConcurrencyException for
            // that row unless ContinueUpdateOnError is set.
            adapter.DeleteCommand.CommandText = "DELETE FROM [Chart] WHERE (([PlantGuid] = @PlantGuid) AND ([ChartId] = @Original_ChartId))";
            adapter.DeleteCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.DeleteCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Original, null));
            // The Original version holds the key as it was when read or last accepted. A row whose
            // ChartId was edited before deletion is therefore still found under its stored id.
            adapter.DeleteCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Original_ChartId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ChartId", System.Data.DataRowVersion.Original, null));
            adapter.InsertCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.InsertCommand.Connection = this.Connection;
            // ChartId is supplied by the row, not generated by the database, and Stamp is not
            // among the inserted columns.
            adapter.InsertCommand.CommandText = "INSERT INTO [Chart] ([PlantGuid], [ChartId], [ChartKey], [Name], [IsSystem], [Position], [Category1], [Category2], [Category3], [Settings], [Description], [Bindings]) VALUES (@PlantGuid, @ChartId, @ChartKey, @Name, @IsSystem, @Position, @Category1, @Category2, @Category3, @Settings, @Description, @Bindings)";
            adapter.InsertCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Current, null));
            // Insert parameters use the Current version, which is the values the new row holds
            // when Update runs.
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ChartId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ChartId", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ChartKey", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ChartKey", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Name", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@IsSystem", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "IsSystem", System.Data.DataRowVersion.Current, null));
            // From here on the parameters are flagged nullable: Position, the three categories,
            // Settings, Description and Bindings. The five parameters before them are not
            // nullable.
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Position", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Position", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Category1", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Category1", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Category2", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Category2", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Category3", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Category3", System.Data.DataRowVersion.Current, null));
            // Settings is sent as Image, a binary type, while Description and Bindings below are
            // sent as NText. A size of 0 leaves each length to the value actually passed.
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Settings", System.Data.SqlDbType.Image, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Settings", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Description", System.Data.SqlDbType.NText, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Description", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Bindings", System.Data.SqlDbType.NText, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Bindings", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.UpdateCommand.Connection = this.Connection;
            // The single @PlantGuid parameter feeds both the SET and the WHERE clause with its
            // Current value, so the row is found only if PlantGuid is unchanged since it was read.
            // ChartId, in contrast, may change. For example, a row read with ChartId 5 and edited
            // to 7 produces SET ChartId = 7 WHERE ChartId = 5.
            adapter.UpdateCommand.CommandText = "UPDATE [Chart] SET [PlantGuid] = @PlantGuid, [ChartId] = @ChartId, [ChartKey] = @ChartKey, [Name] = @Name, [IsSystem] = @IsSystem, [Position] = @Position, [Category1] = @Category1, [Category2] = @Category2, [Category3] = @Category3, [Settings] = @Settings, [Description] = @Description, [Bindings] = @Bindings WHERE (([PlantGuid] = @PlantGuid) AND ([ChartId] = @Original_ChartId))";
            adapter.UpdateCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ChartId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ChartId", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ChartKey", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ChartKey", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Name", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@IsSystem", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "IsSystem", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Position", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Position", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Category1", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Category1", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Category2", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Category2", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Category3", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Category3", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Settings", System.Data.SqlDbType.Image, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Settings", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Description", System.Data.SqlDbType.NText, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Description", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Bindings", System.Data.SqlDbType.NText, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Bindings", System.Data.DataRowVersion.Current, null));
            // This parameter is added last and bound to the Original version, so it is the only
            // one that carries the key as read; every other parameter carries the row's current
            // values.
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Original_ChartId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ChartId", System.Data.DataRowVersion.Original, null));
        }
    }
}
