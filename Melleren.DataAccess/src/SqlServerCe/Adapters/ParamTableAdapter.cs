/*
 * Prepares a SqlCeDataAdapter to move rows between the Param table of a SQL Server Compact
 * database and a DataSet table named Param, restricted to one plant. InitAdapter receives the
 * adapter, maps the fetched result onto the Param DataTable column by column, and attaches select,
 * delete, insert and update commands bound to the Connection held by the base class. Rows are
 * keyed by PlantGuid and ParamKey; update and delete find a row by the key it had when loaded,
 * while insert and update write the row's current values.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;

namespace Melleren.DataAccess.SqlServerCe.Adapters
{
    internal class ParamTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The connection goes to the base class; the commands built below reach it through the
        /// inherited Connection property.
        /// </summary>
        internal ParamTableAdapter(SqlCeConnection cnn) : base(cnn) { }

        /// <summary>
        /// Each SqlCeParameter below uses the full constructor: name, type, size 0, input
        /// direction, a nullable flag, precision and scale 0, the source column, the row version to
        /// read, and a null starting value; when saving, the adapter fills each value from that
        /// column of the changed row.
        /// </summary>
        protected override void InitAdapter(SqlCeDataAdapter adapter)
        {
            DataTableMapping tableMapping = new DataTableMapping();
            // "Table" is the name a data adapter gives the result set it fills by default, so this
            // mapping sends the selected rows into the DataSet table Param; every mapping keeps
            // the database column name unchanged.
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "Param";
            tableMapping.ColumnMappings.Add("PlantGuid", "PlantGuid");
            tableMapping.ColumnMappings.Add("ParamKey", "ParamKey");
            tableMapping.ColumnMappings.Add("ParamGroupKey", "ParamGroupKey");
            tableMapping.ColumnMappings.Add("IsSystem", "IsSystem");
            tableMapping.ColumnMappings.Add("IsActive", "IsActive");
            tableMapping.ColumnMappings.Add("Position", "Position");
            tableMapping.ColumnMappings.Add("Name", "Name");
            tableMapping.ColumnMappings.Add("DefaultValue", "DefaultValue");
            tableMapping.ColumnMappings.Add("ParamType", "ParamType");
            tableMapping.ColumnMappings.Add("ParamUnit", "ParamUnit");
            tableMapping.ColumnMappings.Add("IsMandatory", "IsMandatory");
            tableMapping.ColumnMappings.Add("IsSelection", "IsSelection");
            tableMapping.ColumnMappings.Add("SelectionList", "SelectionList");
            tableMapping.ColumnMappings.Add("MinValue", "MinValue");
            tableMapping.ColumnMappings.Add("MaxValue", "MaxValue");
            tableMapping.ColumnMappings.Add("Expression", "Expression");
            tableMapping.ColumnMappings.Add("AutoZero", "AutoZero");
            tableMapping.ColumnMappings.Add("IsOpState", "IsOpState");
            tableMapping.ColumnMappings.Add("FormatString", "FormatString");
            tableMapping.ColumnMappings.Add("ColCaption", "ColCaption");
            tableMapping.ColumnMappings.Add("Aggregates", "Aggregates");
            tableMapping.ColumnMappings.Add("Description", "Description");
            tableMapping.ColumnMappings.Add("Stamp", "Stamp");
            adapter.TableMappings.Add(tableMapping);
            adapter.SelectCommand = new SqlCeCommand();
            adapter.SelectCommand.Connection = Connection;
            // The select lists 22 columns, every mapped column except PlantGuid, which appears
            // only in the WHERE clause. Stamp is read here but left out of both insert and update,
            // so changes to it in the DataTable are not written.
            adapter.SelectCommand.CommandText = "SELECT ParamKey, ParamGroupKey, IsSystem, IsActive, Position, Name, DefaultValue, ParamType, ParamUnit, IsMandatory, IsSelection, SelectionList, MinValue, MaxValue, Expression, AutoZero, IsOpState, FormatString, ColCaption, Aggregates, Description, Stamp FROM Param WHERE PlantGuid = @PlantGuid";
            adapter.SelectCommand.CommandType = CommandType.Text;
            // The value starts as null and must be set to the plant's Guid before Fill; the source
            // column and Original version only matter when the adapter takes values from rows.
            adapter.SelectCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, 0, 0, "PlantGuid", DataRowVersion.Original, null));

            adapter.DeleteCommand = new SqlCeCommand();
            adapter.DeleteCommand.Connection = Connection;
            // Only PlantGuid and ParamKey are compared, so the delete removes the stored row
            // whatever its other columns, Stamp included, now hold.
            adapter.DeleteCommand.CommandText = "DELETE FROM [Param] WHERE (([PlantGuid] = @PlantGuid) AND ([ParamKey] = @Original_ParamKey))";
            adapter.DeleteCommand.CommandType = CommandType.Text;
            adapter.DeleteCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, 0, 0, "PlantGuid", DataRowVersion.Original, null));
            // Both delete parameters read the Original version, so a key edited before deletion
            // still targets the loaded key: loaded "P1", edited to "P2", deleted, gives WHERE
            // [ParamKey] = 'P1'.
            adapter.DeleteCommand.Parameters.Add(new SqlCeParameter("@Original_ParamKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "ParamKey", DataRowVersion.Original, null));
            
            adapter.InsertCommand = new SqlCeCommand();
            adapter.InsertCommand.Connection = Connection;
            // Writes 22 columns, all mapped ones except Stamp; the column list, the VALUES list
            // and the Parameters added below follow the same order.
            adapter.InsertCommand.CommandText = @"INSERT INTO [Param] ([PlantGuid], [ParamKey], [ParamGroupKey], [IsSystem], [IsActive], [Position], [Name], [DefaultValue], [ParamType], [ParamUnit], [IsMandatory], [IsSelection], [SelectionList], [MinValue], [MaxValue], [Expression], [AutoZero], [IsOpState], [FormatString], [ColCaption], [Aggregates], [Description]) VALUES (@PlantGuid, @ParamKey, @ParamGroupKey, @IsSystem, @IsActive, @Position, @Name, @DefaultValue, @ParamType, @ParamUnit, @IsMandatory, @IsSelection, @SelectionList, @MinValue, @MaxValue, @Expression, @AutoZero, @IsOpState, @FormatString, @ColCaption, @Aggregates, @Description)";
            adapter.InsertCommand.CommandType = CommandType.Text;
            // Insert parameters read the Current version, the only version an added row has.
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, 0, 0, "PlantGuid", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@ParamKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "ParamKey", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@ParamGroupKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "ParamGroupKey", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@IsSystem", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, "IsSystem", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@IsActive", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, "IsActive", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@Position", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "Position", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "Name", DataRowVersion.Current, null));
            // From here the nullable flag is true for DefaultValue, ParamType, ParamUnit,
            // SelectionList, MinValue, MaxValue, Expression, FormatString, ColCaption, Aggregates
            // and Description, and false for PlantGuid, ParamKey, ParamGroupKey, Position, Name
            // and every Bit column.
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@DefaultValue", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, 0, 0, "DefaultValue", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@ParamType", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, 0, 0, "ParamType", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@ParamUnit", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, 0, 0, "ParamUnit", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@IsMandatory", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, "IsMandatory", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@IsSelection", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, "IsSelection", DataRowVersion.Current, null));
            // SelectionList, Expression and Description go as NText, the long-text type; the other
            // string columns go as NVarChar.
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@SelectionList", SqlDbType.NText, 0, ParameterDirection.Input, true, 0, 0, "SelectionList", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@MinValue", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, 0, 0, "MinValue", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@MaxValue", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, 0, 0, "MaxValue", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@Expression", SqlDbType.NText, 0, ParameterDirection.Input, true, 0, 0, "Expression", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@AutoZero", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, "AutoZero", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@IsOpState", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, "IsOpState", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@FormatString", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, 0, 0, "FormatString", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@ColCaption", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, 0, 0, "ColCaption", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@Aggregates", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, 0, 0, "Aggregates", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@Description", SqlDbType.NText, 0, ParameterDirection.Input, true, 0, 0, "Description", DataRowVersion.Current, null));

            adapter.UpdateCommand = new SqlCeCommand();
            adapter.UpdateCommand.Connection = Connection;
            // Every column the insert writes is rewritten here, keys included, while WHERE matches
            // the key as loaded: a row loaded as "P1" and renamed to "P2" runs SET [ParamKey] =
            // 'P2' WHERE [ParamKey] = 'P1'. No other column is compared.
            adapter.UpdateCommand.CommandText = @"UPDATE [Param] SET [PlantGuid] = @PlantGuid, [ParamKey] = @ParamKey, [ParamGroupKey] = @ParamGroupKey, [IsSystem] = @IsSystem, [IsActive] = @IsActive, [Position] = @Position, [Name] = @Name, [DefaultValue] = @DefaultValue, [ParamType] = @ParamType, [ParamUnit] = @ParamUnit, [IsMandatory] = @IsMandatory, [IsSelection] = @IsSelection, [SelectionList] = @SelectionList, [MinValue] = @MinValue, [MaxValue] = @MaxValue, [Expression] = @Expression, [AutoZero] = @AutoZero, [IsOpState] = @IsOpState, [FormatString] = @FormatString, [ColCaption] = @ColCaption, [Aggregates] = @Aggregates, [Description] = @Description WHERE (([PlantGuid] = @PlantGuid) AND ([ParamKey] = @Original_ParamKey))";
            adapter.UpdateCommand.CommandType = CommandType.Text;
            // @PlantGuid appears in both SET and WHERE and reads the Current version, so both
            // places use the row's present PlantGuid.
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, 0, 0, "PlantGuid", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@ParamKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "ParamKey", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@ParamGroupKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "ParamGroupKey", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@IsSystem", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, "IsSystem", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@IsActive", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, "IsActive", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Position", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "Position", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "Name", DataRowVersion.Current, null));
            // Types and nullable flags match the insert parameters one for one, so a change to a
            // column's type or nullability has to be made in both lists.
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@DefaultValue", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, 0, 0, "DefaultValue", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@ParamType", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, 0, 0, "ParamType", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@ParamUnit", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, 0, 0, "ParamUnit", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@IsMandatory", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, "IsMandatory", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@IsSelection", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, "IsSelection", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@SelectionList", SqlDbType.NText, 0, ParameterDirection.Input, true, 0, 0, "SelectionList", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@MinValue", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, 0, 0, "MinValue", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@MaxValue", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, 0, 0, "MaxValue", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Expression", SqlDbType.NText, 0, ParameterDirection.Input, true, 0, 0, "Expression", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@AutoZero", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, "AutoZero", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@IsOpState", SqlDbType.Bit, 0, ParameterDirection.Input, false, 0, 0, "IsOpState", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@FormatString", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, 0, 0, "FormatString", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@ColCaption", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, 0, 0, "ColCaption", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Aggregates", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, 0, 0, "Aggregates", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Description", SqlDbType.NText, 0, ParameterDirection.Input, true, 0, 0, "Description", DataRowVersion.Current, null));
            // The only parameter reading the Original version; it shares ParamKey as source column
            // with @ParamKey, which reads Current, and that pair lets a renamed key still find its
            // stored row.
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Original_ParamKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "ParamKey", DataRowVersion.Original, null));

        }
    }
}
