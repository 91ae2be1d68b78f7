using System;
namespace Melleren
{
    using System.Windows.Forms;
    partial class ExportLightDbForm
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Janus.Windows.EditControls.UIButton btnBackup;
        private Janus.Windows.EditControls.UIComboBox cboPlant;
        private Label lblPLant;
        private Label lblBackupDir;
        private Label lblBackupName;
        private Janus.Windows.GridEX.EditControls.EditBox txtBackupDir;
        private Janus.Windows.GridEX.EditControls.EditBox txtBackupName;
        private FolderBrowserDialog fbDialog;
        private Label statusLabel;
        private Janus.Windows.EditControls.UIProgressBar progressBar;
        private Janus.Windows.EditControls.UIGroupBox grpBack;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBackup = new Janus.Windows.EditControls.UIButton();
            this.cboPlant = new Janus.Windows.EditControls.UIComboBox();
            this.lblPLant = new System.Windows.Forms.Label();
            this.lblBackupDir = new System.Windows.Forms.Label();
            this.lblBackupName = new System.Windows.Forms.Label();
            this.txtBackupDir = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtBackupName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.fbDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.statusLabel = new System.Windows.Forms.Label();
            this.progressBar = new Janus.Windows.EditControls.UIProgressBar();
            this.grpBack = new Janus.Windows.EditControls.UIGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.grpBack)).BeginInit();
            this.grpBack.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBackup
            // 
            this.btnBackup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBackup.Location = new System.Drawing.Point(6, 91);
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.Size = new System.Drawing.Size(396, 47);
            this.btnBackup.TabIndex = 8;
            this.btnBackup.Text = "Datenbankdatei erstellen ...";
            this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
            // 
            // cboPlant
            // 
            this.cboPlant.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboPlant.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cboPlant.Location = new System.Drawing.Point(100, 6);
            this.cboPlant.Name = "cboPlant";
            this.cboPlant.Size = new System.Drawing.Size(302, 20);
            this.cboPlant.TabIndex = 1;
            this.cboPlant.SelectedValueChanged += new System.EventHandler(this.cboPlant_SelectedValueChanged);
            // 
            // lblPLant
            // 
            this.lblPLant.AutoSize = true;
            this.lblPLant.BackColor = System.Drawing.Color.Transparent;
            this.lblPLant.Location = new System.Drawing.Point(12, 10);
            this.lblPLant.Name = "lblPLant";
            this.lblPLant.Size = new System.Drawing.Size(43, 13);
            this.lblPLant.TabIndex = 0;
            this.lblPLant.Text = "Anlage:";
            // 
            // lblBackupDir
            // 
            this.lblBackupDir.AutoSize = true;
            this.lblBackupDir.BackColor = System.Drawing.Color.Transparent;
            this.lblBackupDir.Location = new System.Drawing.Point(12, 35);
            this.lblBackupDir.Name = "lblBackupDir";
            this.lblBackupDir.Size = new System.Drawing.Size(80, 13);
            this.lblBackupDir.TabIndex = 2;
            this.lblBackupDir.Text = "Zeilverzeichnis:";
            // 
            // lblBackupName
            // 
            this.lblBackupName.AutoSize = true;
            this.lblBackupName.BackColor = System.Drawing.Color.Transparent;
            this.lblBackupName.Location = new System.Drawing.Point(12, 61);
            this.lblBackupName.Name = "lblBackupName";
            this.lblBackupName.Size = new System.Drawing.Size(61, 13);
            this.lblBackupName.TabIndex = 4;
            this.lblBackupName.Text = "Dateiname:";
            // 
            // txtBackupDir
            // 
            this.txtBackupDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBackupDir.ButtonStyle = Janus.Windows.GridEX.EditControls.EditButtonStyle.Ellipsis;
            this.txtBackupDir.Location = new System.Drawing.Point(100, 32);
            this.txtBackupDir.Name = "txtBackupDir";
            this.txtBackupDir.Size = new System.Drawing.Size(302, 20);
            this.txtBackupDir.TabIndex = 3;
            this.txtBackupDir.ButtonClick += new System.EventHandler(this.txtBackupDir_ButtonClick);
            // 
            // txtBackupName
            // 
            this.txtBackupName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBackupName.Location = new System.Drawing.Point(100, 58);
            this.txtBackupName.Name = "txtBackupName";
            this.txtBackupName.Size = new System.Drawing.Size(302, 20);
            this.txtBackupName.TabIndex = 5;
            // 
            // fbDialog
            // 
            this.fbDialog.Description = "Verzeichnis für Sicherungsdateien auswählen.";
            // 
            // statusLabel
            // 
            this.statusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.statusLabel.AutoEllipsis = true;
            this.statusLabel.BackColor = System.Drawing.Color.Transparent;
            this.statusLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusLabel.ForeColor = System.Drawing.SystemColors.InfoText;
            this.statusLabel.Location = new System.Drawing.Point(100, 145);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(302, 18);
            this.statusLabel.TabIndex = 2;
            this.statusLabel.Text = "Status";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusLabel.UseCompatibleTextRendering = true;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.progressBar.Location = new System.Drawing.Point(6, 143);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(88, 22);
            this.progressBar.TabIndex = 1;
            // 
            // grpBack
            // 
            this.grpBack.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBack.BackColor = System.Drawing.Color.Transparent;
            this.grpBack.Controls.Add(this.txtBackupName);
            this.grpBack.Controls.Add(this.btnBackup);
            this.grpBack.Controls.Add(this.cboPlant);
            this.grpBack.Controls.Add(this.lblPLant);
            this.grpBack.Controls.Add(this.lblBackupDir);
            this.grpBack.Controls.Add(this.lblBackupName);
            this.grpBack.Controls.Add(this.txtBackupDir);
            this.grpBack.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.grpBack.Location = new System.Drawing.Point(0, 0);
            this.grpBack.Name = "grpBack";
            this.grpBack.Size = new System.Drawing.Size(408, 138);
            this.grpBack.TabIndex = 0;
            // 
            // ExportLightDbForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(408, 170);
            this.Controls.Add(this.grpBack);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.progressBar);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(370, 200);
            this.Name = "ExportLightDbForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "melleRen Datenbankdatei";
            ((System.ComponentModel.ISupportInitialize)(this.grpBack)).EndInit();
            this.grpBack.ResumeLayout(false);
            this.grpBack.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
