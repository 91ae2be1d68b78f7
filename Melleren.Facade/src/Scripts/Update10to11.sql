-- melleRen database 1.0 -> 1.1, run by PlantSystem.ConvertDb (split at GO; SQL Server and SQL
-- Server Compact alike).
-- Report templates may be kept in the database: a report names where its template comes from
-- (TemplateSource "F" file, "D" database: ReportForm, ReportTemplateSource) and holds the template
-- itself, which is read apart from the schema (PlantSystem.LoadReportTemplateData). Reports of
-- 1.0 read their template from a file.
ALTER TABLE [Report] ADD [TemplateSource] nvarchar(50) NOT NULL DEFAULT 'F'
GO
ALTER TABLE [Report] ADD [TemplateData] image NULL
GO
UPDATE [SysVars] SET [SValue] = '1' WHERE [Name] = 'DBVerMinor'
GO
