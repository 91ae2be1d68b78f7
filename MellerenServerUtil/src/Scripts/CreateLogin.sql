-- melleRen: creates (or resets the password of) the program's SQL Server login and makes it a
-- user of the database. The program runs the database update scripts through this login, so the
-- user is db_owner.
-- Filled in by MellerenServerUtil: $(DatabaseName), $(DatabaseUser), $(DatabasePwd).
USE [master]
GO
IF EXISTS (SELECT name FROM sys.server_principals WHERE name = N'$(DatabaseUser)')
	ALTER LOGIN [$(DatabaseUser)] WITH PASSWORD = N'$(DatabasePwd)', DEFAULT_DATABASE = [$(DatabaseName)], CHECK_POLICY = OFF
ELSE
	CREATE LOGIN [$(DatabaseUser)] WITH PASSWORD = N'$(DatabasePwd)', DEFAULT_DATABASE = [$(DatabaseName)], CHECK_POLICY = OFF
GO
USE [$(DatabaseName)]
GO
IF NOT EXISTS (SELECT name FROM sys.database_principals WHERE name = N'$(DatabaseUser)')
	CREATE USER [$(DatabaseUser)] FOR LOGIN [$(DatabaseUser)] WITH DEFAULT_SCHEMA = [dbo]
GO
EXEC sp_addrolemember N'db_owner', N'$(DatabaseUser)'
GO