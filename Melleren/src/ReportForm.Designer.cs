namespace Melleren {
	partial class ReportForm {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			this.cbReport = new Janus.Windows.EditControls.UIComboBox();
			this.lblReport = new System.Windows.Forms.Label();
			this.txtDescription = new Janus.Windows.GridEX.EditControls.EditBox();
			this.lblFormat = new System.Windows.Forms.Label();
			this.cbFormat = new Janus.Windows.EditControls.UIComboBox();
			this.txtPath = new Janus.Windows.GridEX.EditControls.EditBox();
			this.lblPath = new System.Windows.Forms.Label();
			this.btnSettings = new Janus.Windows.EditControls.UIButton();
			this.chkOpenReport = new System.Windows.Forms.CheckBox();
			this.repFileDialog = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.backFrame)).BeginInit();
			this.backFrame.SuspendLayout();
			this.SuspendLayout();
			// 
			// backFrame
			// 
			this.backFrame.Controls.Add(this.chkOpenReport);
			this.backFrame.Controls.Add(this.btnSettings);
			this.backFrame.Controls.Add(this.lblPath);
			this.backFrame.Controls.Add(this.txtPath);
			this.backFrame.Controls.Add(this.cbFormat);
			this.backFrame.Controls.Add(this.lblFormat);
			this.backFrame.Controls.Add(this.txtDescription);
			this.backFrame.Controls.Add(this.lblReport);
			this.backFrame.Controls.Add(this.cbReport);
			this.backFrame.Size = new System.Drawing.Size(434, 174);
			// 
			// cbReport
			// 
			this.cbReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.cbReport.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.cbReport.Location = new System.Drawing.Point(98, 12);
			this.cbReport.Name = "cbReport";
			this.cbReport.Size = new System.Drawing.Size(219, 20);
			this.cbReport.TabIndex = 1;
			this.cbReport.SelectedValueChanged += new System.EventHandler(this.cbReport_SelectedValueChanged);
			// 
			// lblReport
			// 
			this.lblReport.AutoSize = true;
			this.lblReport.Location = new System.Drawing.Point(5, 16);
			this.lblReport.Name = "lblReport";
			this.lblReport.Size = new System.Drawing.Size(87, 13);
			this.lblReport.TabIndex = 0;
			this.lblReport.Text = "Berichts&auswahl:";
			// 
			// txtDescription
			// 
			this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtDescription.BackColor = System.Drawing.SystemColors.Control;
			this.txtDescription.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
			this.txtDescription.ForeColor = System.Drawing.SystemColors.ControlText;
			this.txtDescription.Location = new System.Drawing.Point(98, 38);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ReadOnly = true;
			this.txtDescription.Size = new System.Drawing.Size(329, 63);
			this.txtDescription.TabIndex = 3;
			this.txtDescription.Text = "Beschreibung ...";
			// 
			// lblFormat
			// 
			this.lblFormat.AutoSize = true;
			this.lblFormat.Location = new System.Drawing.Point(5, 111);
			this.lblFormat.Name = "lblFormat";
			this.lblFormat.Size = new System.Drawing.Size(81, 13);
			this.lblFormat.TabIndex = 4;
			this.lblFormat.Text = "Ausgabe&format:";
			// 
			// cbFormat
			// 
			this.cbFormat.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.cbFormat.Location = new System.Drawing.Point(100, 107);
			this.cbFormat.Name = "cbFormat";
			this.cbFormat.Size = new System.Drawing.Size(217, 20);
			this.cbFormat.TabIndex = 5;
			this.cbFormat.SelectedValueChanged += new System.EventHandler(this.cbFormat_SelectedValueChanged);
			// 
			// txtPath
			// 
			this.txtPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtPath.ButtonStyle = Janus.Windows.GridEX.EditControls.EditButtonStyle.Ellipsis;
			this.txtPath.Location = new System.Drawing.Point(100, 133);
			this.txtPath.Name = "txtPath";
			this.txtPath.Size = new System.Drawing.Size(327, 20);
			this.txtPath.TabIndex = 7;
			this.txtPath.ButtonClick += new System.EventHandler(this.txtPath_ButtonClick);
			// 
			// lblPath
			// 
			this.lblPath.AutoSize = true;
			this.lblPath.Location = new System.Drawing.Point(5, 136);
			this.lblPath.Name = "lblPath";
			this.lblPath.Size = new System.Drawing.Size(71, 13);
			this.lblPath.TabIndex = 6;
			this.lblPath.Text = "Berichts&datei:";
			// 
			// btnSettings
			// 
			this.btnSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSettings.Location = new System.Drawing.Point(323, 10);
			this.btnSettings.Name = "btnSettings";
			this.btnSettings.Size = new System.Drawing.Size(104, 23);
			this.btnSettings.TabIndex = 2;
			this.btnSettings.Text = "&Einstellungen ...";
			// 
			// chkOpenReport
			// 
			this.chkOpenReport.AutoSize = true;
			this.chkOpenReport.Location = new System.Drawing.Point(100, 159);
			this.chkOpenReport.Name = "chkOpenReport";
			this.chkOpenReport.Size = new System.Drawing.Size(181, 17);
			this.chkOpenReport.TabIndex = 8;
			this.chkOpenReport.Text = "&Bericht nach Erstellung anzeigen";
			this.chkOpenReport.UseVisualStyleBackColor = true;
			// 
			// repFileDialog
			// 
			this.repFileDialog.OverwritePrompt = false;
			this.repFileDialog.Title = "Berichtsdatei auswählen";
			// 
			// ReportForm
			// 
			this.ApplyButtonText = "&Erstellen";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButtonText = "&Schließen";
			this.ClientSize = new System.Drawing.Size(434, 210);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportForm";
			this.OKButtonVisible = true;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Berichtserstellung";
			((System.ComponentModel.ISupportInitialize)(this.backFrame)).EndInit();
			this.backFrame.ResumeLayout(false);
			this.backFrame.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label lblReport;
		private Janus.Windows.EditControls.UIComboBox cbReport;
		private Janus.Windows.GridEX.EditControls.EditBox txtDescription;
		private Janus.Windows.EditControls.UIComboBox cbFormat;
		private System.Windows.Forms.Label lblFormat;
		private Janus.Windows.EditControls.UIButton btnSettings;
		private System.Windows.Forms.Label lblPath;
		private Janus.Windows.GridEX.EditControls.EditBox txtPath;
		private System.Windows.Forms.CheckBox chkOpenReport;
		private System.Windows.Forms.SaveFileDialog repFileDialog;
	}
}
