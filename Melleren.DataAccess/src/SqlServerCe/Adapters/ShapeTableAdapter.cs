/*
 * Sets up a SqlCeDataAdapter that fills one plant's shapes into the DataSet table Shape and saves
 * added, changed and deleted rows back. The base constructor stores the connection and then calls
 * InitAdapter, which binds all four commands to it. Rows are identified by PlantGuid together with
 * ShapeGuid, a Guid supplied by the row itself. Stamp is only read.
 */
namespace Melleren.DataAccess.SqlServerCe.Adapters {
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlServerCe;
    
    
    /// <summary>
    ///Represents the connection and commands used to retrieve and save the Shape rows of one plant.
    ///</summary>
    internal class ShapeTableAdapter : TableAdapterBase {
        /// <summary>
        /// All setup happens in the base constructor through InitAdapter, so this body has nothing
        /// to add.
        /// </summary>
        internal ShapeTableAdapter(SqlCeConnection cnn) : base(cnn) { }
        protected override void InitAdapter(SqlCeDataAdapter adapter) {
            global::System.Data.Common.DataTableMapping tableMapping = new System.Data.Common.DataTableMapping();
            // Fill calls its first result "Table" when given no table name, and this mapping sends
            // that result into the Shape table.
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "Shape";
            tableMapping.ColumnMappings.Add("PlantGuid", "PlantGuid");
            tableMapping.ColumnMappings.Add("ShapeGuid", "ShapeGuid");
            tableMapping.ColumnMappings.Add("ComponentId", "ComponentId");
            tableMapping.ColumnMappings.Add("ShapeType", "ShapeType");
            // Stamp is returned by the SELECT but is missing from both INSERT and UPDATE, so edits
            // to it stay in the DataSet.
            tableMapping.ColumnMappings.Add("Stamp", "Stamp");
            adapter.TableMappings.Add(tableMapping);
            adapter.SelectCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.SelectCommand.Connection = this.Connection;
            // PlantGuid is only a filter here. The result has no PlantGuid column, so Fill does
            // not set that column.
            adapter.SelectCommand.CommandText = "SELECT ShapeGuid, ComponentId, ShapeType, Stamp FROM Shape WHERE PlantGuid = @PlantGuid";
            adapter.SelectCommand.CommandType = global::System.Data.CommandType.Text;
            // Fill ignores SourceColumn on the select command, so the plant's Guid must be
            // assigned to this parameter's Value before each Fill.
            adapter.SelectCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Original, null));
            adapter.DeleteCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.DeleteCommand.Connection = this.Connection;
            // Deletes match on plant and original ShapeGuid only, without comparing ComponentId,
            // ShapeType or Stamp. If zero rows are affected, Update raises DBConcurrencyException
            // unless ContinueUpdateOnError is set.
            adapter.DeleteCommand.CommandText = "DELETE FROM [Shape] WHERE (([PlantGuid] = @PlantGuid) AND ([ShapeGuid] = @Original_ShapeGuid))";
            adapter.DeleteCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.DeleteCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Original, null));
            adapter.DeleteCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Original_ShapeGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ShapeGuid", System.Data.DataRowVersion.Original, null));
            adapter.InsertCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.InsertCommand.Connection = this.Connection;
            // Every inserted parameter below is marked non-nullable, and ShapeGuid comes from the
            // row rather than the database.
            adapter.InsertCommand.CommandText = "INSERT INTO [Shape] ([PlantGuid], [ShapeGuid], [ComponentId], [ShapeType]) VALUES (@PlantGuid, @ShapeGuid, @ComponentId, @ShapeType)";
            adapter.InsertCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ShapeGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ShapeGuid", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ComponentId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ComponentId", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ShapeType", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ShapeType", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand = new System.Data.SqlServerCe.SqlCeCommand();
            adapter.UpdateCommand.Connection = this.Connection;
            // @PlantGuid, bound to the Current version, serves both SET and WHERE, so PlantGuid
            // must not change between Fill and Update or no row will match. ShapeGuid may change,
            // because the WHERE clause uses its original value.
            adapter.UpdateCommand.CommandText = "UPDATE [Shape] SET [PlantGuid] = @PlantGuid, [ShapeGuid] = @ShapeGuid, [ComponentId] = @ComponentId, [ShapeType] = @ShapeType WHERE (([PlantGuid] = @PlantGuid) AND ([ShapeGuid] = @Original_ShapeGuid))";
            adapter.UpdateCommand.CommandType = global::System.Data.CommandType.Text;
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ShapeGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ShapeGuid", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ComponentId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ComponentId", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@ShapeType", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ShapeType", System.Data.DataRowVersion.Current, null));
            // The Original version is the ShapeGuid the row had when filled or last accepted. For
            // example, a row read with Guid A and edited to B is updated WHERE ShapeGuid = A and
            // SET to B.
            adapter.UpdateCommand.Parameters.Add(new global::System.Data.SqlServerCe.SqlCeParameter("@Original_ShapeGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ShapeGuid", System.Data.DataRowVersion.Original, null));
        }
    }
}
