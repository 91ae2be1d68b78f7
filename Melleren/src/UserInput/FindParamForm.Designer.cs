using Janus.Windows.GridEX;
namespace Melleren.UserInput
{
    partial class FindParamForm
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

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnFindNext = new Janus.Windows.EditControls.UIButton();
            this.cboSearch = new Janus.Windows.EditControls.UIComboBox();
            this.chkCaseSensitive = new Janus.Windows.EditControls.UICheckBox();
            this.lblSearch = new System.Windows.Forms.Label();
            this.lblNotFound = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnFindNext
            // 
            this.btnFindNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFindNext.Location = new System.Drawing.Point(244, 78);
            this.btnFindNext.Name = "btnFindNext";
            this.btnFindNext.Size = new System.Drawing.Size(84, 23);
            this.btnFindNext.TabIndex = 4;
            this.btnFindNext.Text = "&Weitersuchen";
            this.btnFindNext.Click += new System.EventHandler(this.btnFindNext_Click);
            // 
            // cboSearch
            // 
            this.cboSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboSearch.Location = new System.Drawing.Point(12, 23);
            this.cboSearch.Name = "cboSearch";
            this.cboSearch.Size = new System.Drawing.Size(314, 20);
            this.cboSearch.TabIndex = 1;
            // 
            // chkCaseSensitive
            // 
            this.chkCaseSensitive.Location = new System.Drawing.Point(12, 44);
            this.chkCaseSensitive.Name = "chkCaseSensitive";
            this.chkCaseSensitive.Size = new System.Drawing.Size(207, 23);
            this.chkCaseSensitive.TabIndex = 2;
            this.chkCaseSensitive.Text = "Groß-/Kleinschreibung beachten";
            // 
            // lblSearch
            // 
            this.lblSearch.AutoSize = true;
            this.lblSearch.Location = new System.Drawing.Point(12, 7);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(273, 13);
            this.lblSearch.TabIndex = 0;
            this.lblSearch.Text = "Kennzeichen oder Bezeichnung (* oder ? als Patzhalter):";
            // 
            // lblNotFound
            // 
            this.lblNotFound.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNotFound.ForeColor = System.Drawing.Color.DarkRed;
            this.lblNotFound.Location = new System.Drawing.Point(9, 83);
            this.lblNotFound.Name = "lblNotFound";
            this.lblNotFound.Size = new System.Drawing.Size(227, 13);
            this.lblNotFound.TabIndex = 3;
            this.lblNotFound.Text = "Es wurde kein Parameter gefunden!";
            this.lblNotFound.Visible = false;
            // 
            // FindParamForm
            // 
            this.AcceptButton = this.btnFindNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 107);
            this.Controls.Add(this.lblNotFound);
            this.Controls.Add(this.lblSearch);
            this.Controls.Add(this.chkCaseSensitive);
            this.Controls.Add(this.cboSearch);
            this.Controls.Add(this.btnFindNext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(310, 135);
            this.Name = "FindParamForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Parameter suchen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FindParamForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Janus.Windows.EditControls.UIButton btnFindNext;
        private Janus.Windows.EditControls.UIComboBox cboSearch;
        private Janus.Windows.EditControls.UICheckBox chkCaseSensitive;
        private System.Windows.Forms.Label lblSearch;
        private System.Windows.Forms.Label lblNotFound;
    }
}
