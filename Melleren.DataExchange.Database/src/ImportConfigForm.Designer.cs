namespace Melleren.DataExchange.Database {
    partial class ImportConfigForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout m_RefGrid_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportConfigForm));
            this.m_TabStrip = new Janus.Windows.UI.Tab.UITab();
            this.m_tabCommon = new Janus.Windows.UI.Tab.UITabPage();
            this.m_chkUseNewConn = new System.Windows.Forms.CheckBox();
            this.m_lblMaxDate = new System.Windows.Forms.Label();
            this.m_dtpMaxDate = new System.Windows.Forms.DateTimePicker();
            this.m_dtpMinDate = new System.Windows.Forms.DateTimePicker();
            this.m_lblMinDate = new System.Windows.Forms.Label();
            this.m_lblParamKeyCol = new System.Windows.Forms.Label();
            this.m_txtParamKeyCol = new Janus.Windows.GridEX.EditControls.EditBox();
            this.m_lblTableName = new System.Windows.Forms.Label();
            this.m_txtTableName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.m_lblDateFormat = new System.Windows.Forms.Label();
            this.m_txtDateFormat = new Janus.Windows.GridEX.EditControls.EditBox();
            this.m_lblDateOffset = new System.Windows.Forms.Label();
            this.m_udDateOffset = new System.Windows.Forms.NumericUpDown();
            this.m_lblTextCol = new System.Windows.Forms.Label();
            this.m_txtTextCol = new Janus.Windows.GridEX.EditControls.EditBox();
            this.m_lblNumCol = new System.Windows.Forms.Label();
            this.m_txtNumCol = new Janus.Windows.GridEX.EditControls.EditBox();
            this.m_lblDateCol = new System.Windows.Forms.Label();
            this.m_txtDateCol = new Janus.Windows.GridEX.EditControls.EditBox();
            this.m_lblConfigString = new System.Windows.Forms.Label();
            this.m_txtConnString = new Janus.Windows.GridEX.EditControls.EditBox();
            this.m_chkInfo = new System.Windows.Forms.CheckBox();
            this.m_btnDefaults = new Janus.Windows.EditControls.UIButton();
            this.m_tabImportRef = new Janus.Windows.UI.Tab.UITabPage();
            this.btnCopyClip = new Janus.Windows.EditControls.UIButton();
            this.btnPasteExcel = new Janus.Windows.EditControls.UIButton();
            this.m_RefGrid = new Janus.Windows.GridEX.GridEX();
            this.m_tabTemplate = new Janus.Windows.UI.Tab.UITabPage();
            this.m_txtTemplate = new Janus.Windows.GridEX.EditControls.EditBox();
            this.btnOK = new Janus.Windows.EditControls.UIButton();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_TabStrip)).BeginInit();
            this.m_TabStrip.SuspendLayout();
            this.m_tabCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_udDateOffset)).BeginInit();
            this.m_tabImportRef.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_RefGrid)).BeginInit();
            this.m_tabTemplate.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TabStrip
            // 
            this.m_TabStrip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_TabStrip.Location = new System.Drawing.Point(8, 8);
            this.m_TabStrip.Name = "m_TabStrip";
            this.m_TabStrip.Size = new System.Drawing.Size(467, 325);
            this.m_TabStrip.TabIndex = 0;
            this.m_TabStrip.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.m_tabCommon,
            this.m_tabImportRef,
            this.m_tabTemplate});
            // 
            // m_tabCommon
            // 
            this.m_tabCommon.Controls.Add(this.m_chkUseNewConn);
            this.m_tabCommon.Controls.Add(this.m_lblMaxDate);
            this.m_tabCommon.Controls.Add(this.m_dtpMaxDate);
            this.m_tabCommon.Controls.Add(this.m_dtpMinDate);
            this.m_tabCommon.Controls.Add(this.m_lblMinDate);
            this.m_tabCommon.Controls.Add(this.m_lblParamKeyCol);
            this.m_tabCommon.Controls.Add(this.m_txtParamKeyCol);
            this.m_tabCommon.Controls.Add(this.m_lblTableName);
            this.m_tabCommon.Controls.Add(this.m_txtTableName);
            this.m_tabCommon.Controls.Add(this.m_lblDateFormat);
            this.m_tabCommon.Controls.Add(this.m_txtDateFormat);
            this.m_tabCommon.Controls.Add(this.m_lblDateOffset);
            this.m_tabCommon.Controls.Add(this.m_udDateOffset);
            this.m_tabCommon.Controls.Add(this.m_lblTextCol);
            this.m_tabCommon.Controls.Add(this.m_txtTextCol);
            this.m_tabCommon.Controls.Add(this.m_lblNumCol);
            this.m_tabCommon.Controls.Add(this.m_txtNumCol);
            this.m_tabCommon.Controls.Add(this.m_lblDateCol);
            this.m_tabCommon.Controls.Add(this.m_txtDateCol);
            this.m_tabCommon.Controls.Add(this.m_lblConfigString);
            this.m_tabCommon.Controls.Add(this.m_txtConnString);
            this.m_tabCommon.Controls.Add(this.m_chkInfo);
            this.m_tabCommon.Controls.Add(this.m_btnDefaults);
            this.m_tabCommon.Location = new System.Drawing.Point(1, 21);
            this.m_tabCommon.Name = "m_tabCommon";
            this.m_tabCommon.Size = new System.Drawing.Size(463, 301);
            this.m_tabCommon.TabStop = true;
            this.m_tabCommon.Text = "Allgemein";
            // 
            // m_chkUseNewConn
            // 
            this.m_chkUseNewConn.AutoSize = true;
            this.m_chkUseNewConn.BackColor = System.Drawing.Color.Transparent;
            this.m_chkUseNewConn.Location = new System.Drawing.Point(11, 245);
            this.m_chkUseNewConn.Name = "m_chkUseNewConn";
            this.m_chkUseNewConn.Size = new System.Drawing.Size(270, 17);
            this.m_chkUseNewConn.TabIndex = 20;
            this.m_chkUseNewConn.Text = "Für jeden SQL-Befehl neue Verbindung verwenden.";
            this.m_toolTip.SetToolTip(this.m_chkUseNewConn, "Detaillierte Protokollierung für Debugging ein bzw. ausschalten.");
            this.m_chkUseNewConn.UseVisualStyleBackColor = false;
            // 
            // m_lblMaxDate
            // 
            this.m_lblMaxDate.AutoSize = true;
            this.m_lblMaxDate.BackColor = System.Drawing.Color.Transparent;
            this.m_lblMaxDate.Location = new System.Drawing.Point(279, 180);
            this.m_lblMaxDate.Name = "m_lblMaxDate";
            this.m_lblMaxDate.Size = new System.Drawing.Size(12, 13);
            this.m_lblMaxDate.TabIndex = 16;
            this.m_lblMaxDate.Text = "/";
            // 
            // m_dtpMaxDate
            // 
            this.m_dtpMaxDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.m_dtpMaxDate.Location = new System.Drawing.Point(296, 177);
            this.m_dtpMaxDate.Name = "m_dtpMaxDate";
            this.m_dtpMaxDate.Size = new System.Drawing.Size(92, 20);
            this.m_dtpMaxDate.TabIndex = 17;
            this.m_toolTip.SetToolTip(this.m_dtpMaxDate, "Kleinstes bzw. größtes zuläßiges Datum");
            // 
            // m_dtpMinDate
            // 
            this.m_dtpMinDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.m_dtpMinDate.Location = new System.Drawing.Point(184, 177);
            this.m_dtpMinDate.Name = "m_dtpMinDate";
            this.m_dtpMinDate.Size = new System.Drawing.Size(92, 20);
            this.m_dtpMinDate.TabIndex = 15;
            this.m_toolTip.SetToolTip(this.m_dtpMinDate, "Kleinstes bzw. größtes zuläßiges Datum");
            // 
            // m_lblMinDate
            // 
            this.m_lblMinDate.AutoSize = true;
            this.m_lblMinDate.BackColor = System.Drawing.Color.Transparent;
            this.m_lblMinDate.Location = new System.Drawing.Point(8, 180);
            this.m_lblMinDate.Name = "m_lblMinDate";
            this.m_lblMinDate.Size = new System.Drawing.Size(126, 13);
            this.m_lblMinDate.TabIndex = 14;
            this.m_lblMinDate.Text = "Kleinstes/größtes Datum:";
            this.m_toolTip.SetToolTip(this.m_lblMinDate, "Format für SQL-Datumsangaben.  ");
            // 
            // m_lblParamKeyCol
            // 
            this.m_lblParamKeyCol.AutoSize = true;
            this.m_lblParamKeyCol.BackColor = System.Drawing.Color.Transparent;
            this.m_lblParamKeyCol.Location = new System.Drawing.Point(8, 50);
            this.m_lblParamKeyCol.Name = "m_lblParamKeyCol";
            this.m_lblParamKeyCol.Size = new System.Drawing.Size(168, 13);
            this.m_lblParamKeyCol.TabIndex = 2;
            this.m_lblParamKeyCol.Text = "Spalte mit Parameterkennzeichen:";
            this.m_toolTip.SetToolTip(this.m_lblParamKeyCol, "Name der Spalte die das Parameterkennzeichen enthält.");
            // 
            // m_txtParamKeyCol
            // 
            this.m_txtParamKeyCol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtParamKeyCol.Location = new System.Drawing.Point(184, 47);
            this.m_txtParamKeyCol.Name = "m_txtParamKeyCol";
            this.m_txtParamKeyCol.Size = new System.Drawing.Size(203, 20);
            this.m_txtParamKeyCol.TabIndex = 3;
            // 
            // m_lblTableName
            // 
            this.m_lblTableName.AutoSize = true;
            this.m_lblTableName.BackColor = System.Drawing.Color.Transparent;
            this.m_lblTableName.Location = new System.Drawing.Point(8, 21);
            this.m_lblTableName.Name = "m_lblTableName";
            this.m_lblTableName.Size = new System.Drawing.Size(65, 13);
            this.m_lblTableName.TabIndex = 0;
            this.m_lblTableName.Text = "Quelltabelle:";
            this.m_toolTip.SetToolTip(this.m_lblTableName, "Name der Tabelle oder Ansicht in der Datenquelle.");
            // 
            // m_txtTableName
            // 
            this.m_txtTableName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtTableName.Location = new System.Drawing.Point(184, 18);
            this.m_txtTableName.Name = "m_txtTableName";
            this.m_txtTableName.Size = new System.Drawing.Size(203, 20);
            this.m_txtTableName.TabIndex = 1;
            // 
            // m_lblDateFormat
            // 
            this.m_lblDateFormat.AutoSize = true;
            this.m_lblDateFormat.BackColor = System.Drawing.Color.Transparent;
            this.m_lblDateFormat.Location = new System.Drawing.Point(8, 154);
            this.m_lblDateFormat.Name = "m_lblDateFormat";
            this.m_lblDateFormat.Size = new System.Drawing.Size(75, 13);
            this.m_lblDateFormat.TabIndex = 12;
            this.m_lblDateFormat.Text = "Datumsformat:";
            this.m_toolTip.SetToolTip(this.m_lblDateFormat, "Format für SQL-Datumsangaben.  ");
            // 
            // m_txtDateFormat
            // 
            this.m_txtDateFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtDateFormat.Location = new System.Drawing.Point(184, 151);
            this.m_txtDateFormat.Name = "m_txtDateFormat";
            this.m_txtDateFormat.Size = new System.Drawing.Size(203, 20);
            this.m_txtDateFormat.TabIndex = 13;
            // 
            // m_lblDateOffset
            // 
            this.m_lblDateOffset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDateOffset.AutoSize = true;
            this.m_lblDateOffset.BackColor = System.Drawing.Color.Transparent;
            this.m_lblDateOffset.Location = new System.Drawing.Point(390, 76);
            this.m_lblDateOffset.Name = "m_lblDateOffset";
            this.m_lblDateOffset.Size = new System.Drawing.Size(12, 13);
            this.m_lblDateOffset.TabIndex = 6;
            this.m_lblDateOffset.Text = "/";
            // 
            // m_udDateOffset
            // 
            this.m_udDateOffset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_udDateOffset.Location = new System.Drawing.Point(405, 73);
            this.m_udDateOffset.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.m_udDateOffset.Minimum = new decimal(new int[] {
            999,
            0,
            0,
            -2147483648});
            this.m_udDateOffset.Name = "m_udDateOffset";
            this.m_udDateOffset.Size = new System.Drawing.Size(47, 20);
            this.m_udDateOffset.TabIndex = 7;
            // 
            // m_lblTextCol
            // 
            this.m_lblTextCol.AutoSize = true;
            this.m_lblTextCol.BackColor = System.Drawing.Color.Transparent;
            this.m_lblTextCol.Location = new System.Drawing.Point(8, 128);
            this.m_lblTextCol.Name = "m_lblTextCol";
            this.m_lblTextCol.Size = new System.Drawing.Size(112, 13);
            this.m_lblTextCol.TabIndex = 10;
            this.m_lblTextCol.Text = "Spalte mit Textwerten:";
            this.m_toolTip.SetToolTip(this.m_lblTextCol, "Name der Spalte aus der Textwerte übernommen werden.");
            // 
            // m_txtTextCol
            // 
            this.m_txtTextCol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtTextCol.Location = new System.Drawing.Point(184, 125);
            this.m_txtTextCol.Name = "m_txtTextCol";
            this.m_txtTextCol.Size = new System.Drawing.Size(203, 20);
            this.m_txtTextCol.TabIndex = 11;
            // 
            // m_lblNumCol
            // 
            this.m_lblNumCol.AutoSize = true;
            this.m_lblNumCol.BackColor = System.Drawing.Color.Transparent;
            this.m_lblNumCol.Location = new System.Drawing.Point(8, 102);
            this.m_lblNumCol.Name = "m_lblNumCol";
            this.m_lblNumCol.Size = new System.Drawing.Size(157, 13);
            this.m_lblNumCol.TabIndex = 8;
            this.m_lblNumCol.Text = "Spalte mit numerischen Werten:";
            this.m_toolTip.SetToolTip(this.m_lblNumCol, "Name der Spalte aus der numerische Werte übernommen werden.");
            // 
            // m_txtNumCol
            // 
            this.m_txtNumCol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtNumCol.Location = new System.Drawing.Point(184, 99);
            this.m_txtNumCol.Name = "m_txtNumCol";
            this.m_txtNumCol.Size = new System.Drawing.Size(203, 20);
            this.m_txtNumCol.TabIndex = 9;
            // 
            // m_lblDateCol
            // 
            this.m_lblDateCol.AutoSize = true;
            this.m_lblDateCol.BackColor = System.Drawing.Color.Transparent;
            this.m_lblDateCol.Location = new System.Drawing.Point(8, 76);
            this.m_lblDateCol.Name = "m_lblDateCol";
            this.m_lblDateCol.Size = new System.Drawing.Size(108, 13);
            this.m_lblDateCol.TabIndex = 4;
            this.m_lblDateCol.Text = "Datumspalte / Offset:";
            this.m_toolTip.SetToolTip(this.m_lblDateCol, "Name der Datumsspalte / Offset in Tagen.");
            // 
            // m_txtDateCol
            // 
            this.m_txtDateCol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtDateCol.Location = new System.Drawing.Point(184, 73);
            this.m_txtDateCol.Name = "m_txtDateCol";
            this.m_txtDateCol.Size = new System.Drawing.Size(203, 20);
            this.m_txtDateCol.TabIndex = 5;
            // 
            // m_lblConfigString
            // 
            this.m_lblConfigString.AutoSize = true;
            this.m_lblConfigString.BackColor = System.Drawing.Color.Transparent;
            this.m_lblConfigString.Location = new System.Drawing.Point(8, 205);
            this.m_lblConfigString.Name = "m_lblConfigString";
            this.m_lblConfigString.Size = new System.Drawing.Size(130, 13);
            this.m_lblConfigString.TabIndex = 18;
            this.m_lblConfigString.Text = "Verbindungszeichenkette:";
            this.m_toolTip.SetToolTip(this.m_lblConfigString, "Verbindungszeichenkette für Datenquelle (z.B. DSN=Datenquelle)");
            // 
            // m_txtConnString
            // 
            this.m_txtConnString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtConnString.Location = new System.Drawing.Point(11, 220);
            this.m_txtConnString.Name = "m_txtConnString";
            this.m_txtConnString.Size = new System.Drawing.Size(441, 20);
            this.m_txtConnString.TabIndex = 19;
            // 
            // m_chkInfo
            // 
            this.m_chkInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chkInfo.AutoSize = true;
            this.m_chkInfo.BackColor = System.Drawing.Color.Transparent;
            this.m_chkInfo.Location = new System.Drawing.Point(304, 245);
            this.m_chkInfo.Name = "m_chkInfo";
            this.m_chkInfo.Size = new System.Drawing.Size(148, 17);
            this.m_chkInfo.TabIndex = 21;
            this.m_chkInfo.Text = "Detaillierte Protokollierung";
            this.m_toolTip.SetToolTip(this.m_chkInfo, "Detaillierte Protokollierung für Debugging ein bzw. ausschalten.");
            this.m_chkInfo.UseVisualStyleBackColor = false;
            this.m_chkInfo.CheckedChanged += new System.EventHandler(this.m_chkInfo_CheckedChanged);
            // 
            // m_btnDefaults
            // 
            this.m_btnDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnDefaults.Location = new System.Drawing.Point(11, 273);
            this.m_btnDefaults.Name = "m_btnDefaults";
            this.m_btnDefaults.Size = new System.Drawing.Size(132, 23);
            this.m_btnDefaults.TabIndex = 22;
            this.m_btnDefaults.Text = "Standardeinstellungen";
            this.m_toolTip.SetToolTip(this.m_btnDefaults, "Auf Standardeinstellungen zurücksetzen.");
            this.m_btnDefaults.Click += new System.EventHandler(this.m_btnDefaults_Click);
            // 
            // m_tabImportRef
            // 
            this.m_tabImportRef.Controls.Add(this.btnCopyClip);
            this.m_tabImportRef.Controls.Add(this.btnPasteExcel);
            this.m_tabImportRef.Controls.Add(this.m_RefGrid);
            this.m_tabImportRef.Location = new System.Drawing.Point(1, 21);
            this.m_tabImportRef.Name = "m_tabImportRef";
            this.m_tabImportRef.Size = new System.Drawing.Size(392, 264);
            this.m_tabImportRef.TabStop = true;
            this.m_tabImportRef.Text = "Spaltenzuordnung";
            // 
            // btnCopyClip
            // 
            this.btnCopyClip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCopyClip.Image = global::Melleren.DataExchange.Database.Properties.Resources.page_copy;
            this.btnCopyClip.Location = new System.Drawing.Point(360, 37);
            this.btnCopyClip.Name = "btnCopyClip";
            this.btnCopyClip.Size = new System.Drawing.Size(29, 28);
            this.btnCopyClip.TabIndex = 1;
            this.btnCopyClip.ToolTipText = "Spaltenzuordnung in die Zwischenablage kopieren (Strg+C)";
            this.btnCopyClip.Click += new System.EventHandler(this.btnCopyClip_Click);
            // 
            // btnPasteExcel
            // 
            this.btnPasteExcel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPasteExcel.Image = global::Melleren.DataExchange.Database.Properties.Resources.paste_excel;
            this.btnPasteExcel.Location = new System.Drawing.Point(359, 3);
            this.btnPasteExcel.Name = "btnPasteExcel";
            this.btnPasteExcel.Size = new System.Drawing.Size(29, 28);
            this.btnPasteExcel.TabIndex = 0;
            this.btnPasteExcel.TextVerticalAlignment = Janus.Windows.EditControls.TextAlignment.Far;
            this.btnPasteExcel.ToolTipText = "Spaltenzuordnung aus Zwischenablage einfügen (Strg+V)";
            this.btnPasteExcel.Click += new System.EventHandler(this.btnPasteExcel_Click);
            // 
            // m_RefGrid
            // 
            this.m_RefGrid.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.m_RefGrid.AllowColumnDrag = false;
            this.m_RefGrid.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.m_RefGrid.AlternatingColors = true;
            this.m_RefGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_RefGrid.ColumnAutoResize = true;
            m_RefGrid_DesignTimeLayout.LayoutString = resources.GetString("m_RefGrid_DesignTimeLayout.LayoutString");
            this.m_RefGrid.DesignTimeLayout = m_RefGrid_DesignTimeLayout;
            this.m_RefGrid.GroupByBoxVisible = false;
            this.m_RefGrid.Location = new System.Drawing.Point(0, 0);
            this.m_RefGrid.Name = "m_RefGrid";
            this.m_RefGrid.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.m_RefGrid.Size = new System.Drawing.Size(354, 266);
            this.m_RefGrid.TabIndex = 1;
            // 
            // m_tabTemplate
            // 
            this.m_tabTemplate.Controls.Add(this.m_txtTemplate);
            this.m_tabTemplate.Location = new System.Drawing.Point(1, 21);
            this.m_tabTemplate.Name = "m_tabTemplate";
            this.m_tabTemplate.Size = new System.Drawing.Size(392, 264);
            this.m_tabTemplate.TabStop = true;
            this.m_tabTemplate.Text = "Sql Vorlage (SELECT)";
            // 
            // m_txtTemplate
            // 
            this.m_txtTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtTemplate.Location = new System.Drawing.Point(0, 0);
            this.m_txtTemplate.Multiline = true;
            this.m_txtTemplate.Name = "m_txtTemplate";
            this.m_txtTemplate.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_txtTemplate.Size = new System.Drawing.Size(392, 264);
            this.m_txtTemplate.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(400, 337);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // ImportConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(482, 366);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.m_TabStrip);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(484, 394);
            this.Name = "ImportConfigForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Importkonfiguration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportConfigForm_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ImportConfigForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.m_TabStrip)).EndInit();
            this.m_TabStrip.ResumeLayout(false);
            this.m_tabCommon.ResumeLayout(false);
            this.m_tabCommon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_udDateOffset)).EndInit();
            this.m_tabImportRef.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_RefGrid)).EndInit();
            this.m_tabTemplate.ResumeLayout(false);
            this.m_tabTemplate.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Janus.Windows.UI.Tab.UITab m_TabStrip;
        private Janus.Windows.UI.Tab.UITabPage m_tabCommon;
        private System.Windows.Forms.Label m_lblConfigString;
        private Janus.Windows.GridEX.EditControls.EditBox m_txtConnString;
        private System.Windows.Forms.CheckBox m_chkInfo;
        private Janus.Windows.EditControls.UIButton m_btnDefaults;
        private Janus.Windows.UI.Tab.UITabPage m_tabImportRef;
        private Janus.Windows.EditControls.UIButton btnCopyClip;
        private Janus.Windows.EditControls.UIButton btnPasteExcel;
        private Janus.Windows.GridEX.GridEX m_RefGrid;
        private Janus.Windows.EditControls.UIButton btnOK;
        private System.Windows.Forms.Label m_lblDateFormat;
        private Janus.Windows.GridEX.EditControls.EditBox m_txtDateFormat;
        private System.Windows.Forms.Label m_lblDateOffset;
        private System.Windows.Forms.NumericUpDown m_udDateOffset;
        private System.Windows.Forms.Label m_lblTextCol;
        private Janus.Windows.GridEX.EditControls.EditBox m_txtTextCol;
        private System.Windows.Forms.Label m_lblNumCol;
        private Janus.Windows.GridEX.EditControls.EditBox m_txtNumCol;
        private System.Windows.Forms.Label m_lblDateCol;
        private Janus.Windows.GridEX.EditControls.EditBox m_txtDateCol;
        private Janus.Windows.UI.Tab.UITabPage m_tabTemplate;
        private Janus.Windows.GridEX.EditControls.EditBox m_txtTemplate;
        private System.Windows.Forms.Label m_lblTableName;
        private Janus.Windows.GridEX.EditControls.EditBox m_txtTableName;
        private System.Windows.Forms.Label m_lblParamKeyCol;
        private Janus.Windows.GridEX.EditControls.EditBox m_txtParamKeyCol;
        private System.Windows.Forms.ToolTip m_toolTip;
        private System.Windows.Forms.Label m_lblMaxDate;
        private System.Windows.Forms.DateTimePicker m_dtpMaxDate;
        private System.Windows.Forms.DateTimePicker m_dtpMinDate;
        private System.Windows.Forms.Label m_lblMinDate;
        private System.Windows.Forms.CheckBox m_chkUseNewConn;

    }
}
