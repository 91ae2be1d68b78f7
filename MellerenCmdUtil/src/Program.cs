/*
 * Runs the command-line utility and turns every outcome into an exit code. Run parses the
 * arguments in one pass into the config file, the command name, the help, hwid and newconfig
 * switches, and a list of option pairs. After loading the configuration, it writes the command and
 * the option pairs into AppConfig. LoadLicense and RunCommand then read AppConfig through the
 * static property, so it must be set before either is called. RunCommand logs on, runs one command
 * and logs off again.
 */
using System;
using System.Globalization;
using System.IO;
using Melleren.Common;
using Melleren.Facade;
using Melleren.Framework;

namespace Melleren.Cmd.Util
{
    /// <summary>
    /// Process entry of the command-line utility. It reads the XML configuration (Config), takes the
    /// command and the overrides from the command line, loads the licence, logs on with the
    /// configured user and runs one command; the result is the process exit code (ExitCodes).
    /// </summary>
    /// <remarks>
    /// Command line: <c>MellerenCmdUtil [Command] [/config:file.xml] [/Option:value ...]</c>
    /// (options also as <c>-Option=value</c>). Without /config the configuration file beside the
    /// program is read (<see cref="DefaultConfigFile"/>).
    /// </remarks>
    public static class Program
    {
        /// <summary>
        /// The configuration of this run, with the command-line overrides applied.
        /// </summary>
        public static Config AppConfig { get; internal set; }

        /// <summary>
        /// MellerenCmdUtil.config.xml in the program's folder.
        /// </summary>
        public static string DefaultConfigFile
        {
            // ChangeExtension replaces only the last extension, so a startup path ending in
            // "Tool.exe" becomes "Tool.config.xml"; a path without an extension just gets
            // ".config.xml" appended.
            get { return Path.ChangeExtension(Helper.GetStartupPath(), ".config.xml"); }
        }

        public static void Main(string[] args)
        {
            // Program32 drops a return value, so the result is handed on as the exit code.
            Environment.ExitCode = (int)Run(args);
        }

        /// <summary>
        /// Everything Main does, up to the exit code.
        /// </summary>
        internal static ExitCodes Run(string[] args)
        {
            // The banner is written before parsing, so /?, /hwid and every error message also
            // appear below it.
            WriteLine(string.Format("{0} Kommandozeilenprogramm - {1}", Helper.GetAssemblyProduct(), Helper.GetAssemblyCompany()));

            string configFile = null;
            string commandName = null;
            string newConfigFile = null;
            bool showHwid = false;
            // Option pairs are only collected here, because ApplyOption writes into AppConfig,
            // which does not exist until the configuration is loaded.
            var overrides = new System.Collections.Generic.List<string[]>();
            foreach (string arg in args)
            {
                // Any argument starting with '/' or '-' is an option; the first other argument is
                // the command.
                if (arg.StartsWith("/") || arg.StartsWith("-"))
                {
                    string option = arg.Substring(1);
                    string value = string.Empty;
                    // Only the first ':' or '=' splits the argument. For "/config:C:\a.xml" the
                    // option is "config" and the value is "C:\a.xml", with the drive colon kept.
                    // "/hwid" has no separator and gets an empty value.
                    int sep = option.IndexOfAny(new char[] { ':', '=' });
                    if (sep >= 0)
                    {
                        value = option.Substring(sep + 1);
                        option = option.Substring(0, sep);
                    }
                    // The four switches are matched ignoring case. Help returns at once, even if
                    // later arguments would be invalid.
                    if (string.Equals(option, "config", StringComparison.OrdinalIgnoreCase))
                        configFile = value;
                    else if (string.Equals(option, "newconfig", StringComparison.OrdinalIgnoreCase))
                        newConfigFile = value;
                    else if (string.Equals(option, "hwid", StringComparison.OrdinalIgnoreCase))
                        showHwid = true;
                    else if (option == "?" || string.Equals(option, "help", StringComparison.OrdinalIgnoreCase))
                    {
                        ShowUsage();
                        return ExitCodes.OK;
                    }
                    else
                        overrides.Add(new string[] { option, value });
                }
                else if (commandName == null)
                    commandName = arg;
                else
                {
                    // A second plain argument is refused, since only one command can run.
                    ShowError(string.Format("Unerwartetes Argument '{0}'!", arg));
                    return ExitCodes.InvalidArguments;
                }
            }

            // The hwid switch wins over newconfig, and both finish before any configuration is
            // read. Because all arguments are parsed first, an unexpected argument anywhere still
            // ends the run with InvalidArguments.
            if (showHwid)
            {
                WriteLine("HWID: " + Helper.QueryHwid());
                return ExitCodes.OK;
            }
            // The new file holds a default Config and nothing from the command line, so option
            // pairs given here are not written into it.
            if (!string.IsNullOrEmpty(newConfigFile))
            {
                // A configuration with the default settings, to be filled in.
                new Config().Save(newConfigFile);
                ShowInfo(string.Format("Die Konfigurationsdatei '{0}' wurde angelegt.", newConfigFile));
                return ExitCodes.OK;
            }

            // Konfiguration laden
            if (string.IsNullOrEmpty(configFile))
                configFile = DefaultConfigFile;
            // A missing file gives ConfigFileNotFound before loading is tried, so InvalidConfig
            // means only a file that exists but cannot be used.
            if (!File.Exists(configFile))
            {
                ShowError(string.Format("Die Konfigurationsdatei '{0}' wurde nicht gefunden!", configFile));
                return ExitCodes.ConfigFileNotFound;
            }
            try
            {
                AppConfig = Config.Load(configFile);
            }
            catch (Exception ex)
            {
                ShowException(string.Format("Die Konfigurationsdatei '{0}' konnte nicht gelesen werden!", configFile), ex);
                return ExitCodes.InvalidConfig;
            }
            // A file that loads without an exception but yields null also counts as InvalidConfig.
            if (AppConfig == null)
            {
                ShowError(string.Format("Die Datei '{0}' enthält keine Konfiguration!", configFile));
                return ExitCodes.InvalidConfig;
            }

            // Befehl und Optionen übernehmen
            if (commandName != null)
            {
                Command command;
                // A command named on the command line replaces the Command stored in the file. It
                // is parsed by name only, so "4" is refused even though Export has the value 4.
                if (!TryParseEnum(commandName, out command))
                {
                    ShowError(string.Format("Unbekannter Befehl '{0}'!", commandName));
                    ShowUsage();
                    return ExitCodes.InvalidArguments;
                }
                AppConfig.Command = command;
            }
            // Pairs are applied in command-line order, so a later pair overrides an earlier one.
            // The first unknown or unreadable pair stops the run, with the earlier pairs already
            // written into AppConfig.
            foreach (string[] option in overrides)
            {
                try
                {
                    if (!ApplyOption(AppConfig, option[0], option[1]))
                    {
                        ShowError(string.Format("Unbekannte Option '{0}'!", option[0]));
                        return ExitCodes.InvalidArguments;
                    }
                }
                catch (FormatException)
                {
                    ShowError(string.Format("Ungültiger Wert '{1}' für die Option '{0}'!", option[0], option[1]));
                    return ExitCodes.InvalidArguments;
                }
            }

            // The command runs only after the licence has loaded without Failure.
            ExitCodes code = LoadLicense();
            if (code != ExitCodes.OK)
                return code;
            return RunCommand();
        }

        /// <summary>
        /// Sets one option of the configuration; false for an unknown option. A value that cannot
        /// be read throws a FormatException. A plant or export definition named by its name only
        /// is looked up by that name, not by the ID of the configuration.
        /// </summary>
        private static bool ApplyOption(Config config, string option, string value)
        {
            // Lowering the name makes "PlantGuid", "plantguid" and "PLANTGUID" the same option.
            switch (option.ToLowerInvariant())
            {
                case "plantguid":
                    // Text that is not a GUID makes new Guid throw FormatException, which Run
                    // reports as an invalid value.
                    config.DatabaseConnection.PlantGuid = new Guid(value);
                    break;
                case "plantname":
                    config.DatabaseConnection.PlantName = value;
                    // Clearing the GUID makes the name decide. Because pairs apply in order,
                    // "/PlantName:x /PlantGuid:..." sets the GUID again after the name.
                    config.DatabaseConnection.PlantGuid = Guid.Empty;
                    break;
                case "exportdefid":
                    config.ExportCommand.ID = int.Parse(value, CultureInfo.InvariantCulture);
                    break;
                case "exportdefname":
                    config.ExportCommand.Name = value;
                    // The ID -1 does the same for the export definition as the empty GUID does for
                    // the plant.
                    config.ExportCommand.ID = -1;
                    break;
                case "periodmode":
                    ExportPeriodMode mode;
                    // An unknown mode is turned into a FormatException, so it gets the same
                    // "invalid value" message as a malformed number or date.
                    if (!TryParseEnum(value, out mode))
                        throw new FormatException();
                    config.ExportCommand.PeriodMode = mode;
                    break;
                case "daterangefirst":
                    // The invariant culture makes year-month-day text, as the usage text shows,
                    // parse the same on every machine culture.
                    config.ExportCommand.DateRangeFirst = DateTime.Parse(value, CultureInfo.InvariantCulture);
                    break;
                case "daterangelast":
                    config.ExportCommand.DateRangeLast = DateTime.Parse(value, CultureInfo.InvariantCulture);
                    break;
                case "autoexportmaxdays":
                    config.ExportCommand.AutoExportMaxDays = int.Parse(value, CultureInfo.InvariantCulture);
                    break;
                case "destination":
                    config.ExportCommand.Destination = value;
                    break;
                // Returning false lets Run tell an unknown option apart from a bad value.
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Each declared name is compared ignoring case, and the matching name itself is passed to
        /// Enum.Parse. So "export" gives Export, "none" gives None, and a number matches no name
        /// and returns false with value left at default.
        /// </summary>
        private static bool TryParseEnum<T>(string name, out T value) where T : struct
        {
            // Only names count; a number is no command or mode.
            value = default(T);
            foreach (string n in Enum.GetNames(typeof(T)))
            {
                if (string.Equals(n, name, StringComparison.OrdinalIgnoreCase))
                {
                    value = (T)Enum.Parse(typeof(T), n);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Loads the licence of the configured licence mode through the Facade's LicenseManager, as
        /// the program does; a licence that cannot be loaded ends the run.
        /// </summary>
        internal static ExitCodes LoadLicense()
        {
            // The mode is carried across the two enum types by member name, so the configured name
            // must also exist in the Facade's LicenseKeyMode; otherwise Enum.Parse throws.
            Melleren.Facade.LicenseKeyMode mode = (Melleren.Facade.LicenseKeyMode)Enum.Parse(typeof(Melleren.Facade.LicenseKeyMode), AppConfig.LicenseMode.ToString());
            string msg;
            ResultCode result = new LicenseManager(mode).LoadPermissions(out msg);
            // Only Failure stops the run. Any other result that is not Success only prints its
            // message as a warning, and the run goes on.
            if (result == ResultCode.Failure)
            {
                // When Failure comes without a message, a generic text naming the mode is shown.
                ShowError(msg ?? string.Format("Fehler beim Laden der Lizenz ({0})!", mode));
                return ExitCodes.LicenseError;
            }
            if (result != ResultCode.Success && msg != null)
                ShowWarning(msg);
            return ExitCodes.OK;
        }

        /// <summary>
        /// Behind the licence: logs on with the configured user and runs the configured command.
        /// </summary>
        internal static ExitCodes RunCommand()
        {
            Permissions perms = Permissions.Current;
            // Expiry is checked before logon, so an expired licence gives LicenseError without
            // trying the user.
            if (perms.IsAppExpired())
            {
                ShowError("Die Lizenz ist abgelaufen!");
                return ExitCodes.LicenseError;
            }
            if (!perms.Logon(AppConfig.MellerenUser, AppConfig.MellerenPwd))
            {
                ShowError(string.Format("Die Anmeldung des Benutzers '{0}' ist fehlgeschlagen!", AppConfig.MellerenUser));
                return ExitCodes.LogonFailed;
            }

            // CreateCommand is called after logon, so None or an unmapped command is reported only
            // once logon has succeeded.
            CommandBase command = CreateCommand(AppConfig.Command);
            if (command == null)
            {
                ShowError(AppConfig.Command == Command.None ? "Es wurde kein Befehl angegeben!" : string.Format("Unbekannter Befehl '{0}'!", AppConfig.Command));
                ShowUsage();
                return ExitCodes.InvalidArguments;
            }
            try
            {
                // The using block disposes the command before the finally block logs off.
                // Execute's own result becomes the exit code.
                using (command)
                {
                    return command.Execute();
                }
            }
            catch (ApplicationException ex)
            {
                ShowError(ex.Message);
                return ExitCodes.Error;
            }
            catch (Exception ex)
            {
                ShowException(string.Format("Bei der Ausführung des Befehls '{0}' ist ein Fehler aufgetreten!", AppConfig.Command), ex);
                return ExitCodes.Exception;
            }
            finally
            {
                // Logoff runs whether the command returned, failed or threw.
                perms.Logoff();
            }
        }

        /// <summary>
        /// Each Command member except None maps to a new command object; None and any other value
        /// give null.
        /// </summary>
        private static CommandBase CreateCommand(Command command)
        {
            switch (command)
            {
                case Command.ListPlants: return new CmdListPlants();
                case Command.ListImportDefs: return new CmdListImportDefs();
                case Command.ListExportDefs: return new CmdListExportDefs();
                case Command.Export: return new CmdExport();
                case Command.LicenseInfo: return new CmdLicenseInfo();
                default: return null;
            }
        }

        private static void ShowUsage()
        {
            WriteLine("Aufruf: MellerenCmdUtil <Befehl> [/config:<Datei.xml>] [/<Option>:<Wert> ...]");
            WriteLine("Befehle: ListPlants, ListImportDefs, ListExportDefs, Export, LicenseInfo");
            WriteLine("Optionen: PlantGuid, PlantName, ExportDefId, ExportDefName, PeriodMode (None, DateRange, AutoExport, CurrentYear, CurrentYearCW),");
            WriteLine("          DateRangeFirst, DateRangeLast (jjjj-mm-tt), AutoExportMaxDays, Destination");
            WriteLine("          /newconfig:<Datei.xml> legt eine Konfigurationsdatei an, /hwid zeigt die Hardware-ID");
            WriteLine(string.Format("Ohne /config wird '{0}' gelesen.", DefaultConfigFile));
        }

        #region Ausgabe

        /// <summary>
        /// The exception is traced first and then written to standard error, together with the
        /// details from ExceptionInfo.
        /// </summary>
        public static void ShowException(string message, Exception ex)
        {
            FWTrace.TraceException(ex, message);
            Console.Error.WriteLine("Fehler: " + message);
            Console.Error.WriteLine(new ExceptionInfo(ex).ToString());
        }

        /// <summary>
        /// Errors and warnings go to standard error and info to standard output, so redirected
        /// output holds only results and info lines.
        /// </summary>
        public static void ShowError(string message)
        {
            Console.Error.WriteLine("Fehler: " + message);
        }

        public static void ShowWarning(string message)
        {
            Console.Error.WriteLine("Warnung: " + message);
        }

        public static void ShowInfo(string message)
        {
            Console.Out.WriteLine("Info: " + message);
        }

        public static void Write(string message)
        {
            Console.Out.Write(message);
        }

        public static void WriteLine(string message)
        {
            Console.Out.WriteLine(message);
        }

        #endregion
    }
}
