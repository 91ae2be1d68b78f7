-- melleRen database 1.3 -> 1.4, run by PlantSystem.ConvertDb (split at GO; SQL Server and SQL
-- Server Compact alike).
-- Charts: a plant keeps its charts (system and user charts, Chart.IsSystemChart/IsUserChart)
-- with their settings.
CREATE TABLE [Chart] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ChartId] int NOT NULL,
	[ChartKey] nvarchar(50) NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[IsSystem] bit NOT NULL,
	[Position] int NULL,
	[Category1] nvarchar(255) NULL,
	[Category2] nvarchar(255) NULL,
	[Category3] nvarchar(255) NULL,
	[Settings] image NULL,
	[Description] ntext NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_Chart] PRIMARY KEY ([PlantGuid], [ChartId]),
	CONSTRAINT [UQ_Chart_ChartKey] UNIQUE ([PlantGuid], [ChartKey])
)
GO
UPDATE [SysVars] SET [SValue] = '4' WHERE [Name] = 'DBVerMinor'
GO
