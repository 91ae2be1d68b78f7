/*
 * Switches the application into Easy mode. When the configured data source is not SQL Server CE,
 * it warns and falls back to DemoSetup. The settings are saved in the finally block on every path,
 * after an exception too.
 */
using System;
using System.Security;
using System.Windows.Forms;

using Melleren.Common;
using Melleren.Facade;
using Melleren.Facade.ImportExport;
using Melleren.Framework;

using Melleren.Properties;

namespace Melleren
{
    class EasySetup
    {
        private Settings _settings = Settings.Default;

        /// <summary>
        /// Returns the result of the demo setup when it falls back, true when the data source
        /// already fits, and false when an exception is shown.
        /// </summary>
        public bool CheckRequirements()
        {
            try
            {
                _settings.AppMode = ApplicationMode.Easy;

                if (_settings.DefDataSourceType != DataSourceType.SqlServerCE)
                {
                    MellerenApplication.ShowWarning(StringResources.MsgInvalidEasyDbConnection, HelpId.NoHelpAvailiable);
                    DemoSetup demoSetup = new DemoSetup();
                    return demoSetup.CheckRequirements();
                }
                return true;
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException("Fehler beim Initialisieren von melleRen Easy!", ex);
                return false;
            }
            finally
            {
                _settings.Save();
            }
        }
    }
}
