namespace Melleren
{
    partial class AdminPlantDocsForm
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
            Janus.Windows.GridEX.GridEXLayout docGrid_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminPlantDocsForm));
            this.btnClose = new Janus.Windows.EditControls.UIButton();
            this.docGrid = new Janus.Windows.GridEX.GridEX();
            this.btnDelDoc = new Janus.Windows.EditControls.UIButton();
            this.btnDelRecValues = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.docGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(338, 193);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "&Schließen";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // docGrid
            // 
            this.docGrid.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.docGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.docGrid.ColumnAutoResize = true;
            docGrid_DesignTimeLayout.LayoutString = resources.GetString("docGrid_DesignTimeLayout.LayoutString");
            this.docGrid.DesignTimeLayout = docGrid_DesignTimeLayout;
            this.docGrid.GroupByBoxVisible = false;
            this.docGrid.Location = new System.Drawing.Point(7, 7);
            this.docGrid.Name = "docGrid";
            this.docGrid.Size = new System.Drawing.Size(276, 185);
            this.docGrid.TabIndex = 0;
            this.docGrid.RowCheckStateChanged += new Janus.Windows.GridEX.RowCheckStateChangeEventHandler(this.docGrid_RowCheckStateChanged);
            // 
            // btnDelDoc
            // 
            this.btnDelDoc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelDoc.Location = new System.Drawing.Point(290, 7);
            this.btnDelDoc.Name = "btnDelDoc";
            this.btnDelDoc.Size = new System.Drawing.Size(123, 23);
            this.btnDelDoc.TabIndex = 1;
            this.btnDelDoc.Text = "&Dokument löschen";
            this.btnDelDoc.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            this.btnDelDoc.Click += new System.EventHandler(this.btnDelDoc_Click);
            // 
            // btnDelRecValues
            // 
            this.btnDelRecValues.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelRecValues.Location = new System.Drawing.Point(290, 36);
            this.btnDelRecValues.Name = "btnDelRecValues";
            this.btnDelRecValues.Size = new System.Drawing.Size(123, 23);
            this.btnDelRecValues.TabIndex = 2;
            this.btnDelRecValues.Text = "&Betriebsdaten löschen";
            this.btnDelRecValues.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            this.btnDelRecValues.Click += new System.EventHandler(this.btnDelRecValues_Click);
            // 
            // AdminPlantDocsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(420, 223);
            this.Controls.Add(this.btnDelRecValues);
            this.Controls.Add(this.btnDelDoc);
            this.Controls.Add(this.docGrid);
            this.Controls.Add(this.btnClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(380, 250);
            this.Name = "AdminPlantDocsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Anlagendokumente verwalten";
            ((System.ComponentModel.ISupportInitialize)(this.docGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Janus.Windows.EditControls.UIButton btnClose;
        private Janus.Windows.GridEX.GridEX docGrid;
        private Janus.Windows.EditControls.UIButton btnDelDoc;
        private Janus.Windows.EditControls.UIButton btnDelRecValues;
    }
}
