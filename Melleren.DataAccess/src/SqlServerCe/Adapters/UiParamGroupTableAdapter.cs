/*
 * Sets up a SqlCeDataAdapter that fills one plant's UiParamGroup rows into the DataSet table of
 * that name and writes changes back. The base constructor stores the connection and then calls
 * InitAdapter, which attaches the select, delete, insert and update commands to it. A row is
 * identified by PlantGuid plus UiParamGroupKey, a text key. Position, Name and IsActive are
 * required on write, Settings may be null, and Stamp is read but never written.
 */
namespace Melleren.DataAccess.SqlServerCe.Adapters {
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlServerCe;
    
    
    /// <summary>
    ///Represents the connection and commands used to retrieve and save the UiParamGroup rows of one plant.
    ///</summary>
    internal class UiParamGroupTableAdapter : TableAdapterBase {
        /// <summary>
        /// The base constructor performs all configuration by calling InitAdapter, so nothing
        /// remains to do here.
        /// </summary>
        internal UiParamGroupTableAdapter(SqlCeConnection cnn) : base(cnn) { }
        /// <summary>
        /// This is called from the base constructor before this constructor's body runs, so it uses
        /// only the adapter argument and the Connection property.
        /// </summary>
        protected override void InitAdapter(SqlCeDataAdapter adapter) {
            global::System.Data.Common.DataTableMapping tableMapping = new System.Data.Common.DataTableMapping();
            // "Table" is the name Fill gives an unnamed first result set. Mapping it here lets
            // Fill load straight into the UiParamGroup table.
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "UiParamGroup";
            tableMapping.ColumnMappings.Add("PlantGuid", "PlantGuid");
            tableMapping.ColumnMappings.Add("UiParamGroupKey", "UiParamGroupKey");
            tableMapping.ColumnMappings.Add("Position", "Position");
            tableMapping.ColumnMappings.Add("Name", "Name");
            tableMapping.ColumnMappings.Add("IsActive", "IsActive");
            tableMapping.ColumnMappings.Add("Settings", "Settings");
            // Stamp is listed for reading. INSERT and UPDATE below leave it out, so a Stamp value
            // changed in the DataSet is not saved.
            tableMapping.ColumnMappings.Add("Stamp", "Stamp");
            adapter.TableMappings.Add(tableMapping);
            adapter.SelectCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.SelectCommand.Connection = this.Connection;
            // The SELECT filters by plant but does not return PlantGuid, so that mapped column
            // receives no value from Fill.
            adapter.SelectCommand.CommandText = "SELECT UiParamGroupKey, Position, Name, IsActive, Settings, Stamp FROM UiParamGroup WHERE PlantGuid = @PlantGuid";
            adapter.SelectCommand.CommandType = global::System.Data.CommandType.Text;
            // For filling, only this parameter's Value counts, not its SourceColumn, so the caller
            // sets the plant's Guid before calling Fill.
            adapter.SelectCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Original, null));
            adapter.DeleteCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.DeleteCommand.Connection = this.Connection;
            // The delete compares only plant and original key, not Position, Name, IsActive,
            // Settings or Stamp, so concurrent edits to those columns do not block it. If no row
            // matches, Update raises DBConcurrencyException unless ContinueUpdateOnError is set.
            adapter.DeleteCommand.CommandText = "DELETE FROM [UiParamGroup] WHERE (([PlantGuid] = @PlantGuid) AND ([UiParamGroupKey] = @Original_UiParamGroupKey))";
            adapter.DeleteCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.DeleteCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Original, null));
            // The key is NVarChar and bound to the Original version, so a group whose key text was
            // edited before deletion is still found under the text it was read with.
            adapter.DeleteCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Original_UiParamGroupKey", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UiParamGroupKey", System.Data.DataRowVersion.Original, null));
            adapter.InsertCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.InsertCommand.Connection = this.Connection;
            // The key text is supplied by the row; Stamp is not inserted.
            adapter.InsertCommand.CommandText = "INSERT INTO [UiParamGroup] ([PlantGuid], [UiParamGroupKey], [Position], [Name], [IsActive], [Settings]) VALUES (@PlantGuid, @UiParamGroupKey, @Position, @Name, @IsActive, @Settings)";
            adapter.InsertCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@UiParamGroupKey", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UiParamGroupKey", System.Data.DataRowVersion.Current, null));
            // Unlike in the Chart adapter, Position here is marked non-nullable, as are Name and
            // IsActive.
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Position", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Position", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Name", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@IsActive", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "IsActive", System.Data.DataRowVersion.Current, null));
            // Settings is the only nullable parameter and is sent as Image, a binary type; size 0
            // leaves the length to the value.
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Settings", System.Data.SqlDbType.Image, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Settings", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.UpdateCommand.Connection = this.Connection;
            // The single @PlantGuid parameter fills both the SET and the WHERE clause with its
            // Current value, so the row matches only while PlantGuid is unchanged. The key, by
            // contrast, can be renamed. For example, a row read as key "x" and edited to "y" gives
            // SET UiParamGroupKey = 'y' WHERE UiParamGroupKey = 'x'.
            adapter.UpdateCommand.CommandText = "UPDATE [UiParamGroup] SET [PlantGuid] = @PlantGuid, [UiParamGroupKey] = @UiParamGroupKey, [Position] = @Position, [Name] = @Name, [IsActive] = @IsActive, [Settings] = @Settings WHERE (([PlantGuid] = @PlantGuid) AND ([UiParamGroupKey] = @Original_UiParamGroupKey))";
            adapter.UpdateCommand.CommandType = global::System.Data.CommandType.Text;
            // Like every parameter in this command except the last, it uses the Current version:
            // the values the row holds when Update runs.
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@UiParamGroupKey", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UiParamGroupKey", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Position", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Position", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Name", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@IsActive", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "IsActive", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Settings", System.Data.SqlDbType.Image, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Settings", System.Data.DataRowVersion.Current, null));
            // This parameter is bound to the Original version so the WHERE clause finds the stored
            // row even when the current key differs.
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Original_UiParamGroupKey", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UiParamGroupKey", System.Data.DataRowVersion.Original, null));
        }
    }
}
