-- melleRen database 1.4 -> 1.4.1, run by PlantSystem.ConvertDb (split at GO; SQL Server and SQL
-- Server Compact alike).
-- Chart bindings: a chart keeps the recorded values it shows as XML (ChartBindingData,
-- PlantDocument.GetChartBindingData); the chart columns listed in the SQL Server data access
-- (SpChart*) name it last, after the columns of 1.4.
ALTER TABLE [Chart] ADD [Bindings] ntext NULL
GO
UPDATE [SysVars] SET [SValue] = '1' WHERE [Name] = 'DBVerRelease'
GO
