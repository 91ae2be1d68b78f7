namespace Melleren.DataAccess.SqlServerCe.Adapters
{
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlServerCe;

    #region syntax and format for adding TableAdapter queries
    /// <example>
    ///   SELECT     FigureKey, ComponentId, LayerKey, IsCurrent, Name, FigureType, FigureUnit,
    ///         MinValue, MaxValue, Description, SourceCode, Stamp
    ///   FROM       Figure
    ///   WHERE      PlantGuid = @PlantGuid
    /// </example>
    /// <example>
    ///   DELETE FROM Figure
    ///         WHERE PlantGuid = @PlantGuid AND FigureKey = @Original_FigureKey
    /// </example>
    /// <example>
    ///   INSERT INTO Figure
    ///         (PlantGuid, ComponentId, FigureKey, LayerKey, IsCurrent, Name,
    ///          FigureType, FigureUnit, MinValue, MaxValue, Description, SourceCode)
    ///   VALUES (@PlantGuid, @ComponentId, @FigureKey, @LayerKey, @IsCurrent, @Name,
    ///           @FigureType, @FigureUnit, @MinValue, @MaxValue, @Description, @SourceCode)
    /// </example>
    /// <example>
    ///   UPDATE  Figure
    ///      SET  PlantGuid = @PlantGuid, ComponentId = @ComponentId, FigureKey = @FigureKey,
    ///           LayerKey = @LayerKey, IsCurrent = @IsCurrent, Name = @Name, FigureType = @FigureType,
    ///           FigureUnit = @FigureUnit, MinValue = @MinValue, MaxValue = @MaxValue,
    ///           Description = @Description, SourceCode = @SourceCode
    ///    WHERE  PlantGuid = @PlantGuid AND FigureKey = @Original_FigureKey
    /// </example>
    /// <example>
    ///   @PlantGuid uniqueidentifier 0 ParameterDirection.Input bool nullable=false, byte precision=0, byte scale=0, String sourceColumn = "PlantGuid", DataRowVersion version=DataRowVersion.Current, Object null
    /// </example>
    /// <example>
    ///   @ComponentId int 0 ParameterDirection.Input bool nullable=false, byte precision=0, byte scale=0, String sourceColumn = "ComponentId", DataRowVersion version=DataRowVersion.Current, Object null
    ///   @FigureKey nvarchar() 0 ParameterDirection.Input bool nullable=false, byte precision=0, byte scale=0, String sourceColumn = "FigureKey", DataRowVersion version=DataRowVersion.Current, Object null
    ///   @LayerKey nvarchar() 0 ParameterDirection.Input bool nullable=true, byte precision=0, byte scale=0, String sourceColumn = "LayerKey", DataRowVersion version=DataRowVersion.Current, Object null
    ///   @IsCurrent bit 0 ParameterDirection.Input bool nullable=false, byte precision=0, byte scale=0, String sourceColumn = "IsCurrent", DataRowVersion version=DataRowVersion.Current, Object null
    ///   @Name nvarchar() 0 ParameterDirection.Input bool nullable=false, byte precision=0, byte scale=0, String sourceColumn = "Name", DataRowVersion version=DataRowVersion.Current, Object null
    ///   @FigureType int 0 ParameterDirection.Input bool nullable=false, byte precision=0, byte scale=0, String sourceColumn = "FigureType", DataRowVersion version=DataRowVersion.Current, Object null
    ///   @FigureUnit nvarchar() 0 ParameterDirection.Input bool nullable=true, byte precision=0, byte scale=0, String sourceColumn = "FigureUnit", DataRowVersion version=DataRowVersion.Current, Object null
    ///   @MinValue float 0 ParameterDirection.Input bool nullable=true, byte precision=0, byte scale=0, String sourceColumn = "MinValue", DataRowVersion version=DataRowVersion.Current, Object null
    ///   @MaxValue float 0 ParameterDirection.Input bool nullable=true, byte precision=0, byte scale=0, String sourceColumn = "MaxValue", DataRowVersion version=DataRowVersion.Current, Object null
    ///   @Description ntext 0 ParameterDirection.Input bool nullable=true, byte precision=0, byte scale=0, String sourceColumn = "Description", DataRowVersion version=DataRowVersion.Current, Object null
    ///   @SourceCode ntext 0 ParameterDirection.Input bool nullable=true, byte precision=0, byte scale=0, String sourceColumn = "SourceCode", DataRowVersion version=DataRowVersion.Current, Object null
    /// </example>
    /// <example>
    ///   @Original_FigureKey nvarchar() 0 ParameterDirection.Input bool nullable=false, byte precision=0, byte scale=0, String sourceColumn = "FigureKey", DataRowVersion version=DataRowVersion.Original, Object null
    /// </example>
    #endregion

    /// <summary>
    /// MS-xxx TableAdapter generator updated manually to control use of SQL-CE syntax
    /// </summary>
    internal class FigureTableAdapter : TableAdapterBase
    {
        #region C'tor

        /// <summary>
        /// Initializes a new instance of the <see cref="FigureTableAdapter"/> class.
        /// </summary>
        /// <param name="cnn">The SQL-CE connection to use.</param>
        internal FigureTableAdapter(SqlCeConnection cnn)
            : base(cnn)
        {
        } // C'tor

        #endregion

        #region Methods

        /// <summary>
        /// Initialize the insert, select, update and delete commands
        /// </summary>
        /// <param name="adapter">The SQL-CE Data Adapter containing the Commands to be initialized</param>
        protected override void InitAdapter(SqlCeDataAdapter adapter)
        {
            // Fill's default result name "Table" is mapped onto the Figure table; columns bind by
            // name, so FigureKey coming first in the SELECT is harmless.
            DataTableMapping mapping = new DataTableMapping();
            mapping.SourceTable = "Table";
            mapping.DataSetTable = "Figure";
            // PlantGuid is mapped yet not selected, so filled rows do not receive it. Insert and
            // update take it from the row, so it must be set on every row first.
            mapping.ColumnMappings.Add("PlantGuid", "PlantGuid");
            // ComponentId is stored and changeable but is not part of the key; two figures of one
            // plant can share a component but not a FigureKey.
            mapping.ColumnMappings.Add("ComponentId", "ComponentId");
            mapping.ColumnMappings.Add("FigureKey", "FigureKey");
            mapping.ColumnMappings.Add("LayerKey", "LayerKey");
            mapping.ColumnMappings.Add("IsCurrent", "IsCurrent");
            mapping.ColumnMappings.Add("Name", "Name");
            mapping.ColumnMappings.Add("FigureType", "FigureType");
            mapping.ColumnMappings.Add("FigureUnit", "FigureUnit");
            mapping.ColumnMappings.Add("MinValue", "MinValue");
            mapping.ColumnMappings.Add("MaxValue", "MaxValue");
            mapping.ColumnMappings.Add("Description", "Description");
            mapping.ColumnMappings.Add("SourceCode", "SourceCode");
            // Stamp is read only; neither insert nor update sends it, so the database keeps its
            // own value.
            mapping.ColumnMappings.Add("Stamp", "Stamp");
            adapter.TableMappings.Add(mapping);
            adapter.SelectCommand = new SqlCeCommand();
            adapter.SelectCommand.Connection = this.Connection;
            // Loads every figure of one plant. Set @PlantGuid before Fill; an unknown plant yields
            // an empty table.
            adapter.SelectCommand.CommandText = "SELECT FigureKey, ComponentId, LayerKey, IsCurrent, Name, FigureType, FigureUnit, MinValue, MaxValue, Description, SourceCode, Stamp FROM Figure WHERE PlantGuid = @PlantGuid";
            adapter.SelectCommand.CommandType = CommandType.Text;
            // The source column and version have no effect on a select; only the assigned value
            // filters.
            adapter.SelectCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Original, null));
            adapter.DeleteCommand = new SqlCeCommand();
            adapter.DeleteCommand.Connection = this.Connection;
            // The key here is the text FigureKey, not an integer id. Every row with this plant and
            // key is removed, so duplicates of a key would all go at once.
            adapter.DeleteCommand.CommandText = "DELETE FROM [Figure] WHERE (([PlantGuid] = @PlantGuid) AND ([FigureKey] = @Original_FigureKey))";
            adapter.DeleteCommand.CommandType = CommandType.Text;
            adapter.DeleteCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Original, null));
            // NVarChar, matching FigureKey's text type; Original version, so a key edited in
            // memory still deletes the stored row under its old key.
            adapter.DeleteCommand.Parameters.Add(new SqlCeParameter("@Original_FigureKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "FigureKey", DataRowVersion.Original, null));
            adapter.InsertCommand = new SqlCeCommand();
            adapter.InsertCommand.Connection = this.Connection;
            // All writable columns are listed; Stamp is not, so the database supplies it.
            // FigureKey is supplied by the caller and must be unique within the plant for update
            // and delete to hit one row.
            adapter.InsertCommand.CommandText = "INSERT INTO [Figure] ([PlantGuid], [ComponentId], [FigureKey], [LayerKey], [IsCurrent], [Name], [FigureType], [FigureUnit], [MinValue], [MaxValue], [Description], [SourceCode]) VALUES (@PlantGuid, @ComponentId, @FigureKey, @LayerKey, @IsCurrent, @Name, @FigureType, @FigureUnit, @MinValue, @MaxValue, @Description, @SourceCode)";
            adapter.InsertCommand.CommandType = CommandType.Text;
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Current, null));
            // ComponentId is not nullable; a row without it fails on insert.
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@ComponentId", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ComponentId", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@FigureKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "FigureKey", DataRowVersion.Current, null));
            // LayerKey is nullable, so a figure need not belong to a layer; DBNull in the row is
            // sent as NULL.
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@LayerKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "LayerKey", DataRowVersion.Current, null));
            // Bit: a .NET bool; not nullable, so IsCurrent must be set on new rows.
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@IsCurrent", SqlDbType.Bit, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "IsCurrent", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@FigureType", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "FigureType", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@FigureUnit", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "FigureUnit", DataRowVersion.Current, null));
            // MinValue and MaxValue are nullable floats, so either bound can be absent. Nothing
            // here checks that MinValue is not above MaxValue.
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@MinValue", SqlDbType.Float, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "MinValue", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@MaxValue", SqlDbType.Float, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "MaxValue", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@Description", SqlDbType.NText, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Current, null));
            // SourceCode is NText, so its length is not limited by an nvarchar size; size 0 lets
            // the provider take the length from the value.
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@SourceCode", SqlDbType.NText, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "SourceCode", DataRowVersion.Current, null));
            adapter.UpdateCommand = new SqlCeCommand();
            adapter.UpdateCommand.Connection = this.Connection;
            // FigureKey is set from the current value and matched on the original, so renaming a
            // figure's key is a single update. The shared @PlantGuid keeps the figure in its
            // plant.
            adapter.UpdateCommand.CommandText = "UPDATE [Figure] SET [PlantGuid] = @PlantGuid, [ComponentId] = @ComponentId, [FigureKey] = @FigureKey, [LayerKey] = @LayerKey, [IsCurrent] = @IsCurrent, [Name] = @Name, [FigureType] = @FigureType, [FigureUnit] = @FigureUnit, [MinValue] = @MinValue, [MaxValue] = @MaxValue, [Description] = @Description, [SourceCode] = @SourceCode WHERE (([PlantGuid] = @PlantGuid) AND ([FigureKey] = @Original_FigureKey))";
            adapter.UpdateCommand.CommandType = CommandType.Text;
            // Current version is used in both SET and WHERE, whereas Delete uses Original; a
            // PlantGuid changed in memory makes the update miss.
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@ComponentId", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ComponentId", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@FigureKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "FigureKey", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@LayerKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "LayerKey", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@IsCurrent", SqlDbType.Bit, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "IsCurrent", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@FigureType", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "FigureType", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@FigureUnit", SqlDbType.NVarChar, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "FigureUnit", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@MinValue", SqlDbType.Float, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "MinValue", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@MaxValue", SqlDbType.Float, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "MaxValue", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Description", SqlDbType.NText, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@SourceCode", SqlDbType.NText, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "SourceCode", DataRowVersion.Current, null));
            // Only plant and key are compared, so concurrent changes overwrite each other. If no
            // row matches, DataAdapter.Update raises DBConcurrencyException unless told to
            // continue on errors.
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Original_FigureKey", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "FigureKey", DataRowVersion.Original, null));
        }

        #endregion

    } // class FigureTableAdapter
} // namespace Melleren.DataAccess.SqlServerCe.Adapters
