-- melleRen: the SQL Server Compact schema of a plant database (.sdf), run by
-- SqlCeDataAccess.CreateSchema batch by batch (split at GO). The tables and columns are those the
-- table adapters of Melleren.DataAccess.SqlServerCe read and write; every document table carries
-- the plant's PlantGuid and a rowversion column Stamp that is only read. SQL Server Compact knows
-- no nvarchar(max)/varbinary(max): long texts are ntext, binary data image. No foreign keys: the
-- adapters write the tables in their own order (PlantSchemaAccess.CreateDataAdapters).
CREATE TABLE [Layer] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[LayerKey] nvarchar(50) NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[Description] ntext NULL,
	[LayerColor] int NOT NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_Layer] PRIMARY KEY ([PlantGuid], [LayerKey])
)
GO
CREATE TABLE [Period] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[PeriodId] int NOT NULL,
	[FirstDay] datetime NOT NULL,
	[LastDay] datetime NOT NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_Period] PRIMARY KEY ([PlantGuid], [PeriodId])
)
GO
CREATE TABLE [Plant] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[SelectedPeriod] int NULL,
	[SelectedLayer] nvarchar(50) NULL,
	[Settings] image NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_Plant] PRIMARY KEY ([PlantGuid])
)
GO
CREATE TABLE [Component] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ComponentId] int NOT NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_Component] PRIMARY KEY ([PlantGuid], [ComponentId])
)
GO
CREATE TABLE [Property] (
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
	[PropValue] ntext NULL,
	[PropType] nvarchar(255) NOT NULL,
	[PropUnit] nvarchar(255) NULL,
	[IsMandatory] bit NOT NULL,
	[IsSelection] bit NOT NULL,
	[SelectionList] ntext NULL,
	[MinValue] nvarchar(255) NULL,
	[MaxValue] nvarchar(255) NULL,
	[Description] ntext NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_Property] PRIMARY KEY ([PlantGuid], [PropertyId])
)
GO
CREATE TABLE [Shape] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ShapeGuid] uniqueidentifier NOT NULL,
	[ComponentId] int NOT NULL,
	[ShapeType] nvarchar(255) NOT NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_Shape] PRIMARY KEY ([PlantGuid], [ShapeGuid])
)
GO
CREATE TABLE [Flow] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[FlowGuid] uniqueidentifier NOT NULL,
	[ComponentId] int NOT NULL,
	[FlowType] nvarchar(255) NOT NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_Flow] PRIMARY KEY ([PlantGuid], [FlowGuid])
)
GO
CREATE TABLE [Diagram] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[DiagramId] int NOT NULL,
	[DiagramType] nvarchar(50) NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[Description] ntext NULL,
	[DocumentGuid] uniqueidentifier NULL,
	[Document] image NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_Diagram] PRIMARY KEY ([PlantGuid], [DiagramId])
)
GO
CREATE TABLE [Figure] (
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
	[Description] ntext NULL,
	[SourceCode] ntext NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_Figure] PRIMARY KEY ([PlantGuid], [FigureKey])
)
GO
CREATE TABLE [FigureValue] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[FigureKey] nvarchar(50) NOT NULL,
	[PeriodId] int NOT NULL,
	[CalcValue] float NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_FigureValue] PRIMARY KEY ([PlantGuid], [FigureKey], [PeriodId])
)
GO
CREATE TABLE [ParamGroup] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ParamGroupKey] nvarchar(50) NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[IsActive] bit NOT NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_ParamGroup] PRIMARY KEY ([PlantGuid], [ParamGroupKey])
)
GO
CREATE TABLE [Param] (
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
	[SelectionList] ntext NULL,
	[MinValue] nvarchar(255) NULL,
	[MaxValue] nvarchar(255) NULL,
	[Expression] ntext NULL,
	[AutoZero] bit NOT NULL,
	[IsOpState] bit NOT NULL,
	[FormatString] nvarchar(255) NULL,
	[ColCaption] nvarchar(255) NULL,
	[Aggregates] nvarchar(255) NULL,
	[Description] ntext NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_Param] PRIMARY KEY ([PlantGuid], [ParamKey])
)
GO
CREATE TABLE [ImportDefinition] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ImportDefId] int NOT NULL,
	[ImportDefType] nvarchar(255) NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[Description] ntext NULL,
	[MruPath] ntext NULL,
	[Config] image NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_ImportDefinition] PRIMARY KEY ([PlantGuid], [ImportDefId])
)
GO
CREATE TABLE [ImportRef] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ImportRefId] int NOT NULL,
	[ImportDefId] int NOT NULL,
	[ParamKey] nvarchar(50) NOT NULL,
	[Path] nvarchar(255) NOT NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_ImportRef] PRIMARY KEY ([PlantGuid], [ImportRefId])
)
GO
CREATE TABLE [Report] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ReportKey] nvarchar(50) NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[IsSystem] bit NOT NULL,
	[Category] nvarchar(255) NOT NULL,
	[ReportClass] nvarchar(255) NOT NULL,
	[TemplateSource] nvarchar(50) NOT NULL,
	[TemplateData] image NULL,
	[TemplateFile] nvarchar(255) NULL,
	[Settings] image NULL,
	[Description] ntext NULL,
	[LastExecution] datetime NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_Report] PRIMARY KEY ([PlantGuid], [ReportKey])
)
GO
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
	[Bindings] ntext NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_Chart] PRIMARY KEY ([PlantGuid], [ChartId]),
	CONSTRAINT [UQ_Chart_ChartKey] UNIQUE ([PlantGuid], [ChartKey])
)
GO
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
CREATE TABLE [RecValue] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ParamKey] nvarchar(50) NOT NULL,
	[RecDate] datetime NOT NULL,
	[ImportBatchId] int NULL,
	[OrgValue] nvarchar(255) NULL,
	[NumValue] float NULL,
	[Stamp] rowversion,
	CONSTRAINT [PK_RecValue] PRIMARY KEY ([PlantGuid], [ParamKey], [RecDate])
)
GO
CREATE TABLE [Protocol] (
	[PlantGuid] uniqueidentifier NOT NULL,
	[ProtocolId] int NOT NULL,
	[ProtocolType] nvarchar(50) NOT NULL,
	[ProtocolDate] datetime NOT NULL,
	[FirstDay] datetime NOT NULL,
	[LastDay] datetime NOT NULL,
	[RecordCount] int NOT NULL,
	[ProtocolText] ntext NOT NULL,
	[UserInfo] nvarchar(255) NOT NULL,
	CONSTRAINT [PK_Protocol] PRIMARY KEY ([PlantGuid], [ProtocolId])
)
GO
CREATE TABLE [SysVars] (
	[Name] nvarchar(50) NOT NULL,
	[SValue] nvarchar(255) NULL,
	CONSTRAINT [PK_SysVars] PRIMARY KEY ([Name])
)
GO
CREATE INDEX [IX_RecValue_RecDate] ON [RecValue] ([PlantGuid], [RecDate])
GO
-- Database version; must match PlantDocumentData.RequiredDbVersion.
INSERT INTO [SysVars] ([Name], [SValue]) VALUES (N'DBVerMajor', N'1')
GO
INSERT INTO [SysVars] ([Name], [SValue]) VALUES (N'DBVerMinor', N'4')
GO
INSERT INTO [SysVars] ([Name], [SValue]) VALUES (N'DBVerRelease', N'1')
GO
