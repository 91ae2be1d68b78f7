namespace Melleren
{
	partial class EditParamsForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Janus.Windows.GridEX.GridEXLayout grid_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditParamsForm));
            this.btnRB13Update = new Janus.Windows.EditControls.UIButton();
            this.btnOK = new Janus.Windows.EditControls.UIButton();
            this.btnCancel = new Janus.Windows.EditControls.UIButton();
            this.grid = new Janus.Windows.GridEX.GridEX();
            this.uiBackground = new Janus.Windows.EditControls.UIGroupBox();
            this.btnExpand = new Janus.Windows.EditControls.UIButton();
            this.btnCollapse = new Janus.Windows.EditControls.UIButton();
            this.btnUpdateParamKeyAlias = new Janus.Windows.EditControls.UIButton();
            this.btnResetLayout = new Janus.Windows.EditControls.UIButton();
            this.btnFieldChooser = new Janus.Windows.EditControls.UIButton();
            this.btnExcelExport = new Janus.Windows.EditControls.UIButton();
            this.btnAddPlantParam = new Janus.Windows.EditControls.UIButton();
            this.btnActivate = new Janus.Windows.EditControls.UIButton();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btbEdit = new Janus.Windows.EditControls.UIButton();
            this.btnCopy = new Janus.Windows.EditControls.UIButton();
            this.btnAdd = new Janus.Windows.EditControls.UIButton();
            this.btnDelete = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiBackground)).BeginInit();
            this.uiBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRB13Update
            // 
            this.btnRB13Update.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRB13Update.Location = new System.Drawing.Point(589, 4);
            this.btnRB13Update.Name = "btnRB13Update";
            this.btnRB13Update.Size = new System.Drawing.Size(153, 23);
            this.btnRB13Update.TabIndex = 11;
            this.btnRB13Update.TabStop = false;
            this.btnRB13Update.Text = "Aktualisierung (RB13) ...";
            this.btnRB13Update.ToolTipText = "Parameter mit  RB13 Definitionen aktualisieren.";
            this.btnRB13Update.Click += new System.EventHandler(this.btnRB13Update_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(621, 535);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 15;
            this.btnOK.Text = "&Speichern";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(702, 535);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Schließen";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grid
            // 
            this.grid.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grid.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grid.AlternatingColors = true;
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            grid_DesignTimeLayout.LayoutString = resources.GetString("grid_DesignTimeLayout.LayoutString");
            this.grid.DesignTimeLayout = grid_DesignTimeLayout;
            this.grid.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.grid.GroupMode = Janus.Windows.GridEX.GroupMode.Collapsed;
            this.grid.HideColumnsWhenGrouped = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grid.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.grid.Location = new System.Drawing.Point(7, 32);
            this.grid.Name = "grid";
            this.grid.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grid.Size = new System.Drawing.Size(770, 496);
            this.grid.TabIndex = 13;
            this.grid.RowDoubleClick += new Janus.Windows.GridEX.RowActionEventHandler(this.grid_RowDoubleClick);
            this.grid.FirstChange += new Janus.Windows.GridEX.RowActionEventHandler(this.grid_FirstChange);
            this.grid.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.grid_FormattingRow);
            this.grid.SelectionChanged += new System.EventHandler(this.grid_SelectionChanged);
            this.grid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grid_KeyDown);
            // 
            // uiBackground
            // 
            this.uiBackground.BackgroundStyle = Janus.Windows.EditControls.BackgroundStyle.Panel;
            this.uiBackground.Controls.Add(this.btnExpand);
            this.uiBackground.Controls.Add(this.btnCollapse);
            this.uiBackground.Controls.Add(this.btnUpdateParamKeyAlias);
            this.uiBackground.Controls.Add(this.btnResetLayout);
            this.uiBackground.Controls.Add(this.btnFieldChooser);
            this.uiBackground.Controls.Add(this.btnExcelExport);
            this.uiBackground.Controls.Add(this.btnAddPlantParam);
            this.uiBackground.Controls.Add(this.btnActivate);
            this.uiBackground.Controls.Add(this.lblStatus);
            this.uiBackground.Controls.Add(this.btbEdit);
            this.uiBackground.Controls.Add(this.btnCopy);
            this.uiBackground.Controls.Add(this.btnAdd);
            this.uiBackground.Controls.Add(this.btnDelete);
            this.uiBackground.Controls.Add(this.grid);
            this.uiBackground.Controls.Add(this.btnRB13Update);
            this.uiBackground.Controls.Add(this.btnCancel);
            this.uiBackground.Controls.Add(this.btnOK);
            this.uiBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiBackground.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.uiBackground.Location = new System.Drawing.Point(0, 0);
            this.uiBackground.Name = "uiBackground";
            this.uiBackground.Size = new System.Drawing.Size(784, 564);
            this.uiBackground.TabIndex = 8;
            // 
            // btnExpand
            // 
            this.btnExpand.Image = global::Melleren.Properties.Resources.ImgGridExpand;
            this.btnExpand.Location = new System.Drawing.Point(286, 4);
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Size = new System.Drawing.Size(31, 24);
            this.btnExpand.TabIndex = 7;
            this.btnExpand.ToolTipText = "Alle Gruppierungen Ausklappen";
            this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // btnCollapse
            // 
            this.btnCollapse.Image = global::Melleren.Properties.Resources.ImgGridCollapse;
            this.btnCollapse.Location = new System.Drawing.Point(249, 4);
            this.btnCollapse.Name = "btnCollapse";
            this.btnCollapse.Size = new System.Drawing.Size(31, 24);
            this.btnCollapse.TabIndex = 6;
            this.btnCollapse.ToolTipText = "Alle Gruppierungen Einklappen";
            this.btnCollapse.Click += new System.EventHandler(this.btnCollapse_Click);
            // 
            // btnUpdateParamKeyAlias
            // 
            this.btnUpdateParamKeyAlias.Image = global::Melleren.Properties.Resources.ImgPasteAlias;
            this.btnUpdateParamKeyAlias.Location = new System.Drawing.Point(154, 4);
            this.btnUpdateParamKeyAlias.Name = "btnUpdateParamKeyAlias";
            this.btnUpdateParamKeyAlias.Size = new System.Drawing.Size(31, 24);
            this.btnUpdateParamKeyAlias.TabIndex = 4;
            this.btnUpdateParamKeyAlias.ToolTipText = "Die Parameterkennungen mit den Werten aus Zwischenablage aktualisieren (Kennzeich" +
                "en, Kennung I, Kennung II, Kennung III). Die Felder sind mit Tabulatoren getrenn" +
                "t (wie z.B. bei Excel).";
            this.btnUpdateParamKeyAlias.Click += new System.EventHandler(this.btnUpdateParamKeyAlias_Click);
            // 
            // btnResetLayout
            // 
            this.btnResetLayout.Image = global::Melleren.Properties.Resources.ImgResetTable;
            this.btnResetLayout.Location = new System.Drawing.Point(360, 4);
            this.btnResetLayout.Name = "btnResetLayout";
            this.btnResetLayout.Size = new System.Drawing.Size(31, 24);
            this.btnResetLayout.TabIndex = 9;
            this.btnResetLayout.ToolTipText = "Tabellen-Layout zurückstzen";
            this.btnResetLayout.Click += new System.EventHandler(this.btnResetLayout_Click);
            // 
            // btnFieldChooser
            // 
            this.btnFieldChooser.Image = global::Melleren.Properties.Resources.ImgFieldChooser;
            this.btnFieldChooser.Location = new System.Drawing.Point(323, 4);
            this.btnFieldChooser.Name = "btnFieldChooser";
            this.btnFieldChooser.Size = new System.Drawing.Size(31, 24);
            this.btnFieldChooser.TabIndex = 8;
            this.btnFieldChooser.ToolTipText = "Spaltenauswahl anzeigen/ausblenden";
            this.btnFieldChooser.Click += new System.EventHandler(this.btnFieldChooser_Click);
            // 
            // btnExcelExport
            // 
            this.btnExcelExport.Image = global::Melleren.Properties.Resources.ImgExcelExport;
            this.btnExcelExport.Location = new System.Drawing.Point(191, 4);
            this.btnExcelExport.Name = "btnExcelExport";
            this.btnExcelExport.Size = new System.Drawing.Size(31, 24);
            this.btnExcelExport.TabIndex = 5;
            this.btnExcelExport.ToolTipText = "Alle Parameterdefinitionen in eine Excel-Datei exportieren.";
            this.btnExcelExport.Click += new System.EventHandler(this.btnExcelExport_Click);
            // 
            // btnAddPlantParam
            // 
            this.btnAddPlantParam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddPlantParam.Location = new System.Drawing.Point(430, 4);
            this.btnAddPlantParam.Name = "btnAddPlantParam";
            this.btnAddPlantParam.Size = new System.Drawing.Size(153, 23);
            this.btnAddPlantParam.TabIndex = 10;
            this.btnAddPlantParam.TabStop = false;
            this.btnAddPlantParam.Text = "Import Anlagenparameter ...";
            this.btnAddPlantParam.ToolTipText = "Anlagenparameter aus Excel-Datei importieren...";
            this.btnAddPlantParam.Click += new System.EventHandler(this.btnAddPlantParam_Click);
            // 
            // btnActivate
            // 
            this.btnActivate.Image = global::Melleren.Properties.Resources.ImgPasteCheck;
            this.btnActivate.Location = new System.Drawing.Point(118, 4);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(31, 24);
            this.btnActivate.TabIndex = 3;
            this.btnActivate.ToolTipText = "Alle Parameter, deren Kennzeichen in der Zwischenablage sind, aktivieren.";
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblStatus.Location = new System.Drawing.Point(12, 540);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(603, 15);
            this.lblStatus.TabIndex = 14;
            // 
            // btbEdit
            // 
            this.btbEdit.Image = global::Melleren.Properties.Resources.ImgEditForm;
            this.btbEdit.Location = new System.Drawing.Point(81, 4);
            this.btbEdit.Name = "btbEdit";
            this.btbEdit.Size = new System.Drawing.Size(31, 24);
            this.btbEdit.TabIndex = 2;
            this.btbEdit.ToolTipText = "Ausgewählten Parameter anzeigen bzw. bearbeiten...";
            this.btbEdit.Click += new System.EventHandler(this.btbEdit_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Image = global::Melleren.Properties.Resources.ImgDuplicate;
            this.btnCopy.Location = new System.Drawing.Point(44, 4);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(31, 24);
            this.btnCopy.TabIndex = 1;
            this.btnCopy.ToolTipText = "Ausgewählten Parameter duplizieren...";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Image = global::Melleren.Properties.Resources.ImgAdd;
            this.btnAdd.Location = new System.Drawing.Point(7, 4);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(31, 24);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.ToolTipText = "Neuen Parameter anlegen...";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Image = global::Melleren.Properties.Resources.ImgDelete;
            this.btnDelete.Location = new System.Drawing.Point(746, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(31, 24);
            this.btnDelete.TabIndex = 12;
            this.btnDelete.ToolTipText = "Ausgewählten Parameter löschen...";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // EditParamsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 564);
            this.Controls.Add(this.uiBackground);
            this.MinimumSize = new System.Drawing.Size(342, 220);
            this.Name = "EditParamsForm";
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parameterdefinitionen bearbeiten";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditParamsForm_FormClosing);
            this.Load += new System.EventHandler(this.EditParamsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiBackground)).EndInit();
            this.uiBackground.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

        private Janus.Windows.EditControls.UIButton btnRB13Update;
        private Janus.Windows.EditControls.UIButton btnOK;
        private Janus.Windows.EditControls.UIButton btnCancel;
        private Janus.Windows.GridEX.GridEX grid;
        protected Janus.Windows.EditControls.UIGroupBox uiBackground;
        private System.Windows.Forms.Label lblStatus;
        private Janus.Windows.EditControls.UIButton btnCopy;
        private Janus.Windows.EditControls.UIButton btnAdd;
        private Janus.Windows.EditControls.UIButton btnDelete;
        private Janus.Windows.EditControls.UIButton btbEdit;
        private Janus.Windows.EditControls.UIButton btnActivate;
        private Janus.Windows.EditControls.UIButton btnAddPlantParam;
        private Janus.Windows.EditControls.UIButton btnExcelExport;
        private Janus.Windows.EditControls.UIButton btnFieldChooser;
        private Janus.Windows.EditControls.UIButton btnResetLayout;
        private Janus.Windows.EditControls.UIButton btnUpdateParamKeyAlias;
        private Janus.Windows.EditControls.UIButton btnCollapse;
        private Janus.Windows.EditControls.UIButton btnExpand;
	}
}
