/*
 * Sets up a SQL Server Compact data adapter for the settings row of a plant: it loads rows by
 * their plant key into the "Plant" DataSet table and writes changes back. The insert and update
 * commands carry the selected period, the selected layer and a binary settings value, and all
 * three accept NULL. Stamp is read but never written. Delete and update compare no column other
 * than PlantGuid, so a write replaces whatever is stored for that plant, whoever changed it last.
 */
using System.Data.Common;

namespace Melleren.DataAccess.SqlServerCe.Adapters {

	internal class PlantTableAdapter : TableAdapterBase {

		internal PlantTableAdapter(System.Data.SqlServerCe.SqlCeConnection cnn) :
			base(cnn) {
		}

		/// <summary>
		/// Fills the adapter passed in with the mapping and the four commands, each bound to this
		/// adapter's connection.
		/// </summary>
		protected override void InitAdapter(System.Data.SqlServerCe.SqlCeDataAdapter adapter) {
			DataTableMapping tableMapping;
			tableMapping = new DataTableMapping();
			// Fill names its first result "Table" when no table name is given; this mapping sends
			// it to "Plant".
			tableMapping.SourceTable = "Table";
			tableMapping.DataSetTable = "Plant";
			tableMapping.ColumnMappings.Add("PlantGuid", "PlantGuid");
			tableMapping.ColumnMappings.Add("SelectedPeriod", "SelectedPeriod");
			tableMapping.ColumnMappings.Add("SelectedLayer", "SelectedLayer");
			tableMapping.ColumnMappings.Add("Settings", "Settings");
			tableMapping.ColumnMappings.Add("Stamp", "Stamp");
			adapter.TableMappings.Add(tableMapping);
			adapter.SelectCommand = new System.Data.SqlServerCe.SqlCeCommand();
			adapter.SelectCommand.Connection = this.Connection;
			// PlantGuid itself is returned here, so filled rows carry their key, and the delete
			// and update commands can bind it from the row. The caller still sets @PlantGuid's
			// Value before Fill, because the source column binding applies only during Update.
			adapter.SelectCommand.CommandText = @"SELECT PlantGuid, SelectedPeriod, SelectedLayer, Settings, Stamp FROM Plant WHERE PlantGuid = @PlantGuid";
			adapter.SelectCommand.CommandType = System.Data.CommandType.Text;
			adapter.SelectCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Original, null));
			adapter.DeleteCommand = new System.Data.SqlServerCe.SqlCeCommand();
			adapter.DeleteCommand.Connection = this.Connection;
			// The only condition is the original key, so every stored row with that PlantGuid is
			// removed, whatever its other values are.
			adapter.DeleteCommand.CommandText = "DELETE FROM [Plant] WHERE ([PlantGuid] = @PlantGuid)";
			adapter.DeleteCommand.CommandType = System.Data.CommandType.Text;
			adapter.DeleteCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Original, null));
			adapter.InsertCommand = new System.Data.SqlServerCe.SqlCeCommand();
			adapter.InsertCommand.Connection = this.Connection;
			// PlantGuid is written together with the three data columns; Stamp is not in the list.
			adapter.InsertCommand.CommandText = "INSERT INTO [Plant] ([PlantGuid], [SelectedPeriod], [SelectedLayer], [Settings])" +
				" VALUES (@PlantGuid, @SelectedPeriod, @SelectedLayer, @Settings)";
			adapter.InsertCommand.CommandType = System.Data.CommandType.Text;
			adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Current, null));
			// The true flag marks the parameter as nullable, so a DBNull in SelectedPeriod,
			// SelectedLayer or Settings is written as NULL.
			adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@SelectedPeriod", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "SelectedPeriod", System.Data.DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@SelectedLayer", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "SelectedLayer", System.Data.DataRowVersion.Current, null));
			// SqlDbType.Image carries Settings as raw bytes.
			adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Settings", System.Data.SqlDbType.Image, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Settings", System.Data.DataRowVersion.Current, null));
			adapter.UpdateCommand = new System.Data.SqlServerCe.SqlCeCommand();
			adapter.UpdateCommand.Connection = this.Connection;
			// PlantGuid is not in SET, so this command never changes a plant's key. The WHERE
			// clause binds the Current key, which equals the Original one as long as the row's
			// PlantGuid was not edited in memory.
			adapter.UpdateCommand.CommandText = @"UPDATE [Plant] SET [SelectedPeriod] = @SelectedPeriod, [SelectedLayer] = @SelectedLayer, [Settings] = @Settings WHERE ([PlantGuid] = @PlantGuid)";
			adapter.UpdateCommand.CommandType = System.Data.CommandType.Text;
			// This is the Current version, unlike in the delete command; an edited key would make
			// the update target the new key instead of the loaded row.
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", System.Data.DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@SelectedPeriod", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "SelectedPeriod", System.Data.DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@SelectedLayer", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "SelectedLayer", System.Data.DataRowVersion.Current, null));
			// This uses the same parameter set as the insert, minus nothing: all four columns are
			// bound from current row values.
			adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Settings", System.Data.SqlDbType.Image, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Settings", System.Data.DataRowVersion.Current, null));
		}
	}
}
