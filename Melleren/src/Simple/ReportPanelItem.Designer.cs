namespace Melleren.Simple
{
    partial class ReportPanelItem
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnExplorer = new Janus.Windows.EditControls.UIButton();
            this.pbSymbol = new System.Windows.Forms.PictureBox();
            this.btnExecute = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.pbSymbol)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblTitle.Location = new System.Drawing.Point(3, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(155, 23);
            this.lblTitle.TabIndex = 18;
            this.lblTitle.Text = "Titel";
            // 
            // btnExplorer
            // 
            this.btnExplorer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExplorer.Image = global::Melleren.Properties.Resources.ImgFolderExplore;
            this.btnExplorer.Location = new System.Drawing.Point(5, 130);
            this.btnExplorer.Name = "btnExplorer";
            this.btnExplorer.Size = new System.Drawing.Size(30, 23);
            this.btnExplorer.TabIndex = 20;
            this.btnExplorer.ToolTipText = "Zielverzeichnis öffnen...";
            this.btnExplorer.Click += new System.EventHandler(this.btnExplorer_Click);
            // 
            // pbSymbol
            // 
            this.pbSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbSymbol.Location = new System.Drawing.Point(3, 32);
            this.pbSymbol.Name = "pbSymbol";
            this.pbSymbol.Size = new System.Drawing.Size(155, 88);
            this.pbSymbol.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbSymbol.TabIndex = 19;
            this.pbSymbol.TabStop = false;
            // 
            // btnExecute
            // 
            this.btnExecute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExecute.Image = global::Melleren.Properties.Resources.ImgReport;
            this.btnExecute.Location = new System.Drawing.Point(77, 130);
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.Size = new System.Drawing.Size(80, 23);
            this.btnExecute.TabIndex = 17;
            this.btnExecute.Text = "Erstellen";
            this.btnExecute.ToolTipText = "Bericht erstellen...";
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // ReportPanelItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.btnExplorer);
            this.Controls.Add(this.pbSymbol);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnExecute);
            this.Name = "ReportPanelItem";
            this.Size = new System.Drawing.Size(161, 161);
            ((System.ComponentModel.ISupportInitialize)(this.pbSymbol)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Janus.Windows.EditControls.UIButton btnExecute;
        private System.Windows.Forms.PictureBox pbSymbol;
        private Janus.Windows.EditControls.UIButton btnExplorer;
        private System.Windows.Forms.Label lblTitle;
    }
}
