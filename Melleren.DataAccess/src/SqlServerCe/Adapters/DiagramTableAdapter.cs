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
    internal class DiagramTableAdapter : TableAdapterBase
    {
        #region C'tor

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagramTableAdapter"/> class.
        /// </summary>
        /// <param name="cnn">The SQL-CE connection to use.</param>
        internal DiagramTableAdapter(SqlCeConnection cnn)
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
            // Fill without a table name returns its result as "Table", so this mapping is what
            // sends the rows into the Diagram table of the data set. Columns are matched by name,
            // so the order of the SELECT list does not matter.
            DataTableMapping mapping = new DataTableMapping();
            mapping.SourceTable = "Table";
            mapping.DataSetTable = "Diagram";
            // PlantGuid is mapped but the SELECT below does not return it, so filled rows get no
            // value here. Insert and update read PlantGuid from each row, so the caller must set
            // it on every row before calling Update.
            mapping.ColumnMappings.Add("PlantGuid", "PlantGuid");
            mapping.ColumnMappings.Add("DiagramId", "DiagramId");
            mapping.ColumnMappings.Add("DiagramType", "DiagramType");
            mapping.ColumnMappings.Add("Name", "Name");
            mapping.ColumnMappings.Add("Description", "Description");
            mapping.ColumnMappings.Add("DocumentGuid", "DocumentGuid");
            mapping.ColumnMappings.Add("Document", "Document");
            // Stamp is read back but no insert or update below writes it, so any value set in the
            // data set for Stamp never reaches the database.
            mapping.ColumnMappings.Add("Stamp", "Stamp");
            adapter.TableMappings.Add(mapping);
            adapter.SelectCommand = new SqlCeCommand();
            adapter.SelectCommand.Connection = this.Connection;
            // Only diagrams of one plant are loaded. The caller must set the @PlantGuid value
            // before Fill; an unknown plant fills nothing and raises no error.
            adapter.SelectCommand.CommandText = "SELECT DiagramId, DiagramType, Name, Description, DocumentGuid, [Document], Stamp FROM Diagram WHERE PlantGuid = @PlantGuid";
            adapter.SelectCommand.CommandType = CommandType.Text;
            // On a select the source column and row version are unused; only the value assigned to
            // @PlantGuid counts.
            adapter.SelectCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Original, null));
            adapter.DeleteCommand = new SqlCeCommand();
            adapter.DeleteCommand.Connection = this.Connection;
            // Both conditions are needed: DiagramId alone is only assumed unique within one plant,
            // so dropping the plant test could delete another plant's diagram with the same id.
            adapter.DeleteCommand.CommandText = "DELETE FROM [Diagram] WHERE (([PlantGuid] = @PlantGuid) AND ([DiagramId] = @Original_DiagramId))";
            adapter.DeleteCommand.CommandType = CommandType.Text;
            adapter.DeleteCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Original, null));
            // Original version, so a row whose DiagramId was changed in memory before deletion
            // still finds the row stored under its old id.
            adapter.DeleteCommand.Parameters.Add(new SqlCeParameter("@Original_DiagramId", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DiagramId", DataRowVersion.Original, null));
            adapter.InsertCommand = new SqlCeCommand();
            adapter.InsertCommand.Connection = this.Connection;
            // Stamp is left out, so the database decides its value. DiagramId is supplied by the
            // caller, not generated, so a duplicate id within a plant fails on insert if the table
            // keys on it.
            adapter.InsertCommand.CommandText = "INSERT INTO [Diagram] ([PlantGuid], [DiagramId], [DiagramType], [Name], [Description], [DocumentGuid], [Document]) VALUES (@PlantGuid, @DiagramId, @DiagramType, @Name, @Description, @DocumentGuid, @Document)";
            adapter.InsertCommand.CommandType = CommandType.Text;
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@DiagramId", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DiagramId", DataRowVersion.Current, null));
            // Size 0 lets the provider take the length from each value. The false nullable flag
            // only describes the column; it does not block a DBNull value.
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@DiagramType", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DiagramType", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@Description", SqlDbType.NText, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Current, null));
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@DocumentGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DocumentGuid", DataRowVersion.Current, null));
            // Image carries the document as raw bytes; nullable, so a diagram can be stored
            // without a document.
            adapter.InsertCommand.Parameters.Add(new SqlCeParameter("@Document", SqlDbType.Image, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Document", DataRowVersion.Current, null));
            adapter.UpdateCommand = new SqlCeCommand();
            adapter.UpdateCommand.Connection = this.Connection;
            // SET takes the new DiagramId while WHERE uses the old one, which lets the key of a
            // stored diagram change. The single @PlantGuid in both clauses means a row can never
            // move to another plant through this command.
            adapter.UpdateCommand.CommandText = "UPDATE [Diagram] SET [PlantGuid] = @PlantGuid, [DiagramId] = @DiagramId, [DiagramType] = @DiagramType, [Name] = @Name, [Description] = @Description, [DocumentGuid] = @DocumentGuid, [Document] = @Document WHERE (([PlantGuid] = @PlantGuid) AND ([DiagramId] = @Original_DiagramId))";
            adapter.UpdateCommand.CommandType = CommandType.Text;
            // Current version is used for both the SET and the WHERE on PlantGuid, unlike Delete,
            // which uses Original; a PlantGuid changed in memory makes the update match nothing.
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@PlantGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PlantGuid", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@DiagramId", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DiagramId", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@DiagramType", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DiagramType", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Name", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Description", SqlDbType.NText, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Description", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@DocumentGuid", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DocumentGuid", DataRowVersion.Current, null));
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Document", SqlDbType.Image, 0, ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "Document", DataRowVersion.Current, null));
            // Only the key is compared, not Stamp or other columns, so the last write wins. If no
            // row matches, DataAdapter.Update raises DBConcurrencyException unless errors are set
            // to continue.
            adapter.UpdateCommand.Parameters.Add(new SqlCeParameter("@Original_DiagramId", SqlDbType.Int, 0, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DiagramId", DataRowVersion.Original, null));
        }

        #endregion

    } // class DiagramTableAdapter
} // namespace Melleren.DataAccess.SqlServerCe.Adapters
