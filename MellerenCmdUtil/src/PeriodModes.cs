namespace Melleren.Cmd.Util
{
    /// <summary>
    /// How the export period is determined (see CmdExport.GetExportPeriod). None (the default of a
    /// configuration without the setting) gives no period, and the export is refused.
    /// </summary>
    public enum ExportPeriodMode
    {
        None = 0,
        /// <summary>From DateRangeFirst to DateRangeLast.</summary>
        DateRange,
        /// <summary>The AutoExportMaxDays days up to yesterday.</summary>
        AutoExport,
        /// <summary>From 1 January of yesterday's year to yesterday.</summary>
        CurrentYear,
        /// <summary>From the first day of yesterday's ISO week-based year to yesterday.</summary>
        CurrentYearCW
    }

    /// <summary>
    /// How the import period is determined; the counterpart of ExportPeriodMode for the import
    /// settings (Config.ImportCommand, AutoImportMaxDays).
    /// </summary>
    public enum ImportPeriodMode
    {
        None = 0,
        DateRange,
        AutoImport,
        CurrentYear,
        CurrentYearCW
    }

    /// <summary>
    /// Logon to SQL Server: Windows (integrated security) or a SQL Server login (SqlUser/SqlPwd).
    /// </summary>
    public enum SqlServerAuthenticationMode
    {
        Windows = 0,
        SqlServer = 1
    }
}
