/*
 * Shows the installed license in a dialog and lets the user renew it through the license service,
 * install it from a typed key or a license file, or remove all licenses. The license mode is read
 * once when the form is created and decides which service actions are offered. A LicenseManager
 * built for that mode serves most actions. Each change to the key box recomputes which buttons are
 * enabled. Installing from a file or removing licenses always restarts the application, while a
 * successful service install or renewal first asks the user.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Melleren.Facade;
using Melleren.Command;
using Melleren.Properties;

namespace Melleren {
    public class InstallLicenseForm : System.Windows.Forms.Form {
        /// <summary>
        /// Built in the constructor for the captured mode and used by every action except file
        /// install, which builds its own manager for the mode derived from the file name.
        /// </summary>
        LicenseManager lm = null;

        /// <summary>
        /// Holds the mode value read at construction; CanUpdateFromService and the InstallLicense
        /// warning read MellerenApplication.Current.LicenseMode directly instead.
        /// </summary>
        LicenseKeyMode mode = MellerenApplication.Current.LicenseMode;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// lm must be assigned before InitControls: InitializeComponent wires
        /// txtLicKey.TextChanged, so setting the key text in InitControls runs
        /// UpdateServiceButtons, which calls into lm.
        /// </summary>
        public InstallLicenseForm() {
            lm = new LicenseManager(mode);
            InitializeComponent();
            FormUtil.SetAppIcon(this);
            InitControls();
            licenseInfo.UpdateLicenseInfo(MellerenApplication.Current.Perms);
        }

        private void InitControls() {
            this.Text = "Lizenzverwaltung";

            lblInfo.Text = string.Format("Installierte Lizenz ({0})", mode);

            // License and BasicLicence prefill the installed key, RemoteKey starts with an empty
            // box, and any other mode disables the whole service group.
            if (mode == LicenseKeyMode.License || mode == LicenseKeyMode.BasicLicence) {
                txtLicKey.Text = lm.GetLicenseKey(MellerenApplication.Current.Perms);
            }
            else if (mode == LicenseKeyMode.RemoteKey) {
                txtLicKey.Text = "";
            }
            else {
                grpService.Enabled = false;
            }
            // Called explicitly because setting the text may raise no TextChanged, for example an
            // empty box set to empty, and because the disabled-group branch changes no text.
            UpdateServiceButtons();
        }

        /// <summary>
        /// Update is enabled only while the box holds exactly the installed key, and it then
        /// disables both service install and file install. For example, with the installed key
        /// shown, update is on and the other two are off. After one character is edited, update
        /// turns off, file install turns on, and service install turns on only if the edited text
        /// still has a valid key format.
        /// </summary>
        private void UpdateServiceButtons() {
            btnLicServiceUpdate.Enabled = CanUpdateFromService();
            btnLicServiceInstall.Enabled = !btnLicServiceUpdate.Enabled && CanInstallFromService();
            btnInstallFile.Enabled = !btnLicServiceUpdate.Enabled;
        }

        /// <summary>
        /// True only in License or BasicLicence mode when the text has a valid key format and
        /// equals the key the manager derives from the current permissions.
        /// </summary>
        private bool CanUpdateFromService() {
            if (MellerenApplication.Current.LicenseMode == LicenseKeyMode.License || MellerenApplication.Current.LicenseMode == LicenseKeyMode.BasicLicence) {
                if (!lm.IsValidLicenseKeyFormat(this.txtLicKey.Text)) {
                    return false;
                }
                return txtLicKey.Text == lm.GetLicenseKey(MellerenApplication.Current.Perms);
            }
            return false;
        }

        private bool CanInstallFromService() {
            return lm.IsValidLicenseKeyFormat(this.txtLicKey.Text);
        }

        /// <summary>
        /// Runs confirm, file pick, mode choice, install and restart in that order. Cancelling at
        /// either prompt returns with nothing changed, and any exception is reported instead of
        /// propagating.
        /// </summary>
        private void InstallLicenseFile() {
            try {
                if (!PromptInstallLicenseFile()) {
                    return;
                }
                if (ofLicense.ShowDialog() != DialogResult.OK) {
                    return;
                }
                string fileName = ofLicense.SafeFileName;
                // The mode comes from the chosen file's name without its path, compared
                // case-insensitively: "MelleRenExpert.license" gives BasicLicence, while the
                // dialog's default "melleRen.license" stays License.
                LicenseKeyMode requestedLicenseMode = LicenseKeyMode.License;
                if (fileName.StartsWith("melleRenExpert", StringComparison.OrdinalIgnoreCase)) {
                    requestedLicenseMode = LicenseKeyMode.BasicLicence;
                }
                // This local manager shadows the field, so a file can be installed for a mode
                // other than the form's current one.
                LicenseManager lm = new LicenseManager(requestedLicenseMode);
                lm.InstallLicenseFile(ofLicense.FileName);

                MellerenApplication.ShowInfo("Die Lizenzdatei wurde installiert!" + Environment.NewLine +
                    "Das Programm muss neu gestartet werden damit die Lizenz aktiv wird.", HelpId.NoHelpAvailiable, this);
                MellerenApplication.RestartApp();

            } catch (Exception ex) {
                MellerenApplication.ShowException("Fehler beim Installieren der Lizenzdatei!", ex, this);
            }
        }

        private void RemoveLicenseFiles() {
            try {
                if (!PromptRemoveLicenseFiles()) {
                    return;
                }
                // The restart follows the info box, so the user sees the message before the
                // process restarts.
                lm.RemoveAllLicenses();
                MellerenApplication.ShowInfo("Die Lizenzen wurden entfernt!" + Environment.NewLine +
                    "Das Programm muss jetzt neu gestartet werden.", HelpId.NoHelpAvailiable, this);
                MellerenApplication.RestartApp();
            } catch (Exception ex) {
                MellerenApplication.ShowException("Fehler beim Entfernen der Lizenzen!", ex, this);
            }
        }

        /// <summary>
        /// Yes/No warning box at 440×240; only Yes returns true. PromptRemoveLicenseFiles works the
        /// same way with its own message.
        /// </summary>
        private bool PromptInstallLicenseFile() {
            return MellerenApplication.ShowMessageBox(MessageType.Warning,
                StringResources.MsgPromtInstallLicenseFile, 
                HelpId.NoHelpAvailiable,
                MessageBoxButtons.YesNo, 
                false, 
                new Size(440, 240),
                this) == DialogResult.Yes;
        }

        private bool PromptRemoveLicenseFiles() {
            return MellerenApplication.ShowMessageBox(MessageType.Warning,
                StringResources.MsgPromptRemoveLicenseFiles,
                HelpId.NoHelpAvailiable,
                MessageBoxButtons.YesNo,
                false,
                new Size(440, 240),
                this) == DialogResult.Yes;
        }

        private void RenewLicense() {
            try {
                // The info panel is refreshed whatever the result, so it also reflects a failed
                // renewal.
                LicenseRenewResult res = lm.RenewLicense();
                licenseInfo.UpdateLicenseInfo(MellerenApplication.Current.Perms);
                if (res == LicenseRenewResult.Success) {
                    // A successful renewal that is already expired only warns and offers no
                    // restart.
                    if (MellerenApplication.Current.Perms.IsAppExpired()) {
                        MellerenApplication.ShowWarning(StringResources.MsgLicenseUpdateExpired, HelpId.NoHelpAvailiable, this);
                    }
                    else if (MellerenApplication.ShowOKCancelQuestion(StringResources.MsgLicenseUpdateRestart, HelpId.NoHelpAvailiable, this) == DialogResult.OK) {
                        MellerenApplication.RestartApp();
                    }
                }
                else {
                    // On any failure the user is logged off before the warning for the specific
                    // result is shown.
                    Logoff();
                    if (res == LicenseRenewResult.InvalidLicenseFormat || res == LicenseRenewResult.InvalidLicenseKey) {
                        MellerenApplication.ShowWarning(StringResources.MsgInvalidLicenseKey, HelpId.NoHelpAvailiable, this);
                    }
                    else if (res == LicenseRenewResult.ServiceTimeout) {
                        MellerenApplication.ShowWarning(StringResources.MsgLicenseServiceTimeout, HelpId.NoHelpAvailiable, this);
                    }
                    else {
                        MellerenApplication.ShowWarning(StringResources.MsgLicenseUpdateFailed, HelpId.NoHelpAvailiable, this);
                    }
                }

            } catch (Exception ex) {
                MellerenApplication.ShowException(StringResources.MsgLicenseUpdateFailed, ex, this);
            }
        }

        private void InstallLicense() {
            try {
                // Logoff runs first, even when the mode then blocks installation and the method
                // returns with only a warning.
                Logoff();
                LicenseRenewResult res;
                if (mode == LicenseKeyMode.License || mode == LicenseKeyMode.BasicLicence) {
                    res = lm.InstallLicense(txtLicKey.Text);
                    licenseInfo.UpdateLicenseInfo(MellerenApplication.Current.Perms);
                }
                else {
                    MellerenApplication.ShowWarning("Die Lizenz kann nicht installiert werden!" + Environment.NewLine + 
                        string.Format("Im Lizenzmodus '{0}' ist keine Installation der Lizenz möglich!", MellerenApplication.Current.LicenseMode), HelpId.NoHelpAvailiable, this);
                    return;
                }

                // Unlike RenewLicense, a service timeout gets no separate message here; it falls
                // into the generic install-failed warning.
                if (res == LicenseRenewResult.Success) {
                    if (MellerenApplication.Current.Perms.IsAppExpired()) {
                        MellerenApplication.ShowWarning(StringResources.MsgLicenseUpdateExpired, HelpId.NoHelpAvailiable, this);
                    }
                    else if (MellerenApplication.ShowOKCancelQuestion(StringResources.MsgLicenseInstallRestart, HelpId.NoHelpAvailiable, this) == DialogResult.OK) {
                        MellerenApplication.RestartApp();
                    }
                }
                else if (res == LicenseRenewResult.InvalidLicenseFormat || res == LicenseRenewResult.InvalidLicenseKey) {
                    MellerenApplication.ShowWarning(StringResources.MsgInvalidLicenseKey, HelpId.NoHelpAvailiable, this);
                }
                else {
                    MellerenApplication.ShowWarning(StringResources.MsgLicenseInstallFailed, HelpId.NoHelpAvailiable, this);
                }

            } catch (Exception ex) {
                MellerenApplication.ShowException(StringResources.MsgLicenseInstallFailed, ex, this);
            }
        }

        private void Logoff() {
            // Runs the file logoff command.
            new CmdFileLogoff().Execute();
        }

        #region [Events]

        private void txtLicKey_TextChanged(object sender, System.EventArgs e) {
            // Keeps the button states in step with every edit, including text set by code.
            UpdateServiceButtons();
        }

        private void btnLicServiceUpdate_Click(object sender, System.EventArgs e) {
            RenewLicense();
        }

        private void btnLicServiceInstall_Click(object sender, System.EventArgs e) {
            InstallLicense();
        }

        private void btnInstallFile_Click(object sender, System.EventArgs e) {
            InstallLicenseFile();
        }

        private void btnRemoveLicenses_Click(object sender, System.EventArgs e) {
            RemoveLicenseFiles();
        }

        private void btnQueryHwid_Click(object sender, System.EventArgs e) {
            // Putting the hardware ID into the key box raises TextChanged, so the button states
            // are recomputed for that text.
            txtLicKey.Text = LicenseManager.QueryHwid();
        }
        #endregion [Events]

        #region [Dispose]
        
        protected override void Dispose(bool disposing) {
            // components is only disposed when disposing is true; base.Dispose always runs.
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion [Dispose]

        #region [Designer]
        
        private Melleren.Controls.LicenseInfo licenseInfo;
        private Janus.Windows.EditControls.UIGroupBox grpService;
        private Janus.Windows.GridEX.EditControls.EditBox txtLicKey;
        private System.Windows.Forms.Label lblLicKey;
        private Janus.Windows.EditControls.UIButton btnLicServiceInstall;
        private Janus.Windows.EditControls.UIButton btnLicServiceUpdate;
        private System.Windows.Forms.OpenFileDialog ofLicense;
        private Janus.Windows.EditControls.UIGroupBox grpInfo;
        private System.Windows.Forms.Label lblInstall;
        /// <summary>
        /// InitControls replaces this label's designer text with one that includes the mode.
        /// </summary>
        private System.Windows.Forms.Label lblInfo;
        private Janus.Windows.EditControls.UIButton btnClose;
        private Janus.Windows.EditControls.UIButton btnInstallFile;
        private Janus.Windows.EditControls.UIButton btnRemoveLicenses;
        private Janus.Windows.EditControls.UIButton btnQueryHwid;
		
        /// <summary>
        /// Builds the layout and wires the Click and TextChanged handlers used above. btnClose
        /// carries DialogResult.Cancel, so it closes the form when the form is shown modally.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallLicenseForm));
            this.grpService = new Janus.Windows.EditControls.UIGroupBox();
            this.btnQueryHwid = new Janus.Windows.EditControls.UIButton();
            this.btnLicServiceUpdate = new Janus.Windows.EditControls.UIButton();
            this.btnLicServiceInstall = new Janus.Windows.EditControls.UIButton();
            this.lblInstall = new System.Windows.Forms.Label();
            this.txtLicKey = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblLicKey = new System.Windows.Forms.Label();
            this.ofLicense = new System.Windows.Forms.OpenFileDialog();
            this.licenseInfo = new Melleren.Controls.LicenseInfo();
            this.grpInfo = new Janus.Windows.EditControls.UIGroupBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnClose = new Janus.Windows.EditControls.UIButton();
            this.btnInstallFile = new Janus.Windows.EditControls.UIButton();
            this.btnRemoveLicenses = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.grpService)).BeginInit();
            this.grpService.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpInfo)).BeginInit();
            this.grpInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpService
            // 
            this.grpService.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpService.Controls.Add(this.btnQueryHwid);
            this.grpService.Controls.Add(this.btnLicServiceUpdate);
            this.grpService.Controls.Add(this.btnLicServiceInstall);
            this.grpService.Controls.Add(this.lblInstall);
            this.grpService.Controls.Add(this.txtLicKey);
            this.grpService.Controls.Add(this.lblLicKey);
            this.grpService.Location = new System.Drawing.Point(6, 160);
            this.grpService.Name = "grpService";
            this.grpService.Size = new System.Drawing.Size(518, 105);
            this.grpService.TabIndex = 1;
            // 
            // btnQueryHwid
            // 
            this.btnQueryHwid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnQueryHwid.Image = global::Melleren.Properties.Resources.ImgHWID;
            this.btnQueryHwid.Location = new System.Drawing.Point(480, 21);
            this.btnQueryHwid.Name = "btnQueryHwid";
            this.btnQueryHwid.Size = new System.Drawing.Size(30, 23);
            this.btnQueryHwid.TabIndex = 3;
            this.btnQueryHwid.ToolTipText = "Hardare ID anzeigen ...";
            this.btnQueryHwid.Click += new System.EventHandler(this.btnQueryHwid_Click);
            // 
            // btnLicServiceUpdate
            // 
            this.btnLicServiceUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLicServiceUpdate.Image = ((System.Drawing.Image)(resources.GetObject("btnLicServiceUpdate.Image")));
            this.btnLicServiceUpdate.Location = new System.Drawing.Point(93, 49);
            this.btnLicServiceUpdate.Name = "btnLicServiceUpdate";
            this.btnLicServiceUpdate.Size = new System.Drawing.Size(309, 44);
            this.btnLicServiceUpdate.TabIndex = 4;
            this.btnLicServiceUpdate.Text = "Aktualisieren";
            this.btnLicServiceUpdate.Click += new System.EventHandler(this.btnLicServiceUpdate_Click);
            // 
            // btnLicServiceInstall
            // 
            this.btnLicServiceInstall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLicServiceInstall.Location = new System.Drawing.Point(408, 49);
            this.btnLicServiceInstall.Name = "btnLicServiceInstall";
            this.btnLicServiceInstall.Size = new System.Drawing.Size(104, 44);
            this.btnLicServiceInstall.TabIndex = 5;
            this.btnLicServiceInstall.Text = "Neu Installieren";
            this.btnLicServiceInstall.Click += new System.EventHandler(this.btnLicServiceInstall_Click);
            // 
            // lblInstall
            // 
            this.lblInstall.AutoSize = true;
            this.lblInstall.BackColor = System.Drawing.Color.Transparent;
            this.lblInstall.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstall.Location = new System.Drawing.Point(8, 0);
            this.lblInstall.Name = "lblInstall";
            this.lblInstall.Size = new System.Drawing.Size(239, 13);
            this.lblInstall.TabIndex = 0;
            this.lblInstall.Text = "Lizenz aktualisieren bzw. neu installieren";
            // 
            // txtLicKey
            // 
            this.txtLicKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLicKey.Location = new System.Drawing.Point(93, 23);
            this.txtLicKey.Name = "txtLicKey";
            this.txtLicKey.Size = new System.Drawing.Size(381, 20);
            this.txtLicKey.TabIndex = 2;
            this.txtLicKey.TextChanged += new System.EventHandler(this.txtLicKey_TextChanged);
            // 
            // lblLicKey
            // 
            this.lblLicKey.AutoSize = true;
            this.lblLicKey.BackColor = System.Drawing.Color.Transparent;
            this.lblLicKey.Location = new System.Drawing.Point(8, 26);
            this.lblLicKey.Name = "lblLicKey";
            this.lblLicKey.Size = new System.Drawing.Size(83, 13);
            this.lblLicKey.TabIndex = 1;
            this.lblLicKey.Text = "Lizenzschlüssel:";
            // 
            // ofLicense
            // 
            this.ofLicense.FileName = "melleRen.license";
            this.ofLicense.Filter = "Lizenzdateien|*.license";
            this.ofLicense.ReadOnlyChecked = true;
            this.ofLicense.Title = "Lizenzdatei auswählen";
            // 
            // licenseInfo
            // 
            this.licenseInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.licenseInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.licenseInfo.Location = new System.Drawing.Point(6, 23);
            this.licenseInfo.Name = "licenseInfo";
            this.licenseInfo.Size = new System.Drawing.Size(506, 111);
            this.licenseInfo.TabIndex = 1;
            // 
            // grpInfo
            // 
            this.grpInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpInfo.Controls.Add(this.lblInfo);
            this.grpInfo.Controls.Add(this.licenseInfo);
            this.grpInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.grpInfo.Location = new System.Drawing.Point(6, 12);
            this.grpInfo.Name = "grpInfo";
            this.grpInfo.Size = new System.Drawing.Size(518, 139);
            this.grpInfo.TabIndex = 0;
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.Location = new System.Drawing.Point(8, -1);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(106, 13);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Installierte Lizenz";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(414, 277);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(104, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Schließen";
            // 
            // btnInstallFile
            // 
            this.btnInstallFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnInstallFile.Image = global::Melleren.Properties.Resources.ImgExploreFolder;
            this.btnInstallFile.Location = new System.Drawing.Point(6, 277);
            this.btnInstallFile.Name = "btnInstallFile";
            this.btnInstallFile.Size = new System.Drawing.Size(30, 23);
            this.btnInstallFile.TabIndex = 2;
            this.btnInstallFile.ToolTipText = "Lizenz von Lizenzdatei installieren...";
            this.btnInstallFile.Click += new System.EventHandler(this.btnInstallFile_Click);
            // 
            // btnRemoveLicenses
            // 
            this.btnRemoveLicenses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemoveLicenses.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveLicenses.Image")));
            this.btnRemoveLicenses.Location = new System.Drawing.Point(42, 277);
            this.btnRemoveLicenses.Name = "btnRemoveLicenses";
            this.btnRemoveLicenses.Size = new System.Drawing.Size(30, 23);
            this.btnRemoveLicenses.TabIndex = 3;
            this.btnRemoveLicenses.ToolTipText = "Alle installierten Lizenzen entfernen...";
            this.btnRemoveLicenses.Click += new System.EventHandler(this.btnRemoveLicenses_Click);
            // 
            // InstallLicenseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(528, 312);
            this.Controls.Add(this.btnRemoveLicenses);
            this.Controls.Add(this.btnInstallFile);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.grpInfo);
            this.Controls.Add(this.grpService);
            this.MinimumSize = new System.Drawing.Size(460, 350);
            this.Name = "InstallLicenseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Lizenzverwaltung";
            ((System.ComponentModel.ISupportInitialize)(this.grpService)).EndInit();
            this.grpService.ResumeLayout(false);
            this.grpService.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpInfo)).EndInit();
            this.grpInfo.ResumeLayout(false);
            this.grpInfo.PerformLayout();
            this.ResumeLayout(false);
        }
        
        #endregion [Designer]
    }
}
