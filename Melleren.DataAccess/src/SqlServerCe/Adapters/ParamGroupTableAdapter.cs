/*
 * Sets up a SqlCeDataAdapter so a DataSet table named ParamGroup can be filled from, and saved
 * back to, the ParamGroup table of a SQL Server Compact database, one plant at a time. The
 * override receives an adapter, adds a table mapping, and attaches select, delete, insert and
 * update commands that run on the Connection held by the base class. Every command is scoped by
 * @PlantGuid, and rows are identified by PlantGuid plus ParamGroupKey.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;

namespace Melleren.DataAccess.SqlServerCe.Adapters
{
    internal class ParamGroupTableAdapter : TableAdapterBase
    {
        internal ParamGroupTableAdapter(SqlCeConnection cnn) : base(cnn) { }

        /// <summary>
        /// When the adapter saves rows, it reads each parameter's value from the source column
        /// named in its constructor, in the DataRowVersion given there.
        /// </summary>
        protected override void InitAdapter(SqlCeDataAdapter adapter)
        {
            DataTableMapping tableMapping = new DataTableMapping();
            // "Table" is the default name a data adapter gives the result set it fills, so this
            // mapping routes fetched rows into the DataSet table ParamGroup; each column keeps its
            // name.
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "ParamGroup";
            tableMapping.ColumnMappings.Add("PlantGuid", "PlantGuid");
            tableMapping.ColumnMappings.Add("ParamGroupKey", "ParamGroupKey");
            tableMapping.ColumnMappings.Add("Name", "Name");
            tableMapping.ColumnMappings.Add("Stamp", "Stamp");
            tableMapping.ColumnMappings.Add("IsActive", "IsActive");
            adapter.TableMappings.Add(tableMapping);
            adapter.SelectCommand = new SqlCeCommand();
            adapter.SelectCommand.Connection = Connection;
            // PlantGuid is filtered on but not selected, so this query returns no PlantGuid
            // column; Stamp is read here but set by neither the insert nor the update below.
            adapter.SelectCommand.CommandText = "SELECT ParamGroupKey, Name, IsActive, Stamp FROM ParamGroup WHERE PlantGuid = @PlantGuid";
            adapter.SelectCommand.CommandType = CommandType.Text;
            // The value starts as null and must be given the plant's Guid before the select runs,
            // since a fill has no DataRow to take it from.
            adapter.SelectCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, 0, 0, "PlantGuid", DataRowVersion.Original, null));

            adapter.DeleteCommand = new SqlCeCommand();
            adapter.DeleteCommand.Connection = Connection;
            // Both parameters read the Original row version, so a row whose key was edited before
            // it was deleted still removes the stored row with its loaded key.
            adapter.DeleteCommand.CommandText = "DELETE FROM [ParamGroup] WHERE (([PlantGuid] = @PlantGuid) AND ([ParamGroupKey] = @Original_ParamGroupKey))";
            adapter.DeleteCommand.CommandType = CommandType.Text;
            adapter.DeleteCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, 0, 0, "PlantGuid", DataRowVersion.Original, null));
            adapter.DeleteCommand.Parameters.Add(new SqlCeParameter("@Original_ParamGroupKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "ParamGroupKey", DataRowVersion.Original, null));
            
            adapter.InsertCommand = new SqlCeCommand();
            adapter.InsertCommand.Connection = Connection;
            adapter.InsertCommand.CommandText = "INSERT INTO [ParamGroup] ([PlantGuid], [ParamGroupKey], [Name], [IsActive]) VALUES (@PlantGuid, @ParamGroupKey, @Name, @IsActive)";
            adapter.InsertCommand.CommandType = CommandType.Text;
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, 0, 0, "PlantGuid", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@ParamGroupKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "ParamGroupKey", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "Name", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@IsActive", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, "IsActive", DataRowVersion.Current, null));
            
            adapter.UpdateCommand = new SqlCeCommand();
            adapter.UpdateCommand.Connection = Connection;
            // The SET clause may rewrite the key itself: a row loaded as "A" and edited to "B"
            // runs SET [ParamGroupKey] = 'B' WHERE [ParamGroupKey] = 'A', because @ParamGroupKey
            // reads Current and @Original_ParamGroupKey reads Original. Only key columns are
            // compared.
            adapter.UpdateCommand.CommandText = @"UPDATE [ParamGroup] SET [PlantGuid] = @PlantGuid, [ParamGroupKey] = @ParamGroupKey, [Name] = @Name, [IsActive] = @IsActive WHERE (([PlantGuid] = @PlantGuid) AND ([ParamGroupKey] = @Original_ParamGroupKey))";
            adapter.UpdateCommand.CommandType = CommandType.Text;
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, 0, 0, "PlantGuid", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@ParamGroupKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "ParamGroupKey", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "Name", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@IsActive", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, "IsActive", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Original_ParamGroupKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "ParamGroupKey", DataRowVersion.Original, null));

        }
    }
}
