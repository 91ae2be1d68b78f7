/*
 * Sets up the application to run in Easy mode on a local SQL Server CE database file.
 * CheckRequirements first writes the settings: data source type, a connection string pointing at
 * the database file, saved login credentials, and the mode. On first run it copies the template
 * database and configures the first plant in it for automatic import. It then stores that plant's
 * Guid and enables auto import. Paths, the data source path, the document and the import file are
 * computed lazily and cached in fields.
 */
using System;
using System.IO;
using System.Security;
using System.Windows.Forms;

using Melleren.Common;
using Melleren.Facade;
using Melleren.Facade.ImportExport;
using Melleren.Framework;

using Melleren.Properties;
using Melleren.Documents;




namespace Melleren
{
    class DemoSetup
    {
        private const int ValidDaysAfterFirstStart = 0;

        private const string AutoLoginUser = "edabadmin";
        private const string AutoLoginPwd = "demo";

        /// <summary>
        /// Each '?' matches exactly one character; SpsImportFile then picks, among the matching
        /// files, one whose path contains the current year.
        /// </summary>
        private const string ImportFileSearchPattern = "Daten_Musteranlage_Faulung_????_????.xlsx";


        private MellerenApplication _app = MellerenApplication.Current;
        private Settings _settings = Settings.Default;

        private DataSourcePath _dataSourcePath;
        private PlantDocument _doc;

        private string _templateDbFile;
        private string _destDbFile;
        private string _spsImportFile;

        /// <summary>
        /// Returns false when the template database is missing or when any step throws; a thrown
        /// exception is shown to the user.
        /// </summary>
        public bool CheckRequirements()
        {
            try
            {
                _settings.DefDataSourceType = DataSourceType.SqlServerCE;
                _settings.AppConnectionString = string.Format(_settings.SqlCeConnectionStringTemplate, DestDbFile);

                _settings.SaveCredentials(AutoLoginUser, AutoLoginPwd);

                _settings.AppMode = ApplicationMode.Easy;

                if (!PrepareDemoDatabase())
                {
                    // Only the mode is reverted on failure; the data source, connection string and
                    // credential settings written above keep their new values.
                    _settings.AppMode = ApplicationMode.Standard;
                    return false;
                }
                // The first plant listed in the database is used; Guid.Empty is stored when the
                // list is empty.
                _settings.PlantGuid = QueryFirstDocGuid();
                _settings.IsAutoImportEnabled = true;

                return true;
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException("Fehler beim Initialisieren der Demoversion!", ex);
                return false;
            }
        }

        /// <summary>
        /// Built once from the settings current at first access, and not refreshed afterwards.
        /// LoadDocument sets PlantGuid on it.
        /// </summary>
        private DataSourcePath DataSourcePath
        {
            get 
            {
                if (_dataSourcePath == null)
                {
                    _dataSourcePath = new DataSourcePath();
                    _dataSourcePath.SourceType = _settings.DefDataSourceType;
                    _dataSourcePath.Connection = _settings.ConnectionString;
                }
                return _dataSourcePath;
            }
        }

        /// <summary>
        /// LoadDocument returns null when there is no plant, and a null is not cached, so the next
        /// access tries again.
        /// </summary>
        private PlantDocument Doc
        {
            get
            {
                if (_doc == null)
                {
                    _doc = LoadDocument();
                }
                return _doc;
            }
        }

        private string DestDbFile
        {
            get
            {
                if (_destDbFile == null)
                {
                    _destDbFile = Path.Combine(Settings.Default.GetLightDbDir(), "demo.edf");
                }
                return _destDbFile;
            }
        }

        private string TemplateDbFile
        {
            get
            {
                if (_templateDbFile == null)
                {
                    _templateDbFile = Path.Combine(Application.StartupPath, "Templates\\demo.edf");
                }
                return _templateDbFile;
            }
        }

        /// <summary>
        /// It logs on with the built-in credentials only when no one is logged on. In that case it
        /// logs off in the finally block, so an existing session is never ended here. The loaded
        /// document is returned even after logoff.
        /// </summary>
        private PlantDocument LoadDocument()
        {
            DataSourcePath.PlantGuid = QueryFirstDocGuid();
            if (DataSourcePath.PlantGuid == Guid.Empty)
                return null;

            bool weLoggedIn = false;

            try
            {
                if (!Permissions.Current.IsLoggedOn)
                {
                    Permissions.Current.Logon(AutoLoginUser, AutoLoginPwd);
                    weLoggedIn = true;
                }

                PlantDocument plantDoc = new PlantDocument();
                plantDoc.Load(DataSourcePath);

                return plantDoc;
            }
            finally
            {
                if (weLoggedIn)
                    Permissions.Current.Logoff();
            }
        }

        /// <summary>
        /// Returns the PlantGuid of the first entry in the plant list's enumeration order, or
        /// Guid.Empty when the list is empty.
        /// </summary>
        private Guid QueryFirstDocGuid()
        {
            PlantSystem sys = new PlantSystem(_app.Perms);

            foreach (var item in sys.GetPlantList(DataSourcePath))
            {
                return item.Value.PlantGuid;
            }
            return Guid.Empty;
        }

        private bool PrepareDemoDatabase()
        {
            // The plant is prepared only when the database file is first copied; an existing
            // database is kept as it is and counts as ready.
            if (!File.Exists(DestDbFile))
            {
                if (!File.Exists(TemplateDbFile))
                {
                    MellerenApplication.ShowWarning("Die Demo-Datenbankdatei existiert nicht!", HelpId.NoHelpAvailiable);
                    return false;
                }
                File.Copy(TemplateDbFile, DestDbFile);
                return PrepareDemoPlant();
            }
            return true;
        }

        /// <summary>
        /// Points the plant's import paths at the template import file, enables automatic import,
        /// and saves the document.
        /// </summary>
        private bool PrepareDemoPlant()
        {
            if (Doc.DocumentSettings.SpsImportDefId >= 0)
            {
                Doc.DocumentSettings.SpsImportPath = SpsImportFile;
            }
            
            PlantDocumentData.ImportDefinitionRow importDefRow = Doc.ImportDefinition.FindByImportDefId(Doc.DocumentSettings.DefaultImportDefId);
            IImport import = GetImportProcessor(importDefRow);

            // The file is assigned only to import processors that accept a data source file.
            if (import.CanSelectDataSourceFile)
                import.DataSource = SpsImportFile;

            Doc.DocumentSettings.SpsAutoImportEnabled = true;

            Doc.Save(false);

            return true;
        }

        /// <summary>
        /// Returns null for a null row, and also when creating or initialising the processor
        /// throws; the exception is traced and not rethrown.
        /// </summary>
        private IImport GetImportProcessor(PlantDocumentData.ImportDefinitionRow row)
        {
            if (row == null)
                return null;

            IImport import = null;
            try
            {
                import = new ModuleManager().CreateImportProcessor(row.ImportDefType);
                if (import != null)
                {
                    import.Init(Doc, row);
                }
            }
            catch (Exception ex)
            {
                string msg = string.Format("Fehler beim Erstellen einer Instanz des Importobjekts '{0}'!", row.ImportDefType);
                FWTrace.TraceException(ex, msg);
            }
            return import;
        }

        /// <summary>
        /// It picks the first file from the Templates folder that matches the pattern and whose
        /// full path contains the current year, for example "2024". When no file matches, the value
        /// stays null and the search repeats on the next access.
        /// </summary>
        private string SpsImportFile
        {
            get
            {
                if (_spsImportFile == null)
                {
                    string filter = DateTime.Now.Year.ToString();

                    foreach (string fileName in Directory.GetFiles(
                        Path.Combine(Application.StartupPath, "Templates"),
                        ImportFileSearchPattern,
                        SearchOption.TopDirectoryOnly))
                    {
                        if (fileName.Contains(filter))
                        {
                            _spsImportFile = fileName;
                            break;
                        }
                    }
                }
                return _spsImportFile;
            }
        }
    }
}
