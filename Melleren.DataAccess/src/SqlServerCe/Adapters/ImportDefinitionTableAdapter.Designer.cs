namespace Melleren.DataAccess.SqlServerCe.Adapters {
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlServerCe;
    
    
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    internal class ImportDefinitionTableAdapter : TableAdapterBase {
        internal ImportDefinitionTableAdapter(SqlCeConnection cnn) : base(cnn) { }
        protected override void InitAdapter(SqlCeDataAdapter adapter) {
            global::System.Data.Common.DataTableMapping tableMapping = new System.Data.Common.DataTableMapping();
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "ImportDefinition";
            tableMapping.ColumnMappings.Add("PlantGuid", "PlantGuid");
            tableMapping.ColumnMappings.Add("ImportDefId", "ImportDefId");
            tableMapping.ColumnMappings.Add("ImportDefType", "ImportDefType");
            tableMapping.ColumnMappings.Add("Name", "Name");
            tableMapping.ColumnMappings.Add("Description", "Description");
            tableMapping.ColumnMappings.Add("MruPath", "MruPath");
            tableMapping.ColumnMappings.Add("Config", "Config");
            tableMapping.ColumnMappings.Add("Stamp", "Stamp");
            adapter.TableMappings.Add(tableMapping);
            adapter.SelectCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.SelectCommand.Connection = this.Connection;
            adapter.SelectCommand.CommandText = @"SELECT ImportDefId, ImportDefType, Name, Description, MruPath, Config, Stamp FROM ImportDefinition WHERE PlantGuid = @PlantGuid";
            adapter.SelectCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.SelectCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Original, null));
            adapter.DeleteCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.DeleteCommand.Connection = this.Connection;
            adapter.DeleteCommand.CommandText = "DELETE FROM [ImportDefinition] WHERE (([PlantGuid] = @PlantGuid) AND ([ImportDefId] = @Original_ImportDefId))";
            adapter.DeleteCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.DeleteCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Original, null));
            adapter.DeleteCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Original_ImportDefId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ImportDefId", System.Data.DataRowVersion.Original, null));
            adapter.InsertCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.InsertCommand.Connection = this.Connection;
            adapter.InsertCommand.CommandText = "INSERT INTO [ImportDefinition] ([PlantGuid], [ImportDefId], [ImportDefType], [Name], [Description], [MruPath], [Config]) VALUES (@PlantGuid, @ImportDefId, @ImportDefType, @Name, @Description, @MruPath, @Config)";
            adapter.InsertCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ImportDefId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ImportDefId", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ImportDefType", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ImportDefType", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Name", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Description", System.Data.SqlDbType.NText, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Description", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@MruPath", System.Data.SqlDbType.NText, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "MruPath", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Config", System.Data.SqlDbType.Image, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Config", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.UpdateCommand.Connection = this.Connection;
            adapter.UpdateCommand.CommandText = "UPDATE [ImportDefinition] SET [PlantGuid] = @PlantGuid, [ImportDefId] = @Impor" +
                "tDefId, [ImportDefType] = @ImportDefType, [Name] = @Name, [Description] = @Des" +
                "cription, [MruPath] = @MruPath, [Config] = @Config WHERE (([PlantGuid] = @Plant" +
                "Guid) AND ([ImportDefId] = @Original_ImportDefId))";
            adapter.UpdateCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ImportDefId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ImportDefId", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ImportDefType", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ImportDefType", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Name", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Description", System.Data.SqlDbType.NText, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Description", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@MruPath", System.Data.SqlDbType.NText, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "MruPath", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Config", System.Data.SqlDbType.Image, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Config", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Original_ImportDefId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ImportDefId", System.Data.DataRowVersion.Original, null));
        }
    }
}
