-- melleRen database 1.1 -> 1.2, run by PlantSystem.ConvertDb (split at GO; SQL Server and SQL
-- Server Compact alike).
-- Export definitions: a plant keeps its exports of recorded values like its imports, each naming
-- its export plug-in ("file.dll:Class", ModuleManager.CreateExportProcessor) and its settings.
CREATE TABLE [ExportDefinition] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ExportDefId] int NOT NULL,
	[ExportDefType] nvarchar(255) NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[Description] ntext NULL,
	[MruPath] ntext NULL,
	[Config] image NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_ExportDefinition] PRIMARY KEY ([PlantGuid], [ExportDefId])
)
GO
UPDATE [SysVars] SET [SValue] = '2' WHERE [Name] = 'DBVerMinor'
GO
