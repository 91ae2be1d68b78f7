namespace Melleren
{
    partial class AdminExportDefForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminExportDefForm));
            this.grid = new Janus.Windows.GridEX.GridEX();
            ((System.ComponentModel.ISupportInitialize)(this.backFrame)).BeginInit();
            this.backFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // backFrame
            // 
            this.backFrame.Controls.Add(this.grid);
            this.backFrame.Size = new System.Drawing.Size(524, 249);
            // 
            // grid
            // 
            this.grid.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grid.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.ColumnAutoResize = true;
            grid_DesignTimeLayout.LayoutString = resources.GetString("grid_DesignTimeLayout.LayoutString");
            this.grid.DesignTimeLayout = grid_DesignTimeLayout;
            this.grid.GroupByBoxVisible = false;
            this.grid.Location = new System.Drawing.Point(7, 7);
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(510, 242);
            this.grid.TabIndex = 11;
            this.grid.EditModeChanged += new System.EventHandler(this.grid_EditModeChanged);
            this.grid.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.grid_CellValueChanged);
            this.grid.RecordsDeleted += new System.EventHandler(this.grid_RecordsDeleted);
            this.grid.UpdatingRecord += new System.ComponentModel.CancelEventHandler(this.grid_UpdatingRecord);
            this.grid.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.grid_ColumnButtonClick);
            this.grid.DropDownHide += new Janus.Windows.GridEX.DropDownHideEventHandler(this.grid_DropDownHide);
            // 
            // AdminExportDefForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(524, 285);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdminExportDefForm";
            this.OKButtonVisible = true;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Exportdefinitionen";
            ((System.ComponentModel.ISupportInitialize)(this.backFrame)).EndInit();
            this.backFrame.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Janus.Windows.GridEX.GridEX grid;
    }
}
