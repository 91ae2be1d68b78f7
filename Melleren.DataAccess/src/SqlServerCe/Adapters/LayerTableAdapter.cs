/*
 * Configures a SqlCeDataAdapter to move one plant's Layer rows between the database and a DataSet
 * table named Layer. InitAdapter maps the unnamed result of Fill onto that table. It then builds
 * select, delete, insert and update commands, all on the adapter's Connection. Rows are scoped by
 * PlantGuid and identified within a plant by LayerKey. Update and delete find their record through
 * the key as it was last loaded, so a key edited in memory still reaches the stored record.
 */
namespace Melleren.DataAccess.SqlServerCe.Adapters {
    using System.Data;
    using System.Data.SqlServerCe;

    internal class LayerTableAdapter : TableAdapterBase {
        
        internal LayerTableAdapter(SqlCeConnection cnn)
            : base(cnn) {
        }
        
        protected override void InitAdapter(SqlCeDataAdapter adapter) {
			System.Data.Common.DataTableMapping tableMapping1 = new System.Data.Common.DataTableMapping();

            // Fill without a table name reads into a source table called Table, so this mapping
            // routes the result into the Layer table, keeping column names one to one.
            tableMapping1.SourceTable = "Table";
            tableMapping1.DataSetTable = "Layer";
            tableMapping1.ColumnMappings.Add("PlantGuid", "PlantGuid");
            tableMapping1.ColumnMappings.Add("LayerKey", "LayerKey");
            tableMapping1.ColumnMappings.Add("Name", "Name");
            tableMapping1.ColumnMappings.Add("Description", "Description");
            tableMapping1.ColumnMappings.Add("LayerColor", "LayerColor");
            tableMapping1.ColumnMappings.Add("Stamp", "Stamp");

            adapter.TableMappings.Add(tableMapping1);
			adapter.SelectCommand = new SqlCeCommand();
			adapter.SelectCommand.Connection = this.Connection;
			// PlantGuid is only a filter and is not returned, so Fill writes no PlantGuid into
			// rows. The caller must set @PlantGuid's Value before Fill, because a select
			// parameter's source column and version are used only when the adapter updates.
			adapter.SelectCommand.CommandText = "SELECT LayerKey, Name, Description, LayerColor, Stamp FROM Layer WHERE PlantGuid" +
				" = @PlantGuid";
			adapter.SelectCommand.CommandType = CommandType.Text;
			adapter.SelectCommand.Parameters.Add(
				new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Original, null));
			adapter.DeleteCommand = new SqlCeCommand();
			adapter.DeleteCommand.Connection = this.Connection;
			// A deleted row has no current version, which is why both delete parameters read the
			// Original version. The original LayerKey also means a row that is renamed and then
			// deleted removes the stored record.
			adapter.DeleteCommand.CommandText = 
				"DELETE FROM [Layer] WHERE (([PlantGuid] = @PlantGuid) AND ([LayerKey] = @Origi" +
				"nal_LayerKey))";
			adapter.DeleteCommand.CommandType = CommandType.Text;
			adapter.DeleteCommand.Parameters.Add(
				new SqlCeParameter(
					"@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), 
					"PlantGuid", DataRowVersion.Original, null));
			adapter.DeleteCommand.Parameters.Add(
				new SqlCeParameter(
					"@Original_LayerKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), 
					"LayerKey", DataRowVersion.Original, null));
			adapter.InsertCommand = new SqlCeCommand();
			adapter.InsertCommand.Connection = this.Connection;
			// Stamp is mapped and read, but neither insert nor update writes it.
			adapter.InsertCommand.CommandText = 
				"INSERT INTO [Layer] ([PlantGuid], [LayerKey], [Name], [Description], [LayerCo" +
				"lor]) VALUES (@PlantGuid, @LayerKey, @Name, @Description, @LayerColor)";
			adapter.InsertCommand.CommandType = CommandType.Text;
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@LayerKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LayerKey", DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@Description", SqlDbType.NText, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@LayerColor", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LayerColor", DataRowVersion.Current, null));
			adapter.UpdateCommand = new SqlCeCommand();
			adapter.UpdateCommand.Connection = this.Connection;
			// Worked case: a row loaded with LayerKey A and edited to B sends SET LayerKey = B
			// WHERE LayerKey = A. PlantGuid, however, is matched by its current value, so it has
			// to equal the stored one for any record to be hit. When no record matches,
			// DataAdapter.Update reports a concurrency violation for that row.
			adapter.UpdateCommand.CommandText = 
				"UPDATE [Layer] SET [PlantGuid] = @PlantGuid, [LayerKey] = @LayerKey, [Name] =" +
				" @Name, [Description] = @Description, [LayerColor] = @LayerColor WHERE (([PlantG" +
				"uid] = @PlantGuid) AND ([LayerKey] = @Original_LayerKey))";
			adapter.UpdateCommand.CommandType = CommandType.Text;
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@LayerKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LayerKey", DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@Description", SqlDbType.NText, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@LayerColor", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LayerColor", DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter(
					"@Original_LayerKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), 
					"LayerKey", DataRowVersion.Original, null));
		}
	}
}
