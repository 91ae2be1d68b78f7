namespace Melleren.Cmd.Util
{
    /// <summary>
    /// The command the utility runs (Config.Command, or the first argument on the command line).
    /// Declared here so that the name does not bind to the program's namespace Melleren.Command.
    /// </summary>
    public enum Command
    {
        None = 0,
        ListPlants,
        ListImportDefs,
        ListExportDefs,
        Export,
        LicenseInfo
    }
}
