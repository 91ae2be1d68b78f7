namespace Melleren {

    partial class AdminDatabaseForm {

        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            Janus.Windows.GridEX.GridEXLayout gridBackupFiles_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminDatabaseForm));
            this.ofDialog = new System.Windows.Forms.OpenFileDialog();
            this.txtSql = new Janus.Windows.GridEX.EditControls.EditBox();
            this.btnLoad = new Janus.Windows.EditControls.UIButton();
            this.btnExec = new Janus.Windows.EditControls.UIButton();
            this.btnCancel = new Janus.Windows.EditControls.UIButton();
            this.txtOutput = new Janus.Windows.GridEX.EditControls.EditBox();
            this.tabStrip = new Janus.Windows.UI.Tab.UITab();
            this.tabBackup = new Janus.Windows.UI.Tab.UITabPage();
            this.btnExplorer = new Janus.Windows.EditControls.UIButton();
            this.label2 = new System.Windows.Forms.Label();
            this.txtBckFileName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.btnDeletedBackup = new Janus.Windows.EditControls.UIButton();
            this.btnRestore = new Janus.Windows.EditControls.UIButton();
            this.btnBackup = new Janus.Windows.EditControls.UIButton();
            this.gridBackupFiles = new Janus.Windows.GridEX.GridEX();
            this.lblBackupFolder = new System.Windows.Forms.Label();
            this.txtBackupFolder = new Janus.Windows.GridEX.EditControls.EditBox();
            this.tabSqlScript = new Janus.Windows.UI.Tab.UITabPage();
            this.splitSqlScript = new System.Windows.Forms.SplitContainer();
            this.fbDialog = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.tabStrip)).BeginInit();
            this.tabStrip.SuspendLayout();
            this.tabBackup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridBackupFiles)).BeginInit();
            this.tabSqlScript.SuspendLayout();
            this.splitSqlScript.Panel1.SuspendLayout();
            this.splitSqlScript.Panel2.SuspendLayout();
            this.splitSqlScript.SuspendLayout();
            this.SuspendLayout();
            // 
            // ofDialog
            // 
            this.ofDialog.DefaultExt = "sql";
            this.ofDialog.Filter = "Datenbank Dateien|*.sql|Alle Dateien|*.*";
            // 
            // txtSql
            // 
            this.txtSql.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtSql.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSql.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.txtSql.Location = new System.Drawing.Point(0, 0);
            this.txtSql.Multiline = true;
            this.txtSql.Name = "txtSql";
            this.txtSql.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSql.Size = new System.Drawing.Size(430, 136);
            this.txtSql.TabIndex = 0;
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new System.Drawing.Point(5, 9);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(107, 23);
            this.btnLoad.TabIndex = 0;
            this.btnLoad.Text = "Datei laden ..";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnExec
            // 
            this.btnExec.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnExec.Location = new System.Drawing.Point(286, 9);
            this.btnExec.Name = "btnExec";
            this.btnExec.Size = new System.Drawing.Size(149, 23);
            this.btnExec.TabIndex = 0;
            this.btnExec.Text = "SQL Skript ausführen ";
            this.btnExec.Click += new System.EventHandler(this.btnExec_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.Location = new System.Drawing.Point(356, 310);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(97, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Schließen";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtOutput
            // 
            this.txtOutput.BackColor = System.Drawing.SystemColors.Info;
            this.txtOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtOutput.Location = new System.Drawing.Point(0, 0);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ReadOnly = true;
            this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtOutput.Size = new System.Drawing.Size(430, 91);
            this.txtOutput.TabIndex = 0;
            // 
            // tabStrip
            // 
            this.tabStrip.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabStrip.Location = new System.Drawing.Point(7, 7);
            this.tabStrip.Name = "tabStrip";
            this.tabStrip.Size = new System.Drawing.Size(446, 296);
            this.tabStrip.TabIndex = 5;
            this.tabStrip.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
                this.tabBackup,
                this.tabSqlScript});
            // 
            // tabBackup
            // 
            this.tabBackup.Controls.Add(this.btnExplorer);
            this.tabBackup.Controls.Add(this.label2);
            this.tabBackup.Controls.Add(this.txtBckFileName);
            this.tabBackup.Controls.Add(this.btnDeletedBackup);
            this.tabBackup.Controls.Add(this.btnRestore);
            this.tabBackup.Controls.Add(this.btnBackup);
            this.tabBackup.Controls.Add(this.gridBackupFiles);
            this.tabBackup.Controls.Add(this.lblBackupFolder);
            this.tabBackup.Controls.Add(this.txtBackupFolder);
            this.tabBackup.Location = new System.Drawing.Point(1, 21);
            this.tabBackup.Name = "tabBackup";
            this.tabBackup.Size = new System.Drawing.Size(442, 272);
            this.tabBackup.TabStop = true;
            this.tabBackup.Text = "Backup && Restore";
            // 
            // btnExplorer
            // 
            this.btnExplorer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnExplorer.Image = global::Melleren.Properties.Resources.ImgExploreFolder;
            this.btnExplorer.Location = new System.Drawing.Point(396, 4);
            this.btnExplorer.Name = "btnExplorer";
            this.btnExplorer.Size = new System.Drawing.Size(35, 23);
            this.btnExplorer.TabIndex = 2;
            this.btnExplorer.ToolTipText = "Verzeichnis im Dateiexplorer öffnen";
            this.btnExplorer.Click += new System.EventHandler(this.btnExplorer_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(11, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Dateiname (Neu):";
            // 
            // txtBckFileName
            // 
            this.txtBckFileName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtBckFileName.Location = new System.Drawing.Point(107, 32);
            this.txtBckFileName.Name = "txtBckFileName";
            this.txtBckFileName.Size = new System.Drawing.Size(283, 20);
            this.txtBckFileName.TabIndex = 4;
            // 
            // btnDeletedBackup
            // 
            this.btnDeletedBackup.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnDeletedBackup.Image = global::Melleren.Properties.Resources.ImgDelete;
            this.btnDeletedBackup.Location = new System.Drawing.Point(396, 236);
            this.btnDeletedBackup.Name = "btnDeletedBackup";
            this.btnDeletedBackup.Size = new System.Drawing.Size(35, 23);
            this.btnDeletedBackup.TabIndex = 8;
            this.btnDeletedBackup.ToolTipText = "Ausgewählte Sicherung entfernen";
            this.btnDeletedBackup.Click += new System.EventHandler(this.btnDeletedBackup_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnRestore.Image = global::Melleren.Properties.Resources.ImgDbRestore;
            this.btnRestore.Location = new System.Drawing.Point(396, 207);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(35, 23);
            this.btnRestore.TabIndex = 7;
            this.btnRestore.ToolTipText = "Datenbank aus der ausgewählter Sicherung wiederherstellen";
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnBackup
            // 
            this.btnBackup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnBackup.Image = global::Melleren.Properties.Resources.ImgDbBackup;
            this.btnBackup.Location = new System.Drawing.Point(396, 30);
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.Size = new System.Drawing.Size(35, 23);
            this.btnBackup.TabIndex = 5;
            this.btnBackup.ToolTipText = "Datenbank Sicherung erstellen.";
            this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
            // 
            // gridBackupFiles
            // 
            this.gridBackupFiles.AllowColumnDrag = false;
            this.gridBackupFiles.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridBackupFiles.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.gridBackupFiles.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            this.gridBackupFiles.ColumnAutoResize = true;
            gridBackupFiles_DesignTimeLayout.LayoutString = resources.GetString("gridBackupFiles_DesignTimeLayout.LayoutString");
            this.gridBackupFiles.DesignTimeLayout = gridBackupFiles_DesignTimeLayout;
            this.gridBackupFiles.GroupByBoxVisible = false;
            this.gridBackupFiles.Location = new System.Drawing.Point(11, 58);
            this.gridBackupFiles.Name = "gridBackupFiles";
            this.gridBackupFiles.Size = new System.Drawing.Size(379, 201);
            this.gridBackupFiles.TabIndex = 6;
            // 
            // lblBackupFolder
            // 
            this.lblBackupFolder.AutoSize = true;
            this.lblBackupFolder.BackColor = System.Drawing.Color.Transparent;
            this.lblBackupFolder.Location = new System.Drawing.Point(11, 9);
            this.lblBackupFolder.Name = "lblBackupFolder";
            this.lblBackupFolder.Size = new System.Drawing.Size(64, 13);
            this.lblBackupFolder.TabIndex = 0;
            this.lblBackupFolder.Text = "Verzeichnis:";
            // 
            // txtBackupFolder
            // 
            this.txtBackupFolder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtBackupFolder.ButtonStyle = Janus.Windows.GridEX.EditControls.EditButtonStyle.Ellipsis;
            this.txtBackupFolder.Location = new System.Drawing.Point(107, 6);
            this.txtBackupFolder.Name = "txtBackupFolder";
            this.txtBackupFolder.Size = new System.Drawing.Size(283, 20);
            this.txtBackupFolder.TabIndex = 1;
            this.txtBackupFolder.ButtonClick += new System.EventHandler(this.txtBackupFolder_ButtonClick);
            this.txtBackupFolder.Validated += new System.EventHandler(this.txtBackupFolder_Validated);
            // 
            // tabSqlScript
            // 
            this.tabSqlScript.Controls.Add(this.btnExec);
            this.tabSqlScript.Controls.Add(this.splitSqlScript);
            this.tabSqlScript.Controls.Add(this.btnLoad);
            this.tabSqlScript.Location = new System.Drawing.Point(1, 21);
            this.tabSqlScript.Name = "tabSqlScript";
            this.tabSqlScript.Size = new System.Drawing.Size(441, 272);
            this.tabSqlScript.TabStop = true;
            this.tabSqlScript.Text = "SQL Befehle";
            // 
            // splitSqlScript
            // 
            this.splitSqlScript.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.splitSqlScript.Location = new System.Drawing.Point(5, 38);
            this.splitSqlScript.Name = "splitSqlScript";
            this.splitSqlScript.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitSqlScript.Panel1
            // 
            this.splitSqlScript.Panel1.Controls.Add(this.txtSql);
            // 
            // splitSqlScript.Panel2
            // 
            this.splitSqlScript.Panel2.Controls.Add(this.txtOutput);
            this.splitSqlScript.Size = new System.Drawing.Size(430, 231);
            this.splitSqlScript.SplitterDistance = 136;
            this.splitSqlScript.TabIndex = 0;
            // 
            // fbDialog
            // 
            this.fbDialog.Description = "Verzeichnis für Sicherungsdateien auswählen.";
            // 
            // AdminDatabaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 340);
            this.Controls.Add(this.tabStrip);
            this.Controls.Add(this.btnCancel);
            this.MinimumSize = new System.Drawing.Size(440, 330);
            this.Name = "AdminDatabaseForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Datenbankwartung";
            ((System.ComponentModel.ISupportInitialize)(this.tabStrip)).EndInit();
            this.tabStrip.ResumeLayout(false);
            this.tabBackup.ResumeLayout(false);
            this.tabBackup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridBackupFiles)).EndInit();
            this.tabSqlScript.ResumeLayout(false);
            this.splitSqlScript.Panel1.ResumeLayout(false);
            this.splitSqlScript.Panel1.PerformLayout();
            this.splitSqlScript.Panel2.ResumeLayout(false);
            this.splitSqlScript.Panel2.PerformLayout();
            this.splitSqlScript.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.OpenFileDialog ofDialog;
        private Janus.Windows.GridEX.EditControls.EditBox txtSql;
        private Janus.Windows.EditControls.UIButton btnLoad;
        private Janus.Windows.EditControls.UIButton btnExec;
        private Janus.Windows.EditControls.UIButton btnCancel;
        private Janus.Windows.GridEX.EditControls.EditBox txtOutput;
        private Janus.Windows.UI.Tab.UITab tabStrip;
        private Janus.Windows.UI.Tab.UITabPage tabBackup;
        private Janus.Windows.UI.Tab.UITabPage tabSqlScript;
        private System.Windows.Forms.SplitContainer splitSqlScript;
        private System.Windows.Forms.FolderBrowserDialog fbDialog;
        private System.Windows.Forms.Label lblBackupFolder;
        private Janus.Windows.GridEX.EditControls.EditBox txtBackupFolder;
        private Janus.Windows.EditControls.UIButton btnBackup;
        private Janus.Windows.GridEX.GridEX gridBackupFiles;
        private Janus.Windows.EditControls.UIButton btnDeletedBackup;
        private Janus.Windows.EditControls.UIButton btnRestore;
        private Janus.Windows.GridEX.EditControls.EditBox txtBckFileName;
        private System.Windows.Forms.Label label2;
        private Janus.Windows.EditControls.UIButton btnExplorer;
    }
}
