namespace Melleren.ServerUtil
{
	using System.Windows.Forms;

	public partial class MainForm : Form
	{
		private System.Windows.Forms.StatusStrip statusStrip1;

		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.TextBox txtOutput;

		private System.Windows.Forms.TabControl tabStrip;
		private System.Windows.Forms.TabPage tabServer;
		private System.Windows.Forms.ComboBox cboServerName;
		private System.Windows.Forms.Label lblServerName;
		private System.Windows.Forms.Button btnCheckServer;

		private System.Windows.Forms.TabPage tabInstall;
		private System.Windows.Forms.ComboBox cboAuthMode;
		private System.Windows.Forms.Label lblAuthMode;
		private System.Windows.Forms.TextBox txtPwd;
		private System.Windows.Forms.Label lblPwd;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.Button btnQueryServer;

		private System.Windows.Forms.GroupBox grpCredentials;

		private System.Windows.Forms.Button btnCreate;
		private System.Windows.Forms.Label lblDBName;
		private System.Windows.Forms.TextBox txtDBName;
		private System.Windows.Forms.Button btnDBFilePath;
		private System.Windows.Forms.Label lblDBFilePath;
		private System.Windows.Forms.TextBox txtDBFilePath;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.CheckBox chkCreateLogin;
		
		private System.Windows.Forms.GroupBox grpDbLogin;
		private System.Windows.Forms.TextBox txtDbPwd;
		private System.Windows.Forms.TextBox txtDbUser;
		private System.Windows.Forms.Label lblDbPwd;
		private System.Windows.Forms.Label lblDbUser;
		private System.Windows.Forms.ErrorProvider error;
		private System.Windows.Forms.ToolTip toolTip;
		private System.ComponentModel.IContainer components;
		private TabPage tabOptions;
		private ComboBox cboDbCompLevel;
		private Label lblDbCompLevel;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.tabStrip = new System.Windows.Forms.TabControl();
			this.tabServer = new System.Windows.Forms.TabPage();
			this.btnQueryServer = new System.Windows.Forms.Button();
			this.grpCredentials = new System.Windows.Forms.GroupBox();
			this.txtPwd = new System.Windows.Forms.TextBox();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.lblPwd = new System.Windows.Forms.Label();
			this.lblUser = new System.Windows.Forms.Label();
			this.cboAuthMode = new System.Windows.Forms.ComboBox();
			this.lblAuthMode = new System.Windows.Forms.Label();
			this.btnCheckServer = new System.Windows.Forms.Button();
			this.lblServerName = new System.Windows.Forms.Label();
			this.cboServerName = new System.Windows.Forms.ComboBox();
			this.tabInstall = new System.Windows.Forms.TabPage();
			this.chkCreateLogin = new System.Windows.Forms.CheckBox();
			this.grpDbLogin = new System.Windows.Forms.GroupBox();
			this.txtDbPwd = new System.Windows.Forms.TextBox();
			this.txtDbUser = new System.Windows.Forms.TextBox();
			this.lblDbPwd = new System.Windows.Forms.Label();
			this.lblDbUser = new System.Windows.Forms.Label();
			this.btnDBFilePath = new System.Windows.Forms.Button();
			this.lblDBFilePath = new System.Windows.Forms.Label();
			this.txtDBFilePath = new System.Windows.Forms.TextBox();
			this.btnCreate = new System.Windows.Forms.Button();
			this.lblDBName = new System.Windows.Forms.Label();
			this.txtDBName = new System.Windows.Forms.TextBox();
			this.txtOutput = new System.Windows.Forms.TextBox();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.error = new System.Windows.Forms.ErrorProvider(this.components);
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.tabOptions = new System.Windows.Forms.TabPage();
			this.cboDbCompLevel = new System.Windows.Forms.ComboBox();
			this.lblDbCompLevel = new System.Windows.Forms.Label();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.tabStrip.SuspendLayout();
			this.tabServer.SuspendLayout();
			this.grpCredentials.SuspendLayout();
			this.tabInstall.SuspendLayout();
			this.grpDbLogin.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.tabOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusStrip1
			// 
			this.statusStrip1.Location = new System.Drawing.Point(0, 355);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(459, 22);
			this.statusStrip1.TabIndex = 0;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Location = new System.Drawing.Point(0, 0);
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.tabStrip);
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.Controls.Add(this.txtOutput);
			this.splitContainer.Size = new System.Drawing.Size(459, 355);
			this.splitContainer.SplitterDistance = 225;
			this.splitContainer.TabIndex = 1;
			// 
			// tabStrip
			// 
			this.tabStrip.Controls.Add(this.tabServer);
			this.tabStrip.Controls.Add(this.tabInstall);
			this.tabStrip.Controls.Add(this.tabOptions);
			this.tabStrip.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabStrip.Location = new System.Drawing.Point(0, 0);
			this.tabStrip.Name = "tabStrip";
			this.tabStrip.SelectedIndex = 0;
			this.tabStrip.Size = new System.Drawing.Size(459, 225);
			this.tabStrip.TabIndex = 0;
			// 
			// tabServer
			// 
			this.tabServer.Controls.Add(this.btnQueryServer);
			this.tabServer.Controls.Add(this.grpCredentials);
			this.tabServer.Controls.Add(this.cboAuthMode);
			this.tabServer.Controls.Add(this.lblAuthMode);
			this.tabServer.Controls.Add(this.btnCheckServer);
			this.tabServer.Controls.Add(this.lblServerName);
			this.tabServer.Controls.Add(this.cboServerName);
			this.tabServer.Location = new System.Drawing.Point(4, 22);
			this.tabServer.Name = "tabServer";
			this.tabServer.Padding = new System.Windows.Forms.Padding(3);
			this.tabServer.Size = new System.Drawing.Size(451, 199);
			this.tabServer.TabIndex = 0;
			this.tabServer.Text = "Datenbakserver";
			this.tabServer.UseVisualStyleBackColor = true;
			// 
			// btnQueryServer
			// 
			this.btnQueryServer.Image = global::Melleren.ServerUtil.Properties.Resources.arrow_refresh;
			this.btnQueryServer.Location = new System.Drawing.Point(418, 6);
			this.btnQueryServer.Name = "btnQueryServer";
			this.btnQueryServer.Size = new System.Drawing.Size(29, 23);
			this.btnQueryServer.TabIndex = 2;
			this.toolTip.SetToolTip(this.btnQueryServer, "Liste mit Servern aktualisieren");
			this.btnQueryServer.UseVisualStyleBackColor = true;
			this.btnQueryServer.Click += new System.EventHandler(this.btnQueryServer_Click);
			// 
			// grpCredentials
			// 
			this.grpCredentials.Controls.Add(this.txtPwd);
			this.grpCredentials.Controls.Add(this.txtUser);
			this.grpCredentials.Controls.Add(this.lblPwd);
			this.grpCredentials.Controls.Add(this.lblUser);
			this.grpCredentials.Location = new System.Drawing.Point(106, 62);
			this.grpCredentials.Name = "grpCredentials";
			this.grpCredentials.Size = new System.Drawing.Size(306, 81);
			this.grpCredentials.TabIndex = 5;
			this.grpCredentials.TabStop = false;
			this.grpCredentials.Text = "Anmeldeinformationen (Datenbankadministrator)";
			// 
			// txtPwd
			// 
			this.txtPwd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtPwd.Location = new System.Drawing.Point(68, 45);
			this.txtPwd.Name = "txtPwd";
			this.txtPwd.PasswordChar = '*';
			this.txtPwd.Size = new System.Drawing.Size(225, 20);
			this.txtPwd.TabIndex = 3;
			// 
			// txtUser
			// 
			this.txtUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtUser.Location = new System.Drawing.Point(68, 19);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(225, 20);
			this.txtUser.TabIndex = 1;
			this.txtUser.Validating += new System.ComponentModel.CancelEventHandler(this.txtUser_Validating);
			// 
			// lblPwd
			// 
			this.lblPwd.AutoSize = true;
			this.lblPwd.Location = new System.Drawing.Point(10, 48);
			this.lblPwd.Name = "lblPwd";
			this.lblPwd.Size = new System.Drawing.Size(55, 13);
			this.lblPwd.TabIndex = 2;
			this.lblPwd.Text = "Kennwort:";
			this.toolTip.SetToolTip(this.lblPwd, "Kennwort des Datenbankadministrators");
			// 
			// lblUser
			// 
			this.lblUser.AutoSize = true;
			this.lblUser.Location = new System.Drawing.Point(10, 22);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(52, 13);
			this.lblUser.TabIndex = 0;
			this.lblUser.Text = "Benutzer:";
			this.toolTip.SetToolTip(this.lblUser, "Benutzername des Datenbankadministrators");
			// 
			// cboAuthMode
			// 
			this.cboAuthMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAuthMode.FormattingEnabled = true;
			this.cboAuthMode.Location = new System.Drawing.Point(106, 35);
			this.cboAuthMode.Name = "cboAuthMode";
			this.cboAuthMode.Size = new System.Drawing.Size(306, 21);
			this.cboAuthMode.TabIndex = 4;
			this.cboAuthMode.SelectedValueChanged += new System.EventHandler(this.cboAuthMode_SelectedValueChanged);
			// 
			// lblAuthMode
			// 
			this.lblAuthMode.AutoSize = true;
			this.lblAuthMode.Location = new System.Drawing.Point(8, 39);
			this.lblAuthMode.Name = "lblAuthMode";
			this.lblAuthMode.Size = new System.Drawing.Size(88, 13);
			this.lblAuthMode.TabIndex = 3;
			this.lblAuthMode.Text = "Authentifizierung:";
			this.toolTip.SetToolTip(this.lblAuthMode, "Art der Authentifizierung beim SQL-Server");
			// 
			// btnCheckServer
			// 
			this.btnCheckServer.Location = new System.Drawing.Point(279, 149);
			this.btnCheckServer.Name = "btnCheckServer";
			this.btnCheckServer.Size = new System.Drawing.Size(133, 23);
			this.btnCheckServer.TabIndex = 6;
			this.btnCheckServer.Text = "Verbindung testen...";
			this.btnCheckServer.UseVisualStyleBackColor = true;
			this.btnCheckServer.Click += new System.EventHandler(this.btnCheckServer_Click);
			// 
			// lblServerName
			// 
			this.lblServerName.AutoSize = true;
			this.lblServerName.Location = new System.Drawing.Point(8, 11);
			this.lblServerName.Name = "lblServerName";
			this.lblServerName.Size = new System.Drawing.Size(73, 13);
			this.lblServerName.TabIndex = 0;
			this.lblServerName.Text = "Servernamne:";
			this.toolTip.SetToolTip(this.lblServerName, "Name oder IP Adresse des Datenbankservers");
			// 
			// cboServerName
			// 
			this.cboServerName.FormattingEnabled = true;
			this.cboServerName.Location = new System.Drawing.Point(106, 8);
			this.cboServerName.Name = "cboServerName";
			this.cboServerName.Size = new System.Drawing.Size(306, 21);
			this.cboServerName.TabIndex = 1;
			this.cboServerName.Validating += new System.ComponentModel.CancelEventHandler(this.cboServerName_Validating);
			// 
			// tabInstall
			// 
			this.tabInstall.Controls.Add(this.chkCreateLogin);
			this.tabInstall.Controls.Add(this.grpDbLogin);
			this.tabInstall.Controls.Add(this.btnDBFilePath);
			this.tabInstall.Controls.Add(this.lblDBFilePath);
			this.tabInstall.Controls.Add(this.txtDBFilePath);
			this.tabInstall.Controls.Add(this.btnCreate);
			this.tabInstall.Controls.Add(this.lblDBName);
			this.tabInstall.Controls.Add(this.txtDBName);
			this.tabInstall.Location = new System.Drawing.Point(4, 22);
			this.tabInstall.Name = "tabInstall";
			this.tabInstall.Padding = new System.Windows.Forms.Padding(3);
			this.tabInstall.Size = new System.Drawing.Size(451, 199);
			this.tabInstall.TabIndex = 1;
			this.tabInstall.Text = "Installation";
			this.tabInstall.UseVisualStyleBackColor = true;
			// 
			// chkCreateLogin
			// 
			this.chkCreateLogin.AutoSize = true;
			this.chkCreateLogin.Location = new System.Drawing.Point(103, 58);
			this.chkCreateLogin.Name = "chkCreateLogin";
			this.chkCreateLogin.Size = new System.Drawing.Size(306, 17);
			this.chkCreateLogin.TabIndex = 5;
			this.chkCreateLogin.Text = "Datenbankbenutzer anlegen (SQL-Server Authentifizierung)";
			this.chkCreateLogin.UseVisualStyleBackColor = true;
			this.chkCreateLogin.CheckedChanged += new System.EventHandler(this.chkCreateLogin_CheckedChanged);
			// 
			// grpDbLogin
			// 
			this.grpDbLogin.Controls.Add(this.txtDbPwd);
			this.grpDbLogin.Controls.Add(this.txtDbUser);
			this.grpDbLogin.Controls.Add(this.lblDbPwd);
			this.grpDbLogin.Controls.Add(this.lblDbUser);
			this.grpDbLogin.Location = new System.Drawing.Point(103, 81);
			this.grpDbLogin.Name = "grpDbLogin";
			this.grpDbLogin.Size = new System.Drawing.Size(306, 81);
			this.grpDbLogin.TabIndex = 6;
			this.grpDbLogin.TabStop = false;
			this.grpDbLogin.Text = "Benutzer und Kennwort für melleRen Anwendung";
			// 
			// txtDbPwd
			// 
			this.txtDbPwd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDbPwd.Location = new System.Drawing.Point(68, 45);
			this.txtDbPwd.Name = "txtDbPwd";
			this.txtDbPwd.PasswordChar = '*';
			this.txtDbPwd.Size = new System.Drawing.Size(225, 20);
			this.txtDbPwd.TabIndex = 3;
			this.txtDbPwd.Validating += new System.ComponentModel.CancelEventHandler(this.txtDbPwd_Validating);
			// 
			// txtDbUser
			// 
			this.txtDbUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDbUser.Location = new System.Drawing.Point(68, 19);
			this.txtDbUser.Name = "txtDbUser";
			this.txtDbUser.Size = new System.Drawing.Size(225, 20);
			this.txtDbUser.TabIndex = 1;
			this.txtDbUser.Validating += new System.ComponentModel.CancelEventHandler(this.txtDbUser_Validating);
			// 
			// lblDbPwd
			// 
			this.lblDbPwd.AutoSize = true;
			this.lblDbPwd.Location = new System.Drawing.Point(10, 48);
			this.lblDbPwd.Name = "lblDbPwd";
			this.lblDbPwd.Size = new System.Drawing.Size(55, 13);
			this.lblDbPwd.TabIndex = 2;
			this.lblDbPwd.Text = "Kennwort:";
			// 
			// lblDbUser
			// 
			this.lblDbUser.AutoSize = true;
			this.lblDbUser.Location = new System.Drawing.Point(10, 22);
			this.lblDbUser.Name = "lblDbUser";
			this.lblDbUser.Size = new System.Drawing.Size(52, 13);
			this.lblDbUser.TabIndex = 0;
			this.lblDbUser.Text = "Benutzer:";
			// 
			// btnDBFilePath
			// 
			this.btnDBFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDBFilePath.Location = new System.Drawing.Point(415, 30);
			this.btnDBFilePath.Name = "btnDBFilePath";
			this.btnDBFilePath.Size = new System.Drawing.Size(28, 23);
			this.btnDBFilePath.TabIndex = 4;
			this.btnDBFilePath.Text = "...";
			this.toolTip.SetToolTip(this.btnDBFilePath, "Verzeichnis auswählen (wenn Setup am Datenbankserver ausgeführt wird)");
			this.btnDBFilePath.UseVisualStyleBackColor = true;
			this.btnDBFilePath.Click += new System.EventHandler(this.btnDBFilePath_Click);
			// 
			// lblDBFilePath
			// 
			this.lblDBFilePath.AutoSize = true;
			this.lblDBFilePath.Location = new System.Drawing.Point(7, 35);
			this.lblDBFilePath.Name = "lblDBFilePath";
			this.lblDBFilePath.Size = new System.Drawing.Size(64, 13);
			this.lblDBFilePath.TabIndex = 2;
			this.lblDBFilePath.Tag = "";
			this.lblDBFilePath.Text = "Verzeichnis:";
			this.toolTip.SetToolTip(this.lblDBFilePath, "Verzeichnis am Server in dem die Datenbankdateien erstellt werden");
			// 
			// txtDBFilePath
			// 
			this.txtDBFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDBFilePath.Location = new System.Drawing.Point(102, 32);
			this.txtDBFilePath.Name = "txtDBFilePath";
			this.txtDBFilePath.Size = new System.Drawing.Size(307, 20);
			this.txtDBFilePath.TabIndex = 3;
			this.txtDBFilePath.Validating += new System.ComponentModel.CancelEventHandler(this.txtDBFilePath_Validating);
			// 
			// btnCreate
			// 
			this.btnCreate.Location = new System.Drawing.Point(277, 168);
			this.btnCreate.Name = "btnCreate";
			this.btnCreate.Size = new System.Drawing.Size(132, 23);
			this.btnCreate.TabIndex = 7;
			this.btnCreate.Text = "Datenbank anlegen...";
			this.btnCreate.UseVisualStyleBackColor = true;
			this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
			// 
			// lblDBName
			// 
			this.lblDBName.AutoSize = true;
			this.lblDBName.Location = new System.Drawing.Point(7, 9);
			this.lblDBName.Name = "lblDBName";
			this.lblDBName.Size = new System.Drawing.Size(89, 13);
			this.lblDBName.TabIndex = 0;
			this.lblDBName.Text = "Datenbankname:";
			this.toolTip.SetToolTip(this.lblDBName, "Bezeichnung der Datenbank");
			// 
			// txtDBName
			// 
			this.txtDBName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDBName.Location = new System.Drawing.Point(102, 6);
			this.txtDBName.Name = "txtDBName";
			this.txtDBName.Size = new System.Drawing.Size(341, 20);
			this.txtDBName.TabIndex = 1;
			this.txtDBName.Validating += new System.ComponentModel.CancelEventHandler(this.txtDBName_Validating);
			// 
			// txtOutput
			// 
			this.txtOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtOutput.Location = new System.Drawing.Point(0, 0);
			this.txtOutput.Multiline = true;
			this.txtOutput.Name = "txtOutput";
			this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtOutput.Size = new System.Drawing.Size(459, 126);
			this.txtOutput.TabIndex = 0;
			// 
			// folderBrowserDialog
			// 
			this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
			// 
			// error
			// 
			this.error.ContainerControl = this;
			// 
			// tabOptions
			// 
			this.tabOptions.Controls.Add(this.cboDbCompLevel);
			this.tabOptions.Controls.Add(this.lblDbCompLevel);
			this.tabOptions.Location = new System.Drawing.Point(4, 22);
			this.tabOptions.Name = "tabOptions";
			this.tabOptions.Padding = new System.Windows.Forms.Padding(3);
			this.tabOptions.Size = new System.Drawing.Size(451, 199);
			this.tabOptions.TabIndex = 2;
			this.tabOptions.Text = "Optionen";
			this.tabOptions.UseVisualStyleBackColor = true;
			// 
			// cboDbCompLevel
			// 
			this.cboDbCompLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDbCompLevel.FormattingEnabled = true;
			this.cboDbCompLevel.Location = new System.Drawing.Point(110, 14);
			this.cboDbCompLevel.Name = "cboDbCompLevel";
			this.cboDbCompLevel.Size = new System.Drawing.Size(189, 21);
			this.cboDbCompLevel.TabIndex = 6;
			this.toolTip.SetToolTip(this.cboDbCompLevel, "Kompatibilitätsgrad der Datenbank (90 = SQL Server 2005, 100 = SQL Server 2008)");
			// 
			// lblDbCompLevel
			// 
			this.lblDbCompLevel.AutoSize = true;
			this.lblDbCompLevel.Location = new System.Drawing.Point(11, 18);
			this.lblDbCompLevel.Name = "lblDbCompLevel";
			this.lblDbCompLevel.Size = new System.Drawing.Size(98, 13);
			this.lblDbCompLevel.TabIndex = 5;
			this.lblDbCompLevel.Text = "Kompatibilitätsgrad:";
			this.toolTip.SetToolTip(this.lblDbCompLevel, "Kompatibilitätsgrad der Datenbank (90 = SQL Server 2005, 100 = SQL Server 2008)");
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(459, 377);
			this.Controls.Add(this.splitContainer);
			this.Controls.Add(this.statusStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(475, 413);
			this.Name = "MainForm";
			this.Text = "melleRen Database Setup Utility";
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.Panel2.PerformLayout();
			this.splitContainer.ResumeLayout(false);
			this.tabStrip.ResumeLayout(false);
			this.tabServer.ResumeLayout(false);
			this.tabServer.PerformLayout();
			this.grpCredentials.ResumeLayout(false);
			this.grpCredentials.PerformLayout();
			this.tabInstall.ResumeLayout(false);
			this.tabInstall.PerformLayout();
			this.grpDbLogin.ResumeLayout(false);
			this.grpDbLogin.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.tabOptions.ResumeLayout(false);
			this.tabOptions.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
