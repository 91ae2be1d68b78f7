namespace Melleren
{
    partial class DefaultExportForm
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
            this.iudYear = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
            this.lblYear = new System.Windows.Forms.Label();
            this.btnExportRecValues = new Janus.Windows.EditControls.UIButton();
            this.chkOpenFile = new Janus.Windows.EditControls.UICheckBox();
            this.sfDialog = new System.Windows.Forms.SaveFileDialog();
            this.grpContent = new Janus.Windows.EditControls.UIGroupBox();
            this.btnProtocol = new Janus.Windows.EditControls.UIButton();
            this.bgWorker = new System.ComponentModel.BackgroundWorker();
            this.progBar = new System.Windows.Forms.ProgressBar();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnCancel = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.grpContent)).BeginInit();
            this.grpContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // iudYear
            // 
            this.iudYear.Location = new System.Drawing.Point(50, 12);
            this.iudYear.Maximum = 4000;
            this.iudYear.Minimum = 1900;
            this.iudYear.Name = "iudYear";
            this.iudYear.Size = new System.Drawing.Size(63, 20);
            this.iudYear.TabIndex = 7;
            this.iudYear.Value = 2000;
            // 
            // lblYear
            // 
            this.lblYear.AutoSize = true;
            this.lblYear.Location = new System.Drawing.Point(14, 15);
            this.lblYear.Name = "lblYear";
            this.lblYear.Size = new System.Drawing.Size(30, 13);
            this.lblYear.TabIndex = 8;
            this.lblYear.Text = "Jahr:";
            // 
            // btnExportRecValues
            // 
            this.btnExportRecValues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExportRecValues.Location = new System.Drawing.Point(12, 75);
            this.btnExportRecValues.Name = "btnExportRecValues";
            this.btnExportRecValues.Size = new System.Drawing.Size(274, 32);
            this.btnExportRecValues.TabIndex = 15;
            this.btnExportRecValues.Text = "Betriebsdaten exportieren...";
            this.btnExportRecValues.Click += new System.EventHandler(this.btnExportRecValues_Click);
            // 
            // chkOpenFile
            // 
            this.chkOpenFile.Location = new System.Drawing.Point(124, 9);
            this.chkOpenFile.Name = "chkOpenFile";
            this.chkOpenFile.Size = new System.Drawing.Size(171, 23);
            this.chkOpenFile.TabIndex = 21;
            this.chkOpenFile.Text = "Datei nach Export öffnen ";
            // 
            // grpContent
            // 
            this.grpContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpContent.Controls.Add(this.btnProtocol);
            this.grpContent.Controls.Add(this.btnExportRecValues);
            this.grpContent.Controls.Add(this.lblYear);
            this.grpContent.Controls.Add(this.chkOpenFile);
            this.grpContent.Controls.Add(this.iudYear);
            this.grpContent.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.grpContent.Location = new System.Drawing.Point(0, 0);
            this.grpContent.Name = "grpContent";
            this.grpContent.Size = new System.Drawing.Size(298, 116);
            this.grpContent.TabIndex = 22;
            // 
            // btnProtocol
            // 
            this.btnProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProtocol.Location = new System.Drawing.Point(12, 38);
            this.btnProtocol.Name = "btnProtocol";
            this.btnProtocol.Size = new System.Drawing.Size(274, 32);
            this.btnProtocol.TabIndex = 22;
            this.btnProtocol.Text = "Standard-Betriebsprotokoll erstellen...";
            this.btnProtocol.Click += new System.EventHandler(this.btnProtocol_Click);
            // 
            // bgWorker
            // 
            this.bgWorker.WorkerReportsProgress = true;
            this.bgWorker.WorkerSupportsCancellation = true;
            this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
            this.bgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorker_ProgressChanged);
            this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
            // 
            // progBar
            // 
            this.progBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progBar.Location = new System.Drawing.Point(12, 148);
            this.progBar.Name = "progBar";
            this.progBar.Size = new System.Drawing.Size(274, 23);
            this.progBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progBar.TabIndex = 23;
            this.progBar.Value = 50;
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.Location = new System.Drawing.Point(14, 110);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(272, 35);
            this.lblMessage.TabIndex = 22;
            this.lblMessage.Text = "Statustext";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(12, 179);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(274, 25);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.Text = "Beenden";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // DefaultExportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(298, 216);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.progBar);
            this.Controls.Add(this.grpContent);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(314, 252);
            this.Name = "DefaultExportForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Standard-Export";
            ((System.ComponentModel.ISupportInitialize)(this.grpContent)).EndInit();
            this.grpContent.ResumeLayout(false);
            this.grpContent.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Janus.Windows.GridEX.EditControls.IntegerUpDown iudYear;
        private System.Windows.Forms.Label lblYear;
        private Janus.Windows.EditControls.UIButton btnExportRecValues;
        private Janus.Windows.EditControls.UICheckBox chkOpenFile;
        private System.Windows.Forms.SaveFileDialog sfDialog;
        private Janus.Windows.EditControls.UIGroupBox grpContent;
        private System.ComponentModel.BackgroundWorker bgWorker;
        private System.Windows.Forms.ProgressBar progBar;
        private System.Windows.Forms.Label lblMessage;
        private Janus.Windows.EditControls.UIButton btnCancel;
        private Janus.Windows.EditControls.UIButton btnProtocol;
    }
}
