-- melleRen database 1.2 -> 1.3, run by PlantSystem.ConvertDb (split at GO; SQL Server and SQL
-- Server Compact alike).
-- Input layout: the parameters shown for entering values are arranged in groups of their own
-- (UiParamGroup, UiParam: UserInputManager, UserInputTable, UiParamSetup).
CREATE TABLE [UiParamGroup] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[UiParamGroupKey] nvarchar(50) NOT NULL,
	[Position] int NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[IsActive] bit NOT NULL,
	[Settings] image NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_UiParamGroup] PRIMARY KEY ([PlantGuid], [UiParamGroupKey])
)
GO
CREATE TABLE [UiParam] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[UiParamId] int NOT NULL,
	[ParamKey] nvarchar(50) NOT NULL,
	[UiParamGroupKey] nvarchar(50) NOT NULL,
	[Position] int NOT NULL,
	[IsActive] bit NOT NULL,
	[Settings] image NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_UiParam] PRIMARY KEY ([PlantGuid], [UiParamId]),
	CONSTRAINT [UQ_UiParam_Keys] UNIQUE ([PlantGuid], [ParamKey], [UiParamGroupKey])
)
GO
UPDATE [SysVars] SET [SValue] = '3' WHERE [Name] = 'DBVerMinor'
GO
