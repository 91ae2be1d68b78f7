/*
 * Drives a WinForms setup tool that creates a SQL Server database for the melleRen application
 * from scripts embedded as assembly resources. At startup the form fills its drop-downs and
 * default values, and it routes Trace output into the output box. Server fields are turned into a
 * connection string to the master database, which "Verbindung testen" uses to open a connection.
 * "Datenbank anlegen" first validates every tab and asks for confirmation. It then runs the
 * database, table and optional login scripts in that order on one connection, splitting each at GO
 * lines. Validating handlers record messages in the shared ErrorProvider, and the validation
 * methods collect those messages per tab before any action runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.Windows.Forms;
using System.ServiceProcess;
using Diag = System.Diagnostics.Trace;

namespace Melleren.ServerUtil
{
	#region class MainForm

	public partial class MainForm : Form
	{
		#region class MyLister

		/// <summary>
		/// Forwards each Trace write to the form's output box, so diagnostic messages appear next
		/// to the tool's own output.
		/// </summary>
		private class MyListener : System.Diagnostics.TraceListener
		{
			private MainForm frm;

			public MyListener(MainForm frm)
			{
				this.frm = frm;
			}

			public override void Write(string message)
			{
				// The message goes in as the format string of MainForm.Write, with no arguments.
				frm.Write(message);
			}

			public override void WriteLine(string message)
			{
				frm.WriteLine(message);
			}
		}

		#endregion
		#region ctor

		public MainForm()
		{
			InitializeComponent();
			// Must run after InitializeComponent, because it fills controls and sets ErrorProvider
			// padding on controls that are only created there.
			InitControls();
	
			// Added after the controls exist, so the first Trace write already has an output box
			// to land in.
			Diag.Listeners.Add(new MyListener(this));
		}

		private void InitControls()
		{
			this.Text += " " + Application.ProductVersion;
			PopulateAuthModes();
			PopulateDbCompatibilityLevels();
			PopulateServerNames();

			// user input hints
			error.SetIconPadding(cboServerName, -32);
			// A negative padding draws the error icon over the right edge of the control instead
			// of beside it; the server combo box gets twice the shift of the text boxes.
			error.SetIconPadding(txtUser, -16);
			error.SetIconPadding(txtPwd, -16);
			error.SetIconPadding(txtDBName, -16);
			error.SetIconPadding(txtDBFilePath, -16);
			error.SetIconPadding(txtDbUser, -16);
			error.SetIconPadding(txtDbPwd, -16);
			
			// default install information
			chkCreateLogin.Checked = true;
			txtDBName.Text = DefDbName;
			txtDBFilePath.Text = Path.Combine(Environment.GetFolderPath(
				Environment.SpecialFolder.CommonApplicationData),
				@"melleRen GmbH\melleRen Database");
			if (!Directory.Exists(txtDBFilePath.Text))
			{
				try
				{
					// A failure here is swallowed, so the default path stays in the text box even
					// when the folder could not be made; the database server itself creates the
					// files later.
					Directory.CreateDirectory(txtDBFilePath.Text);
				}
				catch
				{
					// ignore
				}
			}
			
			// default login information
			txtDbUser.Text = DefDbUser;
			txtDbPwd.Text = DefDbPwd;
		}

		#endregion
		#region private 

		/// <summary>
		/// These two strings are both the display items of cboAuthMode and the values that
		/// BuildConnectionString and the validators compare against, so changing one changes
		/// behaviour.
		/// </summary>
		private const string AuthWindows = "Windows Authentifizierung";
		private const string AuthSqlServer = "SQL Server Authentifizierung";
		/// <summary>
		/// CreateDatabase maps only this exact item to level 90; any other selection, including
		/// none, yields 100.
		/// </summary>
		private const string DbCmtpLevel90 = "90 - Sql Server 2005";
		private const string DbCmtpLevel100 = "100 - Sql Server 2008";
		
		private const string DefDbName = "melleren";
		private const string DefDbUser = "melleren";
		private const string DefDbPwd  ="melleren";

		private const string DefaultInstanceName = "MSSQLSERVER";

		private void PopulateAuthModes()
		{
			cboAuthMode.Items.Clear();
			cboAuthMode.Items.Add(AuthWindows);
			cboAuthMode.Items.Add(AuthSqlServer);
			// Setting the selection raises cboAuthMode_SelectedValueChanged, so the credentials
			// group starts disabled under Windows authentication.
			cboAuthMode.SelectedItem = AuthWindows;
		}

		private void PopulateDbCompatibilityLevels()
		{
			cboDbCompLevel.Items.Clear();
			cboDbCompLevel.Items.Add(DbCmtpLevel90);
			cboDbCompLevel.Items.Add(DbCmtpLevel100);
			cboDbCompLevel.SelectedItem = DbCmtpLevel100;
		}

		// Populate the server combo box with the SQL Server instances
		// registered on the local machine.

		private void PopulateServerNames()
		{
			cboServerName.Items.Clear();
			cboServerName.ResetText();

			try
			{
				Cursor = Cursors.WaitCursor;

				// name of the local machine
				String server = Environment.MachineName;

				// look for the name of the registry key that contains the names of MSSQL Server installances 
				RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Microsoft SQL Server\\Instance Names\\SQL", false);

				// With no such key, the list stays empty and the cleared text leaves the server
				// name blank for the user to type.
				if (rk != null)
				{
					// enter each installance name into the combo box
					foreach (String instName in rk.GetValueNames())
					{
						// The default instance is reached by the bare machine name, and named
						// instances use machine\instance. For example, with machine HOST and
						// values MSSQLSERVER and SQLEXPRESS, the list gets HOST and
						// HOST\SQLEXPRESS.
						if (string.Equals(instName, DefaultInstanceName, StringComparison.OrdinalIgnoreCase))
						{
							cboServerName.Items.Add(server);
						}
						else
						{
							cboServerName.Items.Add(server + @"\" + instName);
						}
					}
				}

				if( cboServerName.Items.Count > 0 ) {
					cboServerName.SelectedIndex = 0;
				}

				Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;
				ShowException("Ermitteln der verfügbaten SQL-Server.", ex);
			}
		}

		private void CheckServerConnection()
		{
			try
			{
				Cursor = Cursors.WaitCursor;

				ClearOutput();

				// Built from the current field values on each call, so edits made since the last
				// test take effect.
				String conStr = BuildConnectionString();
				Write("Verbindung zum Server wird aufgebaut... ");

				using (SqlConnection connection = new SqlConnection(conStr))
				{
					connection.Open();
					WriteLine("OK");
					// ServerVersion is read while the connection is still open inside the using
					// block.
					WriteLine("Server Version = {0}", connection.ServerVersion);
				}

				Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;

				WriteLine("Fehler!");
				WriteLine(ex.Message);
			}
		}

		private void CreateDatabase()
		{
			try
			{
				string dbName = txtDBName.Text.Trim();
				string mdfFile = Path.Combine(txtDBFilePath.Text, dbName + ".mdf");
				string ldfFile = Path.Combine(txtDBFilePath.Text, dbName + ".ldf");
				string user = txtDbUser.Text.Trim();
				string pwd = txtDbPwd.Text.Trim();
				// determine compatibility level
				int dbCompLevel = (string)cboDbCompLevel.SelectedItem == DbCmtpLevel90 ? 90 : 100;

				if (!PromptCreateDatabase(dbName, mdfFile, ldfFile, user, pwd))
				{
					return;
				}
				
				Cursor = Cursors.WaitCursor;

				ClearOutput();

				// build connection string for connecting to master db with DBA credentials
				String conStr = BuildConnectionString();

				using (SqlConnection connection = new SqlConnection(conStr))
				{
					// Attached before Open so that PRINT and other informational messages from
					// every script reach the output box; if a script throws, the using block still
					// disposes the connection.
					connection.InfoMessage += new SqlInfoMessageEventHandler(connection_InfoMessage);
					connection.Open();

					// create database files
					CreateDatabase(connection, dbName, mdfFile, ldfFile, dbCompLevel);

					// create tables
					CreateTables(connection);

					// create login and grant permissions to database 
					if (chkCreateLogin.Checked) {
						CreateLogin(connection, dbName, user, pwd);
					}

					connection.InfoMessage -= new SqlInfoMessageEventHandler(connection_InfoMessage);
				}

				Cursor = Cursors.Default;

				WriteLine("Die Datenbank wurde erfolgreich angelegt!");
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;

				WriteLine("Fehler!");
				WriteLine(ex.Message);
			}
		}

		private bool PromptCreateDatabase(string dbName, string mdfFile, string ldfFile, string user, string pwd)
		{
			string msg =
				"Wenn sie den Vorgang fortsetzten wird eine neue Datenbank im SQL-Server angelegt.\r\n" +
				"Falls bereits eine Datenbank mit dieser Bezeichnung existiert wird diese vorher gelöscht. " +
				"Eventuelle vorhandene Datenbank-Dateien werden ebenfalls überschrieben.\r\n\r\n" +
				"Datenbank: {0}\r\n" +
				"Datenbank-Dateien:\r\n" +
				"{1}\r\n" +
				"{2}\r\n\r\n" +
				"Dieser Vorgang kann nicht rückgängig gemacht werden. Möchten Sie die Datenbank jetzt anlegen?";
			
			msg = string.Format(msg, dbName, mdfFile, ldfFile);

			// The default button is No (Button2), so pressing Enter cancels; only an explicit Yes
			// returns true.
			return MessageBox.Show(this, msg, "Datenbank anlegen?",
				MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
		}

		private void connection_InfoMessage(object sender, SqlInfoMessageEventArgs e)
		{
			WriteLine("{0}", e.Message);
		}

		private void CreateTables(SqlConnection connection)
		{
			ExecuteSql(connection, GetCreateTablesScript());
		}

		internal string GetCreateTablesScript()
		{
			string script = GetScript("CreateTables.sql");
			// Takes the name from the text box, trimmed, which is the same value CreateDatabase
			// passed as dbName.
			script = script.Replace("$(DatabaseName)", txtDBName.Text.Trim());

			return script;
		}

		private void CreateDatabase(SqlConnection connection, string dbName, string mdfFile, string ldfFile, int dbCompLevel)
		{
			ExecuteSql(connection, GetCreateDatabaseScript(dbName, mdfFile, ldfFile, dbCompLevel));
		}

		internal string GetCreateDatabaseScript(string dbName, string mdfFile, string ldfFile, int dbCompLevel)
		{
			string script = GetScript("CreateDatabase.sql");
			// Each $(…) placeholder is replaced textually everywhere it appears; the paths are
			// full file names built from the chosen folder plus name.mdf or name.ldf.
			script = script.Replace("$(DatabaseName)", dbName);
			script = script.Replace("$(DefaultDataPath)", mdfFile);
			script = script.Replace("$(DefaultLogPath)", ldfFile);
			script = script.Replace("$(DbCompatibilityLevel)", dbCompLevel.ToString());

			return script;
		}

		private void CreateLogin(SqlConnection connection, string dbName, string user, string pwd)
		{
			ExecuteSql(connection, GetCreateLoginScript(dbName, user, pwd));
		}

		internal string GetCreateLoginScript(string dbName, string user, string pwd)
		{
			string script = GetScript("CreateLogin.sql");
			script = script.Replace("$(DatabaseName)", dbName);
			script = script.Replace("$(DatabaseUser)", user);
			// Single quotes in the password are doubled as inside a T-SQL string literal, so O'k
			// becomes O''k; the user name is inserted unchanged.
			script = script.Replace("$(DatabasePwd)", pwd.Replace("'", "''"));

			return script;
		}

		private void SelectDbPath()
		{
			string folder = txtDBFilePath.Text.Trim();

			folderBrowserDialog.Description = 
				"Pfad für Datenbankdateien auswählen.";
			folderBrowserDialog.ShowNewFolderButton = 
				true;

			// A folder that does not exist is not pre-selected; the dialog then opens at its
			// MyComputer root.
			if( Directory.Exists(folder) ) { 
				folderBrowserDialog.SelectedPath = folder;
			} else {
				folderBrowserDialog.SelectedPath = null;
			}

			if( folderBrowserDialog.ShowDialog() == DialogResult.OK ) {
				txtDBFilePath.Text = folderBrowserDialog.SelectedPath;
			}
		}

		#endregion
		#region utility 

		private void ExecuteSql(SqlConnection sqlCon, string script)
		{
			string[] batches; 
			SqlCommand cmd;

			// Every batch runs on one reused command, in script order; an exception in any batch
			// stops the rest and propagates to CreateDatabase's handler.
			batches = SplitBatches(script);
			cmd = sqlCon.CreateCommand();
			cmd.Connection = sqlCon;
			
			foreach(string scriptItem in batches )
			{
				// Skips the empty pieces that Split produces, for example when the script begins
				// with GO.
				if (scriptItem.Length > 0) {
					cmd.CommandText = scriptItem;
					cmd.CommandType = System.Data.CommandType.Text;
					cmd.ExecuteNonQuery();
				}
			}
		}

		internal static string[] SplitBatches(string script)
		{
			Regex r;

			// Multiline makes ^ match at every line start, so any line beginning with GO in any
			// case splits the script and the GO itself is dropped. For example "A\nGO\nB" gives
			// "A\n" and "\nB".
			r = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
			return r.Split(script);
		}

		private void ExecuteDrop(SqlConnection sqlCon)
		{
			if (sqlCon.State != System.Data.ConnectionState.Closed)
			{
				sqlCon.Close();
			}

			sqlCon.Open();

			SqlCommand cmd = sqlCon.CreateCommand();
			cmd.Connection = sqlCon;
			cmd.CommandText = GetScript("uninstall.txt");
			cmd.CommandType = System.Data.CommandType.Text;
			cmd.ExecuteNonQuery();

			sqlCon.Close();
		}

		private string GetScript(string name)
		{
			// Resource names carry the namespace prefix, so CreateTables.sql is looked up as
			// Melleren.ServerUtil.CreateTables.sql.
			string fullName = "Melleren.ServerUtil." + name;

			using ( StreamReader t = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(fullName)) )
			{
				return t.ReadToEnd();
			}
		}

		private string BuildConnectionString()
		{
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
			// Uses the combo box text, so a typed name works as well as a listed one; the SQL
			// credentials are used untrimmed.
			builder.DataSource = cboServerName.Text;
			builder.InitialCatalog = "master";

			if (object.Equals(AuthWindows, cboAuthMode.SelectedItem)) 
			{
				builder.IntegratedSecurity = true;
			}
			else 
			{
				builder.UserID = txtUser.Text;
				builder.Password = txtPwd.Text;
			}

			return builder.ConnectionString;
		}

		private void ClearOutput()
		{
			txtOutput.Text = string.Empty;
		}

		private void Write(string fmt, params object[] args)
		{
			txtOutput.AppendText(string.Format(fmt, args));
			// Refresh repaints at once because the database work runs on the UI thread, where
			// output would otherwise appear only after it finishes.
			txtOutput.Refresh();
		}

		private void WriteLine(string fmt, params object[] args)
		{
			Write(fmt, args);
			Write(Environment.NewLine);
		}

		private void ShowException(string title, Exception ex)
		{
			WriteLine("F: {0} ->", title);
			WriteLine("{0}", ex.Message);
		}

		private void ShowWarning(string msg, string caption)
		{
			MessageBox.Show(this, msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		#endregion
		#region event handler

		private void btnQueryServer_Click(object sender, EventArgs e)
		{
			try
			{
				PopulateServerNames();
			}
			catch (Exception ex)
			{
				ShowException("Aktualisieren der Liste mit Datenbankservern.", ex);
			}
		}

		private void btnCheckServer_Click(object sender, EventArgs e)
		{
			if (ValidateServerPage())
			{		
				CheckServerConnection();
			}
		}

		private void btnDBFilePath_Click(object sender, EventArgs e)
		{
			try
			{
				SelectDbPath();
			}
			catch (Exception ex)
			{
				ShowException("Pfad für Datzenbankdateien auswählen.", ex);
			}
		}

		private void btnCreate_Click(object sender, EventArgs e)
		{
			if (ValidateAll())
			{				
				CreateDatabase();
			}
		}

		private void cboAuthMode_SelectedValueChanged(object sender, EventArgs e)
		{
			// Only SQL Server authentication needs the administrator name and password, so the
			// group is disabled otherwise.
			grpCredentials.Enabled = AuthSqlServer.Equals(cboAuthMode.SelectedItem);			
		}

		private void chkCreateLogin_CheckedChanged(object sender, EventArgs e)
		{
			grpDbLogin.Enabled = chkCreateLogin.Checked;
		}

		#endregion
		#region validation

		private bool ValidateAll()
		{
			// Runs every Validating handler on the form; those handlers only set ErrorProvider
			// messages and never cancel, so the errors are then read back from the provider.
			ValidateChildren();

			StringBuilder sb = new StringBuilder();
			sb.AppendLine("Fehler in Eingaben!");

			TabPage firstErrorTab = null;
			List<string> pageErrors;

			foreach (TabPage page in this.tabStrip.TabPages)
			{
				pageErrors = GetPageErrors(page);
				if (pageErrors.Count > 0)
				{
					if (firstErrorTab == null)
					{
						firstErrorTab = page;
					}
					foreach (string error in pageErrors)
					{
						sb.AppendLine(error);
					}
				}
			}

			if (firstErrorTab != null)
			{
				// Switches to the first tab, in tab order, that has any message, while the warning
				// lists the messages from all tabs.
				tabStrip.SelectedTab = firstErrorTab;
				ShowWarning(sb.ToString(), "Eigabeüberprüfung");
				return false;
			}

			return true;
		}

		private bool ValidateServerPage()
		{
			// Validates the whole form, but only messages from the server tab are reported, so
			// install-tab errors do not block the connection test.
			ValidateChildren();

			StringBuilder sb = new StringBuilder();
			sb.AppendLine("Fehler in Eingaben!");

			List<string> pageErrors = GetPageErrors(tabServer);
			if (pageErrors.Count > 0)
			{
				foreach (string error in pageErrors)
				{
					sb.AppendLine(error);
				}
				ShowWarning(sb.ToString(), "Eigabeüberprüfung");
				return false;
			}

			return true;
		}

		private List<string> GetPageErrors(TabPage page)
		{
			List<string> errors = new List<string>();
			AddErrors(errors, page);
			return errors;
		}

		private void AddErrors(List<string> list, Control ctl)
		{
			foreach (Control child in ctl.Controls)
			{
				// Mono's ErrorProvider adds its icon windows to this same collection, and asking
				// one of them for its error adds yet another window, without end.
				if (child.GetType().DeclaringType == typeof(ErrorProvider)) {
					continue;
				}
				string msg = error.GetError(child);
				if (!string.IsNullOrEmpty(msg)) { 
					list.Add(msg);
				}
				if (child.Controls.Count > 0)
				{
					// Recurses so that fields inside group boxes, such as txtUser in
					// grpCredentials, are included.
					AddErrors(list, child);
				}
			}
		}

		private void cboServerName_Validating(object sender, CancelEventArgs e)
		{
			// Each handler clears its message first, so a corrected field stops being reported on
			// the next validation.
			error.SetError(cboServerName, null);
			if (cboServerName.Text.Trim().Length == 0)
			{
				error.SetError(cboServerName, "Es muss ein Servername eingegeben bzw. ausgewählt werden!");
			}
		}

		private void txtUser_Validating(object sender, CancelEventArgs e)
		{
			error.SetError(txtUser, null);
			// The user name is required only under SQL Server authentication; with Windows
			// authentication the field is left without a message.
			if (object.Equals(AuthSqlServer, cboAuthMode.SelectedItem)) {
				if (txtUser.Text.Trim().Length == 0)
				{
					error.SetError(txtUser, "Wenn 'SQL-Server Authentifizierung' verwendet wird muss der Benutzername angegeben werden!");
				}
			}
		}

		private void txtDBName_Validating(object sender, CancelEventArgs e)
		{
			error.SetError(txtDBName, null);
			if (txtDBName.Text.Trim().Length == 0)
			{
				error.SetError(txtDBName, "Es muss ein Datenbankname angegeben werden! Der Standardname ist 'melleren'.");
			}
		}

		private void txtDBFilePath_Validating(object sender, CancelEventArgs e)
		{
			error.SetError(txtDBFilePath, null);
			if (txtDBFilePath.Text.Trim().Length == 0)
			{
				error.SetError(txtDBFilePath, "Es muss ein Verzeichnis für die Datenbankdateien angegeben werden!");
			}
		}

		private void txtDbUser_Validating(object sender, CancelEventArgs e)
		{
			error.SetError(txtDbUser, null);
			// Login fields are checked only when a login will be created, matching the condition
			// under which CreateDatabase runs CreateLogin.
			if (chkCreateLogin.Checked)
			{
				if (txtDbUser.Text.Trim().Length == 0)
				{
					error.SetError(txtDbUser, "Wenn 'SQL-Server Authentifizierung' verwendet wird muss ein Datenbankbenutzer ('melleren') angegeben werden!");
				}
			}
		}

		private void txtDbPwd_Validating(object sender, CancelEventArgs e)
		{
			error.SetError(txtDbPwd, null);
			if (chkCreateLogin.Checked)
			{
				if (txtDbPwd.Text.Trim().Length == 0)
				{
					error.SetError(txtDbPwd, "Wenn 'SQL-Server Authentifizierung' verwendet wird muss ein Kennwort ('melleren') angegeben werden!");
				}
			}
		}

		#endregion
	}

	#endregion
}
