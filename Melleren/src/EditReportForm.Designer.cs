namespace Melleren
{
    partial class EditReportForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditReportForm));
            this.btnOK = new Janus.Windows.EditControls.UIButton();
            this.btnCancel = new Janus.Windows.EditControls.UIButton();
            this.txtReportKey = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblReportKey = new System.Windows.Forms.Label();
            this.chkIsSystem = new Janus.Windows.EditControls.UICheckBox();
            this.txtName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblName = new System.Windows.Forms.Label();
            this.lblTemplateSource = new System.Windows.Forms.Label();
            this.cboTemplateSource = new Janus.Windows.EditControls.UIComboBox();
            this.txtTemplateFile = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblTemplateFile = new System.Windows.Forms.Label();
            this.btnAddTemplateData = new Janus.Windows.EditControls.UIButton();
            this.btnDeleteTemplateData = new Janus.Windows.EditControls.UIButton();
            this.txtDescription = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.btnCreateReport = new Janus.Windows.EditControls.UIButton();
            this.btnSettings = new Janus.Windows.EditControls.UIButton();
            this.error = new System.Windows.Forms.ErrorProvider(this.components);
            this.warning = new System.Windows.Forms.ErrorProvider(this.components);
            this.statusLabel = new System.Windows.Forms.Label();
            this.progressBar = new Janus.Windows.EditControls.UIProgressBar();
            this.ofDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warning)).BeginInit();
            this.SuspendLayout();
            // 
            // ofDialog
            // 
            this.ofDialog.Filter = "Berichtsvorlagen|*.xrtp;*.docx|Alle Dateien|*.*";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(282, 325);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 17;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(363, 325);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtReportKey
            // 
            this.txtReportKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtReportKey.Location = new System.Drawing.Point(84, 32);
            this.txtReportKey.Name = "txtReportKey";
            this.txtReportKey.Size = new System.Drawing.Size(189, 20);
            this.txtReportKey.TabIndex = 2;
            // 
            // lblReportKey
            // 
            this.lblReportKey.AutoSize = true;
            this.lblReportKey.Location = new System.Drawing.Point(9, 35);
            this.lblReportKey.Name = "lblReportKey";
            this.lblReportKey.Size = new System.Drawing.Size(72, 13);
            this.lblReportKey.TabIndex = 1;
            this.lblReportKey.Text = "Kennzeichen:";
            // 
            // chkIsSystem
            // 
            this.chkIsSystem.Location = new System.Drawing.Point(84, 3);
            this.chkIsSystem.Name = "chkIsSystem";
            this.chkIsSystem.Size = new System.Drawing.Size(116, 23);
            this.chkIsSystem.TabIndex = 0;
            this.chkIsSystem.Text = "Systembericht";
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(84, 58);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(348, 20);
            this.txtName.TabIndex = 4;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(9, 61);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(72, 13);
            this.lblName.TabIndex = 3;
            this.lblName.Text = "Bezeichnung:";
            // 
            // lblTemplateSource
            // 
            this.lblTemplateSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTemplateSource.AutoSize = true;
            this.lblTemplateSource.Location = new System.Drawing.Point(9, 259);
            this.lblTemplateSource.Name = "lblTemplateSource";
            this.lblTemplateSource.Size = new System.Drawing.Size(40, 13);
            this.lblTemplateSource.TabIndex = 11;
            this.lblTemplateSource.Text = "Quelle:";
            // 
            // cboTemplateSource
            // 
            this.cboTemplateSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboTemplateSource.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cboTemplateSource.Location = new System.Drawing.Point(84, 255);
            this.cboTemplateSource.Name = "cboTemplateSource";
            this.cboTemplateSource.Size = new System.Drawing.Size(350, 20);
            this.cboTemplateSource.TabIndex = 12;
            // 
            // txtTemplateFile
            // 
            this.txtTemplateFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTemplateFile.ButtonStyle = Janus.Windows.GridEX.EditControls.EditButtonStyle.Ellipsis;
            this.txtTemplateFile.Location = new System.Drawing.Point(84, 84);
            this.txtTemplateFile.Name = "txtTemplateFile";
            this.txtTemplateFile.Size = new System.Drawing.Size(348, 20);
            this.txtTemplateFile.TabIndex = 6;
            this.txtTemplateFile.ButtonClick += new System.EventHandler(this.txtTemplateFile_ButtonClick);
            // 
            // lblTemplateFile
            // 
            this.lblTemplateFile.AutoSize = true;
            this.lblTemplateFile.Location = new System.Drawing.Point(9, 87);
            this.lblTemplateFile.Name = "lblTemplateFile";
            this.lblTemplateFile.Size = new System.Drawing.Size(69, 13);
            this.lblTemplateFile.TabIndex = 5;
            this.lblTemplateFile.Text = "Vorlagedatei:";
            // 
            // btnAddTemplateData
            // 
            this.btnAddTemplateData.Image = global::Melleren.Properties.Resources.ImgAdd;
            this.btnAddTemplateData.ImageHorizontalAlignment = Janus.Windows.EditControls.ImageHorizontalAlignment.Center;
            this.btnAddTemplateData.Location = new System.Drawing.Point(84, 110);
            this.btnAddTemplateData.Name = "btnAddTemplateData";
            this.btnAddTemplateData.Size = new System.Drawing.Size(255, 23);
            this.btnAddTemplateData.TabIndex = 7;
            this.btnAddTemplateData.Text = "Berichtsvorlage in Datenbank installieren";
            this.btnAddTemplateData.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            this.btnAddTemplateData.Click += new System.EventHandler(this.btnAddTemplateData_Click);
            // 
            // btnDeleteTemplateData
            // 
            this.btnDeleteTemplateData.Image = global::Melleren.Properties.Resources.ImgDelete;
            this.btnDeleteTemplateData.ImageHorizontalAlignment = Janus.Windows.EditControls.ImageHorizontalAlignment.Center;
            this.btnDeleteTemplateData.Location = new System.Drawing.Point(84, 139);
            this.btnDeleteTemplateData.Name = "btnDeleteTemplateData";
            this.btnDeleteTemplateData.Size = new System.Drawing.Size(255, 23);
            this.btnDeleteTemplateData.TabIndex = 8;
            this.btnDeleteTemplateData.Text = "Berichtsvorlage aus Datenbank entfernen";
            this.btnDeleteTemplateData.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            this.btnDeleteTemplateData.Click += new System.EventHandler(this.btnDeleteTemplateData_Click);
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.Location = new System.Drawing.Point(84, 169);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(348, 80);
            this.txtDescription.TabIndex = 10;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(9, 169);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(75, 13);
            this.lblDescription.TabIndex = 9;
            this.lblDescription.Text = "Beschreibung:";
            // 
            // btnCreateReport
            // 
            this.btnCreateReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCreateReport.Location = new System.Drawing.Point(84, 281);
            this.btnCreateReport.Name = "btnCreateReport";
            this.btnCreateReport.Size = new System.Drawing.Size(140, 23);
            this.btnCreateReport.TabIndex = 13;
            this.btnCreateReport.Text = "Bericht erstellen...";
            this.btnCreateReport.Click += new System.EventHandler(this.btnCreateReport_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSettings.Location = new System.Drawing.Point(230, 281);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(140, 23);
            this.btnSettings.TabIndex = 14;
            this.btnSettings.Text = "Einstellungen...";
            // 
            // error
            // 
            this.error.ContainerControl = this;
            // 
            // warning
            // 
            this.warning.ContainerControl = this;
            this.warning.Icon = ((System.Drawing.Icon)(resources.GetObject("warning.Icon")));
            // 
            // statusLabel
            // 
            this.statusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.statusLabel.AutoEllipsis = true;
            this.statusLabel.BackColor = System.Drawing.Color.Transparent;
            this.statusLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusLabel.ForeColor = System.Drawing.SystemColors.InfoText;
            this.statusLabel.Location = new System.Drawing.Point(100, 328);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(176, 18);
            this.statusLabel.TabIndex = 16;
            this.statusLabel.Text = "Status";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusLabel.UseCompatibleTextRendering = true;
            this.statusLabel.Visible = false;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.progressBar.Location = new System.Drawing.Point(6, 326);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(88, 22);
            this.progressBar.TabIndex = 15;
            this.progressBar.Visible = false;
            // 
            // EditReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 354);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.btnCreateReport);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.btnDeleteTemplateData);
            this.Controls.Add(this.btnAddTemplateData);
            this.Controls.Add(this.lblTemplateFile);
            this.Controls.Add(this.txtTemplateFile);
            this.Controls.Add(this.cboTemplateSource);
            this.Controls.Add(this.lblTemplateSource);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.chkIsSystem);
            this.Controls.Add(this.txtReportKey);
            this.Controls.Add(this.lblReportKey);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(390, 350);
            this.Name = "EditReportForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Berichtsdefinition";
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warning)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Janus.Windows.EditControls.UIButton btnOK;
        private Janus.Windows.EditControls.UIButton btnCancel;
        private Janus.Windows.GridEX.EditControls.EditBox txtReportKey;
        private System.Windows.Forms.Label lblReportKey;
        private Janus.Windows.EditControls.UICheckBox chkIsSystem;
        private Janus.Windows.GridEX.EditControls.EditBox txtName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblTemplateSource;
        private Janus.Windows.EditControls.UIComboBox cboTemplateSource;
        private Janus.Windows.GridEX.EditControls.EditBox txtTemplateFile;
        private System.Windows.Forms.Label lblTemplateFile;
        private Janus.Windows.EditControls.UIButton btnAddTemplateData;
        private Janus.Windows.EditControls.UIButton btnDeleteTemplateData;
        private Janus.Windows.GridEX.EditControls.EditBox txtDescription;
        private System.Windows.Forms.Label lblDescription;
        private Janus.Windows.EditControls.UIButton btnCreateReport;
        private Janus.Windows.EditControls.UIButton btnSettings;
        private System.Windows.Forms.ErrorProvider error;
        private System.Windows.Forms.ErrorProvider warning;
        private System.Windows.Forms.Label statusLabel;
        private Janus.Windows.EditControls.UIProgressBar progressBar;
        private System.Windows.Forms.OpenFileDialog ofDialog;
    }
}
