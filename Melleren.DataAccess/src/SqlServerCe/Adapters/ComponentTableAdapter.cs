/*
 * Sets up a SQL Server Compact data adapter that reads and writes the component rows of one plant.
 * The adapter's default result table is mapped onto the "Component" DataSet table. Every command
 * runs on the connection held by the base class. Stored rows are matched on the plant key plus the
 * component number, using original row values for matching and current values for new data.
 */
using System.Data.Common;

namespace Melleren.DataAccess.SqlServerCe.Adapters {

	internal class ComponentTableAdapter : TableAdapterBase {

		internal ComponentTableAdapter(System.Data.SqlServerCe.SqlCeConnection cnn) :
			base(cnn) {
		}

		/// <summary>
		/// Builds the mapping and all four commands on the adapter passed in, replacing any select,
		/// insert, update or delete command it already had.
		/// </summary>
		protected override void InitAdapter(System.Data.SqlServerCe.SqlCeDataAdapter adapter) {
			DataTableMapping tableMapping;
			tableMapping = new DataTableMapping();
			// "Table" is the name DbDataAdapter.Fill gives the first result set when no table name
			// is passed, so this mapping routes that result into the "Component" table.
			tableMapping.SourceTable = "Table";
			tableMapping.DataSetTable = "Component";
			tableMapping.ColumnMappings.Add("PlantGuid", "PlantGuid");
			tableMapping.ColumnMappings.Add("ComponentId", "ComponentId");
			// Stamp is mapped, so the select fills it, but none of the insert or update commands
			// below writes it.
			tableMapping.ColumnMappings.Add("Stamp", "Stamp");
			adapter.TableMappings.Add(tableMapping);
			adapter.SelectCommand = new System.Data.SqlServerCe.SqlCeCommand();
			adapter.SelectCommand.Connection = this.Connection;
			// Only Stamp and ComponentId come back, so the PlantGuid that the write commands bind
			// is taken from the DataSet row, not from this query. A parameter's source column is
			// used only during Update, so the caller sets @PlantGuid's Value before Fill.
			adapter.SelectCommand.CommandText = "SELECT Stamp, ComponentId FROM Component WHERE PlantGuid = @PlantGuid";
			adapter.SelectCommand.CommandType = System.Data.CommandType.Text;
			adapter.SelectCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Original, null));
			adapter.DeleteCommand = new System.Data.SqlServerCe.SqlCeCommand();
			adapter.DeleteCommand.Connection = this.Connection;
			// Uses the original component number, so a row whose id was edited in memory still
			// deletes the stored row it was loaded from.
			adapter.DeleteCommand.CommandText = "DELETE FROM [Component] WHERE (([PlantGuid] = @PlantGuid) AND ([ComponentId] = @O" +
				"riginal_ComponentId))";
			adapter.DeleteCommand.CommandType = System.Data.CommandType.Text;
			adapter.DeleteCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Original, null));
			// DataRowVersion.Original sends the value as of the last AcceptChanges, which Fill
			// runs by default. For a row changed from ComponentId 5 to 7, this sends 5.
			adapter.DeleteCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_ComponentId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ComponentId", System.Data.DataRowVersion.Original, null));
			adapter.InsertCommand = new System.Data.SqlServerCe.SqlCeCommand();
			adapter.InsertCommand.Connection = this.Connection;
			// Stamp is left out of the column list, so this command gives it no value.
			adapter.InsertCommand.CommandText = "INSERT INTO [Component] ([PlantGuid], [ComponentId]) VALUES (@PlantGuid, @Compone" +
				"ntId)";
			adapter.InsertCommand.CommandType = System.Data.CommandType.Text;
			adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@ComponentId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ComponentId", System.Data.DataRowVersion.Current, null));
			adapter.UpdateCommand = new System.Data.SqlServerCe.SqlCeCommand();
			adapter.UpdateCommand.Connection = this.Connection;
			// A single @PlantGuid parameter, bound to the Current version, serves both SET and
			// WHERE, so the stored row is found by the plant key as it stands now. The id is
			// matched on its original value: a row loaded as ComponentId 5 and edited to 7 runs
			// SET ComponentId = 7 WHERE ComponentId = 5.
			adapter.UpdateCommand.CommandText = @"UPDATE [Component] SET [PlantGuid] = @PlantGuid, [ComponentId] = @ComponentId WHERE (([PlantGuid] = @PlantGuid) AND ([ComponentId] = @Original_ComponentId))";
			adapter.UpdateCommand.CommandType = System.Data.CommandType.Text;
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@ComponentId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ComponentId", System.Data.DataRowVersion.Current, null));
			// This is a separate parameter on the same source column, so the old and new ids
			// travel side by side in one command.
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_ComponentId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ComponentId", System.Data.DataRowVersion.Original, null));
		}
	}
}
