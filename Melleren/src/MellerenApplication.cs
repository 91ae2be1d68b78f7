/*
 * Starts the desktop application and stays its single shared context for its whole lifetime. Main
 * checks the runtime, enforces one running instance unless /multiinstance is passed, and installs
 * the global exception handlers. It then builds the one static instance, whose Start method reads
 * settings and licence, shows the splash, logs on, opens a plant document and runs the message
 * loop until the main window closes. Other code reaches the managers, settings, licence flags,
 * status bar and the two alternative main windows through Current. The static Show* helpers give
 * every dialog one common message box and exception form.
 */
using System;
using Melleren.Facade;
using Melleren.Framework;
using System.Diagnostics;
using System.Windows.Forms;
using Melleren.Properties;
using Melleren.Panels;
using Melleren.Documents;
using Melleren.Facade.Diagram;
using System.Threading;
using System.IO;
using Melleren.Common;
using Melleren.Command;
using Janus.Windows.UI.StatusBar;
using System.Drawing;
using Melleren.Simple;

namespace Melleren
{
	/// <summary>
	/// Derives from ApplicationContext so one of two top-level forms (MainForm or SimpleMainForm)
	/// can act as the main window, chosen by AppMode.
	/// </summary>
	public class MellerenApplication : ApplicationContext
	{
		//fields
		private const String ApplicationGuid = "A7587ED5-BD39-49a1-8F39-1D9D6E640706";
		/// <summary>
		/// Set once in Main before Start runs and never replaced; it is null while Main is still
		/// checking the runtime and the mutex.
		/// </summary>
		private static MellerenApplication current;
		/// <summary>
		/// Raw command line, kept so RestartApp can pass the same arguments to the new process.
		/// </summary>
		internal String[] args;
		private Boolean noSplash = false;
		private Boolean debug = false;
		private LicenseKeyMode licenseMode = LicenseKeyMode.Default;
		private Boolean useDemoDB = false;
        /// <summary>
        /// Full path of a database file given as a plain (non-slash) argument; null means no file
        /// was given, which UseDbFile relies on.
        /// </summary>
        private String dbFilePath = null;
		private PanelManager panels;
		private DocumentManager documents;
		private SymbolLibManager symbols;
		private Messages messages;
		/// <summary>
		/// Created and filled on first access to RB13Template only.
		/// </summary>
		private RB13Data rb13Template;
		/// <summary>
		/// Created lazily by the SimpleMainForm getter; code that must not create it (MsgBoxParent,
		/// FormClosed handling, AppMode switching) tests this field for null directly.
		/// </summary>
		internal Melleren.Simple.SimpleMainForm simpleMainFormIntern;

		// File.db Settings (saved)
		private String savedAppConnectionString;
		/// <summary>
		/// The saved* fields hold the user's own values while PrepareDbFileSettings overrides them
		/// for a command-line database file; RestoreDbFileSettings writes them back before the
		/// settings are saved.
		/// </summary>
		private DataSourceType savedDataSourceType;
		private Boolean savedUseAutoLogon;
		private String savedAutoLogonUser;
		private String savedAutoLogonPwd;
        private Guid savedPlantGuid = Guid.Empty;

        /// <summary>
		/// Start
		/// </summary>
		[STAThread()]
		public static void Main(String[] args)
		{
			// The runtime major version is checked before anything else starts: the build targets
			// the .Net Framework 4.8 (CLR 4), so an older runtime stops the start.
			if (Environment.Version.Major < 4)
			{
				MessageBox.Show("Die Anwendung kann nicht mit einem .Net Framework vor 4.0 ausgeführt werden. Bitte verwenden Sie das .Net Framework 4.8!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Any exception thrown during start-up or by the message loop that escapes Start ends
			// up in ShowUnhandledException.
			try
			{
				Boolean multiInstance = CanStartMultipleInstances(args);
				Mutex mut = null;
				if (!multiInstance)
				{
					Boolean mutCreated = false;
					// The mutex is requested as initially owned; mutCreated comes back false when
					// another process already holds a mutex of this name, so the second instance
					// warns and exits. With /multiinstance this block is skipped and mut stays
					// null.
					mut = new Mutex(true, ApplicationGuid, out mutCreated);
					if (!mutCreated)
					{
						MellerenApplication.ShowWarning(StringResources.MsgSingleInstance, HelpId.NoHelpAvailiable);
						return;
					}
				}

				// Init global Exception Handler 
				Application.ThreadException += ThreadExceptionHandler;
				// Both handlers are attached before the instance is built, so failures in the
				// constructor's argument parsing and in Start are also reported.
				AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;

				current = new MellerenApplication(args);
				current.Start();

				// Reached only after Start returns, that is, after the message loop has ended.
				if (mut != null)
				{
					mut.ReleaseMutex();
				}
			}
			catch (System.Exception exc)
			{
				MellerenApplication.ShowUnhandledException(exc);
			}
		}

		/// <summary>
		/// Closes the visible main window and launches the same executable again with the original
		/// arguments plus /multiinstance, so the new process does not stop at the old instance's
		/// mutex while it is still shutting down.
		/// </summary>
		internal static void RestartApp()
		{
			// Start application equal in developent and release mode
			String appPath = Application.ExecutablePath;

			// Each argument is quoted, and its trailing backslashes are doubled so the closing
			// quote is not read as escaped by the Windows command-line parser. Example: C:\data\
			// has one trailing backslash, becomes "C:\data\\" and parses back to C:\data\.
			String appArgs = String.Join(" ", Array.ConvertAll(current.args, a => "\"" + a + new String('\\', a.Length - a.TrimEnd('\\').Length) + "\""));
			appArgs += " /multiinstance";

			// close this(old) instance
			if (MellerenApplication.Current.AppMode == ApplicationMode.Simple)
				MellerenApplication.Current.SimpleMainForm.Close();
			else
				MellerenApplication.Current.MainForm.Close();

			// start new instance
			Process.Start(appPath, appArgs);
		}

		/// <summary>
		/// Case-insensitive scan for /multiinstance; any position in the argument list counts.
		/// </summary>
		private static Boolean CanStartMultipleInstances(String[] args)
		{
			foreach (String arg in args)
			{
				if (String.Equals(arg, "/multiinstance", StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Parsing runs in the constructor, so flags, licence mode and db file path are fixed
		/// before Start reads them.
		/// </summary>
		private MellerenApplication(String[] args)
		{
			this.args = args;
			ParseArguments();
		}

		/// <summary>
		/// Options are matched case-insensitively and unknown slash options are ignored. For the
		/// two key=value options, only the text between the first and second '=' is used, and it
		/// must match an enum member name exactly or the option is ignored.
		/// </summary>
		private void ParseArguments()
		{
			foreach (String arg in args)
			{
				if (String.Equals(arg, "/nosplash", StringComparison.OrdinalIgnoreCase))
					noSplash = true;
				else if (arg.StartsWith("/licensemode=", StringComparison.OrdinalIgnoreCase))
				{
					String modeArg = arg.Split('=')[1];
					if (Enum.IsDefined(typeof(LicenseKeyMode), modeArg))
						licenseMode = (LicenseKeyMode)Enum.Parse(typeof(LicenseKeyMode), modeArg);
				}
				else if (String.Equals(arg, "/demodb", StringComparison.OrdinalIgnoreCase))
				{
					// The demo database switches the plant system to read-only for the whole
					// process, not just this instance.
					PlantSystem.ReadOnlyAccess = true;
					useDemoDB = true;
				}
				else if (String.Equals(arg, "/debug", StringComparison.OrdinalIgnoreCase))
				{
					debug = true;
				}
				else if (arg.StartsWith("/appmode=", StringComparison.OrdinalIgnoreCase))
				{
					String appMode = arg.Split('=')[1];
					if (Enum.IsDefined(typeof(ApplicationMode), appMode))
						Settings.AppMode = (ApplicationMode)Enum.Parse(typeof(ApplicationMode), appMode);
				}
                else if (!arg.StartsWith("/"))
                {
                    // Any argument not starting with '/' is taken as a database file path; when
                    // several are given, the last one wins.
                    dbFilePath = BuildDbFilePath(arg);
                }
			}
		}

		//methods
		private void Start()
		{
			// Visual styles and text rendering must be set before the first form (splash or
			// selection dialog) is created.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// Carries user settings over from an earlier install once; UpgradeSettings clears the
			// flag even if the upgrade fails.
			if (Settings.Default.UpgradeRequired)
				UpgradeSettings();

            // When the stored version differs from the running one, the saved toolbar and panel
            // layouts are discarded so a layout from another build is not restored.
            if (Settings.Default.AppVersion != Application.ProductVersion)
            {
                Settings.Default.CommandLayout = String.Empty;
                Settings.Default.PanelLayout = String.Empty;
                Settings.Default.AppVersion = Application.ProductVersion;
            }

			// Init Global Data Access Settings
			DataAccessSettings.DefaultSqlCommandTimeout = Settings.Default.DefaultSqlCommandTimeout;

			// The trace level is applied before the first trace calls below.
			FWTrace.DefaultTraceLevel = Settings.Default.FwTraceLevel;

			FWTrace.TraceInfo("LocalUserConfigPath: " + Util.LocalUserConfigPath());
			FWTrace.TraceVerbose(StringResources.TmStartingProgram);

			#region Select License Mode via F8
			// Must run before LoadPermissions, because the licence mode chosen here is what the
			// licence manager loads.
			SelectLicenseMode();
			#endregion

			// The splash stays null with /nosplash; every later splash step checks for null
			// through ShowSplashStatus.
			SplashForm splashForm = null;
			if (!noSplash)
			{
				splashForm = new SplashForm();
				splashForm.Show();
				splashForm.Update();
				splashForm.TopMost = false;
			}

			// Start stops only when loading the licence returns Failed; the licence-dependent
			// flags IsDemoVersion and IsEasyVersion read Perms and so are valid only after this
			// call.
			if (!LoadPermissions(splashForm))
			{
				return;
			}

			if (IsDemoVersion)
			{
				DemoSetup demoSetup = new DemoSetup();
				demoSetup.CheckRequirements();
			}

			if (IsEasyVersion)
			{
				EasySetup easySetup = new EasySetup();
				easySetup.CheckRequirements();
			}

			// A command-line database file replaces connection and logon settings before auto
			// logon and plant loading read them; the demo version skips this and warns further
			// below.
			if (UseDbFile && !IsDemoVersion)
			{
				PrepareDbFileSettings();
			}

			ShowSplashStatus(splashForm, StringResources.InitUserIterface);

			panels = new PanelManager();
			documents = new DocumentManager();
			symbols = new SymbolLibManager();

			// The main form is always created and registered with the base context, even in Simple
			// mode, because MainForm is cast from base.MainForm and the status bar lives on it.
			MainForm mainForm = new MainForm(debug);
			mainForm.FormClosed += new FormClosedEventHandler(MainForm_FormClosed);
			base.MainForm = mainForm;

			// Symbol libraries are loaded after the managers exist; a failure has already been
			// shown to the user and ends Start.
			if (!LoadSymbolLibs(splashForm))
			{
				return;
			}

			// Auto logon is skipped in the Edu licence mode.
			if (Settings.Default.UseAutoLogon && licenseMode != LicenseKeyMode.Edu)
			{
				ShowSplashStatus(splashForm, StringResources.LogonWithWinUser);
				TryAutoLogon();
			}

			if (splashForm != null)
			{
				splashForm.Close();
				splashForm.Dispose();
				splashForm = null;
			}

			// Without a logon, the chosen main window is shown first so the logon command has a
			// visible parent.
			if (!Perms.IsLoggedOn)
			{
				if (AppMode == ApplicationMode.Simple)
					SimpleMainForm.Show();
				else
					MainForm.Show();

				// The logon command may or may not succeed; Perms.IsLoggedOn is checked again
				// below.
				new CmdFileLogon().Execute();
			}

			if (UseDbFile && IsDemoVersion)
			{
				MellerenApplication.ShowWarning(StringResources.MsgCantOpenDbFileInDemoVersion, HelpId.NoHelpAvailiable);
			}

			// With the demo database only an info box is shown; no default plant document is
			// opened.
			if (UseDemoDB)
			{
				MellerenApplication.ShowMessageBox(MessageType.Info, StringResources.MsgUseDemoDB, HelpId.NoHelpAvailiable, MessageBoxButtons.OK, false, new Size(400, 200), MainForm);
			}
			else if (Perms.IsLoggedOn)
			{
				// splashForm is null at this point, so no splash status is shown while the plant
				// loads.
				LoadDefaultPlantDoc(splashForm);

				// In Simple mode, if no plant document became active, the open-from-database
				// command runs so the user can choose one.
				if (AppMode == ApplicationMode.Simple && !(Documents.ActiveDocument is UiPlantDocument))
					(new CmdFileOpenDbDoc()).Execute();
			}

			// Blocks until the form passed here closes; MainForm_FormClosed closes the other,
			// hidden form.
			if (AppMode == ApplicationMode.Simple)
				Application.Run(SimpleMainForm);
			else
				Application.Run(MainForm);

			// Settings are not saved for the demo version, and for a database file the user's
			// original values are put back first so the temporary overrides are not persisted.
			if (!IsDemoVersion)
			{
				if (UseDbFile)
				{
					RestoreDbFileSettings();
				}

				Properties.Settings.Default.Save();
			}
			FWTrace.TraceVerbose(StringResources.TmProgramTerminated);
		}

		/// <summary>
		/// The selection dialog appears only if F8 is held down at the moment start-up reaches this
		/// check; Cancel keeps the mode from the command line or the default.
		/// </summary>
		private void SelectLicenseMode()
		{
			if (Keyboard.IsKeyDown(Keys.F8))
			{
				using (SelectLicenseModeForm frm = new SelectLicenseModeForm())
				{
					frm.LicenseKeyMode = licenseMode;
					if (frm.ShowDialog() == DialogResult.OK)
					{
						licenseMode = frm.LicenseKeyMode;
					}
				}
			}
		}

		/// <summary>
		/// A failed upgrade is reported and the program continues with default settings.
		/// </summary>
		private void UpgradeSettings()
		{
			try
			{
				Settings.Default.Upgrade();
			}
			catch (Exception exc)
			{
				MellerenApplication.ShowError(String.Format("Fehler beim Übernehmen der Benutzer-Einstellungen!\r\nDie Benutzereinstellungen konnten nicht übernommen werden. Das Programm wird mit Standardeinstellungen gestartet.\r\n\r\nFehler: {0}", exc.Message), HelpId.NoHelpAvailiable);
			}
			// Cleared and saved in every case so the upgrade is attempted only once.
			Settings.Default.UpgradeRequired = false;
			Settings.Default.Save();
		}

		/// <summary>
		/// Tries a logon with the stored credentials; if either user or password is null or empty,
		/// nothing is tried and the user stays logged off.
		/// </summary>
		private void TryAutoLogon()
		{
			String user;
			String pwd;
			user = Melleren.Properties.Settings.Default.GetCredentials(out pwd);
			if (String.IsNullOrEmpty(user) || String.IsNullOrEmpty(pwd))
				return;

			Perms.Logon(user, pwd);
		}

		private void ShowSplashStatus(SplashForm splashForm, String format, params object[] args)
		{
			if (splashForm != null)
				splashForm.ShowStatus(String.Format(format, args));
		}

		/// <summary>
		/// Returns false only for ResultCode.Failed. Info shows a warning and any other non-success
		/// code shows an error, but start-up goes on in both cases. A null message is replaced by
		/// one naming the licence mode.
		/// </summary>
		private Boolean LoadPermissions(SplashForm splashForm)
		{
			try
			{
				ShowSplashStatus(splashForm, StringResources.LoadingPerms);
				String msg;
				ResultCode result = new LicenseManager(licenseMode).LoadPermissions(out msg);
				if (result != ResultCode.Success)
				{
					if (msg == null)
						msg = String.Format("Fehler beim Laden der Lizenz ({0})!", licenseMode);

					if (result == ResultCode.Info)
						ShowWarning(msg, HelpId.NoHelpAvailiable);
					else
						ShowError(msg, HelpId.NoHelpAvailiable);
				}
				return result != ResultCode.Failed;
			}
			finally
			{
				// Clears the splash status whether loading succeeded or threw.
				ShowSplashStatus(splashForm, String.Empty);
			}
		}

		/// <summary>
		/// Returns true when all listed libraries loaded; on an exception it traces it, shows the
		/// exception form and returns false.
		/// </summary>
		private Boolean LoadSymbolLibs(SplashForm splashForm)
		{
			try
			{
				ShowSplashStatus(splashForm, StringResources.LoadingSymbolLibs);
				// The setting is a semicolon-separated list of library names resolved against the
				// program folder.
				symbols.LoadInstalledLibraries(Application.StartupPath, Settings.Default.InstalledSymbolLibs.Split(';'));

				return true;
			}
			catch (Exception exc)
			{
				FWTrace.TraceException(exc);
				using (ExceptionInfoForm frm = new ExceptionInfoForm())
				{
					frm.TitleText = StringResources.LoadingPermsFailed;
					frm.ExceptionInfo = new ExceptionInfo(exc);
					frm.ShowDialog();
				}
			}
			finally
			{
				ShowSplashStatus(splashForm, String.Empty);
			}
			return false;
		}

		/// <summary>
		/// Opens the last used plant from the database on start-up. It returns false only when the
		/// connection check fails or an exception occurs, and true otherwise, including when
		/// nothing was configured or nothing could be opened.
		/// </summary>
		internal Boolean LoadDefaultPlantDoc(SplashForm splashForm)
		{
			try
			{
				Guid defPlantGuid = Settings.Default.PlantGuid;
				// Only the SqlCE and Fkt data source types open a default plant, and only when a
				// plant GUID is stored.
				if (Settings.Default.DefDataSourceType == DataSourceType.SqlCE
					|| Settings.Default.DefDataSourceType == DataSourceType.Fkt)
				{
					if (defPlantGuid != Guid.Empty)
					{
						// The check runs without the success message, so only problems are shown
						// to the user.
						if (!CheckDbConnection(false)) return false;
						if (splashForm != null)
							ShowSplashStatus(splashForm, StringResources.LoadingDefaultPlantDoc);

						// A null result, or a document that is not a PlantDocument, clears the
						// stored GUID so the next start does not try the same plant again.
						PlantDocument result = Documents.OpenDbDocument(DocumentType.UiPlant, defPlantGuid) as PlantDocument;
						// Reset last used document if no database plant could be loaded.
						if (result == null)
						{
							Settings.Default.PlantGuid = Guid.Empty;
						}
					}
				}
				return true;
			}
			catch (Exception exc)
			{
				FWTrace.TraceException(exc);
				using (ExceptionInfoForm frm = new ExceptionInfoForm())
				{
					frm.TitleText = StringResources.LoadingPlantDocFailed;
					frm.ExceptionInfo = new ExceptionInfo(exc);
					frm.ShowDialog();
				}
			}
			finally
			{
				if (splashForm != null)
					ShowSplashStatus(splashForm, String.Empty);
			}
			return false;
		}

		//properties
		public static MellerenApplication Current
		{
			get
			{
				return MellerenApplication.current;
			}
		}

		/// <summary>
		/// Delegates to the process-wide Permissions.Current rather than holding its own instance.
		/// </summary>
		public Permissions Perms
		{
			get
			{
				return Permissions.Current;
			}
		}

		internal PanelManager Panels
		{
			get
			{
				return this.panels;
			}
		}

		internal DocumentManager Documents
		{
			get
			{
				return this.documents;
			}
		}

		internal SymbolLibManager Symbols
		{
			get
			{
				return this.symbols;
			}
		}

		internal Settings Settings
		{
			get
			{
				return Settings.Default;
			}
		}

		internal LicenseKeyMode LicenseMode
		{
			get
			{
				return this.licenseMode;
			}
		}

		internal Boolean UseDemoDB
		{
			get
			{
				return this.useDemoDB;
			}
		}

		/// <summary>
		/// True exactly when a database file path was given on the command line.
		/// </summary>
		internal Boolean UseDbFile
		{
			get
			{
                return this.dbFilePath != null;
			}
		}

        internal String DbFilePath
        {
            get
            {
                return this.dbFilePath;
            }
        }  

		internal Boolean IsEasyVersion
		{
			get
			{
                return Perms.IsEasyLicense;
			}
		}

		internal Boolean IsDemoVersion
		{
			get
			{
                return this.Perms.IsDemoLicense;
			}
		}

        internal Boolean IsExpertVersion
        {
            get
            {
                return this.Perms.IsExpertLicense;
            }
        }

		/// <summary>
		/// Owner for dialogs opened from other code: the simple window in Simple mode, the main
		/// form otherwise.
		/// </summary>
		internal Form DialogParent
		{
			get
			{
				if (AppMode == ApplicationMode.Simple)
					return SimpleMainForm;
				else
					return MainForm;
			}
		}

		internal Boolean IsBetaVersion
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Checks a connection string and returns true when the database can be used. For SqlCE the
		/// file must exist and must not be read-only. A null version means the database is not
		/// recognised and the check fails. Every failure and every exception is shown as a warning
		/// owned by owner, and the method returns false.
		/// </summary>
		public Boolean CheckDbConnection(String connectionString, DataSourceType sourceType, IWin32Window owner, Boolean showOkMessage)
		{
			try
			{
				// The SqlCE file checks run before any connection is attempted, so a missing or
				// write-protected file gets its own message.
				if (sourceType == DataSourceType.SqlCE)
				{
					System.Data.SqlServerCe.SqlCeConnectionStringBuilder csb = new System.Data.SqlServerCe.SqlCeConnectionStringBuilder(connectionString);

					if (!File.Exists(csb.DataSource))
					{
						String msg = String.Format(StringResources.MsgNoDbFile, csb.DataSource);
						ShowWarning(msg, HelpId.NoHelpAvailiable, owner);
						return false;
					}

					FileInfo file = new FileInfo(csb.DataSource);
					if (file.IsReadOnly)
					{
						String msg = String.Format(StringResources.MsgNoDbFileWriteAccess, csb.DataSource);
						ShowWarning(msg, HelpId.NoHelpAvailiable, owner);
						return false;
					}
				}

				DbVersionInfo dbVersionInfo = GetDBVersion(connectionString, sourceType);
				DbVersionInfo requiredVersionInfo = PlantDocumentData.RequiredDbVersion;

				// Version rule: major and minor must equal the required ones and the release may
				// be equal or newer. Example with required 3.2.5: 3.2.7 passes, 3.2.4 fails, 3.3.0
				// fails.
				if (dbVersionInfo == null)
				{
					ShowWarning(StringResources.MsgInvalidDb, HelpId.NoHelpAvailiable, owner);
					return false;
				}
				else if (dbVersionInfo.MajorVersion != requiredVersionInfo.MajorVersion
				|| dbVersionInfo.MinorVersion != requiredVersionInfo.MinorVersion
				|| dbVersionInfo.Release < requiredVersionInfo.Release)
				{
					// When the plant system can convert the older version, the user is asked and
					// the conversion runs only on Yes. The method returns true in both cases.
					if (PlantSystem.CanConvertDb(dbVersionInfo))
					{
						if (ShowYesNoQuestion(String.Format(StringResources.MsgCheckDbConnConvert, dbVersionInfo.Version, requiredVersionInfo.Version), HelpId.NoHelpAvailiable) == DialogResult.Yes)
						{
							new PlantSystem(Perms).ConvertDb(new DataSourcePath(sourceType, connectionString));
						}
						return true;
					}
					else
					{
						ShowWarning(String.Format(StringResources.MsgCheckDbConnInvVers, dbVersionInfo.Version, requiredVersionInfo.Version), HelpId.NoHelpAvailiable, owner);
						return false;
					}
				}
				else
				{
					if (showOkMessage)
					{
						// Meta information is fetched only for the success message; for
						// size-limited databases the used and maximum size and the percentage are
						// added to the text.
						DbMetaInfo dbMetaInfo = GetDbMetaInfo(connectionString, sourceType);
						String dbName = dbMetaInfo.Name == null ? "" : dbMetaInfo.Name;
						if (dbMetaInfo.HasSizeLimit)
						{
							dbName += (Environment.NewLine + String.Format(StringResources.DbSpaceUsed, dbMetaInfo.SizeGB, dbMetaInfo.MaxSizeGB, dbMetaInfo.SpaceUsedInPercent()));
						}
						ShowInfo(String.Format(StringResources.MsgCheckDbConnOk, dbName, dbVersionInfo.Version), HelpId.NoHelpAvailiable, owner);
					}
					return true;
				}
			}
			catch (System.Exception exc)
			{
				ShowWarning(String.Format(StringResources.MsgCheckDbConnError, exc.Message), HelpId.NoHelpAvailiable, owner);
			}
			return false;
		}

		/// <summary>
		/// Uses the default data source type and always shows the success message.
		/// </summary>
		public Boolean CheckDbConnection(String connectionString, IWin32Window owner)
		{
			return CheckDbConnection(connectionString, Settings.Default.DefDataSourceType, owner, true);
		}

        /// <summary>
        /// Checks the configured connection string, with MainForm as dialog owner.
        /// </summary>
        public Boolean CheckDbConnection(bool showOkMessage)
        {
            return CheckDbConnection(Settings.ConnectionString, Settings.Default.DefDataSourceType, MainForm, showOkMessage);
        }

		public DbVersionInfo GetDBVersion(String connectionString)
		{
			return GetDBVersion(connectionString, Settings.Default.DefDataSourceType);
		}

		/// <summary>
		/// Each call builds a new PlantSystem with the current permissions to read the version of
		/// the given source.
		/// </summary>
		public DbVersionInfo GetDBVersion(String connectionString, DataSourceType sourceType)
		{
			DataSourcePath path = new DataSourcePath();
			path.SourceType = sourceType;
			path.Connection = connectionString;
			PlantSystem plantSystem = new PlantSystem(Current.Perms);
			return plantSystem.GetDbVersionInfo(path);
		}

        public DbMetaInfo GetDbMetaInfo(String connectionString)
        {
            return GetDbMetaInfo(connectionString, Settings.Default.DefDataSourceType);
        }

        public DbMetaInfo GetDbMetaInfo(String connectionString, DataSourceType sourceType)
        {
            DataSourcePath path = new DataSourcePath();
            path.SourceType = sourceType;
            path.Connection = connectionString;
            PlantSystem plantSystem = new PlantSystem(Current.Perms);
            return plantSystem.GetDbMetaInfo(path);
        }

		/// <summary>
		/// Hides the base property with a typed cast; before base.MainForm is assigned in Start it
		/// returns null.
		/// </summary>
		internal new MainForm MainForm
		{
			get
			{
				return (MainForm)base.MainForm;
			}
		}

		/// <summary>
		/// Lazily creates the simple window and hooks the shared FormClosed handler once, on
		/// creation.
		/// </summary>
		internal Melleren.Simple.SimpleMainForm SimpleMainForm
		{
			get
			{
				if (simpleMainFormIntern == null)
				{
					simpleMainFormIntern = new SimpleMainForm();
					simpleMainFormIntern.FormClosed += MainForm_FormClosed;
				}
				return simpleMainFormIntern;
			}
		}

		internal Janus.Windows.UI.CommandBars.UIContextMenu CtxTracePanel
		{
			get
			{
				return MainForm.CtxTracePanel;
			}
		}

		internal Janus.Windows.UI.CommandBars.UIContextMenu CtxLinks
		{
			get
			{
				return MainForm.CtxLinks;
			}
		}

		internal Boolean Debug
		{
			get
			{
				return this.debug;
			}
		}

		/// <summary>
		/// On first access the template is filled from the parameter spreadsheet in the program
		/// folder (the named sheet); later calls return the same object.
		/// </summary>
		internal RB13Data RB13Template
		{
			get
			{
				if (rb13Template == null)
				{
					rb13Template = new RB13Data();
					(new Melleren.DataExchange.Default.RB13Import(rb13Template)).ImportFromRB13List(Path.Combine(Application.StartupPath, "RB13Params.xls"), "Betriebsdaten");
				}
				return rb13Template;
			}
		}

		/// <summary>
		/// Reading only returns the stored mode. Setting it stores the mode and switches to the
		/// other window: if the old window was visible, the new one takes its position and size
		/// before the old one is hidden.
		/// </summary>
		internal ApplicationMode AppMode
		{
			get
			{
				return Settings.AppMode;
			}
			set
			{
				Settings.AppMode = value;

				if (Settings.AppMode == ApplicationMode.Simple)
				{
					// Visibility is read before SimpleMainForm is shown, so only a window that was
					// really open hands over its bounds and is hidden.
					Boolean visible = MainForm.Visible;
					if (visible)
					{
						this.SimpleMainForm.StartPosition = FormStartPosition.Manual;
						this.SimpleMainForm.Location = MainForm.Location;
						this.SimpleMainForm.Width = MainForm.Width;
						this.SimpleMainForm.Height = MainForm.Height;
					}
					SimpleMainForm.Show();
					if (visible)
						MainForm.Hide();
				}
				else
				{
					// Uses the field, not the property, so switching to normal mode does not
					// create a simple window that never existed.
					Boolean visible = simpleMainFormIntern != null && simpleMainFormIntern.Visible;
					if (visible)
					{
						MainForm.StartPosition = FormStartPosition.Manual;
						MainForm.Location = this.simpleMainFormIntern.Location;
						MainForm.Width = simpleMainFormIntern.Width;
						MainForm.Height = simpleMainFormIntern.Height;
					}
					MainForm.Show();
					if (visible)
						simpleMainFormIntern.Hide();
				}
			}
		}

		/// <summary>
		/// Expands environment variables, resolves relative paths against the program folder and
		/// normalises the result. Example: data\plant.sdf becomes the full path of plant.sdf below
		/// the program folder.
		/// </summary>
		private String BuildDbFilePath(String path)
		{
			path = Environment.ExpandEnvironmentVariables(path);
			if (!Path.IsPathRooted(path))
			{
				path = Path.Combine(Application.StartupPath, path);
			}
			return Path.GetFullPath(path);
		}

		/// <summary>
		/// Saves the user's connection, data source, auto-logon and plant settings, then points the
		/// connection at the given file as SqlCE, enables auto logon with the credentials stored
		/// here and clears the last plant GUID.
		/// </summary>
		private void PrepareDbFileSettings()
		{
			savedAppConnectionString = Settings.AppConnectionString;
			savedDataSourceType = Settings.DefDataSourceType;
			// The SqlCE connection template gets the database file path inserted as its single
			// format argument.
			Settings.AppConnectionString = String.Format(Settings.SqlCeConnectionStringTemplate, DbFilePath);
			Settings.DefDataSourceType = DataSourceType.SqlCE;

			savedUseAutoLogon = Settings.UseAutoLogon;
			savedAutoLogonUser = Settings.AutoLogonUser;
			savedAutoLogonPwd = Settings.AutoLogonPwd;
			Settings.UseAutoLogon = true;
			Settings.SaveCredentials("edabadmin", "demo");

			// With the GUID cleared, no default plant is opened from the file, since
			// LoadDefaultPlantDoc needs a non-empty GUID.
			savedPlantGuid = Settings.PlantGuid;
			Settings.PlantGuid = Guid.Empty;
		}

		/// <summary>
		/// Writes back every value saved by PrepareDbFileSettings; it must run before Settings.Save
		/// so the overrides are not kept.
		/// </summary>
		private void RestoreDbFileSettings()
		{
			Settings.AppConnectionString = savedAppConnectionString;
			Settings.DefDataSourceType = savedDataSourceType;
			Settings.UseAutoLogon = savedUseAutoLogon;
			Settings.AutoLogonUser = savedAutoLogonUser;
			Settings.AutoLogonPwd = savedAutoLogonPwd;
			Settings.PlantGuid = savedPlantGuid;
		}

		/// <summary>
		/// Restores a state returned by an earlier ShowStatus call; null clears status and
		/// progress.
		/// </summary>
		internal ProgressInfo ShowStatus(ProgressInfo info)
		{
			if (info != null)
				return ShowStatus(info.Message, info.Progress);
			else
				return ShowStatus(String.Empty, 0);
		}

		/// <summary>
		/// Shows a status text without progress.
		/// </summary>
		internal ProgressInfo ShowStatus(String msg)
		{
			return ShowStatus(msg, 0);
		}

		/// <summary>
		/// Writes message and progress to the main form's status bar and returns the previous text
		/// and progress, so callers can restore them later.
		/// </summary>
		internal ProgressInfo ShowStatus(String msg, Double progval)
		{
			UIStatusBarPanel statusPanel = MainForm.uiStatusBar.Panels["Status"];
			UIStatusBarPanel progressPanel = MainForm.uiStatusBar.Panels["Progress"];

			// Captured before any change, so the returned value is the state before this call.
			ProgressInfo oldVal = new ProgressInfo(statusPanel.Text, progressPanel.ProgressBarValue);

			statusPanel.Text = msg;
			// progval is a fraction: it is multiplied by 100, capped at 100 and truncated.
			// Example: 0.456 gives 45, 1.3 gives 100.
			progressPanel.ProgressBarValue = (Int32)(Math.Min(progval * 100, 100));
			// The progress panel is shown only while its value is above zero.
			progressPanel.Visible = (progressPanel.ProgressBarValue > 0);

			// A non-empty status text switches to the wait cursor and an empty or null one back to
			// the default cursor, so clearing the status also ends the busy cursor.
			if (statusPanel.Text == null || statusPanel.Text == String.Empty)
			{
				if (Cursor.Current != Cursors.Default)
				{
					Cursor.Current = Cursors.Default;
				}
			}
			else
			{
				if (Cursor.Current != Cursors.WaitCursor)
				{
					Cursor.Current = Cursors.WaitCursor;
				}
			}

			// Forces an immediate repaint so the text is visible even while the UI thread keeps
			// working.
			MainForm.uiStatusBar.Refresh();
			return oldVal;
		}

		/// <summary>
		/// Turns a count into a fraction. Example: current 3 of max 4 gives 0.75, shown as 75; a
		/// max of zero or less shows no progress.
		/// </summary>
		internal ProgressInfo ShowStatus(String msg, int current, int max)
		{
			if (max > 0)
				return ShowStatus(msg, ((Double)current / (Double)max));
			else
				return ShowStatus(msg, 0);
		}

		internal void ClearStatus()
		{
			ShowStatus(String.Empty, 0);
		}

		internal Messages Messages
		{
			get
			{
				if (messages == null)
				{
					messages = new Messages();
				}
				return messages;
			}
		}

		/// <summary>
		/// Picks a visible main form first, then a visible simple window, else null. It is also
		/// null before Current exists, as for the single-instance warning in Main.
		/// </summary>
		private static Form MsgBoxParent
		{
			get
			{
				if (current != null)
				{
					if (Current.MainForm != null && Current.MainForm.Visible)
						return Current.MainForm;
					else if (Current.simpleMainFormIntern != null && Current.simpleMainFormIntern.Visible)
						return Current.simpleMainFormIntern;
				}
				return null;
			}
		}

		/// <summary>
		/// Central dialog used by all Show* helpers. An empty formSize keeps the dialog's own size.
		/// If showing the dialog throws, the message is shown in a plain message box instead and
		/// DialogResult.None is returned.
		/// </summary>
		internal static DialogResult ShowMessageBox(MessageType messageType, String message, HelpId helpId,
			MessageBoxButtons buttons, Boolean isRtfMessage, Size formSize, IWin32Window owner)
		{

			DialogResult res;
			try
			{
				using (MellerenMessageBox dlg = new MellerenMessageBox())
				{
					dlg.Buttons = buttons;
					dlg.MessageType = messageType;
					dlg.Message = message;
					dlg.HelpId = helpId;
					dlg.IsRtfMessage = isRtfMessage;
					// The start position follows MsgBoxParent even when an explicit owner is
					// passed.
					dlg.StartPosition = MsgBoxParent == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
					if (formSize != Size.Empty)
					{
						dlg.Size = formSize;
					}
					// An explicit owner wins; otherwise the visible main window, or none.
					res = dlg.ShowDialog(owner != null ? owner : MsgBoxParent);
				}
			}
			catch
			{
				MessageBox.Show(String.Format(StringResources.ExShowMessageBox, message), StringResources.ProgException,
								MessageBoxButtons.OK, MessageBoxIcon.Error);
				res = DialogResult.None;
			}
			return res;
		}

		internal static DialogResult ShowMessageBox(MessageType messageType, String message, HelpId helpId,
			MessageBoxButtons buttons, Boolean isRtfMessage, Size formSize)
		{
			return ShowMessageBox(messageType, message, helpId, buttons, isRtfMessage, formSize, null);
		}

		internal static DialogResult ShowMessageBox(MessageType messageType, String message, HelpId helpId,
			MessageBoxButtons buttons, Boolean isRtfMessage)
		{
			return ShowMessageBox(messageType, message, helpId, buttons, isRtfMessage, Size.Empty, null);
		}

		internal static void ShowRtfInfo(String message, HelpId helpId)
		{
			MellerenApplication.ShowMessageBox(MessageType.Info, message, helpId, MessageBoxButtons.OK, true);
		}

		internal static void ShowInfo(String message, HelpId helpId)
		{
			MellerenApplication.ShowMessageBox(MessageType.Info, message, helpId, MessageBoxButtons.OK, false);
		}

		internal static void ShowInfo(String message, HelpId helpId, IWin32Window owner)
		{
			MellerenApplication.ShowMessageBox(MessageType.Info, message, helpId, MessageBoxButtons.OK, false, System.Drawing.Size.Empty, owner);
		}

		internal static void ShowRtfWarning(String message, HelpId helpId)
		{
			MellerenApplication.ShowMessageBox(MessageType.Warning, message, helpId, MessageBoxButtons.OK, true);
		}

		internal static void ShowWarning(String message, HelpId helpId, IWin32Window owner)
		{
			MellerenApplication.ShowMessageBox(MessageType.Warning, message, helpId, MessageBoxButtons.OK, false, System.Drawing.Size.Empty, owner);
		}

		internal static void ShowWarning(String message, HelpId helpId)
		{
			MellerenApplication.ShowMessageBox(MessageType.Warning, message, helpId, MessageBoxButtons.OK, false);
		}

		internal static void ShowRtfError(String message, HelpId helpId)
		{
			MellerenApplication.ShowMessageBox(MessageType.Error, message, helpId, MessageBoxButtons.OK, true);
		}

		internal static void ShowError(String message)
		{
			ShowError(message, HelpId.NoHelpAvailiable);
		}

		internal static void ShowError(String message, HelpId helpId)
		{
			MellerenApplication.ShowMessageBox(MessageType.Error, message, helpId, MessageBoxButtons.OK, false);
		}

		internal static void ShowError(String message, HelpId helpId, IWin32Window owner)
		{
			MellerenApplication.ShowMessageBox(MessageType.Error, message, helpId, MessageBoxButtons.OK, false, System.Drawing.Size.Empty, owner);
		}

		internal static DialogResult ShowRtfYesNoQuestion(String message, MessageType messageType, HelpId helpId)
		{
			return MellerenApplication.ShowMessageBox(messageType, message, helpId, MessageBoxButtons.YesNo, true);
		}

		internal static DialogResult ShowYesNoQuestion(String message, MessageType messageType, HelpId helpId)
		{
			return MellerenApplication.ShowMessageBox(messageType, message, helpId, MessageBoxButtons.YesNo, false);
		}

		internal static DialogResult ShowYesNoQuestion(String message, MessageType messageType, HelpId helpId, IWin32Window owner)
		{
			return MellerenApplication.ShowMessageBox(messageType, message, helpId, MessageBoxButtons.YesNo, false, System.Drawing.Size.Empty, owner);
		}

		internal static DialogResult ShowYesNoQuestion(String message, HelpId helpId, IWin32Window owner)
		{
			return MellerenApplication.ShowMessageBox(MessageType.Message, message, helpId, MessageBoxButtons.YesNo, false, System.Drawing.Size.Empty, owner);
		}

		internal static DialogResult ShowRtfYesNoQuestion(String message, HelpId helpId)
		{
			return MellerenApplication.ShowMessageBox(MessageType.Message, message, helpId, MessageBoxButtons.YesNo, true);
		}

		internal static DialogResult ShowYesNoQuestion(String message)
		{
			return ShowYesNoQuestion(message, HelpId.NoHelpAvailiable);
		}

		internal static DialogResult ShowYesNoQuestion(String message, HelpId helpId)
		{
			return MellerenApplication.ShowMessageBox(MessageType.Message, message, helpId, MessageBoxButtons.YesNo, false);
		}

		internal static DialogResult ShowRtfOKCancelQuestion(String message, MessageType messageType, HelpId helpId)
		{
			return MellerenApplication.ShowMessageBox(messageType, message, helpId, MessageBoxButtons.OKCancel, true);
		}

		internal static DialogResult ShowOKCancelQuestion(String message, MessageType messageType, HelpId helpId)
		{
			return MellerenApplication.ShowMessageBox(messageType, message, helpId, MessageBoxButtons.OKCancel, false);
		}
		internal static DialogResult ShowOKCancelQuestion(String message, MessageType messageType, HelpId helpId, IWin32Window owner)
		{
			return MellerenApplication.ShowMessageBox(messageType, message, helpId, MessageBoxButtons.OKCancel, false, System.Drawing.Size.Empty, owner);
		}

		internal static DialogResult ShowRtfOKCancelQuestion(String message, HelpId helpId)
		{
			return MellerenApplication.ShowMessageBox(MessageType.Message, message, helpId, MessageBoxButtons.OKCancel, true);
		}
		internal static DialogResult ShowOKCancelQuestion(String message, HelpId helpId, IWin32Window owner)
		{
			return MellerenApplication.ShowMessageBox(MessageType.Message, message, helpId, MessageBoxButtons.OKCancel, false, System.Drawing.Size.Empty, owner);
		}

		internal static DialogResult ShowOKCancelQuestion(String message, HelpId helpId)
		{
			return MellerenApplication.ShowMessageBox(MessageType.Message, message, helpId, MessageBoxButtons.OKCancel, false);
		}

		internal static DialogResult ShowRtfYesNoCancelQuestion(String message, MessageType messageType, HelpId helpId)
		{
			return MellerenApplication.ShowMessageBox(messageType, message, helpId, MessageBoxButtons.YesNoCancel, true);
		}

		internal static DialogResult ShowYesNoCancelQuestion(String message, MessageType messageType, HelpId helpId)
		{
			return MellerenApplication.ShowMessageBox(messageType, message, helpId, MessageBoxButtons.YesNoCancel, false);
		}

		internal static DialogResult ShowRtfYesNoCancelQuestion(String message, HelpId helpId)
		{
			return MellerenApplication.ShowMessageBox(MessageType.Message, message, helpId, MessageBoxButtons.YesNoCancel, true);
		}

		internal static DialogResult ShowYesNoCancelQuestion(String message, HelpId helpId)
		{
			return MellerenApplication.ShowMessageBox(MessageType.Message, message, helpId, MessageBoxButtons.YesNoCancel, false);
		}

		/// <summary>
		/// Calls are compiled only into DEBUG builds; elsewhere the call sites vanish.
		/// </summary>
		[Conditional("DEBUG")]
		private static void ShowDebugButton(ExceptionInfoForm frm)
		{
			frm.ShowDebugButton = true;
		}

		/// <summary>
		/// Shows a handled exception: no restart checkbox, no error report link, centred on the
		/// owner or, without one, on the screen.
		/// </summary>
		internal static void ShowException(String title, Exception ex, IWin32Window owner)
		{
			if (owner == null)
				owner = MsgBoxParent;

			using (ExceptionInfoForm frm = new ExceptionInfoForm(new ExceptionInfo(ex)))
			{
				frm.TitleText = title;
				frm.UnhandledException = false;
				frm.ShowAppRestartCheckBox = false;
				frm.ShowReportErrorLabel = false;
				frm.StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
				frm.ShowDialog(owner);
			}
		}
		internal static void ShowException(String title, Exception ex)
		{
			ShowException(title, ex, null);
		}

		/// <summary>
		/// Shows the global error form for exceptions nobody handled, with the report link enabled.
		/// If showing it fails, both error messages go to a plain message box.
		/// </summary>
		internal static void ShowUnhandledException(Exception ex)
		{
			try
			{
				Form owner = MsgBoxParent;
				using (ExceptionInfoForm frm = new ExceptionInfoForm(new ExceptionInfo(ex)))
				{
					frm.TitleText = String.Format(StringResources.GlobalExceptionMsg, Application.ProductName);
					frm.UnhandledException = true;
					frm.ShowAppRestartCheckBox = false;
					frm.ShowReportErrorLabel = true;
					frm.StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
					frm.ShowDialog();
				}
			}
			catch (Exception exc2)
			{
				MessageBox.Show(
					String.Format("Error '{0}' in ShowUnhandledException()!\r\n {1}", exc2.Message, ex.Message),
					"Exception",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Reports an exception from the UI thread and then asks whether to end the program; Yes
		/// exits with code 1, No keeps the application running.
		/// </summary>
		internal static void ShowThreadException(Exception ex)
		{
			try
			{
				Form owner = MsgBoxParent;
				using (ExceptionInfoForm frm = new ExceptionInfoForm(new ExceptionInfo(ex)))
				{
					frm.TitleText = String.Format(StringResources.ThreadExceptionMessage, ex.Message, ex.StackTrace);
					frm.UnhandledException = false;
					frm.ShowAppRestartCheckBox = false;
					frm.ShowReportErrorLabel = false;
					frm.StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
					frm.ShowDialog();
				}
				if (MessageBox.Show(StringResources.ThreadExceptionTerminate, StringResources.ThreadExceptionTerminateCaption,
								 MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) ==
					DialogResult.Yes)
				{
					Environment.Exit(1);
				}
			}
			catch (Exception exc2)
			{
				// If the error form cannot be shown, the process exits with code 1 after the plain
				// message box.
				MessageBox.Show(
					String.Format("Error '{0}' in ShowThreadException()!\r\n {1}", exc2.Message, ex.Message),
					"Exception",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);

				Environment.Exit(1);
			}
		}

		// Exception Handling
		private static void UnhandledExceptionHandler(Object sender, UnhandledExceptionEventArgs e)
		{
			// Exception objects get the full error form. Other thrown objects are shown as text,
			// after which the process exits with code 0.
			if (e.ExceptionObject is Exception)
			{
				MellerenApplication.ShowUnhandledException((Exception)e.ExceptionObject);
			}
			else
			{
				MessageBox.Show("Unhandled Exception:" + e.ExceptionObject.ToString(), "Exception",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				Environment.Exit(0);
			}
		}

		private static void ThreadExceptionHandler(Object sender, ThreadExceptionEventArgs e)
		{
			MellerenApplication.ShowThreadException(e.Exception);
		}

		/// <summary>
		/// Shared FormClosed handler for both top-level windows. Closing the visible window also
		/// closes the hidden other one, so the application does not leave a hidden form open after
		/// its message loop ends.
		/// </summary>
		private void MainForm_FormClosed(Object sender, FormClosedEventArgs e)
		{
			Form form = sender as Form;
			if (form == this.MainForm)
			{
				// The simple window is closed only if it exists and is hidden; a visible one stays
				// open.
				if (this.simpleMainFormIntern != null && !this.simpleMainFormIntern.Visible)
				{
					this.simpleMainFormIntern.Close();
				}
			}
			else if (form == this.simpleMainFormIntern)
			{
				// Closing the simple window closes MainForm only when MainForm is hidden.
				if (!this.MainForm.Visible)
				{
					this.MainForm.Close();
				}
			}
		}
	}
}
