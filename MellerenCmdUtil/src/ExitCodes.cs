namespace Melleren.Cmd.Util
{
    /// <summary>
    /// Exit codes of the utility (the process exit code set by Program.Main). OK is 0, so a batch
    /// file or job can test for success; each failure has a code of its own.
    /// </summary>
    public enum ExitCodes
    {
        OK = 0,
        /// <summary>A command failed with a message (an ApplicationException of the command, or an export that failed or exported no records).</summary>
        Error = 1,
        /// <summary>A command failed with an unexpected exception.</summary>
        Exception = 2,
        /// <summary>No or an unknown command, or an option that cannot be read.</summary>
        InvalidArguments = 3,
        ConfigFileNotFound = 4,
        InvalidConfig = 5,
        /// <summary>The licence could not be loaded or has expired.</summary>
        LicenseError = 6,
        LogonFailed = 7,
        /// <summary>The export period cannot be determined (no PeriodMode).</summary>
        InvalidExportPeriod = 8
    }
}
