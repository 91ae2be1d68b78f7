/*
 * Configures a SqlCeDataAdapter for one plant's Period table, where each row holds FirstDay and
 * LastDay under an integer PeriodId that the insert takes from the row. InitAdapter sets the table
 * mapping and the four commands on the adapter's Connection. Delete and update locate their record
 * by PlantGuid together with the PeriodId as last loaded.
 */
namespace Melleren.DataAccess.SqlServerCe.Adapters {
    using System;
    using System.Data;
    using System.Data.SqlServerCe;

    internal class PeriodTableAdapter : TableAdapterBase {
        
        internal PeriodTableAdapter(SqlCeConnection cnn)
            : base(cnn) {
        }
        
        protected override void InitAdapter(SqlCeDataAdapter adapter) {
			System.Data.Common.DataTableMapping tableMapping1 = new System.Data.Common.DataTableMapping();

            // The Fill result, named Table by default, lands in the Period table with unchanged
            // column names. Stamp is mapped for reading, and no command here writes it.
            tableMapping1.SourceTable = "Table";
            tableMapping1.DataSetTable = "Period";
            tableMapping1.ColumnMappings.Add("PlantGuid", "PlantGuid");
            tableMapping1.ColumnMappings.Add("PeriodId", "PeriodId");
            tableMapping1.ColumnMappings.Add("FirstDay", "FirstDay");
            tableMapping1.ColumnMappings.Add("LastDay", "LastDay");
            tableMapping1.ColumnMappings.Add("Stamp", "Stamp");

            adapter.TableMappings.Add(tableMapping1);
			adapter.SelectCommand = new SqlCeCommand();
			adapter.SelectCommand.Connection = this.Connection;
			// Only PeriodId, the two days and Stamp come back, so @PlantGuid must be given a value
			// before Fill. Its source column matters only during updates.
			adapter.SelectCommand.CommandText = "SELECT PeriodId, FirstDay, LastDay, Stamp FROM Period WHERE PlantGuid = @PlantGuid";
			adapter.SelectCommand.CommandType = CommandType.Text;
			adapter.SelectCommand.Parameters.Add(
				new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Original, null));
			adapter.DeleteCommand = new SqlCeCommand();
			adapter.DeleteCommand.Connection = this.Connection;
			// Both parameters read the Original version, the only one a deleted row still has, so
			// a period that is renumbered and then deleted is found under its stored PeriodId.
			adapter.DeleteCommand.CommandText = "DELETE FROM [Period] WHERE (([PlantGuid] = @PlantGuid) AND ([PeriodId] = @Original_PeriodId))";
			adapter.DeleteCommand.CommandType = CommandType.Text;
			adapter.DeleteCommand.Parameters.Add(
				new SqlCeParameter(
					"@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), 
					"PlantGuid", DataRowVersion.Original, null));
			adapter.DeleteCommand.Parameters.Add(
				new SqlCeParameter(
					"@Original_PeriodId", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), 
					"PeriodId", DataRowVersion.Original, null));
			adapter.InsertCommand = new SqlCeCommand();
			adapter.InsertCommand.Connection = this.Connection;
			// The insert writes PeriodId from the row, so the number the DataTable holds is the
			// number stored.
			adapter.InsertCommand.CommandText = 
				"INSERT INTO [Period] ([PlantGuid], [PeriodId], [FirstDay], [LastDay]) VALUES (@PlantGuid, @PeriodId, @Firs" +
				"tDay, @LastDay)";
			adapter.InsertCommand.CommandType = CommandType.Text;
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@PeriodId", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PeriodId", DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@FirstDay", SqlDbType.DateTime, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "FirstDay", DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@LastDay", SqlDbType.DateTime, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LastDay", DataRowVersion.Current, null));
			adapter.UpdateCommand = new SqlCeCommand();
			adapter.UpdateCommand.Connection = this.Connection;
			// Example: a period loaded as 3 and renumbered to 4 is updated with SET PeriodId = 4
			// WHERE PeriodId = 3. @PlantGuid serves both SET and WHERE from the current version,
			// so the row's PlantGuid must still equal the stored one, or no record matches and
			// Update reports a concurrency violation.
			adapter.UpdateCommand.CommandText = "UPDATE [Period] SET [PlantGuid] = @PlantGuid, [PeriodId] = @PeriodId, [FirstDay] " +
				"= @FirstDay, [LastDay] = @LastDay WHERE (([PlantGuid] = @PlantGuid) AND ([PeriodI" +
				"d] = @Original_PeriodId))";
			adapter.UpdateCommand.CommandType = CommandType.Text;
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@PeriodId", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PeriodId", DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@FirstDay", SqlDbType.DateTime, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "FirstDay", DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@LastDay", SqlDbType.DateTime, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LastDay", DataRowVersion.Current, null));
			// This is the one update parameter read from the Original version, which is what lets
			// PeriodId itself be changed.
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter(
					"@Original_PeriodId", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), 
					"PeriodId", DataRowVersion.Original, null));
		}
	}
}
