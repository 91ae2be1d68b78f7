/*
 * Lets an administrator work on the application's SQL Server database from two tabs: backing up,
 * restoring and deleting .bak files in a chosen folder through SMO, and running SQL scripts, typed
 * or loaded from a file, through the PlantSystem facade. The constructor builds the designer
 * controls, then InitControls shows tabs and enables buttons according to app.Perms. Backup and
 * restore share the dbOperation field, which bkp_PercentComplete reads to label the status bar;
 * each operation sets it before subscribing and clears it in a finally block. PopulateBackupFiles
 * rebuilds the file grid after a backup or delete, and a restore ends with a fresh connection
 * check in CheckDBVersion.
 */
using System;
using System.Windows.Forms;

using System.Data.SqlClient;
using System.IO;

using Melleren.Properties;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.Framework;
using Melleren.Facade;
using Melleren.ServerUtil;

using System.Diagnostics;

using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;

namespace Melleren{
    public partial class AdminDatabaseForm : Form{
        
        #region Constructor

        public AdminDatabaseForm(){            
            InitializeComponent();
            FormUtil.SetAppIcon(this);
            // Must follow InitializeComponent, because the init methods write into the controls it
            // creates.
            InitControls();
        }

        #endregion

        #region admin database

        /// <summary>
        /// Shared application object, used here for permissions, the status bar and the open
        /// documents.
        /// </summary>
        private MellerenApplication app = MellerenApplication.Current;

        private void InitControls() {
            InitBackupControls();
            InitSqlScriptControls();
        }

        private void InitBackupControls() {
            // When SMO backup is not supported, the whole tab is hidden and its controls are never
            // filled.
            if (SqlServerUtil.IsSmoBackupSupported()) {
                tabBackup.TabVisible = true;
                btnBackup.Enabled = app.Perms.AdminDbBackup;
                btnRestore.Enabled = app.Perms.AdminDbRestore;
                btnDeletedBackup.Enabled = app.Perms.AdminDatabase;

                // The folder text must be set first, because GetNewBackupFileName combines its
                // result with txtBackupFolder.Text.
                txtBackupFolder.Text = Settings.Default.GetBackupDirectory();
                txtBckFileName.Text = GetNewBackupFileName("melleRen");
                PopulateBackupFiles();
            } else {
                this.tabBackup.TabVisible = false;
            }
        }

        private void InitSqlScriptControls() {
            tabSqlScript.TabVisible = app.Perms.AdminDatabase;
        }
       

        /// <summary>
        /// Clears the previous output before anything else, so an empty script leaves a blank
        /// output box. Any failure shows a warning and appends the full exception text to the
        /// output, so the user sees what went wrong next to the script.
        /// </summary>
        private void ExecuteSqlScript(String sql) {
            try {
                txtOutput.Text = string.Empty;
                if (string.IsNullOrEmpty(sql)) {
                    return;
                }

                PlantSystem facade = new PlantSystem(app.Perms);

                DataSourcePath path = new DataSourcePath(Settings.Default.DefDataSourceType, Settings.Default.ConnectionString);
                
                // The facade result is appended to the output box as text.
                txtOutput.AppendText(facade.RunDatabaseScript(path, sql));                
            }
            catch (System.Exception error) {                
                MellerenApplication.ShowWarning(StringResources.MsgExecSqlSkriptError, HelpId.NoHelpAvailiable, this);
                txtOutput.AppendText(error.ToString());
            }
        }

        #region event handlers

        private void btnExec_Click(object sender, EventArgs e) {
            // The script runs only after the user confirms with Yes.
            if (MellerenApplication.ShowYesNoQuestion(StringResources.MsgPromptExecSqlSkript, HelpId.NoHelpAvailiable) == DialogResult.Yes) {
                ExecuteSqlScript(txtSql.Text);
            }
        }
        
        private void btnLoad_Click(object sender, EventArgs e) {            
            try {              
                // Loading only replaces the editor text; nothing runs until btnExec is pressed.
                if(ofDialog.ShowDialog(this) == DialogResult.OK) {
                    using (StreamReader sr = File.OpenText(ofDialog.FileName)){
                        txtSql.Text = sr.ReadToEnd();
                    }                    
                }
            }
            catch(Exception error) {
                MellerenApplication.ShowException("Fehler bei Laden der SQL Skript Datei!", error);
            }            
        }

        /// <summary>
        /// Clears the grid first, so a folder that does not exist leaves the grid empty rather than
        /// stale. Only *.bak files directly in the folder are listed. ColFullName holds the full
        /// path that restore and delete later read back from the selected row.
        /// </summary>
        private void PopulateBackupFiles() {
            gridBackupFiles.ClearItems();

            if (!Directory.Exists(txtBackupFolder.Text)) {
                return;
            }
            try {
                foreach (string f in Directory.GetFiles(txtBackupFolder.Text, "*.bak",
                    System.IO.SearchOption.TopDirectoryOnly)) {

                    var fileInfo = new System.IO.FileInfo(f);
                    var row = gridBackupFiles.AddItem();
                    row.BeginEdit();
                    row.Cells["ColFullName"].Value = fileInfo.FullName;
                    row.Cells["ColDate"].Value = fileInfo.LastWriteTime.ToString("yy-MM-dd HH:mm:ss");
                    row.Cells["ColName"].Value = fileInfo.Name;
                    // Integer division gives whole megabytes, truncated: 5,000,000 bytes /
                    // 1,048,576 = 4, and files under 1 MB show 0.
                    row.Cells["ColSize"].Value = fileInfo.Length / (1024 * 1024);
                    row.EndEdit();
                }
      
            }
            catch (Exception error) {
                MellerenApplication.ShowException("Fehler beim auflisten der Backupdateien!", error, this);
            }
        }
        #endregion

        #region dev

        /// <summary>
        /// The database name comes from the opened connection, not from a separate setting.
        /// Initialize = true makes SMO overwrite any backup sets already in the target file. If
        /// SqlBackup throws, the exception passes through the finally block to the caller, and the
        /// grid is not refreshed.
        /// </summary>
        private void BackupDatabase(String fileName) {
            String dbName;
            using (SqlConnection con = new SqlConnection(Settings.Default.ConnectionString)) {
                con.Open();
                dbName = con.Database;
                Server server = new Server(new ServerConnection(con));

                BackupDeviceItem bdi = new BackupDeviceItem(fileName, DeviceType.File);
                Backup bkp = new Backup();
                bkp.Devices.Add(bdi);

                bkp.Action = Microsoft.SqlServer.Management.Smo.BackupActionType.Database;
                bkp.BackupSetDescription = "Sicherung der melleRen Datenbank";
                bkp.BackupSetName = "melleRen-BackupSet";
                bkp.Database = dbName;
                bkp.Initialize = true;
                bkp.LogTruncation = BackupTruncateLogType.Truncate;
                
                try {
                    // Set before the handler is attached, because bkp_PercentComplete reads it for
                    // the status text; the finally block detaches the handler and clears the
                    // status even when the backup fails.
                    dbOperation = "Sicherung der Datenbank ...";
                    app.ShowStatus(dbOperation, 0.01d);
                    bkp.PercentComplete += new PercentCompleteEventHandler(bkp_PercentComplete);
                    bkp.SqlBackup(server);
                } finally {
                    bkp.PercentComplete -= new PercentCompleteEventHandler(bkp_PercentComplete);
                    app.ClearStatus();
                    dbOperation = string.Empty;
                }
            }
            PopulateBackupFiles();
        }

        /// <summary>
        /// Opens a connection only to read which database the connection string points to.
        /// </summary>
        private string GetDbName(SqlConnectionStringBuilder cb) {
            string name = string.Empty;
            using (SqlConnection con = new SqlConnection(cb.ConnectionString)) {
                con.Open();
                name = con.Database;
            }
            return name;            
        }

        /// <summary>
        /// Builds "{dbName}-yyyy-MM-dd.bak" for today inside the backup folder, passes it through
        /// FileSystem.GetUniqueFileName and returns only the file-name part. On any exception it
        /// returns dbName without an extension; btnBackup_Click adds ".bak" later.
        /// </summary>
        private string GetNewBackupFileName(String dbName) {
            try {
                var s = string.Format("{0}-{1:yyyy-MM-dd}.bak", dbName, DateTime.Now);
               
                s = Path.Combine(txtBackupFolder.Text, s);
                s = Framework.FileSystem.GetUniqueFileName(s);
                return Path.GetFileName(s);
            } catch {
            }
            return dbName;
        }

        /// <summary>
        /// Label for the backup or restore in progress; empty while none runs.
        /// </summary>
        private string dbOperation = string.Empty;

        private void RestoreDatabase(String fileName) {
            // file has not been validated yet
            app.Documents.CloseAllDocuments();
            if (app.Documents.DocumentCount > 0) {
                return;
            }
            String dbName;

            using (SqlConnection con = new SqlConnection(Settings.Default.ConnectionString)) {
                con.Open();
                dbName = con.Database;
                // The connection moves to master so that it is not itself a session on the
                // database being replaced.
                con.ChangeDatabase("master");

                Server server = new Server(new ServerConnection(con));

                BackupDeviceItem bdi = new BackupDeviceItem(fileName, DeviceType.File);
                Restore rts = new Restore();

                rts.Devices.Add(bdi);
                // ReplaceDatabase overwrites the existing database; NoRecovery = false leaves it
                // usable right after the restore.
                rts.NoRecovery = false;
                rts.ReplaceDatabase = true;
                
                rts.Database = dbName;

                // Ends the remaining sessions on the target database.
                server.KillAllProcesses(rts.Database);

                try {
                    dbOperation = "Wiederherstellen der Datenbank ...";
                    app.ShowStatus(dbOperation, 0.01);
                    rts.PercentComplete += new PercentCompleteEventHandler(bkp_PercentComplete);
                    rts.SqlRestore(server);                                                     
                } finally {
                    rts.PercentComplete -= new PercentCompleteEventHandler(bkp_PercentComplete);
                    app.ClearStatus();
                    dbOperation = string.Empty;
                }
                // Runs only if SqlRestore did not throw; a failure passes to btnRestore_Click
                // instead.
                this.CheckDBVersion();
            }
        }

        /// <summary>
        /// Pooling is turned off so the check opens a new physical connection instead of reusing a
        /// pooled one whose session may have been ended by KillAllProcesses. Errors from
        /// GetDBVersion are swallowed; CheckDbConnection is called either way, with this form as
        /// owner.
        /// </summary>
        private void CheckDBVersion() {
            var b = new SqlConnectionStringBuilder(Settings.Default.ConnectionString);
            b.Pooling = false;
            var conStr = b.ConnectionString;
            try {
                MellerenApplication.Current.GetDBVersion(conStr);
            }
            catch {
            }            
            MellerenApplication.Current.CheckDbConnection(conStr,  this);
        }

        /// <summary>
        /// Shared by backup and restore; SMO reports whole percents, converted to a fraction, for
        /// example 50 becomes 0.5.
        /// </summary>
        private void bkp_PercentComplete(object sender, PercentCompleteEventArgs e) {
            app.ShowStatus(dbOperation, e.Percent / 100.0d);
        }

        /// <summary>
        /// Exceptions from File.Delete reach btnDeletedBackup_Click, and then the grid is not
        /// refreshed.
        /// </summary>
        private void DeleteBackup(String fileName) {
            File.Delete(fileName);
            PopulateBackupFiles();
        }
      
        /// <summary>
        /// Builds the target path from the folder and the name box, checks it, asks before
        /// overwriting, then backs up; any exception is shown as an error with its full text.
        /// </summary>
        private void btnBackup_Click(object sender, EventArgs e) {
            try {

                // append default backup file extension
                if (!txtBckFileName.Text.EndsWith(".bak", StringComparison.InvariantCultureIgnoreCase)) {
                    txtBckFileName.Text += ".bak";
                }               
                
                string fileName = Path.Combine(txtBackupFolder.Text, txtBckFileName.Text);

                // Both a valid combined path and an existing folder are needed; the folder is
                // never created here.
                if (!Framework.FileSystem.IsValidPath(fileName) || !Directory.Exists(txtBackupFolder.Text)) {

                    MellerenApplication.ShowWarning(StringResources.MsgInvalidBackupFileName, HelpId.NoHelpAvailiable, this);
                    return;
                }
                // overwrite existing file?
                if (File.Exists(fileName)) {
                    if (MellerenApplication.ShowYesNoQuestion(StringResources.MsgPromptOverwriteBackup, HelpId.NoHelpAvailiable) != DialogResult.Yes) {
                        return;
                    }
                }                
                this.BackupDatabase(fileName);
            }
            catch (Exception error) {                
                MellerenApplication.ShowError(String.Format(StringResources.MsgErrorDbBackup, error.ToString()), HelpId.NoHelpAvailiable, this);
            }
        }

        private void btnRestore_Click(object sender, EventArgs e) {
            // Only a data record can be restored; a null row or any other row type does nothing.
            var row = gridBackupFiles.GetRow();
            
            if (row == null || row.RowType != Janus.Windows.GridEX.RowType.Record) {
                return;
            }
            try {
                // The full path comes from the ColFullName cell filled by PopulateBackupFiles.
                this.RestoreDatabase((String)row.Cells["ColFullName"].Value);              
            } catch (Exception error) {   
                MellerenApplication.ShowError(String.Format(StringResources.MsgErrorDbRestore, error.ToString()), HelpId.NoHelpAvailiable, this);
            }
        }

        private void btnDeletedBackup_Click(object sender, EventArgs e) {
            var row = gridBackupFiles.GetRow();

            if (row == null || row.RowType != Janus.Windows.GridEX.RowType.Record) {
                return;
            }
            try {
                // Deletion needs an explicit Yes; any other answer leaves the file in place.
                if (MellerenApplication.ShowYesNoQuestion(StringResources.MsgPromptDelBackup, HelpId.NoHelpAvailiable) != DialogResult.Yes) {
                    return;
                }
                DeleteBackup((String)row.Cells["ColFullName"].Value);
            } catch (Exception error) {
                MellerenApplication.ShowError(String.Format(StringResources.MsgErrorDelBackup, error.ToString()), HelpId.NoHelpAvailiable, this);
            }
        }        

        /// <summary>
        /// Starts Windows Explorer with the folder text as its argument; start failures are
        /// reported as an exception message.
        /// </summary>
        private void OpenBackupDirInExplorer() {
            try {
                Process p = new Process();
                ProcessStartInfo startInfo = new ProcessStartInfo("explorer", txtBackupFolder.Text);
                p.StartInfo = startInfo;
                p.Start();
            }
            catch (Exception error) {
                MellerenApplication.ShowException("Fehler beim Öffenen des Dateiexplorers!", error);
            }
        }

        private void txtBackupFolder_ButtonClick(object sender, EventArgs e) {
            // The current text is used as the dialog's start folder only when it is a valid path.
            if (Framework.FileSystem.IsValidPath(txtBackupFolder.Text)) {
                fbDialog.SelectedPath = txtBackupFolder.Text;
            }
            if (fbDialog.ShowDialog(this) == DialogResult.OK) {
                // Choosing a folder here refreshes the grid; it is not saved to the settings.
                txtBackupFolder.Text = fbDialog.SelectedPath;                
                PopulateBackupFiles();
            }
        }

        /// <summary>
        /// The folder is stored in the settings only when it exists, but the grid is rebuilt in
        /// every case.
        /// </summary>
        private void txtBackupFolder_Validated(object sender, EventArgs e) {
            if(Directory.Exists(txtBackupFolder.Text)) {
                Settings.Default.DbBackupPath = txtBackupFolder.Text;
            }
            PopulateBackupFiles();
        }

        private void btnExplorer_Click(object sender, EventArgs e) {
            OpenBackupDirInExplorer();
        }

        #endregion

        #endregion

        #region dialog commands

        private void btnCancel_Click(object sender, EventArgs e) {
            // The form is closed without any further checks.
            Close();
        }
        #endregion
        #region clean up

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing){            
            if (disposing && (components != null)){
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }    
}
