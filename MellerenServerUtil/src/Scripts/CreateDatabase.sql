-- melleRen: creates the database. An existing database of the same name is dropped first.
-- Filled in by MellerenServerUtil: $(DatabaseName), $(DefaultDataPath) (full .mdf path),
-- $(DefaultLogPath) (full .ldf path), $(DbCompatibilityLevel) (90 or 100).
USE [master]
GO
IF EXISTS (SELECT name FROM sys.databases WHERE name = N'$(DatabaseName)')
BEGIN
	ALTER DATABASE [$(DatabaseName)] SET SINGLE_USER WITH ROLLBACK IMMEDIATE
	DROP DATABASE [$(DatabaseName)]
END
GO
CREATE DATABASE [$(DatabaseName)] ON PRIMARY
	( NAME = N'$(DatabaseName)', FILENAME = N'$(DefaultDataPath)', SIZE = 10MB, FILEGROWTH = 10% )
	LOG ON
	( NAME = N'$(DatabaseName)_log', FILENAME = N'$(DefaultLogPath)', SIZE = 5MB, FILEGROWTH = 10% )
GO
-- sp_dbcmptlevel is understood by SQL Server 2005 and 2008 alike.
EXEC sp_dbcmptlevel N'$(DatabaseName)', $(DbCompatibilityLevel)
GO
ALTER DATABASE [$(DatabaseName)] SET RECOVERY SIMPLE
GO
ALTER DATABASE [$(DatabaseName)] SET AUTO_SHRINK OFF
GO
ALTER DATABASE [$(DatabaseName)] SET MULTI_USER
GO