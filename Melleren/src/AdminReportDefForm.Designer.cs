namespace Melleren
{
    partial class AdminReportDefForm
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
            Janus.Windows.GridEX.GridEXLayout grid_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminReportDefForm));
            this.grid = new Janus.Windows.GridEX.GridEX();
            this.btnEdit = new Janus.Windows.EditControls.UIButton();
            this.btnAdd = new Janus.Windows.EditControls.UIButton();
            this.btnDelete = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.backFrame)).BeginInit();
            this.backFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // backFrame
            // 
            this.backFrame.Controls.Add(this.btnEdit);
            this.backFrame.Controls.Add(this.btnAdd);
            this.backFrame.Controls.Add(this.btnDelete);
            this.backFrame.Controls.Add(this.grid);
            // 
            // grid
            // 
            this.grid.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.ColumnAutoResize = true;
            grid_DesignTimeLayout.LayoutString = resources.GetString("grid_DesignTimeLayout.LayoutString");
            this.grid.DesignTimeLayout = grid_DesignTimeLayout;
            this.grid.GroupByBoxVisible = false;
            this.grid.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            this.grid.Location = new System.Drawing.Point(7, 35);
            this.grid.Name = "grid";
            this.grid.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grid.Size = new System.Drawing.Size(606, 340);
            this.grid.TabIndex = 3;
            this.grid.RowDoubleClick += new Janus.Windows.GridEX.RowActionEventHandler(this.grid_RowDoubleClick);
            this.grid.SelectionChanged += new System.EventHandler(this.grid_SelectionChanged);
            // 
            // btnEdit
            // 
            this.btnEdit.Image = global::Melleren.Properties.Resources.ImgEditForm;
            this.btnEdit.Location = new System.Drawing.Point(44, 5);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(31, 24);
            this.btnEdit.TabIndex = 7;
            this.btnEdit.ToolTipText = "Ausgewählten Bericht anzeigen bzw. bearbeiten...";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Image = global::Melleren.Properties.Resources.ImgAdd;
            this.btnAdd.Location = new System.Drawing.Point(7, 5);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(31, 24);
            this.btnAdd.TabIndex = 6;
            this.btnAdd.ToolTipText = "Neuen Bericht anlegen...";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Image = global::Melleren.Properties.Resources.ImgDelete;
            this.btnDelete.Location = new System.Drawing.Point(582, 5);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(31, 24);
            this.btnDelete.TabIndex = 8;
            this.btnDelete.ToolTipText = "Ausgewählten Parameter löschen...";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // AdminReportDefForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(620, 411);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdminReportDefForm";
            this.OKButtonVisible = true;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Berichtsverwaltung";
            ((System.ComponentModel.ISupportInitialize)(this.backFrame)).EndInit();
            this.backFrame.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Janus.Windows.GridEX.GridEX grid;
        private Janus.Windows.EditControls.UIButton btnEdit;
        private Janus.Windows.EditControls.UIButton btnAdd;
        private Janus.Windows.EditControls.UIButton btnDelete;
    }
}
