/*
 * Builds the SqlCeDataAdapter that loads and saves the Property rows of one plant. The SELECT
 * reads every property whose PlantGuid equals a caller-supplied @PlantGuid, and a table mapping
 * sends that result into the DataSet table named Property. When the adapter's Update runs, added
 * rows go through the INSERT, modified rows through the UPDATE and deleted rows through the
 * DELETE. Each of those fills its parameters from the row's columns. A stored row is identified by
 * PlantGuid together with PropertyId, and the id is taken from the row's original version, so an
 * edited id still finds the stored row.
 */
using System.Data.SqlServerCe;
using System.Data;

namespace Melleren.DataAccess.SqlServerCe.Adapters
{
    /// <summary>
    /// Only a constructor and the InitAdapter override are defined here; the Connection every
    /// command is bound to comes from TableAdapterBase.
    /// </summary>
    class PropertyTableAdapter:TableAdapterBase
    {
        /// <summary>
        /// Hands the SQL Server CE connection straight to TableAdapterBase and does no other work;
        /// the commands are attached in InitAdapter.
        /// </summary>
        internal PropertyTableAdapter(SqlCeConnection cnn)
            :base(cnn)
        {
        }

        /// <summary>
        /// Replaces all four of the adapter's commands and adds one table mapping. Every command is
        /// bound to the same inherited Connection, so loading and saving run against one database.
        /// </summary>
        protected override void InitAdapter(SqlCeDataAdapter adapter)
        {
            adapter.DeleteCommand = new System.Data.SqlServerCe.SqlCeCommand();
            // Removes only the stored row keyed by plant and original property id. If no row
            // matches, the statement affects zero rows, and DbDataAdapter.Update treats that as a
            // concurrency violation instead of a silent success.
            adapter.DeleteCommand.CommandText = @"DELETE FROM [Property] WHERE (([PlantGuid] = @PlantGuid) AND ([PropertyId] = @Original_PropertyId))";
            adapter.DeleteCommand.CommandType = System.Data.CommandType.Text;
            adapter.DeleteCommand.Connection = Connection;
            // Both delete parameters read DataRowVersion.Original because a deleted DataRow has no
            // current version to read from. The constructor arguments are: name, SQL type, size 0,
            // input direction, nullable flag, precision 0, scale 0, source column, row version,
            // and an initial value of null.
            adapter.DeleteCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid",
                System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, 0, 0,
                "PlantGuid", System.Data.DataRowVersion.Original, null));
            // The id is bound as @Original_PropertyId so it matches the name used in the WHERE
            // clause above.
            adapter.DeleteCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_PropertyId",
                System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "PropertyId",
                System.Data.DataRowVersion.Original, null));
            adapter.InsertCommand = new System.Data.SqlServerCe.SqlCeCommand();
            // Writes all nineteen columns except Stamp. Stamp is absent here and from the UPDATE,
            // so this adapter never sets its stored value.
            adapter.InsertCommand.CommandText = "INSERT INTO [Property] ([PlantGuid], [PropertyId], [PropertyKey], [ComponentId], [PropPlantGuid], [IsSystem], [IsReadOnly], [IsHidden], [Pos], [Name], [PropValue], [PropType], [PropUnit], [IsMandatory], [IsSelection], [SelectionList], [MinValue], [MaxValue], [Description]) VALUES (@PlantGuid, @PropertyId, @PropertyKey, @ComponentId, @PropPlantGuid, @IsSystem, @IsReadOnly, @IsHidden, @Pos, @Name, @PropValue, @PropType, @PropUnit, @IsMandatory, @IsSelection, @SelectionList, @MinValue, @MaxValue, @Description)";
            adapter.InsertCommand.CommandType = System.Data.CommandType.Text;
            adapter.InsertCommand.Connection = Connection;
            // Insert parameters all read DataRowVersion.Current, because an added row has only its
            // new values.
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, 0, 0, "PlantGuid", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PropertyId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "PropertyId", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PropertyKey", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "PropertyKey", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@ComponentId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ComponentId", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PropPlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, 0, 0, "PropPlantGuid", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@IsSystem", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IsSystem", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@IsReadOnly", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IsReadOnly", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@IsHidden", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IsHidden", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Pos", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "Pos", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Name", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "Name", System.Data.DataRowVersion.Current, null));
            // PropValue is one of six parameters flagged nullable, together with PropUnit,
            // SelectionList, MinValue, MaxValue and Description; every other parameter is flagged
            // not nullable.
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PropValue", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, 0, 0, "PropValue", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PropType", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "PropType", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PropUnit", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, 0, 0, "PropUnit", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@IsMandatory", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IsMandatory", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@IsSelection", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IsSelection", System.Data.DataRowVersion.Current, null));
            // SelectionList and Description are bound as NText, SQL Server CE's long text type,
            // while the other text columns use NVarChar.
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@SelectionList", System.Data.SqlDbType.NText, 0, System.Data.ParameterDirection.Input, true, 0, 0, "SelectionList", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@MinValue", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, 0, 0, "MinValue", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@MaxValue", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, 0, 0, "MaxValue", System.Data.DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Description", System.Data.SqlDbType.NText, 0, System.Data.ParameterDirection.Input, true, 0, 0, "Description", System.Data.DataRowVersion.Current, null));
            adapter.SelectCommand = new System.Data.SqlServerCe.SqlCeCommand();
            // Filters on PlantGuid but does not return it, and returns Stamp even though neither
            // INSERT nor UPDATE writes it.
            adapter.SelectCommand.CommandText = @"SELECT PropertyId, PropertyKey, ComponentId, PropPlantGuid, IsSystem, IsReadOnly, IsHidden, Pos, Name, PropValue, PropType, PropUnit, IsMandatory, IsSelection, SelectionList, MinValue, MaxValue, Description, Stamp FROM Property WHERE PlantGuid = @PlantGuid";
            adapter.SelectCommand.CommandType = System.Data.CommandType.Text;
            adapter.SelectCommand.Connection = Connection;
            // The source column and row version of this parameter play no part in Fill. It is
            // created with a null value, so the wanted plant's Guid has to be put into its Value
            // before the adapter fills.
            adapter.SelectCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", 
                System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, 0, 0, "PlantGuid", 
                System.Data.DataRowVersion.Original, null));
            adapter.UpdateCommand = new System.Data.SqlServerCe.SqlCeCommand();
            // Rewrites every column except Stamp, including both key columns. The single
            // @PlantGuid parameter serves both the SET list and the WHERE clause, so the target
            // row is found by the current PlantGuid and the original PropertyId. Example: editing
            // PropertyId from 5 to 7 sends @PropertyId 7 and @Original_PropertyId 5, which updates
            // the stored row that had id 5. A match of zero rows is reported by Update as a
            // concurrency violation.
            adapter.UpdateCommand.CommandText = @"UPDATE [Property] SET [PlantGuid] = @PlantGuid, [PropertyId] = @PropertyId, [PropertyKey] = @PropertyKey, [ComponentId] = @ComponentId, [PropPlantGuid] = @PropPlantGuid, [IsSystem] = @IsSystem, [IsReadOnly] = @IsReadOnly, [IsHidden] = @IsHidden, [Pos] = @Pos, [Name] = @Name, [PropValue] = @PropValue, [PropType] = @PropType, [PropUnit] = @PropUnit, [IsMandatory] = @IsMandatory, [IsSelection] = @IsSelection, [SelectionList] = @SelectionList, [MinValue] = @MinValue, [MaxValue] = @MaxValue, [Description] = @Description WHERE (([PlantGuid] = @PlantGuid) AND ([PropertyId] = @Original_PropertyId))";
            adapter.UpdateCommand.CommandType = System.Data.CommandType.Text;
            adapter.UpdateCommand.Connection = Connection;
            // All update parameters except the last read the Current version, supplying the new
            // values for the SET list.
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, 0, 0, "PlantGuid", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PropertyId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "PropertyId", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PropertyKey", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "PropertyKey", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@ComponentId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ComponentId", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PropPlantGuid", System.Data.SqlDbType.UniqueIdentifier, 0, System.Data.ParameterDirection.Input, false, 0, 0, "PropPlantGuid", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@IsSystem", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IsSystem", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@IsReadOnly", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IsReadOnly", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@IsHidden", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IsHidden", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Pos", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "Pos", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Name", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "Name", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PropValue", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, 0, 0, "PropValue", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PropType", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "PropType", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@PropUnit", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, 0, 0, "PropUnit", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@IsMandatory", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IsMandatory", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@IsSelection", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IsSelection", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@SelectionList", System.Data.SqlDbType.NText, 0, System.Data.ParameterDirection.Input, true, 0, 0, "SelectionList", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@MinValue", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, 0, 0, "MinValue", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@MaxValue", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, 0, 0, "MaxValue", System.Data.DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Description", System.Data.SqlDbType.NText, 0, System.Data.ParameterDirection.Input, true, 0, 0, "Description", System.Data.DataRowVersion.Current, null));
            // This is the only update parameter that reads DataRowVersion.Original. It supplies
            // the id the row had when it was loaded or when its changes were last accepted.
            adapter.UpdateCommand.Parameters.Add(new System.Data.SqlServerCe.SqlCeParameter("@Original_PropertyId", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "PropertyId", System.Data.DataRowVersion.Original, null));
            // Maps the default source table name Table onto the DataSet table Property, so that
            // filling through this adapter loads into that table.
            System.Data.Common.DataTableMapping tableMapping3 = new System.Data.Common.DataTableMapping();
            // Table is the name DataAdapter gives the first result set when no other source table
            // name is passed.
            tableMapping3.SourceTable = "Table";
            tableMapping3.DataSetTable = "Property";
            // Every column maps to a column of the same name. PlantGuid is mapped here even though
            // the SELECT does not return it.
            tableMapping3.ColumnMappings.Add("PlantGuid", "PlantGuid");
            tableMapping3.ColumnMappings.Add("PropertyId", "PropertyId");
            tableMapping3.ColumnMappings.Add("PropertyKey", "PropertyKey");
            tableMapping3.ColumnMappings.Add("ComponentId", "ComponentId");
            tableMapping3.ColumnMappings.Add("PropPlantGuid", "PropPlantGuid");
            tableMapping3.ColumnMappings.Add("IsSystem", "IsSystem");
            tableMapping3.ColumnMappings.Add("IsReadOnly", "IsReadOnly");
            tableMapping3.ColumnMappings.Add("IsHidden", "IsHidden");
            tableMapping3.ColumnMappings.Add("Pos", "Pos");
            tableMapping3.ColumnMappings.Add("Name", "Name");
            tableMapping3.ColumnMappings.Add("PropValue", "PropValue");
            tableMapping3.ColumnMappings.Add("PropType", "PropType");
            tableMapping3.ColumnMappings.Add("PropUnit", "PropUnit");
            tableMapping3.ColumnMappings.Add("IsMandatory", "IsMandatory");
            tableMapping3.ColumnMappings.Add("IsSelection", "IsSelection");
            tableMapping3.ColumnMappings.Add("SelectionList", "SelectionList");
            tableMapping3.ColumnMappings.Add("MinValue", "MinValue");
            tableMapping3.ColumnMappings.Add("MaxValue", "MaxValue");
            tableMapping3.ColumnMappings.Add("Description", "Description");
            // Stamp is mapped so that filled rows receive it from the SELECT; nothing in this
            // adapter sends it back.
            tableMapping3.ColumnMappings.Add("Stamp", "Stamp");
            // Without this mapping, a Fill into a DataSet would put the rows into a table named
            // Table instead of Property.
            adapter.TableMappings.Add(tableMapping3);

        }
    }
}
