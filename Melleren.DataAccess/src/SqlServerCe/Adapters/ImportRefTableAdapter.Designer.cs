namespace Melleren.DataAccess.SqlServerCe.Adapters {
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlServerCe;
    
    
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    internal class ImportRefTableAdapter : TableAdapterBase {
        internal ImportRefTableAdapter(SqlCeConnection cnn) : base(cnn) { }
        protected override void InitAdapter(SqlCeDataAdapter adapter) {
            global::System.Data.Common.DataTableMapping tableMapping = new System.Data.Common.DataTableMapping();
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "ImportRef";
            tableMapping.ColumnMappings.Add("PlantGuid", "PlantGuid");
            tableMapping.ColumnMappings.Add("ImportRefId", "ImportRefId");
            tableMapping.ColumnMappings.Add("ImportDefId", "ImportDefId");
            tableMapping.ColumnMappings.Add("ParamKey", "ParamKey");
            tableMapping.ColumnMappings.Add("Path", "Path");
            tableMapping.ColumnMappings.Add("Stamp", "Stamp");
            adapter.TableMappings.Add(tableMapping);
            adapter.SelectCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.SelectCommand.Connection = this.Connection;
            adapter.SelectCommand.CommandText = "SELECT ImportRefId, ImportDefId, ParamKey, Path, Stamp FROM ImportRef WHERE Pla" +
                "ntGuid = @PlantGuid";
            adapter.SelectCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.SelectCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Original, null));
            adapter.DeleteCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.DeleteCommand.Connection = this.Connection;
            adapter.DeleteCommand.CommandText = "DELETE FROM [ImportRef] WHERE (([PlantGuid] = @PlantGuid) AND ([ImportRefId] = @" +
                "Original_ImportRefId))";
            adapter.DeleteCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.DeleteCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Original, null));
            adapter.DeleteCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Original_ImportRefId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ImportRefId", System.Data.DataRowVersion.Original, null));
            adapter.InsertCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.InsertCommand.Connection = this.Connection;
            adapter.InsertCommand.CommandText = "INSERT INTO [ImportRef] ([PlantGuid], [ImportRefId], [ImportDefId], [ParamKey]," +
                " [Path]) VALUES (@PlantGuid, @ImportRefId, @ImportDefId, @ParamKey, @Path)";
            adapter.InsertCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ImportRefId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ImportRefId", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ImportDefId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ImportDefId", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ParamKey", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ParamKey", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Path", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Path", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.UpdateCommand.Connection = this.Connection;
            adapter.UpdateCommand.CommandText = "UPDATE [ImportRef] SET [PlantGuid] = @PlantGuid, [ImportRefId] = @ImportRefId, " +
                "[ImportDefId] = @ImportDefId, [ParamKey] = @ParamKey, [Path] = @Path WHERE (([" +
                "PlantGuid] = @PlantGuid) AND ([ImportRefId] = @Original_ImportRefId))";
            adapter.UpdateCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ImportRefId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ImportRefId", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ImportDefId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ImportDefId", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ParamKey", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ParamKey", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Path", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Path", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Original_ImportRefId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ImportRefId", System.Data.DataRowVersion.Original, null));
        }
    }
}
