/*
 * Configures a SqlCeDataAdapter for one plant's Report table, whose rows carry naming and
 * classification fields, template columns, binary Settings and LastExecution. InitAdapter builds
 * the mapping and the four commands on the adapter's Connection. Fill returns every column but
 * TemplateData and PlantGuid, and insert writes every column except Stamp. Update writes back the
 * same columns as insert, keeping the stored TemplateData while the row never held one. Delete and
 * update find a record by PlantGuid and the ReportKey as last loaded.
 */
namespace Melleren.DataAccess.SqlServerCe.Adapters {
    using System;
    using System.Data;
    using System.Data.SqlServerCe;

    internal class ReportTableAdapter : TableAdapterBase {
        
        internal ReportTableAdapter(SqlCeConnection cnn)
            : base(cnn) {
        }
        
        protected override void InitAdapter(SqlCeDataAdapter adapter) {
			System.Data.Common.DataTableMapping tableMapping1 = new System.Data.Common.DataTableMapping();

            // Fill's default source table, Table, is routed to Report. TemplateData stays mapped
            // even though the select omits it, so the insert and update parameters that read that
            // column still find it in the table.
            tableMapping1.SourceTable = "Table";
            tableMapping1.DataSetTable = "Report";
            tableMapping1.ColumnMappings.Add("PlantGuid", "PlantGuid");
            tableMapping1.ColumnMappings.Add("ReportKey", "ReportKey");
            tableMapping1.ColumnMappings.Add("Name", "Name");
            tableMapping1.ColumnMappings.Add("IsSystem", "IsSystem");
            tableMapping1.ColumnMappings.Add("Category", "Category");
            tableMapping1.ColumnMappings.Add("ReportClass", "ReportClass");
            tableMapping1.ColumnMappings.Add("TemplateSource", "TemplateSource");
            tableMapping1.ColumnMappings.Add("TemplateData", "TemplateData");
            tableMapping1.ColumnMappings.Add("TemplateFile", "TemplateFile");
            tableMapping1.ColumnMappings.Add("Settings", "Settings");
            tableMapping1.ColumnMappings.Add("Description", "Description");
            tableMapping1.ColumnMappings.Add("LastExecution", "LastExecution");
            tableMapping1.ColumnMappings.Add("Stamp", "Stamp");

            adapter.TableMappings.Add(tableMapping1);
			adapter.SelectCommand = new SqlCeCommand();
			adapter.SelectCommand.Connection = this.Connection;
			// TemplateData is not selected, so filled rows leave it empty until it is loaded on its
			// own; update keeps the stored value while a row's TemplateData stays empty.
			adapter.SelectCommand.CommandText = 
                "SELECT ReportKey, Name, IsSystem, Category, ReportClass, TemplateSource, TemplateFile, Settings, Description, LastExecution, Stamp FROM Report WHERE PlantGuid = @PlantGuid";
			adapter.SelectCommand.CommandType = CommandType.Text;
			// @PlantGuid filters the select and must carry a value before Fill. Because PlantGuid
			// is not returned, filled rows get no PlantGuid from this query.
			adapter.SelectCommand.Parameters.Add(
				new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Original, null));
			adapter.DeleteCommand = new SqlCeCommand();
			adapter.DeleteCommand.Connection = this.Connection;
			// Delete reads only Original values, the sole version a deleted row keeps, so a report
			// whose key was edited before deletion is removed under its stored ReportKey.
			adapter.DeleteCommand.CommandText = 
				"DELETE FROM [Report] WHERE (([PlantGuid] = @PlantGuid) AND ([ReportKey] = @Ori" +
				"ginal_ReportKey))";
			adapter.DeleteCommand.CommandType = CommandType.Text;
			adapter.DeleteCommand.Parameters.Add(
				new SqlCeParameter(
					"@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), 
					"PlantGuid", DataRowVersion.Original, null));
			adapter.DeleteCommand.Parameters.Add(
				new SqlCeParameter(
					"@Original_ReportKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), 
					"ReportKey", DataRowVersion.Original, null));
			adapter.InsertCommand = new SqlCeCommand();
			adapter.InsertCommand.Connection = this.Connection;
			// Stamp is the only mapped column left out; every other value, TemplateData included,
			// comes from the row's current version.
			adapter.InsertCommand.CommandText = 
                "INSERT INTO [Report] ([PlantGuid], [ReportKey], [Name], [IsSystem], [Category], [ReportClass], [TemplateSource], [TemplateData], [TemplateFile], [Settings], [Description], [LastExecution]) VALUES (@PlantGuid, @ReportKey, @Name, @IsSystem, @Category, @ReportClass, @TemplateSource, @TemplateData, @TemplateFile, @Settings, @Description, @LastExecution)";
			adapter.InsertCommand.CommandType = CommandType.Text;
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@ReportKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ReportKey", DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@IsSystem", SqlDbType.Bit, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "IsSystem", DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@Category", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Category", DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@ReportClass", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ReportClass", DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@TemplateSource", SqlDbType.NChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "TemplateSource", DataRowVersion.Current, null));
			// Insert has no CASE around TemplateData, so a new row holding DBNull there stores
			// NULL.
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@TemplateData", SqlDbType.Image, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "TemplateData", DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@TemplateFile", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "TemplateFile", DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@Settings", SqlDbType.Image, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Settings", DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@Description", SqlDbType.NText, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Current, null));
			adapter.InsertCommand.Parameters.Add(
				new SqlCeParameter("@LastExecution", SqlDbType.DateTime, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "LastExecution", DataRowVersion.Current, null));
			adapter.UpdateCommand = new SqlCeCommand();
			// Traced through the CASE on TemplateData: a filled row with DBNull in both versions
			// keeps the stored bytes; the same row given new bytes has a non-null current value
			// and writes them; a row whose loaded bytes are set to DBNull has a non-null original
			// and writes NULL.
			adapter.UpdateCommand.Connection = this.Connection;
			// Rewrites every column from the current row, TemplateData unless it was never loaded,
			// and may change ReportKey while matching on the original key.
			adapter.UpdateCommand.CommandText = 
                "UPDATE [Report] SET [PlantGuid] = @PlantGuid, [ReportKey] = @ReportKey, [Name] = @Name, [IsSystem] = @IsSystem, [Category] = @Category, [ReportClass] = @ReportClass, [TemplateSource] = @TemplateSource, [TemplateData] = CASE WHEN @TemplateData IS NULL AND @Original_TemplateData IS NULL THEN [TemplateData] ELSE @TemplateData END, [TemplateFile] = @TemplateFile, [Settings] = @Settings, [Description] = @Description, [LastExecution] = @LastExecution WHERE (([PlantGuid] = @PlantGuid) AND ([ReportKey] = @Original_ReportKey))";
			adapter.UpdateCommand.CommandType = CommandType.Text;
			// @PlantGuid fills both the SET and the WHERE from the current version, so the row's
			// PlantGuid has to equal the stored one. If no record matches, DataAdapter.Update
			// reports a concurrency violation for that row.
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@ReportKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ReportKey", DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@IsSystem", SqlDbType.Bit, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "IsSystem", DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@Category", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Category", DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@ReportClass", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ReportClass", DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@TemplateSource", SqlDbType.NChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "TemplateSource", DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@TemplateData", SqlDbType.Image, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "TemplateData", DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@TemplateFile", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "TemplateFile", DataRowVersion.Current, null));
			// Settings has no guard like TemplateData's and is rewritten from the row on each
			// update. Because the select returns it, a filled row already holds the stored value,
			// and DBNull here clears it.
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@Settings", SqlDbType.Image, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Settings", DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@Description", SqlDbType.NText, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Current, null));
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter("@LastExecution", SqlDbType.DateTime, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "LastExecution", DataRowVersion.Current, null));
			// Worked case: a report loaded as R1 and renamed R2 sends SET ReportKey = R2 WHERE
			// ReportKey = R1, because this parameter reads ReportKey's Original version.
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter(
					"@Original_ReportKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), 
					"ReportKey", DataRowVersion.Original, null));
			// Empty before and now means the template was never loaded into the row, so the
			// stored one is kept; a template removed from a loaded row is still cleared.
			adapter.UpdateCommand.Parameters.Add(
				new SqlCeParameter(
					"@Original_TemplateData", SqlDbType.Image, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), 
					"TemplateData", DataRowVersion.Original, null));
		}
	}
}
