/*
 * Builds the SQL Server Compact adapter for the UiParam table, binding every command to the
 * connection given to the constructor and limiting every statement to one plant through
 * @PlantGuid. The select reads one plant's rows. Insert, update and delete write DataRow changes
 * back, matching stored rows by PlantGuid and the UiParamId a row had when it was loaded. The
 * @PlantGuid parameters are bound to a PlantGuid source column, so a caller whose rows lack that
 * column can give them a fixed value with SqlCeHelper.SetParameterValue, which clears the source
 * column.
 */
namespace Melleren.DataAccess.SqlServerCe.Adapters {
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlServerCe;
    
    
    /// <summary>
    ///Represents the connection and commands used to retrieve and save the UiParam rows of one plant.
    ///</summary>
    internal class UiParamTableAdapter : TableAdapterBase {
        /// <summary>
        /// The connection is passed to TableAdapterBase, and InitAdapter reads it back through
        /// this.Connection for each of the four commands.
        /// </summary>
        internal UiParamTableAdapter(SqlCeConnection cnn) : base(cnn) { }
        /// <summary>
        /// Sets up the adapter it is given with one table mapping and four commands: Fill runs the
        /// select, and Update chooses insert, update or delete for each row from its RowState.
        /// </summary>
        protected override void InitAdapter(SqlCeDataAdapter adapter) {
            global::System.Data.Common.DataTableMapping tableMapping = new System.Data.Common.DataTableMapping();
            // Fill names its first result set "Table", and this mapping sends it into the DataSet
            // table UiParam with every column kept under its own name.
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "UiParam";
            tableMapping.ColumnMappings.Add("PlantGuid", "PlantGuid");
            tableMapping.ColumnMappings.Add("UiParamId", "UiParamId");
            tableMapping.ColumnMappings.Add("ParamKey", "ParamKey");
            tableMapping.ColumnMappings.Add("UiParamGroupKey", "UiParamGroupKey");
            tableMapping.ColumnMappings.Add("Position", "Position");
            tableMapping.ColumnMappings.Add("IsActive", "IsActive");
            tableMapping.ColumnMappings.Add("Settings", "Settings");
            tableMapping.ColumnMappings.Add("Stamp", "Stamp");
            adapter.TableMappings.Add(tableMapping);
            adapter.SelectCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.SelectCommand.Connection = this.Connection;
            // PlantGuid is filtered on but not selected. Stamp is selected but left out of the
            // insert and update statements below, so a changed Stamp is never written back.
            adapter.SelectCommand.CommandText = "SELECT UiParamId, ParamKey, UiParamGroupKey, Position, IsActive, Settings, Stamp FROM UiParam WHERE PlantGuid = @PlantGuid";
            adapter.SelectCommand.CommandType = global::System.Data.CommandType.Text;
            // SourceColumn and row version only matter when the adapter reads a value from a row;
            // Fill does not do that, so the caller has to set this parameter's Value.
            adapter.SelectCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Original, null));
            adapter.DeleteCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.DeleteCommand.Connection = this.Connection;
            // Deletion matches the plant and the loaded UiParamId, so a row whose id was edited
            // before it was deleted still removes the stored record.
            adapter.DeleteCommand.CommandText = "DELETE FROM [UiParam] WHERE (([PlantGuid] = @PlantGuid) AND ([UiParamId] = @Original_UiParamId))";
            adapter.DeleteCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.DeleteCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Original, null));
            // The Original version gives the id as loaded: a row stored with UiParamId 5 and
            // edited to 7 in memory deletes record 5.
            adapter.DeleteCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Original_UiParamId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UiParamId", System.Data.DataRowVersion.Original, null));
            adapter.InsertCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.InsertCommand.Connection = this.Connection;
            // Every mapped column except Stamp is inserted.
            adapter.InsertCommand.CommandText = "INSERT INTO [UiParam] ([PlantGuid], [UiParamId], [ParamKey], [UiParamGroupKey], [Position], [IsActive], [Settings]) VALUES (@PlantGuid, @UiParamId, @ParamKey, @UiParamGroupKey, @Position, @IsActive, @Settings)";
            adapter.InsertCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@UiParamId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UiParamId", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ParamKey", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ParamKey", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@UiParamGroupKey", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UiParamGroupKey", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Position", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Position", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@IsActive", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "IsActive", System.Data.DataRowVersion.Current, null));
            // Settings is sent as Image (binary data), and it is the only parameter marked
            // nullable.
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Settings", System.Data.SqlDbType.Image, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Settings", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.UpdateCommand.Connection = this.Connection;
            // The single @PlantGuid parameter fills both SET and WHERE, so an update cannot move a
            // row to another plant. UiParamId is set from the current value and matched on the
            // original one: original 5 and current 7 updates record 5 and renumbers it to 7.
            adapter.UpdateCommand.CommandText = "UPDATE [UiParam] SET [PlantGuid] = @PlantGuid, [UiParamId] = @UiParamId, [ParamKey] = @ParamKey, [UiParamGroupKey] = @UiParamGroupKey, [Position] = @Position, [IsActive] = @IsActive, [Settings] = @Settings WHERE (([PlantGuid] = @PlantGuid) AND ([UiParamId] = @Original_UiParamId))";
            adapter.UpdateCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@UiParamId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UiParamId", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ParamKey", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ParamKey", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@UiParamGroupKey", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UiParamGroupKey", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Position", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Position", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@IsActive", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "IsActive", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Settings", System.Data.SqlDbType.Image, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Settings", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Original_UiParamId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UiParamId", System.Data.DataRowVersion.Original, null));
        }
    }
}
