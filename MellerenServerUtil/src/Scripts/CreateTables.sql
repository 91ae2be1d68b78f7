-- melleRen: creates the program's SQL Server schema in the database $(DatabaseName): the tables of
-- the plant document (PlantDocumentData), the recorded values, the protocol, SysVars with the
-- database version, the PlantList view and the stored procedures the data access layer calls
-- (Melleren.DataAccess.SqlServer). Every document table carries the plant's PlantGuid and a
-- timestamp column Stamp; updates and deletes compare a given Stamp (optimistic locking).
-- The parameters of each procedure stand in the order in which the data access layer names its
-- source columns (SqlHelper.CreateCommand maps them by position).
USE [$(DatabaseName)]
GO
-- ============================================================================================
-- Tables
-- ============================================================================================
CREATE TABLE [dbo].[Layer] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[LayerKey] nvarchar(50) NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[Description] nvarchar(max) NULL,
	[LayerColor] int NOT NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_Layer] PRIMARY KEY CLUSTERED ([PlantGuid], [LayerKey])
)
GO
CREATE TABLE [dbo].[Period] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[PeriodId] int NOT NULL,
	[FirstDay] datetime NOT NULL,
	[LastDay] datetime NOT NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_Period] PRIMARY KEY CLUSTERED ([PlantGuid], [PeriodId])
)
GO
CREATE TABLE [dbo].[Plant] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[SelectedPeriod] int NULL,
	[SelectedLayer] nvarchar(50) NULL,
	[Settings] varbinary(max) NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_Plant] PRIMARY KEY CLUSTERED ([PlantGuid])
)
GO
CREATE TABLE [dbo].[Component] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ComponentId] int NOT NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_Component] PRIMARY KEY CLUSTERED ([PlantGuid], [ComponentId])
)
GO
CREATE TABLE [dbo].[Property] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[PropertyId] int NOT NULL,
	[PropertyKey] nvarchar(50) NOT NULL,
	[ComponentId] int NULL,
	[PropPlantGuid] uniqueidentifier NULL,
	[IsSystem] bit NOT NULL,
	[IsReadOnly] bit NOT NULL,
	[IsHidden] bit NOT NULL,
	[Pos] int NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[PropValue] nvarchar(max) NULL,
	[PropType] nvarchar(255) NOT NULL,
	[PropUnit] nvarchar(255) NULL,
	[IsMandatory] bit NOT NULL,
	[IsSelection] bit NOT NULL,
	[SelectionList] nvarchar(max) NULL,
	[MinValue] nvarchar(255) NULL,
	[MaxValue] nvarchar(255) NULL,
	[Description] nvarchar(max) NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_Property] PRIMARY KEY CLUSTERED ([PlantGuid], [PropertyId])
)
GO
CREATE TABLE [dbo].[Shape] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ShapeGuid] uniqueidentifier NOT NULL,
	[ComponentId] int NOT NULL,
	[ShapeType] nvarchar(255) NOT NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_Shape] PRIMARY KEY CLUSTERED ([PlantGuid], [ShapeGuid])
)
GO
CREATE TABLE [dbo].[Flow] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[FlowGuid] uniqueidentifier NOT NULL,
	[ComponentId] int NOT NULL,
	[FlowType] nvarchar(255) NOT NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_Flow] PRIMARY KEY CLUSTERED ([PlantGuid], [FlowGuid])
)
GO
CREATE TABLE [dbo].[Diagram] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[DiagramId] int NOT NULL,
	[DiagramType] nvarchar(50) NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[Description] nvarchar(max) NULL,
	[DocumentGuid] uniqueidentifier NULL,
	[Document] varbinary(max) NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_Diagram] PRIMARY KEY CLUSTERED ([PlantGuid], [DiagramId])
)
GO
CREATE TABLE [dbo].[Figure] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[FigureKey] nvarchar(50) NOT NULL,
	[ComponentId] int NOT NULL,
	[LayerKey] nvarchar(50) NULL,
	[IsCurrent] bit NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[FigureType] int NOT NULL,
	[FigureUnit] nvarchar(255) NULL,
	[MinValue] float NULL,
	[MaxValue] float NULL,
	[Description] nvarchar(max) NULL,
	[SourceCode] nvarchar(max) NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_Figure] PRIMARY KEY CLUSTERED ([PlantGuid], [FigureKey])
)
GO
CREATE TABLE [dbo].[FigureValue] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[FigureKey] nvarchar(50) NOT NULL,
	[PeriodId] int NOT NULL,
	[CalcValue] float NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_FigureValue] PRIMARY KEY CLUSTERED ([PlantGuid], [FigureKey], [PeriodId])
)
GO
CREATE TABLE [dbo].[ParamGroup] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ParamGroupKey] nvarchar(50) NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[IsActive] bit NOT NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_ParamGroup] PRIMARY KEY CLUSTERED ([PlantGuid], [ParamGroupKey])
)
GO
CREATE TABLE [dbo].[Param] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ParamKey] nvarchar(50) NOT NULL,
	[ParamGroupKey] nvarchar(50) NOT NULL,
	[IsSystem] bit NOT NULL,
	[IsActive] bit NOT NULL,
	[Position] int NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[DefaultValue] nvarchar(255) NULL,
	[ParamType] nvarchar(255) NULL,
	[ParamUnit] nvarchar(255) NULL,
	[IsMandatory] bit NOT NULL,
	[IsSelection] bit NOT NULL,
	[SelectionList] nvarchar(max) NULL,
	[MinValue] nvarchar(255) NULL,
	[MaxValue] nvarchar(255) NULL,
	[Expression] nvarchar(max) NULL,
	[AutoZero] bit NOT NULL,
	[IsOpState] bit NOT NULL,
	[FormatString] nvarchar(255) NULL,
	[ColCaption] nvarchar(255) NULL,
	[Aggregates] nvarchar(255) NULL,
	[Description] nvarchar(max) NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_Param] PRIMARY KEY CLUSTERED ([PlantGuid], [ParamKey])
)
GO
CREATE TABLE [dbo].[ImportDefinition] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ImportDefId] int NOT NULL,
	[ImportDefType] nvarchar(255) NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[Description] nvarchar(max) NULL,
	[MruPath] nvarchar(max) NULL,
	[Config] varbinary(max) NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_ImportDefinition] PRIMARY KEY CLUSTERED ([PlantGuid], [ImportDefId])
)
GO
CREATE TABLE [dbo].[ImportRef] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ImportRefId] int NOT NULL,
	[ImportDefId] int NOT NULL,
	[ParamKey] nvarchar(50) NOT NULL,
	[Path] nvarchar(255) NOT NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_ImportRef] PRIMARY KEY CLUSTERED ([PlantGuid], [ImportRefId])
)
GO
CREATE TABLE [dbo].[Report] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ReportKey] nvarchar(50) NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[IsSystem] bit NOT NULL,
	[Category] nvarchar(255) NOT NULL,
	[ReportClass] nvarchar(255) NOT NULL,
	[TemplateSource] nvarchar(50) NOT NULL,
	[TemplateData] varbinary(max) NULL,
	[TemplateFile] nvarchar(255) NULL,
	[Settings] varbinary(max) NULL,
	[Description] nvarchar(max) NULL,
	[LastExecution] datetime NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_Report] PRIMARY KEY CLUSTERED ([PlantGuid], [ReportKey])
)
GO
CREATE TABLE [dbo].[Chart] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ChartId] int NOT NULL,
	[ChartKey] nvarchar(50) NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[IsSystem] bit NOT NULL,
	[Position] int NULL,
	[Category1] nvarchar(255) NULL,
	[Category2] nvarchar(255) NULL,
	[Category3] nvarchar(255) NULL,
	[Settings] varbinary(max) NULL,
	[Description] nvarchar(max) NULL,
	[Bindings] nvarchar(max) NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_Chart] PRIMARY KEY CLUSTERED ([PlantGuid], [ChartId]),
	CONSTRAINT [UQ_Chart_ChartKey] UNIQUE ([PlantGuid], [ChartKey])
)
GO
CREATE TABLE [dbo].[ExportDefinition] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ExportDefId] int NOT NULL,
	[ExportDefType] nvarchar(255) NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[Description] nvarchar(max) NULL,
	[MruPath] nvarchar(max) NULL,
	[Config] varbinary(max) NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_ExportDefinition] PRIMARY KEY CLUSTERED ([PlantGuid], [ExportDefId])
)
GO
CREATE TABLE [dbo].[UiParamGroup] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[UiParamGroupKey] nvarchar(50) NOT NULL,
	[Position] int NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[IsActive] bit NOT NULL,
	[Settings] varbinary(max) NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_UiParamGroup] PRIMARY KEY CLUSTERED ([PlantGuid], [UiParamGroupKey])
)
GO
CREATE TABLE [dbo].[UiParam] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[UiParamId] int NOT NULL,
	[ParamKey] nvarchar(50) NOT NULL,
	[UiParamGroupKey] nvarchar(50) NOT NULL,
	[Position] int NOT NULL,
	[IsActive] bit NOT NULL,
	[Settings] varbinary(max) NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_UiParam] PRIMARY KEY CLUSTERED ([PlantGuid], [UiParamId]),
	CONSTRAINT [UQ_UiParam_Keys] UNIQUE ([PlantGuid], [ParamKey], [UiParamGroupKey])
)
GO
CREATE TABLE [dbo].[RecValue] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ParamKey] nvarchar(50) NOT NULL,
	[RecDate] datetime NOT NULL,
	[ImportBatchId] int NULL,
	[OrgValue] nvarchar(255) NULL,
	[NumValue] float NULL,
	[Stamp] timestamp NOT NULL,
	CONSTRAINT [PK_RecValue] PRIMARY KEY CLUSTERED ([PlantGuid], [ParamKey], [RecDate])
)
GO
CREATE TABLE [dbo].[Protocol] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ProtocolId] int NOT NULL,
	[ProtocolType] nvarchar(50) NOT NULL,
	[ProtocolDate] datetime NOT NULL,
	[FirstDay] datetime NOT NULL,
	[LastDay] datetime NOT NULL,
	[RecordCount] int NOT NULL,
	[ProtocolText] nvarchar(max) NOT NULL,
	[UserInfo] nvarchar(255) NOT NULL,
	CONSTRAINT [PK_Protocol] PRIMARY KEY CLUSTERED ([PlantGuid], [ProtocolId])
)
GO
CREATE TABLE [dbo].[SysVars] (
	[Name] nvarchar(50) NOT NULL,
	[SValue] nvarchar(255) NULL,
	CONSTRAINT [PK_SysVars] PRIMARY KEY CLUSTERED ([Name])
)
GO
-- Database version; must match PlantDocumentData.RequiredDbVersion (1.4.1).
INSERT INTO [dbo].[SysVars] ([Name], [SValue]) VALUES (N'DBVerMajor', N'1')
INSERT INTO [dbo].[SysVars] ([Name], [SValue]) VALUES (N'DBVerMinor', N'4')
INSERT INTO [dbo].[SysVars] ([Name], [SValue]) VALUES (N'DBVerRelease', N'1')
GO
-- Foreign keys between the document tables (all within one plant). RecValue and Protocol are
-- kept apart from the document and have none.
ALTER TABLE [dbo].[Plant] ADD CONSTRAINT [FK_Period_Plant_SelectedPeriod] FOREIGN KEY ([PlantGuid], [SelectedPeriod]) REFERENCES [dbo].[Period] ([PlantGuid], [PeriodId])
GO
ALTER TABLE [dbo].[Plant] ADD CONSTRAINT [FK_Layer_Plant_SelectedLayer] FOREIGN KEY ([PlantGuid], [SelectedLayer]) REFERENCES [dbo].[Layer] ([PlantGuid], [LayerKey])
GO
ALTER TABLE [dbo].[Property] ADD CONSTRAINT [FK_Component_Property_ComponentId] FOREIGN KEY ([PlantGuid], [ComponentId]) REFERENCES [dbo].[Component] ([PlantGuid], [ComponentId])
GO
ALTER TABLE [dbo].[Shape] ADD CONSTRAINT [FK_Component_Shape_ComponentId] FOREIGN KEY ([PlantGuid], [ComponentId]) REFERENCES [dbo].[Component] ([PlantGuid], [ComponentId])
GO
ALTER TABLE [dbo].[Flow] ADD CONSTRAINT [FK_Component_Flow_ComponentId] FOREIGN KEY ([PlantGuid], [ComponentId]) REFERENCES [dbo].[Component] ([PlantGuid], [ComponentId])
GO
ALTER TABLE [dbo].[Figure] ADD CONSTRAINT [FK_Component_Figure_ComponentId] FOREIGN KEY ([PlantGuid], [ComponentId]) REFERENCES [dbo].[Component] ([PlantGuid], [ComponentId])
GO
ALTER TABLE [dbo].[Figure] ADD CONSTRAINT [FK_Layer_Figure_LayerKey] FOREIGN KEY ([PlantGuid], [LayerKey]) REFERENCES [dbo].[Layer] ([PlantGuid], [LayerKey])
GO
ALTER TABLE [dbo].[FigureValue] ADD CONSTRAINT [FK_Period_FigureValue_PeriodId] FOREIGN KEY ([PlantGuid], [PeriodId]) REFERENCES [dbo].[Period] ([PlantGuid], [PeriodId])
GO
ALTER TABLE [dbo].[Param] ADD CONSTRAINT [FK_ParamGroup_Param_ParamGroupKey] FOREIGN KEY ([PlantGuid], [ParamGroupKey]) REFERENCES [dbo].[ParamGroup] ([PlantGuid], [ParamGroupKey])
GO
ALTER TABLE [dbo].[ImportRef] ADD CONSTRAINT [FK_ImportDefinition_ImportRef_ImportDefId] FOREIGN KEY ([PlantGuid], [ImportDefId]) REFERENCES [dbo].[ImportDefinition] ([PlantGuid], [ImportDefId])
GO
ALTER TABLE [dbo].[ImportRef] ADD CONSTRAINT [FK_Param_ImportRef_ParamKey] FOREIGN KEY ([PlantGuid], [ParamKey]) REFERENCES [dbo].[Param] ([PlantGuid], [ParamKey])
GO
ALTER TABLE [dbo].[UiParam] ADD CONSTRAINT [FK_Param_UiParam_ParamKey] FOREIGN KEY ([PlantGuid], [ParamKey]) REFERENCES [dbo].[Param] ([PlantGuid], [ParamKey])
GO
ALTER TABLE [dbo].[UiParam] ADD CONSTRAINT [FK_UiParamGroup_UiParam_UiParamGroupKey] FOREIGN KEY ([PlantGuid], [UiParamGroupKey]) REFERENCES [dbo].[UiParamGroup] ([PlantGuid], [UiParamGroupKey])
GO
CREATE INDEX [IX_RecValue_RecDate] ON [dbo].[RecValue] ([PlantGuid], [RecDate])
GO

-- ============================================================================================
-- View
-- ============================================================================================

-- One row per plant with the plant properties 'Name' and 'Description'.
CREATE VIEW [dbo].[PlantList]
AS
SELECT P.[PlantGuid], PN.[PropValue] AS [Name], PD.[PropValue] AS [Description]
FROM [dbo].[Plant] P
	LEFT OUTER JOIN [dbo].[Property] PN ON PN.[PlantGuid] = P.[PlantGuid] AND PN.[PropPlantGuid] = P.[PlantGuid] AND PN.[PropertyKey] = N'Name'
	LEFT OUTER JOIN [dbo].[Property] PD ON PD.[PlantGuid] = P.[PlantGuid] AND PD.[PropPlantGuid] = P.[PlantGuid] AND PD.[PropertyKey] = N'Description'
GO

-- ============================================================================================
-- Stored procedures
-- ============================================================================================
-- Layer
CREATE PROCEDURE [dbo].[SpLayerInsert]
	@PlantGuid uniqueidentifier,
	@LayerKey nvarchar(50),
	@Name nvarchar(255),
	@Description nvarchar(max),
	@LayerColor int
AS
	INSERT INTO [dbo].[Layer] ([PlantGuid], [LayerKey], [Name], [Description], [LayerColor])
	VALUES (@PlantGuid, @LayerKey, @Name, @Description, @LayerColor)
GO
CREATE PROCEDURE [dbo].[SpLayerUpdate]
	@PlantGuid uniqueidentifier,
	@LayerKey nvarchar(50),
	@Name nvarchar(255),
	@Description nvarchar(max),
	@LayerColor int,
	@Stamp timestamp = NULL OUTPUT
AS
	UPDATE [dbo].[Layer] SET [Name] = @Name, [Description] = @Description, [LayerColor] = @LayerColor
	WHERE [PlantGuid] = @PlantGuid AND [LayerKey] = @LayerKey AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[Layer] WHERE [PlantGuid] = @PlantGuid AND [LayerKey] = @LayerKey
GO
CREATE PROCEDURE [dbo].[SpLayerDelete]
	@PlantGuid uniqueidentifier,
	@LayerKey nvarchar(50),
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[Layer]
	WHERE [PlantGuid] = @PlantGuid AND [LayerKey] = @LayerKey AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- Period
CREATE PROCEDURE [dbo].[SpPeriodInsert]
	@PlantGuid uniqueidentifier,
	@PeriodId int,
	@FirstDay datetime,
	@LastDay datetime
AS
	INSERT INTO [dbo].[Period] ([PlantGuid], [PeriodId], [FirstDay], [LastDay])
	VALUES (@PlantGuid, @PeriodId, @FirstDay, @LastDay)
GO
CREATE PROCEDURE [dbo].[SpPeriodUpdate]
	@PlantGuid uniqueidentifier,
	@PeriodId int,
	@FirstDay datetime,
	@LastDay datetime,
	@Stamp timestamp = NULL OUTPUT
AS
	UPDATE [dbo].[Period] SET [FirstDay] = @FirstDay, [LastDay] = @LastDay
	WHERE [PlantGuid] = @PlantGuid AND [PeriodId] = @PeriodId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[Period] WHERE [PlantGuid] = @PlantGuid AND [PeriodId] = @PeriodId
GO
CREATE PROCEDURE [dbo].[SpPeriodDelete]
	@PlantGuid uniqueidentifier,
	@PeriodId int,
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[Period]
	WHERE [PlantGuid] = @PlantGuid AND [PeriodId] = @PeriodId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- Plant
CREATE PROCEDURE [dbo].[SpPlantInsert]
	@PlantGuid uniqueidentifier,
	@SelectedPeriod int,
	@SelectedLayer nvarchar(50),
	@Settings varbinary(max)
AS
	INSERT INTO [dbo].[Plant] ([PlantGuid], [SelectedPeriod], [SelectedLayer], [Settings])
	VALUES (@PlantGuid, @SelectedPeriod, @SelectedLayer, @Settings)
GO
CREATE PROCEDURE [dbo].[SpPlantUpdate]
	@PlantGuid uniqueidentifier,
	@SelectedPeriod int,
	@SelectedLayer nvarchar(50),
	@Settings varbinary(max),
	@Stamp timestamp = NULL OUTPUT
AS
	-- After SpDeletePlantDocument the plant row is written through this procedure, so it
	-- inserts the row when it is missing.
	IF NOT EXISTS (SELECT * FROM [dbo].[Plant] WHERE [PlantGuid] = @PlantGuid)
		INSERT INTO [dbo].[Plant] ([PlantGuid], [SelectedPeriod], [SelectedLayer], [Settings])
		VALUES (@PlantGuid, @SelectedPeriod, @SelectedLayer, @Settings)
	ELSE
		UPDATE [dbo].[Plant] SET [SelectedPeriod] = @SelectedPeriod, [SelectedLayer] = @SelectedLayer, [Settings] = @Settings
		WHERE [PlantGuid] = @PlantGuid AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[Plant] WHERE [PlantGuid] = @PlantGuid
GO
CREATE PROCEDURE [dbo].[SpPlantDelete]
	@PlantGuid uniqueidentifier,
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[Plant]
	WHERE [PlantGuid] = @PlantGuid AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- Component
CREATE PROCEDURE [dbo].[SpComponentInsert]
	@PlantGuid uniqueidentifier,
	@ComponentId int
AS
	INSERT INTO [dbo].[Component] ([PlantGuid], [ComponentId])
	VALUES (@PlantGuid, @ComponentId)
GO
CREATE PROCEDURE [dbo].[SpComponentUpdate]
	@PlantGuid uniqueidentifier,
	@ComponentId int,
	@Stamp timestamp = NULL OUTPUT
AS
	UPDATE [dbo].[Component] SET [ComponentId] = @ComponentId
	WHERE [PlantGuid] = @PlantGuid AND [ComponentId] = @ComponentId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[Component] WHERE [PlantGuid] = @PlantGuid AND [ComponentId] = @ComponentId
GO
CREATE PROCEDURE [dbo].[SpComponentDelete]
	@PlantGuid uniqueidentifier,
	@ComponentId int,
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[Component]
	WHERE [PlantGuid] = @PlantGuid AND [ComponentId] = @ComponentId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- Property
CREATE PROCEDURE [dbo].[SpPropertyInsert]
	@PlantGuid uniqueidentifier,
	@PropertyId int,
	@PropertyKey nvarchar(50),
	@ComponentId int,
	@PropPlantGuid uniqueidentifier,
	@IsSystem bit,
	@IsReadOnly bit,
	@IsHidden bit,
	@Pos int,
	@Name nvarchar(255),
	@PropValue nvarchar(max),
	@PropType nvarchar(255),
	@PropUnit nvarchar(255),
	@IsMandatory bit,
	@IsSelection bit,
	@SelectionList nvarchar(max),
	@MinValue nvarchar(255),
	@MaxValue nvarchar(255),
	@Description nvarchar(max)
AS
	INSERT INTO [dbo].[Property] ([PlantGuid], [PropertyId], [PropertyKey], [ComponentId], [PropPlantGuid], [IsSystem], [IsReadOnly], [IsHidden], [Pos], [Name], [PropValue], [PropType], [PropUnit], [IsMandatory], [IsSelection], [SelectionList], [MinValue], [MaxValue], [Description])
	VALUES (@PlantGuid, @PropertyId, @PropertyKey, @ComponentId, @PropPlantGuid, @IsSystem, @IsReadOnly, @IsHidden, @Pos, @Name, @PropValue, @PropType, @PropUnit, @IsMandatory, @IsSelection, @SelectionList, @MinValue, @MaxValue, @Description)
GO
CREATE PROCEDURE [dbo].[SpPropertyUpdate]
	@PlantGuid uniqueidentifier,
	@PropertyId int,
	@PropertyKey nvarchar(50),
	@ComponentId int,
	@PropPlantGuid uniqueidentifier,
	@IsSystem bit,
	@IsReadOnly bit,
	@IsHidden bit,
	@Pos int,
	@Name nvarchar(255),
	@PropValue nvarchar(max),
	@PropType nvarchar(255),
	@PropUnit nvarchar(255),
	@IsMandatory bit,
	@IsSelection bit,
	@SelectionList nvarchar(max),
	@MinValue nvarchar(255),
	@MaxValue nvarchar(255),
	@Description nvarchar(max),
	@Stamp timestamp = NULL OUTPUT
AS
	UPDATE [dbo].[Property] SET [PropertyKey] = @PropertyKey, [ComponentId] = @ComponentId, [PropPlantGuid] = @PropPlantGuid, [IsSystem] = @IsSystem, [IsReadOnly] = @IsReadOnly, [IsHidden] = @IsHidden, [Pos] = @Pos, [Name] = @Name, [PropValue] = @PropValue, [PropType] = @PropType, [PropUnit] = @PropUnit, [IsMandatory] = @IsMandatory, [IsSelection] = @IsSelection, [SelectionList] = @SelectionList, [MinValue] = @MinValue, [MaxValue] = @MaxValue, [Description] = @Description
	WHERE [PlantGuid] = @PlantGuid AND [PropertyId] = @PropertyId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[Property] WHERE [PlantGuid] = @PlantGuid AND [PropertyId] = @PropertyId
GO
CREATE PROCEDURE [dbo].[SpPropertyDelete]
	@PlantGuid uniqueidentifier,
	@PropertyId int,
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[Property]
	WHERE [PlantGuid] = @PlantGuid AND [PropertyId] = @PropertyId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- Shape
CREATE PROCEDURE [dbo].[SpShapeInsert]
	@PlantGuid uniqueidentifier,
	@ShapeGuid uniqueidentifier,
	@ComponentId int,
	@ShapeType nvarchar(255)
AS
	INSERT INTO [dbo].[Shape] ([PlantGuid], [ShapeGuid], [ComponentId], [ShapeType])
	VALUES (@PlantGuid, @ShapeGuid, @ComponentId, @ShapeType)
GO
CREATE PROCEDURE [dbo].[SpShapeUpdate]
	@PlantGuid uniqueidentifier,
	@ShapeGuid uniqueidentifier,
	@ComponentId int,
	@ShapeType nvarchar(255),
	@Stamp timestamp = NULL OUTPUT
AS
	UPDATE [dbo].[Shape] SET [ComponentId] = @ComponentId, [ShapeType] = @ShapeType
	WHERE [PlantGuid] = @PlantGuid AND [ShapeGuid] = @ShapeGuid AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[Shape] WHERE [PlantGuid] = @PlantGuid AND [ShapeGuid] = @ShapeGuid
GO
CREATE PROCEDURE [dbo].[SpShapeDelete]
	@PlantGuid uniqueidentifier,
	@ShapeGuid uniqueidentifier,
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[Shape]
	WHERE [PlantGuid] = @PlantGuid AND [ShapeGuid] = @ShapeGuid AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- Flow
CREATE PROCEDURE [dbo].[SpFlowInsert]
	@PlantGuid uniqueidentifier,
	@FlowGuid uniqueidentifier,
	@ComponentId int,
	@FlowType nvarchar(255)
AS
	INSERT INTO [dbo].[Flow] ([PlantGuid], [FlowGuid], [ComponentId], [FlowType])
	VALUES (@PlantGuid, @FlowGuid, @ComponentId, @FlowType)
GO
CREATE PROCEDURE [dbo].[SpFlowUpdate]
	@PlantGuid uniqueidentifier,
	@FlowGuid uniqueidentifier,
	@ComponentId int,
	@FlowType nvarchar(255),
	@Stamp timestamp = NULL OUTPUT
AS
	UPDATE [dbo].[Flow] SET [ComponentId] = @ComponentId, [FlowType] = @FlowType
	WHERE [PlantGuid] = @PlantGuid AND [FlowGuid] = @FlowGuid AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[Flow] WHERE [PlantGuid] = @PlantGuid AND [FlowGuid] = @FlowGuid
GO
CREATE PROCEDURE [dbo].[SpFlowDelete]
	@PlantGuid uniqueidentifier,
	@FlowGuid uniqueidentifier,
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[Flow]
	WHERE [PlantGuid] = @PlantGuid AND [FlowGuid] = @FlowGuid AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- Diagram
CREATE PROCEDURE [dbo].[SpDiagramInsert]
	@PlantGuid uniqueidentifier,
	@DiagramId int,
	@DiagramType nvarchar(50),
	@Name nvarchar(255),
	@Description nvarchar(max),
	@DocumentGuid uniqueidentifier,
	@Document varbinary(max)
AS
	INSERT INTO [dbo].[Diagram] ([PlantGuid], [DiagramId], [DiagramType], [Name], [Description], [DocumentGuid], [Document])
	VALUES (@PlantGuid, @DiagramId, @DiagramType, @Name, @Description, @DocumentGuid, @Document)
GO
CREATE PROCEDURE [dbo].[SpDiagramUpdate]
	@PlantGuid uniqueidentifier,
	@DiagramId int,
	@DiagramType nvarchar(50),
	@Name nvarchar(255),
	@Description nvarchar(max),
	@DocumentGuid uniqueidentifier,
	@Document varbinary(max),
	@Stamp timestamp = NULL OUTPUT
AS
	UPDATE [dbo].[Diagram] SET [DiagramType] = @DiagramType, [Name] = @Name, [Description] = @Description, [DocumentGuid] = @DocumentGuid, [Document] = @Document
	WHERE [PlantGuid] = @PlantGuid AND [DiagramId] = @DiagramId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[Diagram] WHERE [PlantGuid] = @PlantGuid AND [DiagramId] = @DiagramId
GO
CREATE PROCEDURE [dbo].[SpDiagramDelete]
	@PlantGuid uniqueidentifier,
	@DiagramId int,
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[Diagram]
	WHERE [PlantGuid] = @PlantGuid AND [DiagramId] = @DiagramId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- Figure
CREATE PROCEDURE [dbo].[SpFigureInsert]
	@PlantGuid uniqueidentifier,
	@ComponentId int,
	@FigureKey nvarchar(50),
	@LayerKey nvarchar(50),
	@IsCurrent bit,
	@Name nvarchar(255),
	@FigureType int,
	@FigureUnit nvarchar(255),
	@MinValue float,
	@MaxValue float,
	@Description nvarchar(max),
	@SourceCode nvarchar(max)
AS
	INSERT INTO [dbo].[Figure] ([PlantGuid], [ComponentId], [FigureKey], [LayerKey], [IsCurrent], [Name], [FigureType], [FigureUnit], [MinValue], [MaxValue], [Description], [SourceCode])
	VALUES (@PlantGuid, @ComponentId, @FigureKey, @LayerKey, @IsCurrent, @Name, @FigureType, @FigureUnit, @MinValue, @MaxValue, @Description, @SourceCode)
GO
CREATE PROCEDURE [dbo].[SpFigureUpdate]
	@PlantGuid uniqueidentifier,
	@ComponentId int,
	@FigureKey nvarchar(50),
	@LayerKey nvarchar(50),
	@IsCurrent bit,
	@Name nvarchar(255),
	@FigureType int,
	@FigureUnit nvarchar(255),
	@MinValue float,
	@MaxValue float,
	@Description nvarchar(max),
	@SourceCode nvarchar(max),
	@Stamp timestamp = NULL OUTPUT,
	@OrgFigureKey nvarchar(50) = NULL
AS
	-- The key may change: the row is found by its original key.
	IF @OrgFigureKey IS NULL SET @OrgFigureKey = @FigureKey
	UPDATE [dbo].[Figure] SET [ComponentId] = @ComponentId, [FigureKey] = @FigureKey, [LayerKey] = @LayerKey, [IsCurrent] = @IsCurrent, [Name] = @Name, [FigureType] = @FigureType, [FigureUnit] = @FigureUnit, [MinValue] = @MinValue, [MaxValue] = @MaxValue, [Description] = @Description, [SourceCode] = @SourceCode
	WHERE [PlantGuid] = @PlantGuid AND [FigureKey] = @OrgFigureKey AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[Figure] WHERE [PlantGuid] = @PlantGuid AND [FigureKey] = @FigureKey
GO
CREATE PROCEDURE [dbo].[SpFigureDelete]
	@PlantGuid uniqueidentifier,
	@FigureKey nvarchar(50),
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[Figure]
	WHERE [PlantGuid] = @PlantGuid AND [FigureKey] = @FigureKey AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- FigureValue
CREATE PROCEDURE [dbo].[SpFigureValueInsert]
	@PlantGuid uniqueidentifier,
	@FigureKey nvarchar(50),
	@PeriodId int,
	@CalcValue float
AS
	INSERT INTO [dbo].[FigureValue] ([PlantGuid], [FigureKey], [PeriodId], [CalcValue])
	VALUES (@PlantGuid, @FigureKey, @PeriodId, @CalcValue)
GO
CREATE PROCEDURE [dbo].[SpFigureValueUpdate]
	@PlantGuid uniqueidentifier,
	@FigureKey nvarchar(50),
	@PeriodId int,
	@CalcValue float,
	@Stamp timestamp = NULL OUTPUT,
	@OrgFigureKey nvarchar(50) = NULL
AS
	-- The key may change: the row is found by its original key.
	IF @OrgFigureKey IS NULL SET @OrgFigureKey = @FigureKey
	UPDATE [dbo].[FigureValue] SET [FigureKey] = @FigureKey, [CalcValue] = @CalcValue
	WHERE [PlantGuid] = @PlantGuid AND [FigureKey] = @OrgFigureKey AND [PeriodId] = @PeriodId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[FigureValue] WHERE [PlantGuid] = @PlantGuid AND [FigureKey] = @FigureKey AND [PeriodId] = @PeriodId
GO
CREATE PROCEDURE [dbo].[SpFigureValueDelete]
	@PlantGuid uniqueidentifier,
	@FigureKey nvarchar(50),
	@PeriodId int,
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[FigureValue]
	WHERE [PlantGuid] = @PlantGuid AND [FigureKey] = @FigureKey AND [PeriodId] = @PeriodId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- ParamGroup
CREATE PROCEDURE [dbo].[SpParamGroupInsert]
	@PlantGuid uniqueidentifier,
	@ParamGroupKey nvarchar(50),
	@Name nvarchar(255),
	@IsActive bit
AS
	INSERT INTO [dbo].[ParamGroup] ([PlantGuid], [ParamGroupKey], [Name], [IsActive])
	VALUES (@PlantGuid, @ParamGroupKey, @Name, @IsActive)
GO
CREATE PROCEDURE [dbo].[SpParamGroupUpdate]
	@PlantGuid uniqueidentifier,
	@ParamGroupKey nvarchar(50),
	@Name nvarchar(255),
	@IsActive bit,
	@Stamp timestamp = NULL OUTPUT
AS
	UPDATE [dbo].[ParamGroup] SET [Name] = @Name, [IsActive] = @IsActive
	WHERE [PlantGuid] = @PlantGuid AND [ParamGroupKey] = @ParamGroupKey AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[ParamGroup] WHERE [PlantGuid] = @PlantGuid AND [ParamGroupKey] = @ParamGroupKey
GO
CREATE PROCEDURE [dbo].[SpParamGroupDelete]
	@PlantGuid uniqueidentifier,
	@ParamGroupKey nvarchar(50),
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[ParamGroup]
	WHERE [PlantGuid] = @PlantGuid AND [ParamGroupKey] = @ParamGroupKey AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- Param
CREATE PROCEDURE [dbo].[SpParamInsert]
	@PlantGuid uniqueidentifier,
	@ParamKey nvarchar(50),
	@ParamGroupKey nvarchar(50),
	@IsSystem bit,
	@IsActive bit,
	@Position int,
	@Name nvarchar(255),
	@DefaultValue nvarchar(255),
	@ParamType nvarchar(255),
	@ParamUnit nvarchar(255),
	@IsMandatory bit,
	@IsSelection bit,
	@SelectionList nvarchar(max),
	@MinValue nvarchar(255),
	@MaxValue nvarchar(255),
	@Expression nvarchar(max),
	@AutoZero bit,
	@IsOpState bit,
	@FormatString nvarchar(255),
	@ColCaption nvarchar(255),
	@Aggregates nvarchar(255),
	@Description nvarchar(max)
AS
	INSERT INTO [dbo].[Param] ([PlantGuid], [ParamKey], [ParamGroupKey], [IsSystem], [IsActive], [Position], [Name], [DefaultValue], [ParamType], [ParamUnit], [IsMandatory], [IsSelection], [SelectionList], [MinValue], [MaxValue], [Expression], [AutoZero], [IsOpState], [FormatString], [ColCaption], [Aggregates], [Description])
	VALUES (@PlantGuid, @ParamKey, @ParamGroupKey, @IsSystem, @IsActive, @Position, @Name, @DefaultValue, @ParamType, @ParamUnit, @IsMandatory, @IsSelection, @SelectionList, @MinValue, @MaxValue, @Expression, @AutoZero, @IsOpState, @FormatString, @ColCaption, @Aggregates, @Description)
GO
CREATE PROCEDURE [dbo].[SpParamUpdate]
	@PlantGuid uniqueidentifier,
	@ParamKey nvarchar(50),
	@ParamGroupKey nvarchar(50),
	@IsSystem bit,
	@IsActive bit,
	@Position int,
	@Name nvarchar(255),
	@DefaultValue nvarchar(255),
	@ParamType nvarchar(255),
	@ParamUnit nvarchar(255),
	@IsMandatory bit,
	@IsSelection bit,
	@SelectionList nvarchar(max),
	@MinValue nvarchar(255),
	@MaxValue nvarchar(255),
	@Expression nvarchar(max),
	@AutoZero bit,
	@IsOpState bit,
	@FormatString nvarchar(255),
	@ColCaption nvarchar(255),
	@Aggregates nvarchar(255),
	@Description nvarchar(max),
	@Stamp timestamp = NULL OUTPUT
AS
	UPDATE [dbo].[Param] SET [ParamGroupKey] = @ParamGroupKey, [IsSystem] = @IsSystem, [IsActive] = @IsActive, [Position] = @Position, [Name] = @Name, [DefaultValue] = @DefaultValue, [ParamType] = @ParamType, [ParamUnit] = @ParamUnit, [IsMandatory] = @IsMandatory, [IsSelection] = @IsSelection, [SelectionList] = @SelectionList, [MinValue] = @MinValue, [MaxValue] = @MaxValue, [Expression] = @Expression, [AutoZero] = @AutoZero, [IsOpState] = @IsOpState, [FormatString] = @FormatString, [ColCaption] = @ColCaption, [Aggregates] = @Aggregates, [Description] = @Description
	WHERE [PlantGuid] = @PlantGuid AND [ParamKey] = @ParamKey AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[Param] WHERE [PlantGuid] = @PlantGuid AND [ParamKey] = @ParamKey
GO
CREATE PROCEDURE [dbo].[SpParamDelete]
	@PlantGuid uniqueidentifier,
	@ParamKey nvarchar(50),
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[Param]
	WHERE [PlantGuid] = @PlantGuid AND [ParamKey] = @ParamKey AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- ImportDefinition
CREATE PROCEDURE [dbo].[SpImportDefinitionInsert]
	@PlantGuid uniqueidentifier,
	@ImportDefId int,
	@ImportDefType nvarchar(255),
	@Name nvarchar(255),
	@Description nvarchar(max),
	@MruPath nvarchar(max),
	@Config varbinary(max)
AS
	INSERT INTO [dbo].[ImportDefinition] ([PlantGuid], [ImportDefId], [ImportDefType], [Name], [Description], [MruPath], [Config])
	VALUES (@PlantGuid, @ImportDefId, @ImportDefType, @Name, @Description, @MruPath, @Config)
GO
CREATE PROCEDURE [dbo].[SpImportDefinitionUpdate]
	@PlantGuid uniqueidentifier,
	@ImportDefId int,
	@ImportDefType nvarchar(255),
	@Name nvarchar(255),
	@Description nvarchar(max),
	@MruPath nvarchar(max),
	@Config varbinary(max),
	@Stamp timestamp = NULL OUTPUT
AS
	UPDATE [dbo].[ImportDefinition] SET [ImportDefType] = @ImportDefType, [Name] = @Name, [Description] = @Description, [MruPath] = @MruPath, [Config] = @Config
	WHERE [PlantGuid] = @PlantGuid AND [ImportDefId] = @ImportDefId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[ImportDefinition] WHERE [PlantGuid] = @PlantGuid AND [ImportDefId] = @ImportDefId
GO
CREATE PROCEDURE [dbo].[SpImportDefinitionDelete]
	@PlantGuid uniqueidentifier,
	@ImportDefId int,
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[ImportDefinition]
	WHERE [PlantGuid] = @PlantGuid AND [ImportDefId] = @ImportDefId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- ImportRef
CREATE PROCEDURE [dbo].[SpImportRefInsert]
	@PlantGuid uniqueidentifier,
	@ImportRefId int,
	@ImportDefId int,
	@ParamKey nvarchar(50),
	@Path nvarchar(255)
AS
	INSERT INTO [dbo].[ImportRef] ([PlantGuid], [ImportRefId], [ImportDefId], [ParamKey], [Path])
	VALUES (@PlantGuid, @ImportRefId, @ImportDefId, @ParamKey, @Path)
GO
CREATE PROCEDURE [dbo].[SpImportRefUpdate]
	@PlantGuid uniqueidentifier,
	@ImportRefId int,
	@ImportDefId int,
	@ParamKey nvarchar(50),
	@Path nvarchar(255),
	@Stamp timestamp = NULL OUTPUT
AS
	UPDATE [dbo].[ImportRef] SET [ImportDefId] = @ImportDefId, [ParamKey] = @ParamKey, [Path] = @Path
	WHERE [PlantGuid] = @PlantGuid AND [ImportRefId] = @ImportRefId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[ImportRef] WHERE [PlantGuid] = @PlantGuid AND [ImportRefId] = @ImportRefId
GO
CREATE PROCEDURE [dbo].[SpImportRefDelete]
	@PlantGuid uniqueidentifier,
	@ImportRefId int,
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[ImportRef]
	WHERE [PlantGuid] = @PlantGuid AND [ImportRefId] = @ImportRefId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- Report
CREATE PROCEDURE [dbo].[SpReportInsert]
	@PlantGuid uniqueidentifier,
	@ReportKey nvarchar(50),
	@Name nvarchar(255),
	@IsSystem bit,
	@Category nvarchar(255),
	@ReportClass nvarchar(255),
	@TemplateSource nvarchar(50),
	@TemplateData varbinary(max),
	@TemplateFile nvarchar(255),
	@Settings varbinary(max),
	@Description nvarchar(max),
	@LastExecution datetime
AS
	INSERT INTO [dbo].[Report] ([PlantGuid], [ReportKey], [Name], [IsSystem], [Category], [ReportClass], [TemplateSource], [TemplateData], [TemplateFile], [Settings], [Description], [LastExecution])
	VALUES (@PlantGuid, @ReportKey, @Name, @IsSystem, @Category, @ReportClass, @TemplateSource, @TemplateData, @TemplateFile, @Settings, @Description, @LastExecution)
GO
CREATE PROCEDURE [dbo].[SpReportUpdate]
	@PlantGuid uniqueidentifier,
	@ReportKey nvarchar(50),
	@Name nvarchar(255),
	@IsSystem bit,
	@Category nvarchar(255),
	@ReportClass nvarchar(255),
	@TemplateSource nvarchar(50),
	@TemplateData varbinary(max),
	@TemplateFile nvarchar(255),
	@Settings varbinary(max),
	@Description nvarchar(max),
	@LastExecution datetime,
	@Stamp timestamp = NULL OUTPUT
AS
	UPDATE [dbo].[Report] SET [Name] = @Name, [IsSystem] = @IsSystem, [Category] = @Category, [ReportClass] = @ReportClass, [TemplateSource] = @TemplateSource, [TemplateData] = @TemplateData, [TemplateFile] = @TemplateFile, [Settings] = @Settings, [Description] = @Description, [LastExecution] = @LastExecution
	WHERE [PlantGuid] = @PlantGuid AND [ReportKey] = @ReportKey AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[Report] WHERE [PlantGuid] = @PlantGuid AND [ReportKey] = @ReportKey
GO
CREATE PROCEDURE [dbo].[SpReportDelete]
	@PlantGuid uniqueidentifier,
	@ReportKey nvarchar(50),
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[Report]
	WHERE [PlantGuid] = @PlantGuid AND [ReportKey] = @ReportKey AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- Chart
CREATE PROCEDURE [dbo].[SpChartInsert]
	@PlantGuid uniqueidentifier,
	@ChartId int,
	@ChartKey nvarchar(50),
	@Name nvarchar(255),
	@IsSystem bit,
	@Position int,
	@Category1 nvarchar(255),
	@Category2 nvarchar(255),
	@Category3 nvarchar(255),
	@Settings varbinary(max),
	@Description nvarchar(max),
	@Bindings nvarchar(max)
AS
	INSERT INTO [dbo].[Chart] ([PlantGuid], [ChartId], [ChartKey], [Name], [IsSystem], [Position], [Category1], [Category2], [Category3], [Settings], [Description], [Bindings])
	VALUES (@PlantGuid, @ChartId, @ChartKey, @Name, @IsSystem, @Position, @Category1, @Category2, @Category3, @Settings, @Description, @Bindings)
GO
CREATE PROCEDURE [dbo].[SpChartUpdate]
	@PlantGuid uniqueidentifier,
	@ChartId int,
	@ChartKey nvarchar(50),
	@Name nvarchar(255),
	@IsSystem bit,
	@Position int,
	@Category1 nvarchar(255),
	@Category2 nvarchar(255),
	@Category3 nvarchar(255),
	@Settings varbinary(max),
	@Description nvarchar(max),
	@Bindings nvarchar(max),
	@Stamp timestamp = NULL OUTPUT
AS
	UPDATE [dbo].[Chart] SET [ChartKey] = @ChartKey, [Name] = @Name, [IsSystem] = @IsSystem, [Position] = @Position, [Category1] = @Category1, [Category2] = @Category2, [Category3] = @Category3, [Settings] = @Settings, [Description] = @Description, [Bindings] = @Bindings
	WHERE [PlantGuid] = @PlantGuid AND [ChartId] = @ChartId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[Chart] WHERE [PlantGuid] = @PlantGuid AND [ChartId] = @ChartId
GO
CREATE PROCEDURE [dbo].[SpChartDelete]
	@PlantGuid uniqueidentifier,
	@ChartId int,
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[Chart]
	WHERE [PlantGuid] = @PlantGuid AND [ChartId] = @ChartId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- ExportDefinition
CREATE PROCEDURE [dbo].[SpExportDefinitionInsert]
	@PlantGuid uniqueidentifier,
	@ExportDefId int,
	@ExportDefType nvarchar(255),
	@Name nvarchar(255),
	@Description nvarchar(max),
	@MruPath nvarchar(max),
	@Config varbinary(max)
AS
	INSERT INTO [dbo].[ExportDefinition] ([PlantGuid], [ExportDefId], [ExportDefType], [Name], [Description], [MruPath], [Config])
	VALUES (@PlantGuid, @ExportDefId, @ExportDefType, @Name, @Description, @MruPath, @Config)
GO
CREATE PROCEDURE [dbo].[SpExportDefinitionUpdate]
	@PlantGuid uniqueidentifier,
	@ExportDefId int,
	@ExportDefType nvarchar(255),
	@Name nvarchar(255),
	@Description nvarchar(max),
	@MruPath nvarchar(max),
	@Config varbinary(max),
	@Stamp timestamp = NULL OUTPUT
AS
	UPDATE [dbo].[ExportDefinition] SET [ExportDefType] = @ExportDefType, [Name] = @Name, [Description] = @Description, [MruPath] = @MruPath, [Config] = @Config
	WHERE [PlantGuid] = @PlantGuid AND [ExportDefId] = @ExportDefId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[ExportDefinition] WHERE [PlantGuid] = @PlantGuid AND [ExportDefId] = @ExportDefId
GO
CREATE PROCEDURE [dbo].[SpExportDefinitionDelete]
	@PlantGuid uniqueidentifier,
	@ExportDefId int,
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[ExportDefinition]
	WHERE [PlantGuid] = @PlantGuid AND [ExportDefId] = @ExportDefId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- UiParamGroup
CREATE PROCEDURE [dbo].[SpUiParamGroupInsert]
	@PlantGuid uniqueidentifier,
	@UiParamGroupKey nvarchar(50),
	@Position int,
	@Name nvarchar(255),
	@IsActive bit,
	@Settings varbinary(max)
AS
	INSERT INTO [dbo].[UiParamGroup] ([PlantGuid], [UiParamGroupKey], [Position], [Name], [IsActive], [Settings])
	VALUES (@PlantGuid, @UiParamGroupKey, @Position, @Name, @IsActive, @Settings)
GO
CREATE PROCEDURE [dbo].[SpUiParamGroupUpdate]
	@PlantGuid uniqueidentifier,
	@UiParamGroupKey nvarchar(50),
	@Position int,
	@Name nvarchar(255),
	@IsActive bit,
	@Settings varbinary(max),
	@Stamp timestamp = NULL OUTPUT
AS
	UPDATE [dbo].[UiParamGroup] SET [Position] = @Position, [Name] = @Name, [IsActive] = @IsActive, [Settings] = @Settings
	WHERE [PlantGuid] = @PlantGuid AND [UiParamGroupKey] = @UiParamGroupKey AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[UiParamGroup] WHERE [PlantGuid] = @PlantGuid AND [UiParamGroupKey] = @UiParamGroupKey
GO
CREATE PROCEDURE [dbo].[SpUiParamGroupDelete]
	@PlantGuid uniqueidentifier,
	@UiParamGroupKey nvarchar(50),
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[UiParamGroup]
	WHERE [PlantGuid] = @PlantGuid AND [UiParamGroupKey] = @UiParamGroupKey AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- UiParam
CREATE PROCEDURE [dbo].[SpUiParamInsert]
	@PlantGuid uniqueidentifier,
	@UiParamId int,
	@ParamKey nvarchar(50),
	@UiParamGroupKey nvarchar(50),
	@Position int,
	@IsActive bit,
	@Settings varbinary(max)
AS
	INSERT INTO [dbo].[UiParam] ([PlantGuid], [UiParamId], [ParamKey], [UiParamGroupKey], [Position], [IsActive], [Settings])
	VALUES (@PlantGuid, @UiParamId, @ParamKey, @UiParamGroupKey, @Position, @IsActive, @Settings)
GO
CREATE PROCEDURE [dbo].[SpUiParamUpdate]
	@PlantGuid uniqueidentifier,
	@UiParamId int,
	@ParamKey nvarchar(50),
	@UiParamGroupKey nvarchar(50),
	@Position int,
	@IsActive bit,
	@Settings varbinary(max),
	@Stamp timestamp = NULL OUTPUT
AS
	UPDATE [dbo].[UiParam] SET [ParamKey] = @ParamKey, [UiParamGroupKey] = @UiParamGroupKey, [Position] = @Position, [IsActive] = @IsActive, [Settings] = @Settings
	WHERE [PlantGuid] = @PlantGuid AND [UiParamId] = @UiParamId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
	SELECT @Stamp = [Stamp] FROM [dbo].[UiParam] WHERE [PlantGuid] = @PlantGuid AND [UiParamId] = @UiParamId
GO
CREATE PROCEDURE [dbo].[SpUiParamDelete]
	@PlantGuid uniqueidentifier,
	@UiParamId int,
	@Stamp timestamp = NULL
AS
	DELETE FROM [dbo].[UiParam]
	WHERE [PlantGuid] = @PlantGuid AND [UiParamId] = @UiParamId AND (@Stamp IS NULL OR [Stamp] = @Stamp)
GO
-- Protocol
CREATE PROCEDURE [dbo].[SpProtocolSelect]
	@PlantGuid uniqueidentifier
AS
	SELECT [ProtocolId], [ProtocolType], [ProtocolDate], [FirstDay], [LastDay], [RecordCount], [ProtocolText], [UserInfo]
	FROM [dbo].[Protocol] WHERE [PlantGuid] = @PlantGuid
	ORDER BY [ProtocolId]
GO
CREATE PROCEDURE [dbo].[SpProtocolInsert]
	@PlantGuid uniqueidentifier,
	@ProtocolId int,
	@ProtocolType nvarchar(50),
	@ProtocolDate datetime,
	@FirstDay datetime,
	@LastDay datetime,
	@RecordCount int,
	@ProtocolText nvarchar(max),
	@UserInfo nvarchar(255)
AS
	INSERT INTO [dbo].[Protocol] ([PlantGuid], [ProtocolId], [ProtocolType], [ProtocolDate], [FirstDay], [LastDay], [RecordCount], [ProtocolText], [UserInfo])
	VALUES (@PlantGuid, @ProtocolId, @ProtocolType, @ProtocolDate, @FirstDay, @LastDay, @RecordCount, @ProtocolText, @UserInfo)
GO
CREATE PROCEDURE [dbo].[SpProtocolUpdate]
	@PlantGuid uniqueidentifier,
	@ProtocolId int,
	@ProtocolType nvarchar(50),
	@ProtocolDate datetime,
	@FirstDay datetime,
	@LastDay datetime,
	@RecordCount int,
	@ProtocolText nvarchar(max),
	@UserInfo nvarchar(255)
AS
	UPDATE [dbo].[Protocol] SET [ProtocolType] = @ProtocolType, [ProtocolDate] = @ProtocolDate, [FirstDay] = @FirstDay, [LastDay] = @LastDay, [RecordCount] = @RecordCount, [ProtocolText] = @ProtocolText, [UserInfo] = @UserInfo
	WHERE [PlantGuid] = @PlantGuid AND [ProtocolId] = @ProtocolId
GO
CREATE PROCEDURE [dbo].[SpProtocolDelete]
	@PlantGuid uniqueidentifier,
	@ProtocolId int
AS
	DELETE FROM [dbo].[Protocol] WHERE [PlantGuid] = @PlantGuid AND [ProtocolId] = @ProtocolId
GO
-- Document
-- Loads the plant document: one result set per table, in the order the data access layer
-- maps them. Report.TemplateData is left out; it is loaded on demand.
CREATE PROCEDURE [dbo].[SpGetPlantDocument]
	@PlantGuid uniqueidentifier
AS
	SET NOCOUNT ON
	SELECT [PeriodId], [FirstDay], [LastDay], [Stamp] FROM [dbo].[Period] WHERE [PlantGuid] = @PlantGuid
	SELECT [LayerKey], [Name], [Description], [LayerColor], [Stamp] FROM [dbo].[Layer] WHERE [PlantGuid] = @PlantGuid
	SELECT [PlantGuid], [SelectedPeriod], [SelectedLayer], [Settings], [Stamp] FROM [dbo].[Plant] WHERE [PlantGuid] = @PlantGuid
	SELECT [DiagramId], [DiagramType], [Name], [Description], [DocumentGuid], [Document], [Stamp] FROM [dbo].[Diagram] WHERE [PlantGuid] = @PlantGuid
	SELECT [ComponentId], [Stamp] FROM [dbo].[Component] WHERE [PlantGuid] = @PlantGuid
	SELECT [ShapeGuid], [ComponentId], [ShapeType], [Stamp] FROM [dbo].[Shape] WHERE [PlantGuid] = @PlantGuid
	SELECT [PropertyId], [PropertyKey], [ComponentId], [PropPlantGuid], [IsSystem], [IsReadOnly], [IsHidden], [Pos], [Name], [PropValue], [PropType], [PropUnit], [IsMandatory], [IsSelection], [SelectionList], [MinValue], [MaxValue], [Description], [Stamp] FROM [dbo].[Property] WHERE [PlantGuid] = @PlantGuid
	SELECT [FlowGuid], [ComponentId], [FlowType], [Stamp] FROM [dbo].[Flow] WHERE [PlantGuid] = @PlantGuid
	SELECT [FigureKey], [ComponentId], [LayerKey], [IsCurrent], [Name], [FigureType], [FigureUnit], [MinValue], [MaxValue], [Description], [SourceCode], [Stamp] FROM [dbo].[Figure] WHERE [PlantGuid] = @PlantGuid
	SELECT [ParamGroupKey], [Name], [IsActive], [Stamp] FROM [dbo].[ParamGroup] WHERE [PlantGuid] = @PlantGuid
	SELECT [ParamKey], [ParamGroupKey], [IsSystem], [IsActive], [Position], [Name], [DefaultValue], [ParamType], [ParamUnit], [IsMandatory], [IsSelection], [SelectionList], [MinValue], [MaxValue], [Expression], [AutoZero], [IsOpState], [FormatString], [ColCaption], [Aggregates], [Description], [Stamp] FROM [dbo].[Param] WHERE [PlantGuid] = @PlantGuid
	SELECT [ImportDefId], [ImportDefType], [Name], [Description], [MruPath], [Config], [Stamp] FROM [dbo].[ImportDefinition] WHERE [PlantGuid] = @PlantGuid
	SELECT [ImportRefId], [ImportDefId], [ParamKey], [Path], [Stamp] FROM [dbo].[ImportRef] WHERE [PlantGuid] = @PlantGuid
	SELECT [FigureKey], [PeriodId], [CalcValue], [Stamp] FROM [dbo].[FigureValue] WHERE [PlantGuid] = @PlantGuid
	SELECT [ReportKey], [Name], [IsSystem], [Category], [ReportClass], [TemplateSource], [TemplateFile], [Settings], [Description], [LastExecution], [Stamp] FROM [dbo].[Report] WHERE [PlantGuid] = @PlantGuid
	SELECT [ChartId], [ChartKey], [Name], [IsSystem], [Position], [Category1], [Category2], [Category3], [Settings], [Description], [Bindings], [Stamp] FROM [dbo].[Chart] WHERE [PlantGuid] = @PlantGuid
	SELECT [ExportDefId], [ExportDefType], [Name], [Description], [MruPath], [Config], [Stamp] FROM [dbo].[ExportDefinition] WHERE [PlantGuid] = @PlantGuid
	SELECT [UiParamGroupKey], [Position], [Name], [IsActive], [Settings], [Stamp] FROM [dbo].[UiParamGroup] WHERE [PlantGuid] = @PlantGuid
	SELECT [UiParamId], [ParamKey], [UiParamGroupKey], [Position], [IsActive], [Settings], [Stamp] FROM [dbo].[UiParam] WHERE [PlantGuid] = @PlantGuid
GO
-- Removes every document row of a plant, children first. Recorded values and protocols stay.
CREATE PROCEDURE [dbo].[SpDeletePlantDocument]
	@PlantGuid uniqueidentifier
AS
	DELETE FROM [dbo].[UiParam] WHERE [PlantGuid] = @PlantGuid
	DELETE FROM [dbo].[UiParamGroup] WHERE [PlantGuid] = @PlantGuid
	DELETE FROM [dbo].[ExportDefinition] WHERE [PlantGuid] = @PlantGuid
	DELETE FROM [dbo].[Chart] WHERE [PlantGuid] = @PlantGuid
	DELETE FROM [dbo].[Report] WHERE [PlantGuid] = @PlantGuid
	DELETE FROM [dbo].[ImportRef] WHERE [PlantGuid] = @PlantGuid
	DELETE FROM [dbo].[ImportDefinition] WHERE [PlantGuid] = @PlantGuid
	DELETE FROM [dbo].[Param] WHERE [PlantGuid] = @PlantGuid
	DELETE FROM [dbo].[ParamGroup] WHERE [PlantGuid] = @PlantGuid
	DELETE FROM [dbo].[FigureValue] WHERE [PlantGuid] = @PlantGuid
	DELETE FROM [dbo].[Figure] WHERE [PlantGuid] = @PlantGuid
	DELETE FROM [dbo].[Diagram] WHERE [PlantGuid] = @PlantGuid
	DELETE FROM [dbo].[Flow] WHERE [PlantGuid] = @PlantGuid
	DELETE FROM [dbo].[Shape] WHERE [PlantGuid] = @PlantGuid
	DELETE FROM [dbo].[Property] WHERE [PlantGuid] = @PlantGuid
	DELETE FROM [dbo].[Component] WHERE [PlantGuid] = @PlantGuid
	DELETE FROM [dbo].[Plant] WHERE [PlantGuid] = @PlantGuid
	DELETE FROM [dbo].[Period] WHERE [PlantGuid] = @PlantGuid
	DELETE FROM [dbo].[Layer] WHERE [PlantGuid] = @PlantGuid
GO
-- Switches the foreign key checks of the document tables off (1) or back on (0).
CREATE PROCEDURE [dbo].[SpDisableForeignKeys]
	@Disable bit
AS
	IF @Disable = 1
	BEGIN
		ALTER TABLE [dbo].[Plant] NOCHECK CONSTRAINT ALL
		ALTER TABLE [dbo].[Property] NOCHECK CONSTRAINT ALL
		ALTER TABLE [dbo].[Shape] NOCHECK CONSTRAINT ALL
		ALTER TABLE [dbo].[Flow] NOCHECK CONSTRAINT ALL
		ALTER TABLE [dbo].[Figure] NOCHECK CONSTRAINT ALL
		ALTER TABLE [dbo].[FigureValue] NOCHECK CONSTRAINT ALL
		ALTER TABLE [dbo].[Param] NOCHECK CONSTRAINT ALL
		ALTER TABLE [dbo].[ImportRef] NOCHECK CONSTRAINT ALL
		ALTER TABLE [dbo].[UiParam] NOCHECK CONSTRAINT ALL
	END
	ELSE
	BEGIN
		ALTER TABLE [dbo].[Plant] CHECK CONSTRAINT ALL
		ALTER TABLE [dbo].[Property] CHECK CONSTRAINT ALL
		ALTER TABLE [dbo].[Shape] CHECK CONSTRAINT ALL
		ALTER TABLE [dbo].[Flow] CHECK CONSTRAINT ALL
		ALTER TABLE [dbo].[Figure] CHECK CONSTRAINT ALL
		ALTER TABLE [dbo].[FigureValue] CHECK CONSTRAINT ALL
		ALTER TABLE [dbo].[Param] CHECK CONSTRAINT ALL
		ALTER TABLE [dbo].[ImportRef] CHECK CONSTRAINT ALL
		ALTER TABLE [dbo].[UiParam] CHECK CONSTRAINT ALL
	END
GO