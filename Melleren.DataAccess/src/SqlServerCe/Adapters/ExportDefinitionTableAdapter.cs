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
    internal class ExportDefinitionTableAdapter : TableAdapterBase
    {
        #region C'tor

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportDefinitionTableAdapter"/> class.
        /// </summary>
        /// <param name="cnn">The SQL-CE connection to use.</param>
        internal ExportDefinitionTableAdapter(SqlCeConnection cnn)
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
            // Fill without a table name yields "Table"; this mapping routes it to
            // ExportDefinition. Matching is by column name, not position.
            DataTableMapping mapping = new DataTableMapping();
            mapping.SourceTable = "Table";
            mapping.DataSetTable = "ExportDefinition";
            // PlantGuid is not in the SELECT list, so filled rows lack it, yet insert and update
            // read it from the row; each row needs PlantGuid set before Update.
            mapping.ColumnMappings.Add("PlantGuid", "PlantGuid");
            mapping.ColumnMappings.Add("ExportDefId", "ExportDefId");
            mapping.ColumnMappings.Add("ExportDefType", "ExportDefType");
            mapping.ColumnMappings.Add("Name", "Name");
            mapping.ColumnMappings.Add("Description", "Description");
            mapping.ColumnMappings.Add("MruPath", "MruPath");
            mapping.ColumnMappings.Add("Config", "Config");
            // Stamp is only read. No command here writes it, so edits to it in the data set are
            // lost.
            mapping.ColumnMappings.Add("Stamp", "Stamp");
            adapter.TableMappings.Add(mapping);
            adapter.SelectCommand = new SqlCeCommand();
            adapter.SelectCommand.Connection = this.Connection;
            // Scoped to one plant; @PlantGuid must be given a value before Fill, and a plant with
            // no definitions gives an empty table rather than an error.
            adapter.SelectCommand.CommandText = "SELECT ExportDefId, ExportDefType, Name, Description, MruPath, Config, Stamp FROM ExportDefinition WHERE PlantGuid = @PlantGuid";
            adapter.SelectCommand.CommandType = CommandType.Text;
            // For a select the source column and version are ignored; the assigned value is what
            // filters.
            adapter.SelectCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Original, null));
            adapter.DeleteCommand = new SqlCeCommand();
            adapter.DeleteCommand.Connection = this.Connection;
            // The plant test keeps a delete from touching a definition of another plant that
            // shares the same ExportDefId.
            adapter.DeleteCommand.CommandText = "DELETE FROM [ExportDefinition] WHERE (([PlantGuid] = @PlantGuid) AND ([ExportDefId] = @Original_ExportDefId))";
            adapter.DeleteCommand.CommandType = CommandType.Text;
            adapter.DeleteCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Original, null));
            // Original version: deleting a row whose id was edited in memory still targets the id
            // stored in the database.
            adapter.DeleteCommand.Parameters.Add(new SqlCeParameter("@Original_ExportDefId", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ExportDefId", DataRowVersion.Original, null));
            adapter.InsertCommand = new SqlCeCommand();
            adapter.InsertCommand.Connection = this.Connection;
            // ExportDefId comes from the caller; nothing here generates it, so the caller must
            // keep it unique within the plant. Stamp is not written.
            adapter.InsertCommand.CommandText = "INSERT INTO [ExportDefinition] ([PlantGuid], [ExportDefId], [ExportDefType], [Name], [Description], [MruPath], [Config]) VALUES (@PlantGuid, @ExportDefId, @ExportDefType, @Name, @Description, @MruPath, @Config)";
            adapter.InsertCommand.CommandType = CommandType.Text;
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@ExportDefId", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ExportDefId", DataRowVersion.Current, null));
            // Size 0 means the length is taken from the value. The nullable flag is descriptive
            // only.
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@ExportDefType", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ExportDefType", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@Description", SqlDbType.NText, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Current, null));
            // MruPath is NText so a path of any length fits; nullable, so a definition can be
            // saved before it has ever been used.
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@MruPath", SqlDbType.NText, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "MruPath", DataRowVersion.Current, null));
            // Config is stored as bytes in an Image column; the adapter does not interpret it.
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@Config", SqlDbType.Image, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Config", DataRowVersion.Current, null));
            adapter.UpdateCommand = new SqlCeCommand();
            adapter.UpdateCommand.Connection = this.Connection;
            // New ExportDefId in SET, old one in WHERE, so renumbering a definition works in one
            // update. The same @PlantGuid in SET and WHERE keeps the row in its plant.
            adapter.UpdateCommand.CommandText = "UPDATE [ExportDefinition] SET [PlantGuid] = @PlantGuid, [ExportDefId] = @ExportDefId, [ExportDefType] = @ExportDefType, [Name] = @Name, [Description] = @Description, [MruPath] = @MruPath, [Config] = @Config WHERE (([PlantGuid] = @PlantGuid) AND ([ExportDefId] = @Original_ExportDefId))";
            adapter.UpdateCommand.CommandType = CommandType.Text;
            // Current version here, so changing PlantGuid in memory makes the WHERE miss the
            // stored row and the update affects nothing.
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@ExportDefId", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ExportDefId", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@ExportDefType", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ExportDefType", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Description", SqlDbType.NText, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@MruPath", SqlDbType.NText, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "MruPath", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Config", SqlDbType.Image, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Config", DataRowVersion.Current, null));
            // Matches on key alone; concurrent edits overwrite each other. Zero affected rows
            // makes DataAdapter.Update raise DBConcurrencyException by default.
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Original_ExportDefId", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ExportDefId", DataRowVersion.Original, null));
        }

        #endregion

    } // class ExportDefinitionTableAdapter
} // namespace Melleren.DataAccess.SqlServerCe.Adapters
