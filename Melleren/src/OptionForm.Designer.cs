namespace Melleren
{
    internal partial class OptionForm
    {
        private System.ComponentModel.IContainer components;
        private Janus.Windows.UI.Tab.UITab m_TabStrip;
        private Janus.Windows.UI.Tab.UITabPage m_DatabaseTab;
        private Janus.Windows.EditControls.UIButton m_ResetButton;
        private Janus.Windows.EditControls.UIButton m_ApplyButton;
        private Janus.Windows.EditControls.UIButton m_CloseButton;
        private Janus.Windows.EditControls.UIButton m_OKButton;
        private Janus.Windows.UI.Tab.UITabPage m_DocSettingsTab;
        private Janus.Windows.GridEX.EditControls.IntegerUpDown iudDecPlaces;
        private System.Windows.Forms.Label lblDecPlaces;
        private Janus.Windows.EditControls.UICheckBox chkThousands;
        private Janus.Windows.EditControls.UIComboBox cboFlowLabel;
        private System.Windows.Forms.Label lblFlowLabel;
        private Janus.Windows.GridEX.EditControls.EditBox txtDbAttachedFile;
        private System.Windows.Forms.OpenFileDialog ofDialog;
        private Janus.Windows.EditControls.UIGroupBox grpDbFile;
        private Janus.Windows.EditControls.UIGroupBox grpDbServer;
        private System.Windows.Forms.Label lblDbServer;
        private Janus.Windows.EditControls.UIComboBox cboServer;
        private Janus.Windows.EditControls.UICheckBox chkDbUserInstance;
        private Janus.Windows.EditControls.UIButton btnListSever;
        private System.Windows.Forms.Label lblDbName;
        private Janus.Windows.EditControls.UIComboBox cboDbName;
        private System.Windows.Forms.Label lblDbPassword;
        private System.Windows.Forms.Label lblDbUser;
        private Janus.Windows.GridEX.EditControls.EditBox txtDbUser;
        private Janus.Windows.EditControls.UICheckBox chkDbUserPassword;
        private Janus.Windows.GridEX.EditControls.EditBox txtDbPassword;
        private Janus.Windows.EditControls.UIButton btnCheckConnection;
        private Janus.Windows.UI.Tab.UITabPage m_ImportTab;
        private System.Windows.Forms.GroupBox grpDefImport;
        private Janus.Windows.EditControls.UIComboBox cboDefaultImportDefId;
        private System.Windows.Forms.Label lblDefaultImportDefId;
        private System.Windows.Forms.GroupBox grbSpsImport;
        private Janus.Windows.GridEX.EditControls.EditBox txtSpsImportPath;
        private System.Windows.Forms.Label lblSpsImportPath;
        private Janus.Windows.EditControls.UIComboBox cboSpsImportDefId;
        private System.Windows.Forms.Label lblSpsImportDefId;
        private Janus.Windows.UI.Tab.UITabPage m_ClientSettings;
        private Janus.Windows.EditControls.UICheckBox chkIsAutoImportEnabled;
        private Janus.Windows.EditControls.UICheckBox chkSpsAutoImportEnabled;
        private Janus.Windows.UI.Tab.UITabPage m_ExportTab;
        private System.Windows.Forms.GroupBox grpAutoExport;
        private Janus.Windows.GridEX.EditControls.EditBox txtAutoExportPostCommand;
        private System.Windows.Forms.Label lblAutoExportPostCommand;
        private Janus.Windows.GridEX.EditControls.EditBox txtAutoExportPath;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.EditControls.UIComboBox cboAutoExportDefId;
        private System.Windows.Forms.Label lblAutoExportDef;
        private System.Windows.Forms.GroupBox grpDefExport;
        private Janus.Windows.EditControls.UIComboBox cboDefaultExportDefId;
        private System.Windows.Forms.Label lblDefaultExportDefId;
        private Janus.Windows.EditControls.UICheckBox chkShowAutoExportCommand;
        private System.Windows.Forms.Label lblAutoExportDefPeriodInDays2;
        private Janus.Windows.GridEX.EditControls.IntegerUpDown iudAutoExportDefPeriodInDays;
        private System.Windows.Forms.Label lblAutoExportDefPeriodInDays1;
        private Janus.Windows.EditControls.UICheckBox chkUserInputGridHideModuleRow;
        private Janus.Windows.GridEX.EditControls.IntegerUpDown iudSpsAutoImportMaxDays;
        private System.Windows.Forms.Label lblSpsAutoImportMaxDays;
        private System.Windows.Forms.Label lblSpsAutoImportLastDayImportedText;
        private System.Windows.Forms.Label lblSpsAutoImportLastRunText;
        private System.Windows.Forms.Label lblSpsAutoImportLastDayImported;
        private System.Windows.Forms.Label lblSpsAutoImportLastRun;
        private Janus.Windows.EditControls.UIButton btnResetAutoImportDate;
        private System.Windows.Forms.DateTimePicker dtpLockDate;
        private Janus.Windows.EditControls.UICheckBox chkLockDate;
        private System.Windows.Forms.Label lblLockDate;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.m_TabStrip = new Janus.Windows.UI.Tab.UITab();
            this.m_DatabaseTab = new Janus.Windows.UI.Tab.UITabPage();
            this.btnCheckConnection = new Janus.Windows.EditControls.UIButton();
            this.grpDbFile = new Janus.Windows.EditControls.UIGroupBox();
            this.txtDbAttachedFile = new Janus.Windows.GridEX.EditControls.EditBox();
            this.chkDbUserInstance = new Janus.Windows.EditControls.UICheckBox();
            this.grpDbServer = new Janus.Windows.EditControls.UIGroupBox();
            this.txtDbPassword = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblDbPassword = new System.Windows.Forms.Label();
            this.lblDbServer = new System.Windows.Forms.Label();
            this.btnListSever = new Janus.Windows.EditControls.UIButton();
            this.lblDbUser = new System.Windows.Forms.Label();
            this.cboServer = new Janus.Windows.EditControls.UIComboBox();
            this.txtDbUser = new Janus.Windows.GridEX.EditControls.EditBox();
            this.chkDbUserPassword = new Janus.Windows.EditControls.UICheckBox();
            this.lblDbName = new System.Windows.Forms.Label();
            this.cboDbName = new Janus.Windows.EditControls.UIComboBox();
            this.m_ClientSettings = new Janus.Windows.UI.Tab.UITabPage();
            this.chkUserInputGridHideModuleRow = new Janus.Windows.EditControls.UICheckBox();
            this.chkShowAutoExportCommand = new Janus.Windows.EditControls.UICheckBox();
            this.chkIsAutoImportEnabled = new Janus.Windows.EditControls.UICheckBox();
            this.m_DocSettingsTab = new Janus.Windows.UI.Tab.UITabPage();
            this.lblLockDate = new System.Windows.Forms.Label();
            this.dtpLockDate = new System.Windows.Forms.DateTimePicker();
            this.lblFlowLabel = new System.Windows.Forms.Label();
            this.cboFlowLabel = new Janus.Windows.EditControls.UIComboBox();
            this.chkThousands = new Janus.Windows.EditControls.UICheckBox();
            this.iudDecPlaces = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
            this.lblDecPlaces = new System.Windows.Forms.Label();
            this.chkLockDate = new Janus.Windows.EditControls.UICheckBox();
            this.m_ImportTab = new Janus.Windows.UI.Tab.UITabPage();
            this.grbSpsImport = new System.Windows.Forms.GroupBox();
            this.btnResetAutoImportDate = new Janus.Windows.EditControls.UIButton();
            this.lblSpsAutoImportLastDayImportedText = new System.Windows.Forms.Label();
            this.lblSpsAutoImportLastRunText = new System.Windows.Forms.Label();
            this.lblSpsAutoImportLastDayImported = new System.Windows.Forms.Label();
            this.lblSpsAutoImportLastRun = new System.Windows.Forms.Label();
            this.iudSpsAutoImportMaxDays = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
            this.lblSpsAutoImportMaxDays = new System.Windows.Forms.Label();
            this.chkSpsAutoImportEnabled = new Janus.Windows.EditControls.UICheckBox();
            this.txtSpsImportPath = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblSpsImportPath = new System.Windows.Forms.Label();
            this.cboSpsImportDefId = new Janus.Windows.EditControls.UIComboBox();
            this.lblSpsImportDefId = new System.Windows.Forms.Label();
            this.grpDefImport = new System.Windows.Forms.GroupBox();
            this.cboDefaultImportDefId = new Janus.Windows.EditControls.UIComboBox();
            this.lblDefaultImportDefId = new System.Windows.Forms.Label();
            this.m_ExportTab = new Janus.Windows.UI.Tab.UITabPage();
            this.grpAutoExport = new System.Windows.Forms.GroupBox();
            this.lblAutoExportDefPeriodInDays2 = new System.Windows.Forms.Label();
            this.iudAutoExportDefPeriodInDays = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
            this.lblAutoExportDefPeriodInDays1 = new System.Windows.Forms.Label();
            this.txtAutoExportPostCommand = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblAutoExportPostCommand = new System.Windows.Forms.Label();
            this.txtAutoExportPath = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cboAutoExportDefId = new Janus.Windows.EditControls.UIComboBox();
            this.lblAutoExportDef = new System.Windows.Forms.Label();
            this.grpDefExport = new System.Windows.Forms.GroupBox();
            this.cboDefaultExportDefId = new Janus.Windows.EditControls.UIComboBox();
            this.lblDefaultExportDefId = new System.Windows.Forms.Label();
            this.m_ResetButton = new Janus.Windows.EditControls.UIButton();
            this.m_ApplyButton = new Janus.Windows.EditControls.UIButton();
            this.m_CloseButton = new Janus.Windows.EditControls.UIButton();
            this.m_OKButton = new Janus.Windows.EditControls.UIButton();
            this.ofDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.m_TabStrip)).BeginInit();
            this.m_TabStrip.SuspendLayout();
            this.m_DatabaseTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpDbFile)).BeginInit();
            this.grpDbFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpDbServer)).BeginInit();
            this.grpDbServer.SuspendLayout();
            this.m_ClientSettings.SuspendLayout();
            this.m_DocSettingsTab.SuspendLayout();
            this.m_ImportTab.SuspendLayout();
            this.grbSpsImport.SuspendLayout();
            this.grpDefImport.SuspendLayout();
            this.m_ExportTab.SuspendLayout();
            this.grpAutoExport.SuspendLayout();
            this.grpDefExport.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TabStrip
            // 
            this.m_TabStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TabStrip.Location = new System.Drawing.Point(7, 7);
            this.m_TabStrip.Name = "m_TabStrip";
            this.m_TabStrip.Size = new System.Drawing.Size(443, 256);
            this.m_TabStrip.TabIndex = 0;
            this.m_TabStrip.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.m_DatabaseTab,
            this.m_ClientSettings,
            this.m_DocSettingsTab,
            this.m_ImportTab,
            this.m_ExportTab});
            // 
            // m_DatabaseTab
            // 
            this.m_DatabaseTab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_DatabaseTab.Controls.Add(this.btnCheckConnection);
            this.m_DatabaseTab.Controls.Add(this.grpDbFile);
            this.m_DatabaseTab.Controls.Add(this.chkDbUserInstance);
            this.m_DatabaseTab.Controls.Add(this.grpDbServer);
            this.m_DatabaseTab.Location = new System.Drawing.Point(1, 21);
            this.m_DatabaseTab.Name = "m_DatabaseTab";
            this.m_DatabaseTab.Size = new System.Drawing.Size(439, 232);
            this.m_DatabaseTab.TabStop = true;
            this.m_DatabaseTab.Text = "Datenbank";
            // 
            // btnCheckConnection
            // 
            this.btnCheckConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCheckConnection.Location = new System.Drawing.Point(7, 206);
            this.btnCheckConnection.Name = "btnCheckConnection";
            this.btnCheckConnection.Size = new System.Drawing.Size(128, 23);
            this.btnCheckConnection.TabIndex = 6;
            this.btnCheckConnection.Text = "Verbindung Prüfen ...";
            this.btnCheckConnection.Click += new System.EventHandler(this.btnCheckConnection_Click);
            // 
            // grpDbFile
            // 
            this.grpDbFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDbFile.BackColor = System.Drawing.Color.Transparent;
            this.grpDbFile.Controls.Add(this.txtDbAttachedFile);
            this.grpDbFile.Location = new System.Drawing.Point(7, 30);
            this.grpDbFile.Name = "grpDbFile";
            this.grpDbFile.Size = new System.Drawing.Size(425, 54);
            this.grpDbFile.TabIndex = 4;
            this.grpDbFile.Text = "Datenbankdatei";
            this.grpDbFile.Visible = false;
            // 
            // txtDbAttachedFile
            // 
            this.txtDbAttachedFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDbAttachedFile.ButtonStyle = Janus.Windows.GridEX.EditControls.EditButtonStyle.Ellipsis;
            this.txtDbAttachedFile.Location = new System.Drawing.Point(7, 19);
            this.txtDbAttachedFile.Name = "txtDbAttachedFile";
            this.txtDbAttachedFile.Size = new System.Drawing.Size(412, 20);
            this.txtDbAttachedFile.TabIndex = 0;
            this.txtDbAttachedFile.ButtonClick += new System.EventHandler(this.m_DBText_ButtonClick);
            // 
            // chkDbUserInstance
            // 
            this.chkDbUserInstance.BackColor = System.Drawing.Color.Transparent;
            this.chkDbUserInstance.Location = new System.Drawing.Point(7, 5);
            this.chkDbUserInstance.Name = "chkDbUserInstance";
            this.chkDbUserInstance.Size = new System.Drawing.Size(358, 23);
            this.chkDbUserInstance.TabIndex = 0;
            this.chkDbUserInstance.Text = "Datenbankdatei verwenden";
            this.chkDbUserInstance.CheckedChanged += new System.EventHandler(this.chkUserInstance_CheckedChanged);
            // 
            // grpDbServer
            // 
            this.grpDbServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDbServer.BackColor = System.Drawing.Color.Transparent;
            this.grpDbServer.Controls.Add(this.txtDbPassword);
            this.grpDbServer.Controls.Add(this.lblDbPassword);
            this.grpDbServer.Controls.Add(this.lblDbServer);
            this.grpDbServer.Controls.Add(this.btnListSever);
            this.grpDbServer.Controls.Add(this.lblDbUser);
            this.grpDbServer.Controls.Add(this.cboServer);
            this.grpDbServer.Controls.Add(this.txtDbUser);
            this.grpDbServer.Controls.Add(this.chkDbUserPassword);
            this.grpDbServer.Controls.Add(this.lblDbName);
            this.grpDbServer.Controls.Add(this.cboDbName);
            this.grpDbServer.Location = new System.Drawing.Point(7, 30);
            this.grpDbServer.Name = "grpDbServer";
            this.grpDbServer.Size = new System.Drawing.Size(425, 157);
            this.grpDbServer.TabIndex = 5;
            this.grpDbServer.Text = "Verbindung mit SQL Server Datenbank";
            // 
            // txtDbPassword
            // 
            this.txtDbPassword.Location = new System.Drawing.Point(75, 127);
            this.txtDbPassword.Name = "txtDbPassword";
            this.txtDbPassword.PasswordChar = '*';
            this.txtDbPassword.Size = new System.Drawing.Size(196, 20);
            this.txtDbPassword.TabIndex = 9;
            // 
            // lblDbPassword
            // 
            this.lblDbPassword.AutoSize = true;
            this.lblDbPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblDbPassword.Location = new System.Drawing.Point(7, 130);
            this.lblDbPassword.Name = "lblDbPassword";
            this.lblDbPassword.Size = new System.Drawing.Size(55, 13);
            this.lblDbPassword.TabIndex = 8;
            this.lblDbPassword.Text = "Kennwort:";
            // 
            // lblDbServer
            // 
            this.lblDbServer.AutoSize = true;
            this.lblDbServer.BackColor = System.Drawing.Color.Transparent;
            this.lblDbServer.Location = new System.Drawing.Point(7, 23);
            this.lblDbServer.Name = "lblDbServer";
            this.lblDbServer.Size = new System.Drawing.Size(65, 13);
            this.lblDbServer.TabIndex = 0;
            this.lblDbServer.Text = "SQL Server:";
            // 
            // btnListSever
            // 
            this.btnListSever.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnListSever.Location = new System.Drawing.Point(333, 17);
            this.btnListSever.Name = "btnListSever";
            this.btnListSever.Size = new System.Drawing.Size(86, 23);
            this.btnListSever.TabIndex = 2;
            this.btnListSever.Text = "Aktualisieren";
            this.btnListSever.Click += new System.EventHandler(this.btnListSever_Click);
            // 
            // lblDbUser
            // 
            this.lblDbUser.AutoSize = true;
            this.lblDbUser.BackColor = System.Drawing.Color.Transparent;
            this.lblDbUser.Location = new System.Drawing.Point(6, 104);
            this.lblDbUser.Name = "lblDbUser";
            this.lblDbUser.Size = new System.Drawing.Size(52, 13);
            this.lblDbUser.TabIndex = 6;
            this.lblDbUser.Text = "Benutzer:";
            // 
            // cboServer
            // 
            this.cboServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboServer.Location = new System.Drawing.Point(75, 19);
            this.cboServer.Name = "cboServer";
            this.cboServer.Size = new System.Drawing.Size(252, 20);
            this.cboServer.TabIndex = 1;
            this.cboServer.SelectedValueChanged += new System.EventHandler(this.cboServer_SelectedValueChanged);
            // 
            // txtDbUser
            // 
            this.txtDbUser.Location = new System.Drawing.Point(75, 101);
            this.txtDbUser.Name = "txtDbUser";
            this.txtDbUser.Size = new System.Drawing.Size(196, 20);
            this.txtDbUser.TabIndex = 7;
            // 
            // chkDbUserPassword
            // 
            this.chkDbUserPassword.BackColor = System.Drawing.Color.Transparent;
            this.chkDbUserPassword.Location = new System.Drawing.Point(9, 72);
            this.chkDbUserPassword.Name = "chkDbUserPassword";
            this.chkDbUserPassword.Size = new System.Drawing.Size(349, 23);
            this.chkDbUserPassword.TabIndex = 5;
            this.chkDbUserPassword.Text = "Anmeldung mit  Datenbankbenutzer und Kennwort";
            this.chkDbUserPassword.CheckedChanged += new System.EventHandler(this.chkDbUserPassword_CheckedChanged);
            // 
            // lblDbName
            // 
            this.lblDbName.AutoSize = true;
            this.lblDbName.BackColor = System.Drawing.Color.Transparent;
            this.lblDbName.Location = new System.Drawing.Point(6, 50);
            this.lblDbName.Name = "lblDbName";
            this.lblDbName.Size = new System.Drawing.Size(63, 13);
            this.lblDbName.TabIndex = 3;
            this.lblDbName.Text = "Datenbank:";
            // 
            // cboDbName
            // 
            this.cboDbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboDbName.Location = new System.Drawing.Point(75, 46);
            this.cboDbName.Name = "cboDbName";
            this.cboDbName.Size = new System.Drawing.Size(344, 20);
            this.cboDbName.TabIndex = 4;
            this.cboDbName.DroppingDown += new System.ComponentModel.CancelEventHandler(this.cbDatabaseName_DroppingDown);
            // 
            // m_ClientSettings
            // 
            this.m_ClientSettings.Controls.Add(this.chkUserInputGridHideModuleRow);
            this.m_ClientSettings.Controls.Add(this.chkShowAutoExportCommand);
            this.m_ClientSettings.Controls.Add(this.chkIsAutoImportEnabled);
            this.m_ClientSettings.Location = new System.Drawing.Point(1, 21);
            this.m_ClientSettings.Name = "m_ClientSettings";
            this.m_ClientSettings.Size = new System.Drawing.Size(439, 232);
            this.m_ClientSettings.TabStop = true;
            this.m_ClientSettings.Text = "Anwendungseinstellungen";
            // 
            // chkUserInputGridHideModuleRow
            // 
            this.chkUserInputGridHideModuleRow.BackColor = System.Drawing.Color.Transparent;
            this.chkUserInputGridHideModuleRow.Location = new System.Drawing.Point(15, 70);
            this.chkUserInputGridHideModuleRow.Name = "chkUserInputGridHideModuleRow";
            this.chkUserInputGridHideModuleRow.Size = new System.Drawing.Size(363, 22);
            this.chkUserInputGridHideModuleRow.TabIndex = 2;
            this.chkUserInputGridHideModuleRow.Text = "Zeile mit den Modulbezeichnungen im Betriebsdatenformular ausblenden.";
            // 
            // chkShowAutoExportCommand
            // 
            this.chkShowAutoExportCommand.BackColor = System.Drawing.Color.Transparent;
            this.chkShowAutoExportCommand.Location = new System.Drawing.Point(15, 42);
            this.chkShowAutoExportCommand.Name = "chkShowAutoExportCommand";
            this.chkShowAutoExportCommand.Size = new System.Drawing.Size(363, 22);
            this.chkShowAutoExportCommand.TabIndex = 1;
            this.chkShowAutoExportCommand.Text = "Schaltfläche für automatisierten Export anzeigen. ";
            // 
            // chkIsAutoImportEnabled
            // 
            this.chkIsAutoImportEnabled.BackColor = System.Drawing.Color.Transparent;
            this.chkIsAutoImportEnabled.Location = new System.Drawing.Point(15, 14);
            this.chkIsAutoImportEnabled.Name = "chkIsAutoImportEnabled";
            this.chkIsAutoImportEnabled.Size = new System.Drawing.Size(363, 22);
            this.chkIsAutoImportEnabled.TabIndex = 0;
            this.chkIsAutoImportEnabled.Text = "Automatischen Import beim Laden eines Dokuments durchführen. ";
            // 
            // m_DocSettingsTab
            // 
            this.m_DocSettingsTab.Controls.Add(this.lblLockDate);
            this.m_DocSettingsTab.Controls.Add(this.dtpLockDate);
            this.m_DocSettingsTab.Controls.Add(this.lblFlowLabel);
            this.m_DocSettingsTab.Controls.Add(this.cboFlowLabel);
            this.m_DocSettingsTab.Controls.Add(this.chkThousands);
            this.m_DocSettingsTab.Controls.Add(this.iudDecPlaces);
            this.m_DocSettingsTab.Controls.Add(this.lblDecPlaces);
            this.m_DocSettingsTab.Controls.Add(this.chkLockDate);
            this.m_DocSettingsTab.Location = new System.Drawing.Point(1, 21);
            this.m_DocSettingsTab.Name = "m_DocSettingsTab";
            this.m_DocSettingsTab.Size = new System.Drawing.Size(439, 232);
            this.m_DocSettingsTab.TabStop = true;
            this.m_DocSettingsTab.Text = "Dokumenteinstellungen";
            // 
            // lblLockDate
            // 
            this.lblLockDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLockDate.AutoSize = true;
            this.lblLockDate.BackColor = System.Drawing.Color.Transparent;
            this.lblLockDate.Location = new System.Drawing.Point(23, 207);
            this.lblLockDate.Name = "lblLockDate";
            this.lblLockDate.Size = new System.Drawing.Size(183, 13);
            this.lblLockDate.TabIndex = 6;
            this.lblLockDate.Text = "Betriebsdatensperre bis einschließlich";
            // 
            // dtpLockDate
            // 
            this.dtpLockDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dtpLockDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpLockDate.Location = new System.Drawing.Point(207, 203);
            this.dtpLockDate.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtpLockDate.Name = "dtpLockDate";
            this.dtpLockDate.Size = new System.Drawing.Size(98, 20);
            this.dtpLockDate.TabIndex = 7;
            // 
            // lblFlowLabel
            // 
            this.lblFlowLabel.AutoSize = true;
            this.lblFlowLabel.BackColor = System.Drawing.Color.Transparent;
            this.lblFlowLabel.Location = new System.Drawing.Point(4, 49);
            this.lblFlowLabel.Name = "lblFlowLabel";
            this.lblFlowLabel.Size = new System.Drawing.Size(101, 13);
            this.lblFlowLabel.TabIndex = 3;
            this.lblFlowLabel.Text = "Frachtbezeichnung:";
            // 
            // cboFlowLabel
            // 
            this.cboFlowLabel.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cboFlowLabel.Location = new System.Drawing.Point(110, 45);
            this.cboFlowLabel.Name = "cboFlowLabel";
            this.cboFlowLabel.Size = new System.Drawing.Size(216, 20);
            this.cboFlowLabel.TabIndex = 4;
            // 
            // chkThousands
            // 
            this.chkThousands.BackColor = System.Drawing.Color.Transparent;
            this.chkThousands.Location = new System.Drawing.Point(193, 18);
            this.chkThousands.Name = "chkThousands";
            this.chkThousands.Size = new System.Drawing.Size(180, 23);
            this.chkThousands.TabIndex = 2;
            this.chkThousands.Text = "Tausendertrennzeichen";
            // 
            // iudDecPlaces
            // 
            this.iudDecPlaces.Location = new System.Drawing.Point(110, 19);
            this.iudDecPlaces.Maximum = 10;
            this.iudDecPlaces.Name = "iudDecPlaces";
            this.iudDecPlaces.Size = new System.Drawing.Size(75, 20);
            this.iudDecPlaces.TabIndex = 1;
            this.iudDecPlaces.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            // 
            // lblDecPlaces
            // 
            this.lblDecPlaces.AutoSize = true;
            this.lblDecPlaces.BackColor = System.Drawing.Color.Transparent;
            this.lblDecPlaces.Location = new System.Drawing.Point(4, 23);
            this.lblDecPlaces.Name = "lblDecPlaces";
            this.lblDecPlaces.Size = new System.Drawing.Size(100, 13);
            this.lblDecPlaces.TabIndex = 0;
            this.lblDecPlaces.Text = "Nachkommastellen:";
            // 
            // chkLockDate
            // 
            this.chkLockDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkLockDate.BackColor = System.Drawing.Color.Transparent;
            this.chkLockDate.Location = new System.Drawing.Point(7, 205);
            this.chkLockDate.Name = "chkLockDate";
            this.chkLockDate.Size = new System.Drawing.Size(21, 17);
            this.chkLockDate.TabIndex = 5;
            this.chkLockDate.ToolTipText = "Gesperrte ";
            this.chkLockDate.CheckedChanged += new System.EventHandler(this.chkLockDate_CheckedChanged);
            // 
            // m_ImportTab
            // 
            this.m_ImportTab.Controls.Add(this.grbSpsImport);
            this.m_ImportTab.Controls.Add(this.grpDefImport);
            this.m_ImportTab.Location = new System.Drawing.Point(1, 21);
            this.m_ImportTab.Name = "m_ImportTab";
            this.m_ImportTab.Size = new System.Drawing.Size(439, 232);
            this.m_ImportTab.TabStop = true;
            this.m_ImportTab.Text = "Import";
            // 
            // grbSpsImport
            // 
            this.grbSpsImport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grbSpsImport.BackColor = System.Drawing.Color.Transparent;
            this.grbSpsImport.Controls.Add(this.btnResetAutoImportDate);
            this.grbSpsImport.Controls.Add(this.lblSpsAutoImportLastDayImportedText);
            this.grbSpsImport.Controls.Add(this.lblSpsAutoImportLastRunText);
            this.grbSpsImport.Controls.Add(this.lblSpsAutoImportLastDayImported);
            this.grbSpsImport.Controls.Add(this.lblSpsAutoImportLastRun);
            this.grbSpsImport.Controls.Add(this.iudSpsAutoImportMaxDays);
            this.grbSpsImport.Controls.Add(this.lblSpsAutoImportMaxDays);
            this.grbSpsImport.Controls.Add(this.chkSpsAutoImportEnabled);
            this.grbSpsImport.Controls.Add(this.txtSpsImportPath);
            this.grbSpsImport.Controls.Add(this.lblSpsImportPath);
            this.grbSpsImport.Controls.Add(this.cboSpsImportDefId);
            this.grbSpsImport.Controls.Add(this.lblSpsImportDefId);
            this.grbSpsImport.Location = new System.Drawing.Point(4, 61);
            this.grbSpsImport.Name = "grbSpsImport";
            this.grbSpsImport.Size = new System.Drawing.Size(432, 171);
            this.grbSpsImport.TabIndex = 1;
            this.grbSpsImport.TabStop = false;
            this.grbSpsImport.Text = "Import aus Leitsystem (Betriebsdateneingabe)";
            // 
            // btnResetAutoImportDate
            // 
            this.btnResetAutoImportDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetAutoImportDate.Location = new System.Drawing.Point(52, 140);
            this.btnResetAutoImportDate.Name = "btnResetAutoImportDate";
            this.btnResetAutoImportDate.ShowFocusRectangle = false;
            this.btnResetAutoImportDate.Size = new System.Drawing.Size(120, 23);
            this.btnResetAutoImportDate.TabIndex = 11;
            this.btnResetAutoImportDate.Text = "Datum zurücksetzen";
            this.btnResetAutoImportDate.Click += new System.EventHandler(this.btnResetAutoImportDate_Click);
            // 
            // lblSpsAutoImportLastDayImportedText
            // 
            this.lblSpsAutoImportLastDayImportedText.AutoSize = true;
            this.lblSpsAutoImportLastDayImportedText.Location = new System.Drawing.Point(136, 121);
            this.lblSpsAutoImportLastDayImportedText.Name = "lblSpsAutoImportLastDayImportedText";
            this.lblSpsAutoImportLastDayImportedText.Size = new System.Drawing.Size(61, 13);
            this.lblSpsAutoImportLastDayImportedText.TabIndex = 10;
            this.lblSpsAutoImportLastDayImportedText.Text = "31.12.2016";
            // 
            // lblSpsAutoImportLastRunText
            // 
            this.lblSpsAutoImportLastRunText.AutoSize = true;
            this.lblSpsAutoImportLastRunText.Location = new System.Drawing.Point(136, 103);
            this.lblSpsAutoImportLastRunText.Name = "lblSpsAutoImportLastRunText";
            this.lblSpsAutoImportLastRunText.Size = new System.Drawing.Size(61, 13);
            this.lblSpsAutoImportLastRunText.TabIndex = 8;
            this.lblSpsAutoImportLastRunText.Text = "01.01.2017";
            // 
            // lblSpsAutoImportLastDayImported
            // 
            this.lblSpsAutoImportLastDayImported.AutoSize = true;
            this.lblSpsAutoImportLastDayImported.BackColor = System.Drawing.Color.Transparent;
            this.lblSpsAutoImportLastDayImported.Location = new System.Drawing.Point(24, 121);
            this.lblSpsAutoImportLastDayImported.Name = "lblSpsAutoImportLastDayImported";
            this.lblSpsAutoImportLastDayImported.Size = new System.Drawing.Size(103, 13);
            this.lblSpsAutoImportLastDayImported.TabIndex = 9;
            this.lblSpsAutoImportLastDayImported.Text = "Werte importiert bis: ";
            // 
            // lblSpsAutoImportLastRun
            // 
            this.lblSpsAutoImportLastRun.AutoSize = true;
            this.lblSpsAutoImportLastRun.BackColor = System.Drawing.Color.Transparent;
            this.lblSpsAutoImportLastRun.Location = new System.Drawing.Point(24, 103);
            this.lblSpsAutoImportLastRun.Name = "lblSpsAutoImportLastRun";
            this.lblSpsAutoImportLastRun.Size = new System.Drawing.Size(115, 13);
            this.lblSpsAutoImportLastRun.TabIndex = 7;
            this.lblSpsAutoImportLastRun.Text = "Zuletzt ausgeführt am: ";
            // 
            // iudSpsAutoImportMaxDays
            // 
            this.iudSpsAutoImportMaxDays.Location = new System.Drawing.Point(227, 76);
            this.iudSpsAutoImportMaxDays.Maximum = 99;
            this.iudSpsAutoImportMaxDays.Name = "iudSpsAutoImportMaxDays";
            this.iudSpsAutoImportMaxDays.Size = new System.Drawing.Size(44, 20);
            this.iudSpsAutoImportMaxDays.TabIndex = 5;
            this.iudSpsAutoImportMaxDays.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            // 
            // lblSpsAutoImportMaxDays
            // 
            this.lblSpsAutoImportMaxDays.AutoSize = true;
            this.lblSpsAutoImportMaxDays.BackColor = System.Drawing.Color.Transparent;
            this.lblSpsAutoImportMaxDays.Location = new System.Drawing.Point(274, 79);
            this.lblSpsAutoImportMaxDays.Name = "lblSpsAutoImportMaxDays";
            this.lblSpsAutoImportMaxDays.Size = new System.Drawing.Size(35, 13);
            this.lblSpsAutoImportMaxDays.TabIndex = 6;
            this.lblSpsAutoImportMaxDays.Text = "Tage)";
            // 
            // chkSpsAutoImportEnabled
            // 
            this.chkSpsAutoImportEnabled.BackColor = System.Drawing.Color.Transparent;
            this.chkSpsAutoImportEnabled.Location = new System.Drawing.Point(9, 76);
            this.chkSpsAutoImportEnabled.Name = "chkSpsAutoImportEnabled";
            this.chkSpsAutoImportEnabled.Size = new System.Drawing.Size(224, 18);
            this.chkSpsAutoImportEnabled.TabIndex = 4;
            this.chkSpsAutoImportEnabled.Text = "Automatischen Import aktivieren (maximal";
            // 
            // txtSpsImportPath
            // 
            this.txtSpsImportPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSpsImportPath.ButtonStyle = Janus.Windows.GridEX.EditControls.EditButtonStyle.Ellipsis;
            this.txtSpsImportPath.Location = new System.Drawing.Point(91, 45);
            this.txtSpsImportPath.Name = "txtSpsImportPath";
            this.txtSpsImportPath.Size = new System.Drawing.Size(335, 20);
            this.txtSpsImportPath.TabIndex = 3;
            this.txtSpsImportPath.ButtonClick += new System.EventHandler(this.txtSpsImportPath_ButtonClick);
            // 
            // lblSpsImportPath
            // 
            this.lblSpsImportPath.AutoSize = true;
            this.lblSpsImportPath.BackColor = System.Drawing.Color.Transparent;
            this.lblSpsImportPath.Location = new System.Drawing.Point(4, 48);
            this.lblSpsImportPath.Name = "lblSpsImportPath";
            this.lblSpsImportPath.Size = new System.Drawing.Size(67, 13);
            this.lblSpsImportPath.TabIndex = 2;
            this.lblSpsImportPath.Text = "Importquelle:";
            // 
            // cboSpsImportDefId
            // 
            this.cboSpsImportDefId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboSpsImportDefId.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cboSpsImportDefId.Location = new System.Drawing.Point(91, 19);
            this.cboSpsImportDefId.Name = "cboSpsImportDefId";
            this.cboSpsImportDefId.Size = new System.Drawing.Size(335, 20);
            this.cboSpsImportDefId.TabIndex = 1;
            // 
            // lblSpsImportDefId
            // 
            this.lblSpsImportDefId.AutoSize = true;
            this.lblSpsImportDefId.BackColor = System.Drawing.Color.Transparent;
            this.lblSpsImportDefId.Location = new System.Drawing.Point(4, 23);
            this.lblSpsImportDefId.Name = "lblSpsImportDefId";
            this.lblSpsImportDefId.Size = new System.Drawing.Size(81, 13);
            this.lblSpsImportDefId.TabIndex = 0;
            this.lblSpsImportDefId.Text = "Importdefinition:";
            // 
            // grpDefImport
            // 
            this.grpDefImport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDefImport.BackColor = System.Drawing.Color.Transparent;
            this.grpDefImport.Controls.Add(this.cboDefaultImportDefId);
            this.grpDefImport.Controls.Add(this.lblDefaultImportDefId);
            this.grpDefImport.Location = new System.Drawing.Point(4, 8);
            this.grpDefImport.Name = "grpDefImport";
            this.grpDefImport.Size = new System.Drawing.Size(432, 47);
            this.grpDefImport.TabIndex = 0;
            this.grpDefImport.TabStop = false;
            this.grpDefImport.Text = "Standardimport";
            // 
            // cboDefaultImportDefId
            // 
            this.cboDefaultImportDefId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboDefaultImportDefId.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cboDefaultImportDefId.Location = new System.Drawing.Point(91, 19);
            this.cboDefaultImportDefId.Name = "cboDefaultImportDefId";
            this.cboDefaultImportDefId.Size = new System.Drawing.Size(335, 20);
            this.cboDefaultImportDefId.TabIndex = 1;
            // 
            // lblDefaultImportDefId
            // 
            this.lblDefaultImportDefId.AutoSize = true;
            this.lblDefaultImportDefId.BackColor = System.Drawing.Color.Transparent;
            this.lblDefaultImportDefId.Location = new System.Drawing.Point(4, 23);
            this.lblDefaultImportDefId.Name = "lblDefaultImportDefId";
            this.lblDefaultImportDefId.Size = new System.Drawing.Size(81, 13);
            this.lblDefaultImportDefId.TabIndex = 0;
            this.lblDefaultImportDefId.Text = "Importdefinition:";
            // 
            // m_ExportTab
            // 
            this.m_ExportTab.Controls.Add(this.grpAutoExport);
            this.m_ExportTab.Controls.Add(this.grpDefExport);
            this.m_ExportTab.Location = new System.Drawing.Point(1, 21);
            this.m_ExportTab.Name = "m_ExportTab";
            this.m_ExportTab.Size = new System.Drawing.Size(439, 232);
            this.m_ExportTab.TabStop = true;
            this.m_ExportTab.Text = "Export";
            // 
            // grpAutoExport
            // 
            this.grpAutoExport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpAutoExport.BackColor = System.Drawing.Color.Transparent;
            this.grpAutoExport.Controls.Add(this.lblAutoExportDefPeriodInDays2);
            this.grpAutoExport.Controls.Add(this.iudAutoExportDefPeriodInDays);
            this.grpAutoExport.Controls.Add(this.lblAutoExportDefPeriodInDays1);
            this.grpAutoExport.Controls.Add(this.txtAutoExportPostCommand);
            this.grpAutoExport.Controls.Add(this.lblAutoExportPostCommand);
            this.grpAutoExport.Controls.Add(this.txtAutoExportPath);
            this.grpAutoExport.Controls.Add(this.label1);
            this.grpAutoExport.Controls.Add(this.cboAutoExportDefId);
            this.grpAutoExport.Controls.Add(this.lblAutoExportDef);
            this.grpAutoExport.Location = new System.Drawing.Point(4, 61);
            this.grpAutoExport.Name = "grpAutoExport";
            this.grpAutoExport.Size = new System.Drawing.Size(432, 171);
            this.grpAutoExport.TabIndex = 1;
            this.grpAutoExport.TabStop = false;
            this.grpAutoExport.Text = "Automatisierter Export (z.B. Export für Behörde)";
            // 
            // lblAutoExportDefPeriodInDays2
            // 
            this.lblAutoExportDefPeriodInDays2.AutoSize = true;
            this.lblAutoExportDefPeriodInDays2.BackColor = System.Drawing.Color.Transparent;
            this.lblAutoExportDefPeriodInDays2.Location = new System.Drawing.Point(164, 74);
            this.lblAutoExportDefPeriodInDays2.Name = "lblAutoExportDefPeriodInDays2";
            this.lblAutoExportDefPeriodInDays2.Size = new System.Drawing.Size(232, 13);
            this.lblAutoExportDefPeriodInDays2.TabIndex = 6;
            this.lblAutoExportDefPeriodInDays2.Text = "(Vorgabe für Zeitraum der exportiert werden soll)";
            // 
            // iudAutoExportDefPeriodInDays
            // 
            this.iudAutoExportDefPeriodInDays.Location = new System.Drawing.Point(96, 71);
            this.iudAutoExportDefPeriodInDays.Maximum = 9999;
            this.iudAutoExportDefPeriodInDays.Minimum = 1;
            this.iudAutoExportDefPeriodInDays.Name = "iudAutoExportDefPeriodInDays";
            this.iudAutoExportDefPeriodInDays.Size = new System.Drawing.Size(62, 20);
            this.iudAutoExportDefPeriodInDays.TabIndex = 5;
            this.iudAutoExportDefPeriodInDays.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.iudAutoExportDefPeriodInDays.Value = 1;
            // 
            // lblAutoExportDefPeriodInDays1
            // 
            this.lblAutoExportDefPeriodInDays1.AutoSize = true;
            this.lblAutoExportDefPeriodInDays1.BackColor = System.Drawing.Color.Transparent;
            this.lblAutoExportDefPeriodInDays1.Location = new System.Drawing.Point(4, 74);
            this.lblAutoExportDefPeriodInDays1.Name = "lblAutoExportDefPeriodInDays1";
            this.lblAutoExportDefPeriodInDays1.Size = new System.Drawing.Size(85, 13);
            this.lblAutoExportDefPeriodInDays1.TabIndex = 4;
            this.lblAutoExportDefPeriodInDays1.Text = "Zeitraum (Tage):";
            // 
            // txtAutoExportPostCommand
            // 
            this.txtAutoExportPostCommand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAutoExportPostCommand.Location = new System.Drawing.Point(96, 97);
            this.txtAutoExportPostCommand.Multiline = true;
            this.txtAutoExportPostCommand.Name = "txtAutoExportPostCommand";
            this.txtAutoExportPostCommand.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtAutoExportPostCommand.Size = new System.Drawing.Size(331, 64);
            this.txtAutoExportPostCommand.TabIndex = 8;
            // 
            // lblAutoExportPostCommand
            // 
            this.lblAutoExportPostCommand.AutoSize = true;
            this.lblAutoExportPostCommand.BackColor = System.Drawing.Color.Transparent;
            this.lblAutoExportPostCommand.Location = new System.Drawing.Point(4, 97);
            this.lblAutoExportPostCommand.Name = "lblAutoExportPostCommand";
            this.lblAutoExportPostCommand.Size = new System.Drawing.Size(61, 13);
            this.lblAutoExportPostCommand.TabIndex = 7;
            this.lblAutoExportPostCommand.Text = "Befehlzeile:";
            // 
            // txtAutoExportPath
            // 
            this.txtAutoExportPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAutoExportPath.ButtonStyle = Janus.Windows.GridEX.EditControls.EditButtonStyle.Ellipsis;
            this.txtAutoExportPath.Location = new System.Drawing.Point(95, 45);
            this.txtAutoExportPath.Name = "txtAutoExportPath";
            this.txtAutoExportPath.Size = new System.Drawing.Size(331, 20);
            this.txtAutoExportPath.TabIndex = 3;
            this.txtAutoExportPath.ButtonClick += new System.EventHandler(this.txtAutoExportPath_ButtonClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(4, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Exportziel:";
            // 
            // cboAutoExportDefId
            // 
            this.cboAutoExportDefId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboAutoExportDefId.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cboAutoExportDefId.Location = new System.Drawing.Point(95, 19);
            this.cboAutoExportDefId.Name = "cboAutoExportDefId";
            this.cboAutoExportDefId.Size = new System.Drawing.Size(331, 20);
            this.cboAutoExportDefId.TabIndex = 1;
            // 
            // lblAutoExportDef
            // 
            this.lblAutoExportDef.AutoSize = true;
            this.lblAutoExportDef.BackColor = System.Drawing.Color.Transparent;
            this.lblAutoExportDef.Location = new System.Drawing.Point(4, 23);
            this.lblAutoExportDef.Name = "lblAutoExportDef";
            this.lblAutoExportDef.Size = new System.Drawing.Size(82, 13);
            this.lblAutoExportDef.TabIndex = 0;
            this.lblAutoExportDef.Text = "Exportdefinition:";
            // 
            // grpDefExport
            // 
            this.grpDefExport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDefExport.BackColor = System.Drawing.Color.Transparent;
            this.grpDefExport.Controls.Add(this.cboDefaultExportDefId);
            this.grpDefExport.Controls.Add(this.lblDefaultExportDefId);
            this.grpDefExport.Location = new System.Drawing.Point(4, 8);
            this.grpDefExport.Name = "grpDefExport";
            this.grpDefExport.Size = new System.Drawing.Size(432, 47);
            this.grpDefExport.TabIndex = 0;
            this.grpDefExport.TabStop = false;
            this.grpDefExport.Text = "Standardexport";
            // 
            // cboDefaultExportDefId
            // 
            this.cboDefaultExportDefId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboDefaultExportDefId.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cboDefaultExportDefId.Location = new System.Drawing.Point(95, 19);
            this.cboDefaultExportDefId.Name = "cboDefaultExportDefId";
            this.cboDefaultExportDefId.Size = new System.Drawing.Size(331, 20);
            this.cboDefaultExportDefId.TabIndex = 1;
            // 
            // lblDefaultExportDefId
            // 
            this.lblDefaultExportDefId.AutoSize = true;
            this.lblDefaultExportDefId.BackColor = System.Drawing.Color.Transparent;
            this.lblDefaultExportDefId.Location = new System.Drawing.Point(4, 23);
            this.lblDefaultExportDefId.Name = "lblDefaultExportDefId";
            this.lblDefaultExportDefId.Size = new System.Drawing.Size(82, 13);
            this.lblDefaultExportDefId.TabIndex = 0;
            this.lblDefaultExportDefId.Text = "Exportdefinition:";
            // 
            // m_ResetButton
            // 
            this.m_ResetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_ResetButton.Location = new System.Drawing.Point(7, 269);
            this.m_ResetButton.Name = "m_ResetButton";
            this.m_ResetButton.Size = new System.Drawing.Size(129, 23);
            this.m_ResetButton.TabIndex = 3;
            this.m_ResetButton.Text = "Standardeinstellungen";
            this.m_ResetButton.Visible = false;
            this.m_ResetButton.Click += new System.EventHandler(this.m_ResetButton_Click);
            // 
            // m_ApplyButton
            // 
            this.m_ApplyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ApplyButton.Location = new System.Drawing.Point(375, 269);
            this.m_ApplyButton.Name = "m_ApplyButton";
            this.m_ApplyButton.Size = new System.Drawing.Size(75, 23);
            this.m_ApplyButton.TabIndex = 4;
            this.m_ApplyButton.Text = "Übernehmen";
            this.m_ApplyButton.Click += new System.EventHandler(this.m_ApplyButton_Click);
            // 
            // m_CloseButton
            // 
            this.m_CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_CloseButton.Location = new System.Drawing.Point(294, 269);
            this.m_CloseButton.Name = "m_CloseButton";
            this.m_CloseButton.Size = new System.Drawing.Size(75, 23);
            this.m_CloseButton.TabIndex = 5;
            this.m_CloseButton.Text = "Schließen";
            this.m_CloseButton.Click += new System.EventHandler(this.m_CloseButton_Click);
            // 
            // m_OKButton
            // 
            this.m_OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OKButton.Location = new System.Drawing.Point(213, 269);
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.Size = new System.Drawing.Size(75, 23);
            this.m_OKButton.TabIndex = 6;
            this.m_OKButton.Text = "OK";
            this.m_OKButton.Click += new System.EventHandler(this.m_OKButton_Click);
            // 
            // ofDialog
            // 
            this.ofDialog.CheckFileExists = false;
            this.ofDialog.CheckPathExists = false;
            this.ofDialog.DefaultExt = "mdf";
            this.ofDialog.Filter = "Datenbank Dateien|*.mdf";
            this.ofDialog.ReadOnlyChecked = true;
            this.ofDialog.Title = "Datenbankdatei auswählen";
            this.ofDialog.ValidateNames = false;
            // 
            // OptionForm
            // 
            this.AcceptButton = this.m_OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(457, 299);
            this.Controls.Add(this.m_OKButton);
            this.Controls.Add(this.m_CloseButton);
            this.Controls.Add(this.m_ApplyButton);
            this.Controls.Add(this.m_ResetButton);
            this.Controls.Add(this.m_TabStrip);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(404, 338);
            this.Name = "OptionForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Einstellungen";
            ((System.ComponentModel.ISupportInitialize)(this.m_TabStrip)).EndInit();
            this.m_TabStrip.ResumeLayout(false);
            this.m_DatabaseTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpDbFile)).EndInit();
            this.grpDbFile.ResumeLayout(false);
            this.grpDbFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpDbServer)).EndInit();
            this.grpDbServer.ResumeLayout(false);
            this.grpDbServer.PerformLayout();
            this.m_ClientSettings.ResumeLayout(false);
            this.m_DocSettingsTab.ResumeLayout(false);
            this.m_DocSettingsTab.PerformLayout();
            this.m_ImportTab.ResumeLayout(false);
            this.grbSpsImport.ResumeLayout(false);
            this.grbSpsImport.PerformLayout();
            this.grpDefImport.ResumeLayout(false);
            this.grpDefImport.PerformLayout();
            this.m_ExportTab.ResumeLayout(false);
            this.grpAutoExport.ResumeLayout(false);
            this.grpAutoExport.PerformLayout();
            this.grpDefExport.ResumeLayout(false);
            this.grpDefExport.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
