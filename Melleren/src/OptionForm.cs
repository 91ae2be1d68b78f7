/*
 * Options dialog that loads application-wide connection settings and, when the active document is
 * a plant document, that document's number format, flow label, lock date and import/export
 * settings into the controls. Apply reads the controls back and writes them to the same places.
 * The constructor runs in a set order: build the controls, detect SMO support, fill lists and set
 * permissions, then load values. Load methods write only to controls. Apply methods compare each
 * value with the stored one and assign it only when it differs. OK closes the form only when
 * applying succeeded, while Apply leaves it open.
 */
using Melleren.Common;
using Melleren.Facade;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using Melleren.Facade.ImportExport;
using Melleren.Documents;
using Melleren.Command;
using Melleren.Framework;
using Melleren.Properties;
using Melleren.ServerUtil;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

namespace Melleren
{
    /// <summary>
    /// Summary description for OptionForm.
    /// </summary>
    internal partial class OptionForm : Form
    {
        #region Fields

        /// <summary>
        /// Set by LoadDocumentSettings, and null when the active document is not a UiPlantDocument;
        /// ApplySettings uses null to skip all document-level writes.
        /// </summary>
        private UiPlantDocument m_PlantDoc;
        /// <summary>
        /// Detected once in the constructor; when false, cbDatabaseName_DroppingDown cancels the
        /// drop-down instead of querying the server.
        /// </summary>
        private bool m_IsQueryDbNamesSupported;

        #endregion Fields

        /// <summary>
        /// Erzeugt eine Instanz.
        /// </summary>
        public OptionForm() {
            // Must come first: every later step reads or fills controls created here.
            InitializeComponent();

            // Set before LoadSettings so the flag is already known if the database name list is
            // opened.
            m_IsQueryDbNamesSupported = SqlServerUtil.IsSmoQueryDatabaseNamesSupported();

            // Runs before LoadSettings because LoadDocumentSettings selects a flow label by value,
            // which needs the combo items added by InitDocumentControls.
            InitControls();
            LoadSettings();
        }

        #region Private methods

        private void InitControls() {
            InitDocumentControls();

            // The database tab is editable only with database admin rights and outside the demo
            // version.
            m_DatabaseTab.Enabled = MellerenApplication.Current.Perms.AdminDatabase && !MellerenApplication.Current.IsDemoVersion;
            // Hidden entirely in the demo version or when the application runs on a database file;
            // Enabled and TabVisible are set independently.
            m_DatabaseTab.TabVisible = !MellerenApplication.Current.IsDemoVersion && !MellerenApplication.Current.UseDbFile;
            btnListSever.Enabled = true;
        }

        private void LoadSettings() {
            LoadDocumentSettings();
            LoadClientSettings();
            // The database-file option cannot be switched in the easy version, though
            // UpdateDBControls still sets its checked state.
            chkDbUserInstance.Enabled = !MellerenApplication.Current.IsEasyVersion;
        }

        /// <summary>
        /// Returns false after showing the error so m_OKButton_Click keeps the form open; client
        /// settings are written before document settings, so a failure in the document part leaves
        /// the client changes already applied.
        /// </summary>
        private bool ApplySettings() {
            try {
                ApplyClientSettings();

                // No plant document means the document tabs were hidden, so their controls hold
                // nothing to apply.
                if (m_PlantDoc != null)
                    ApplyDocumentSettings();

                return true;
            }
            catch (Exception ex) {
                MellerenApplication.ShowException("Fehler beim Setzen der neuen Einstellungen", ex);
                return false;
            }
        }

        #region Document Settings

        private void InitDocumentControls() {
            PopulateFlowLabelTextCombo();

            // The document, import and export tabs are all gated by the same plant-document admin
            // right.
            m_DocSettingsTab.Enabled = MellerenApplication.Current.Perms.AdminPlantDocs;
            m_ImportTab.Enabled = MellerenApplication.Current.Perms.AdminPlantDocs;
            m_ExportTab.Enabled = MellerenApplication.Current.Perms.AdminPlantDocs;

            // Replaces the short tooltip set in the designer with the full explanation of what a
            // lock does.
            chkLockDate.ToolTipText = "Gesperrte Betriebsdaten können nicht mehr verändert oder gelöscht werden bis die Sperre aufgehoben wird.";
        }

        private void PopulateFlowLabelTextCombo() {
            cboFlowLabel.Items.Clear();
            // Each enum member becomes one item: text looked up under "FlowLabelText_" plus the
            // member name, value the enum member itself, which ApplyDocumentSettings relies on
            // when it type-checks SelectedValue.
            foreach (FlowLabelText flowLabel in Enum.GetValues(typeof(FlowLabelText))) {
                cboFlowLabel.Items.Add(Strings.Find("FlowLabelText_" + flowLabel.ToString()), flowLabel);
            }
        }

        private void LoadDocumentSettings() {
            m_PlantDoc = GetPlantDocument();

            // Without a plant document the three document tabs are hidden and no document value is
            // loaded.
            if (m_PlantDoc == null) {
                m_DocSettingsTab.TabVisible = false;
                m_ImportTab.TabVisible = false;
                m_ExportTab.TabVisible = false;
                return;
            }

            m_DocSettingsTab.TabVisible = true;
            m_ImportTab.TabVisible = true;
            m_ExportTab.TabVisible = true;

            LoadNumberFormat();
            cboFlowLabel.SelectedValue = m_PlantDoc.DocumentSettings.FlowLabelFormat;
			LoadLockedDate();
			LoadImportExportSettings();
        }


		private void LoadLockedDate() {
			// DateTime.MinValue stands for no lock, both here and in ApplyLockedDate.
			DateTime LockedDate = DateTime.MinValue;
			if (m_PlantDoc != null) {
				PlantSystem sys = new PlantSystem(MellerenApplication.Current.Perms);
				LockedDate = sys.GetRecValuesLockedDate(m_PlantDoc.SourcePath, m_PlantDoc.Key);
			}
			// A stored lock date checks the box and shows only its date part.
			if (LockedDate > DateTime.MinValue) {
				chkLockDate.Checked = true;
				dtpLockDate.Value = LockedDate.Date;
			}
			else {
				// With no lock the picker still gets a suggestion, 31 December of the previous
				// year, so checking the box starts from a plausible date.
				chkLockDate.Checked = false;
				// Jahr des letzten Jahres
				dtpLockDate.Value = new DateTime((DateTime.Now.Year - 1), 12, 31);
			}
			// The picker is editable only while the lock is on; chkLockDate_CheckedChanged keeps
			// this in step afterwards.
			dtpLockDate.Enabled = chkLockDate.Checked;
		}


		private void LoadNumberFormat() {
            string format = m_PlantDoc.DocumentSettings.NumberFormat;
            // Decimal places are counted as the characters after the last '.', whatever they are;
            // for "#,0.##" the '.' is at index 3 of 6, so 6 - 3 - 1 = 2, clamped to the picker
            // maximum.
            int i = format.LastIndexOf('.');
            if (i >= 0)
                iudDecPlaces.Value = Math.Min(format.Length - i - 1, iudDecPlaces.Maximum);
            else
                iudDecPlaces.Value = 0;

            // Any ',' in the format turns on the thousands separator.
            chkThousands.Checked = (format.IndexOf(',') >= 0);
        }

        private void ApplyDocumentSettings() {
            ApplyNumberFormat();

            // Skips the write when nothing valid is selected, since only enum values were added as
            // item values.
            if (cboFlowLabel.SelectedValue is FlowLabelText) {
                m_PlantDoc.DocumentSettings.FlowLabelFormat = (FlowLabelText)cboFlowLabel.SelectedValue;
            }

			ApplyLockedDate();
			ApplyImportExportSettings();
        }

		private void ApplyLockedDate() {
			// An unchecked box clears the lock by storing DateTime.MinValue.
			DateTime LockedDate = chkLockDate.Checked ? dtpLockDate.Value : DateTime.MinValue;
			if (m_PlantDoc != null) {
				PlantSystem sys = new PlantSystem(MellerenApplication.Current.Perms);
				DateTime currentLockedDate = sys.GetRecValuesLockedDate(m_PlantDoc.SourcePath, m_PlantDoc.Key);
				// The stored date is read again and compared, so the setter and the
				// LockedDateChanged notification run only on a real change.
				if (currentLockedDate != LockedDate) {
					sys.SetRecValuesLockedDate(m_PlantDoc.SourcePath, m_PlantDoc.Key, LockedDate);
					m_PlantDoc.FireLockedDateChanged();
				}
			}
		}


		/// <summary>
		/// Rebuilds the format from the two controls: thousands on with 2 places gives "#," + "0" +
		/// ".##" = "#,0.##"; off with 0 places gives "0". Only '#' is used after the point, so a
		/// stored "0.00" is saved as "0.##".
		/// </summary>
		private void ApplyNumberFormat() {
            string format = string.Empty;
            if (chkThousands.Checked)
                format += "#,";
            format += "0";

            if (iudDecPlaces.Value > 0) {
                format += "." + new string('#', (int)iudDecPlaces.Value);
            }

            if (format != m_PlantDoc.DocumentSettings.NumberFormat)
                m_PlantDoc.DocumentSettings.NumberFormat = format;
        }

        /// <summary>
        /// Only the active document counts, and only if it is a UiPlantDocument; any other document
        /// type yields null.
        /// </summary>
        private UiPlantDocument GetPlantDocument() {
            if (MellerenApplication.Current.Documents.ActiveDocument is UiPlantDocument)
                return (UiPlantDocument)MellerenApplication.Current.Documents.ActiveDocument;

            return null;
        }

        private void LoadImportExportSettings() {
            // Combos are filled before their paths and values so the stored definition ids can be
            // selected.
            PopulateDefaultImportDefCombo();
            PopulateSpsImportDefCombo();
            txtSpsImportPath.Text = m_PlantDoc.DocumentSettings.SpsImportPath;

            PopulateAutoExportDefCombo();
            txtAutoExportPath.Text = m_PlantDoc.DocumentSettings.AutoExportPath;
            // Stored values outside the picker range are clamped instead of rejected.
            SetIUDValue(iudAutoExportDefPeriodInDays, m_PlantDoc.DocumentSettings.AutoExportDefPeriodInDays);
            txtAutoExportPostCommand.Text = m_PlantDoc.DocumentSettings.AutoExportPostCommand;

            PopulateDefaultExportDefCombo();

            chkSpsAutoImportEnabled.Checked = m_PlantDoc.DocumentSettings.SpsAutoImportEnabled;
            SetIUDValue(iudSpsAutoImportMaxDays, m_PlantDoc.DocumentSettings.SpsAutoImportMaxDays);
            UpdateSpsImportDates();
        }

        private void UpdateSpsImportDates() {
            DateTime lastRunOn = m_PlantDoc.DocumentSettings.SpsAutoImportLastRun;
            // MinValue means never run and shows "(kein Datum)"; the last run shows date and time,
            // the last imported day only the date.
            lblSpsAutoImportLastRunText.Text = lastRunOn > DateTime.MinValue ? lastRunOn.ToString() : "(kein Datum)";

            DateTime lastImportOn = m_PlantDoc.DocumentSettings.SpsAutoImportLastDayImported;
            lblSpsAutoImportLastDayImportedText.Text = lastImportOn > DateTime.MinValue ? lastImportOn.ToShortDateString() : "(kein Datum)";
        }

        /// <summary>
        /// Clamps into the picker range: a stored 150 in the 0..99 max-days picker shows 99, and a
        /// stored 0 in the 1..9999 period picker shows 1.
        /// </summary>
        private void SetIUDValue(IntegerUpDown iud, int i) {
            if (i < iud.Minimum) {
                iud.Value = iud.Minimum;
                return;
            }
            if (i > iud.Maximum) {
                iud.Value = iud.Maximum;
                return;
            }
            iud.Value = i;
        }

        private void PopulateDefaultImportDefCombo() {
            cboDefaultImportDefId.Items.Clear();
            // -1 is the value for "nothing selected"; ApplyImportExportSettings stores it as the
            // id unchanged.
            cboDefaultImportDefId.Items.Add(StringResources.NothingSelected, -1);
            // Select with a null filter returns every row, sorted by Name.
            foreach (PlantDocumentData.ImportDefinitionRow row in m_PlantDoc.ImportDefinition.Select(null, "Name")) {
                cboDefaultImportDefId.Items.Add(row.Name, row.ImportDefId);
            }
            // An id that no longer matches a definition falls back to -1 instead of leaving the
            // combo empty.
            if (m_PlantDoc.ImportDefinition.FindByImportDefId(m_PlantDoc.DocumentSettings.DefaultImportDefId) != null) {
                cboDefaultImportDefId.SelectedValue = m_PlantDoc.DocumentSettings.DefaultImportDefId;
            }
            else {
                cboDefaultImportDefId.SelectedValue = -1;
            }
        }

        private void PopulateSpsImportDefCombo() {
            cboSpsImportDefId.Items.Clear();
            cboSpsImportDefId.Items.Add(StringResources.NothingSelected, -1);
            // Lists the same import definitions as the default-import combo, each with the same -1
            // entry and fallback.
            foreach (PlantDocumentData.ImportDefinitionRow row in m_PlantDoc.ImportDefinition.Select(null, "Name")) {
                cboSpsImportDefId.Items.Add(row.Name, row.ImportDefId);
            }
            if (m_PlantDoc.ImportDefinition.FindByImportDefId(m_PlantDoc.DocumentSettings.SpsImportDefId) != null) {
                cboSpsImportDefId.SelectedValue = m_PlantDoc.DocumentSettings.SpsImportDefId;
            }
            else {
                cboSpsImportDefId.SelectedValue = -1;
            }
        }

        private void PopulateAutoExportDefCombo() {
            cboAutoExportDefId.Items.Clear();
            cboAutoExportDefId.Items.Add(StringResources.NothingSelected, -1);
            // Export definitions, sorted by name, with -1 selected when the stored id is not
            // found.
            foreach (PlantDocumentData.ExportDefinitionRow row in m_PlantDoc.ExportDefinition.Select(null, "Name")) {
                cboAutoExportDefId.Items.Add(row.Name, row.ExportDefId);
            }
            if (m_PlantDoc.ExportDefinition.FindByExportDefId(m_PlantDoc.DocumentSettings.AutoExportDefId) != null) {
                cboAutoExportDefId.SelectedValue = m_PlantDoc.DocumentSettings.AutoExportDefId;
            }
            else {
                cboAutoExportDefId.SelectedValue = -1;
            }
        }

        private void PopulateDefaultExportDefCombo() {
            cboDefaultExportDefId.Items.Clear();
            cboDefaultExportDefId.Items.Add(StringResources.NothingSelected, -1);
            // Same list as the auto-export combo but bound to the default export id.
            foreach (PlantDocumentData.ExportDefinitionRow row in m_PlantDoc.ExportDefinition.Select(null, "Name")) {
                cboDefaultExportDefId.Items.Add(row.Name, row.ExportDefId);
            }
            if (m_PlantDoc.ExportDefinition.FindByExportDefId(m_PlantDoc.DocumentSettings.DefaultExportDefId) != null) {
                cboDefaultExportDefId.SelectedValue = m_PlantDoc.DocumentSettings.DefaultExportDefId;
            }
            else {
                cboDefaultExportDefId.SelectedValue = -1;
            }
        }

        private void ApplyImportExportSettings() {
            // The cast requires every item value to be an int, which the four Populate methods
            // keep by adding -1 and definition ids only.
            int id = (int)cboDefaultImportDefId.SelectedValue;
            if (m_PlantDoc.DocumentSettings.DefaultImportDefId != id)
                m_PlantDoc.DocumentSettings.DefaultImportDefId = id;

            id = (int)cboSpsImportDefId.SelectedValue;
            if (m_PlantDoc.DocumentSettings.SpsImportDefId != id)
                m_PlantDoc.DocumentSettings.SpsImportDefId = id;

            id = (int)cboDefaultExportDefId.SelectedValue;
            if (m_PlantDoc.DocumentSettings.DefaultExportDefId != id)
                m_PlantDoc.DocumentSettings.DefaultExportDefId = id;

            id = (int)cboAutoExportDefId.SelectedValue;
            if (m_PlantDoc.DocumentSettings.AutoExportDefId != id)
                m_PlantDoc.DocumentSettings.AutoExportDefId = id;

            id = iudAutoExportDefPeriodInDays.Value;
            if (m_PlantDoc.DocumentSettings.AutoExportDefPeriodInDays != id)
                m_PlantDoc.DocumentSettings.AutoExportDefPeriodInDays = id;

            // Text fields are trimmed before comparing, so whitespace-only edits store an empty
            // string.
            var s = txtAutoExportPath.Text.Trim();
            if (m_PlantDoc.DocumentSettings.AutoExportPath != s)
                m_PlantDoc.DocumentSettings.AutoExportPath = s;

            s = txtAutoExportPostCommand.Text.Trim();
            if (m_PlantDoc.DocumentSettings.AutoExportPostCommand != s)
                m_PlantDoc.DocumentSettings.AutoExportPostCommand = s;

            s = txtSpsImportPath.Text.Trim();
            if (m_PlantDoc.DocumentSettings.SpsImportPath != s)
                m_PlantDoc.DocumentSettings.SpsImportPath = s;

            // The auto-import last-run dates are not written here; btnResetAutoImportDate_Click
            // changes them directly.
            if (m_PlantDoc.DocumentSettings.SpsAutoImportEnabled != chkSpsAutoImportEnabled.Checked)
                m_PlantDoc.DocumentSettings.SpsAutoImportEnabled = chkSpsAutoImportEnabled.Checked;

            id = iudSpsAutoImportMaxDays.Value;
            if (m_PlantDoc.DocumentSettings.SpsAutoImportMaxDays != id)
                m_PlantDoc.DocumentSettings.SpsAutoImportMaxDays = id;
        }

        private void SelectSpsImportDefPath() {
            PlantDocumentData.ImportDefinitionRow row;
            // Without a selected definition (-1 finds no row) no dialog is shown, since the file
            // filter depends on the definition type.
            row = m_PlantDoc.ImportDefinition.FindByImportDefId((int)cboSpsImportDefId.SelectedValue);
            if (row == null)
                return;

            // The import processor for the definition's type supplies the extensions; for a type
            // without a processor only the all-files entry is added.
            IImport importProcessor = new ModuleManager().CreateImportProcessor(row.ImportDefType);

            string s = txtSpsImportPath.Text;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Importquelle auswählen";
            dlg.CheckFileExists = false;
            dlg.CheckPathExists = false;

            if (importProcessor != null) {
                // The processor lists its extensions separated by ';', which are split into one
                // filter entry.
                dlg.Filter = Melleren.Util.BuildFileFilter("Importquellen", importProcessor.DataSourceExtensions.Split(';'));
            }

            // An all-files entry is always appended after the type-specific filter.
            dlg.Filter += "|" + StringResources.AllFiles + " (*.*)|*.*";
            // Opens in the folder of the current path and preselects its file name, or the
            // Personal folder when the box is empty.
            dlg.InitialDirectory = GetDirectory(s);
            dlg.FileName = GetFileName(s);

            if (dlg.ShowDialog(this) == DialogResult.OK) {
                txtSpsImportPath.Text = dlg.FileName;
            }
        }

        private void SelectAutoExportDefPath() {
            PlantDocumentData.ExportDefinitionRow row;
            // Mirrors SelectSpsImportDefPath for the export side: no selected export definition,
            // no dialog.
            row = m_PlantDoc.ExportDefinition.FindByExportDefId((int)cboAutoExportDefId.SelectedValue);
            if (row == null)
                return;

            // The export processor for the definition type provides the allowed target extensions.
            IExport exportProcessor = new ModuleManager().CreateExportProcessor(row.ExportDefType);

            string s = txtAutoExportPath.Text;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Ziel-Datei auswählen";
            dlg.CheckFileExists = false;
            dlg.CheckPathExists = false;

            if (exportProcessor != null) {
                // Existence checks are off in the dialog, so a target file that does not exist yet
                // can be chosen.
                dlg.Filter = Melleren.Util.BuildFileFilter("Ziel-Dateien", exportProcessor.DataSourceExtensions.Split(';'));
            }

            dlg.Filter += "|" + StringResources.AllFiles + " (*.*)|*.*";
            dlg.InitialDirectory = GetDirectory(s);
            dlg.FileName = GetFileName(s);

            if (dlg.ShowDialog(this) == DialogResult.OK) {
                // Only the text box changes; the path reaches the document on Apply or OK.
                txtAutoExportPath.Text = dlg.FileName;
            }
        }

        /// <summary>
        /// Falls back to the Personal folder when the path is empty or Path.GetDirectoryName throws
        /// on an invalid path.
        /// </summary>
        private string GetDirectory(string s) {
            try {
                if (!string.IsNullOrEmpty(s))
                    return System.IO.Path.GetDirectoryName(s);
            }
            catch { }

            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        /// <summary>
        /// Returns an empty name for an empty or invalid path so the dialog opens without a
        /// preselected file.
        /// </summary>
        private string GetFileName(string s) {
            try {
                if (!string.IsNullOrEmpty(s))
                    return System.IO.Path.GetFileName(s);
            }
            catch { }

            return string.Empty;
        }
        #endregion

        #region Client Settings

        private void LoadClientSettings() {
            PopulateDbServerCombo();
            // The server list is filled first so an entry matching the stored data source may
            // already exist.
            UpdateDBControls(Settings.Default.ConnectionString, Settings.Default.DefDataSourceType);
            chkIsAutoImportEnabled.Checked = Settings.Default.IsAutoImportEnabled;
            chkShowAutoExportCommand.Checked = Settings.Default.ShowAutoExportCommand;
            chkUserInputGridHideModuleRow.Checked = Settings.Default.UserInputGridHideModuleRow;
        }

        private void UpdateDBControls(string connString, DataSourceType dst) {
            try {
                // The data source type decides which builder parses the string; a string that does
                // not fit the type throws and is only traced, leaving the controls unchanged.
                if (dst == DataSourceType.SqlCeSingleFile)      // Datenbankdatei
                {
                    // Setting Checked fires chkUserInstance_CheckedChanged, which swaps the
                    // visible group.
                    chkDbUserInstance.Checked = true;
                    SqlCeConnectionStringBuilder builder = new SqlCeConnectionStringBuilder(connString);
                    txtDbAttachedFile.Text = builder.DataSource;
                }
                else {
                    chkDbUserInstance.Checked = false;
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connString);

                    cboServer.Text = builder.DataSource;
                    cboDbName.Text = builder.InitialCatalog;
                    // Integrated security off means SQL login, so the user/password box is
                    // checked.
                    chkDbUserPassword.Checked = (!builder.IntegratedSecurity);
                    txtDbUser.Text = builder.UserID;
                    txtDbPassword.Text = builder.Password;
                }
            }
            catch (Exception ex) {
                FWTrace.TraceException(ex, "Fehler bei Aktualisierung der Steuerelemente aus Verbindungszeichenkette!");
            }
        }

        private void PopulateDbServerCombo() {
            cboServer.Items.Clear();
            // The wait cursor is restored in finally even when reading the sources throws.
            Cursor oldCursor = this.Cursor;
            try {
                this.Cursor = Cursors.WaitCursor;


                // Recent connections go in before local instances, so for an equal display name
                // the recent entry and its connection string stay.
                AddMruToDbServerCombo();
                AddLocalInstancesToDbServerCombo();
            }
            catch (Exception ex) {
                FWTrace.TraceException(ex, "Fehler ermitteln der SQL-Server!");
            }
            finally {
                this.Cursor = oldCursor;
            }
        }

        /// <summary>
        /// Lists the databases of the server entered above (queried through SMO with the entered
        /// credentials); the typed name stays.
        /// </summary>
        private void PopulateDbNameCombo() {
            // The typed name is saved and restored in finally so it survives clearing the list and
            // any failed query.
            string dbName = cboDbName.Text;
            Cursor oldCursor = this.Cursor;
            try {
                this.Cursor = Cursors.WaitCursor;
                cboDbName.Items.Clear();
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(BuildCnnStringFromInput());
                // Connects to master instead of the entered catalog so listing works even when the
                // typed database does not exist.
                builder.InitialCatalog = "master";
                using (SqlConnection con = new SqlConnection(builder.ConnectionString)) {
                    con.Open();
                    // SMO enumerates the server's databases over the opened connection.
                    Server server = new Server(new ServerConnection(con));
                    foreach (Database db in server.Databases) {
                        cboDbName.Items.Add(db.Name);
                    }
                }
            }
            catch (Exception ex) {
                FWTrace.TraceException(ex, "Fehler beim Ermitteln der Datenbanken!");
            }
            finally {
                cboDbName.Text = dbName;
                this.Cursor = oldCursor;
            }
        }

        private void AddMruToDbServerCombo() {
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder();

            // MRU einlesen
            List<string> mru = new List<string>(Settings.Default.MruConnections.AllItems.Cast<string>());
            foreach (string connectionString in mru) {
                // Only stored strings containing "AttachDbFilename=" are offered; each entry's
                // value is the full connection string, later used by
                // cboServer_SelectedValueChanged.
                if (connectionString.Contains("AttachDbFilename=")) {
                    sqlBuilder.ConnectionString = connectionString;
                    // Duplicate data sources are skipped, keeping the first recent string for that
                    // server.
                    if (!cboServer.Items.Contains(sqlBuilder.DataSource))
                        cboServer.Items.Add(sqlBuilder.DataSource, connectionString);
                }
            }
        }

        private void AddLocalInstancesToDbServerCombo() {
            string machineName = Environment.MachineName;
            // Each value name under this registry key is a local instance name; if the key is
            // missing, nothing is added.
            var regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL", false);
            if (regKey != null) {
                string[] valueNames = regKey.GetValueNames();
                foreach (string valueName in valueNames) {
                    // Display text is machine name and instance, for example "PC1\SQLEXPRESS".
                    string displayValue = machineName + "\\" + valueName;
                    // The item value is a preset connection string with a fixed catalog and SQL
                    // login, loaded into the controls when the entry is selected.
                    if (!cboServer.Items.Contains(displayValue))
                        cboServer.Items.Add(displayValue, "Data Source=" + displayValue + ";AttachDbFilename=;Initial Catalog=melleren;Integrated Security=False;User ID=melleren;Password=<password>;User Instance=False");
                }
            }
        }

        private void ApplyClientSettings() {
            // The checkbox alone decides the data source type, and the connection string is then
            // built from the matching group of controls.
            Settings.Default.DefDataSourceType = chkDbUserInstance.Checked ? DataSourceType.SqlCeSingleFile : DataSourceType.SqlServerDb;
            Settings.Default.ConnectionString = BuildCnnStringFromInput();
            Settings.Default.IsAutoImportEnabled = chkIsAutoImportEnabled.Checked;
            Settings.Default.ShowAutoExportCommand = chkShowAutoExportCommand.Checked;
            Settings.Default.UserInputGridHideModuleRow = chkUserInputGridHideModuleRow.Checked;
        }

        private void SelectDBFile() {
            // Without database admin rights the ellipsis button does nothing.
            if (!MellerenApplication.Current.Perms.AdminDatabase)
                return;

            try {
                // The current file and its folder are preselected only when that file exists.
                if (System.IO.File.Exists(txtDbAttachedFile.Text)) {
                    ofDialog.FileName = txtDbAttachedFile.Text;
                    ofDialog.InitialDirectory = System.IO.Path.GetDirectoryName(txtDbAttachedFile.Text);
                }

                // The light-database filter replaces the filter set in the designer on each call.
                ofDialog.Filter = Melleren.Util.BuildFileFilter(StringResources.LightDatabaseFiles, AlyFiles.GetLightDbExt());
                if (ofDialog.ShowDialog(this) == DialogResult.OK) {
                    txtDbAttachedFile.Text = ofDialog.FileName;
                }
            }
            catch (Exception ex) {
                MellerenApplication.ShowException("Fehler bei Auswahl der Datenbankdatei", ex, this);
            }
        }

        private string BuildCnnStringFromInput() {
            if (chkDbUserInstance.Checked) {
                // The file path is formatted into the configured SQL CE connection string
                // template.
                return string.Format(Settings.Default.SqlCeConnectionStringTemplate, txtDbAttachedFile.Text);
            }
            else {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                // Server mode always clears user instance and attach-file options so only server,
                // catalog and credentials remain.
                builder.UserInstance = false;
                builder.AttachDBFilename = string.Empty;
                builder.DataSource = cboServer.Text.Trim();
                builder.InitialCatalog = cboDbName.Text.Trim();
                // SQL login takes the user and password as typed; Windows login clears both so no
                // stale credentials are stored.
                if (chkDbUserPassword.Checked) {
                    builder.IntegratedSecurity = false;
                    builder.UserID = txtDbUser.Text;
                    builder.Password = txtDbPassword.Text;
                }
                else {
                    builder.IntegratedSecurity = true;
                    builder.UserID = string.Empty;
                    builder.Password = string.Empty;
                }
                return builder.ConnectionString;
            }
        }

        private void m_DBText_ButtonClick(object sender, EventArgs e) {
            SelectDBFile();
        }

        private void chkUserInstance_CheckedChanged(object sender, EventArgs e) {
            // Exactly one of the two groups is visible; both occupy the same position on the tab.
            grpDbFile.Visible = chkDbUserInstance.Checked;
            grpDbServer.Visible = !chkDbUserInstance.Checked;
        }

        private void chkDbUserPassword_CheckedChanged(object sender, EventArgs e) {
            // User and password boxes are editable only for SQL login.
            txtDbUser.Enabled = chkDbUserPassword.Checked;
            txtDbPassword.Enabled = chkDbUserPassword.Checked;
        }

        private void btnListSever_Click(object sender, EventArgs e) {
            PopulateDbServerCombo();
        }

        private void cbDatabaseName_DroppingDown(object sender, CancelEventArgs e) {
            // Databases are queried each time the list opens, using the credentials currently
            // entered.
            if (m_IsQueryDbNamesSupported) {
                PopulateDbNameCombo();
            }
            else {
                e.Cancel = true;
            }
        }

        private void btnCheckConnection_Click(object sender, EventArgs e) {
            DataSourceType dst = chkDbUserInstance.Checked ? DataSourceType.SqlCeSingleFile : DataSourceType.SqlServerDb;
            // Tests the connection from the current input without saving it.
            MellerenApplication.Current.CheckDbConnection(BuildCnnStringFromInput(), dst, this, true);
        }

        #endregion

        #region Event handling

        private void m_CloseButton_Click(object sender, EventArgs e) {
            Close();
        }

        private void m_ApplyButton_Click(object sender, EventArgs e) {
            ApplySettings();
        }

        private void m_OKButton_Click(object sender, EventArgs e) {
            // A failed apply already showed its error in ApplySettings, so the form stays open for
            // correction.
            if (ApplySettings())
                Close();
        }

        private void m_ResetButton_Click(object sender, EventArgs e) {
            // After the reset command the controls are reloaded, including the document values.
            new CmdResetOptions().Execute();
            LoadSettings();
        }

        private void txtSpsImportPath_ButtonClick(object sender, EventArgs e) {
            try {
                SelectSpsImportDefPath();
            }
            catch (Exception ex) {
                MellerenApplication.ShowException("Fehler bei Auswahl der Importquelle!", ex);
            }
        }

        private void txtAutoExportPath_ButtonClick(object sender, EventArgs e) {
            try {
                SelectAutoExportDefPath();
            }
            catch (Exception ex) {
                MellerenApplication.ShowException("Fehler bei Auswahl der Ziel-Datei!", ex);
            }
        }

        private void cboServer_SelectedValueChanged(object sender, System.EventArgs e) {
            // Typed server text that matches no item leaves SelectedItem null and changes nothing
            // else.
            if (cboServer.SelectedItem == null) return;

            // Item values are the connection strings added by AddMruToDbServerCombo and
            // AddLocalInstancesToDbServerCombo.
            string strCnn = cboServer.SelectedItem.Value as string;
            DataSourceType dst = chkDbUserInstance.Checked ? DataSourceType.SqlCeSingleFile : DataSourceType.SqlServerDb;

            if (!string.IsNullOrEmpty(strCnn))
                UpdateDBControls(strCnn, dst);
        }

        private void btnResetAutoImportDate_Click(object sender, EventArgs e) {
            // Written to the document at once, not on Apply, and the labels are refreshed from the
            // document right away.
            m_PlantDoc.DocumentSettings.SpsAutoImportLastRun = DateTime.MinValue;
            m_PlantDoc.DocumentSettings.SpsAutoImportLastDayImported = DateTime.MinValue;
            UpdateSpsImportDates();
        }
        #endregion

		private void chkLockDate_CheckedChanged(object sender, EventArgs e) {
			// Keeps the picker state in step with the checkbox after LoadLockedDate set it
			// initially.
			dtpLockDate.Enabled = chkLockDate.Checked;
		}

        #endregion
	}
}
