#pragma warning disable 1591

namespace Melleren
{
	partial class MellerenMessageBox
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

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.contentGroup = new Janus.Windows.EditControls.UIGroupBox();
			this.rtbMessageBox = new System.Windows.Forms.RichTextBox();
			this.buttonGroup = new Janus.Windows.EditControls.UIGroupBox();
			this.grpLine = new System.Windows.Forms.GroupBox();
			this.chkShow = new System.Windows.Forms.CheckBox();
			this.btnYes = new Janus.Windows.EditControls.UIButton();
			this.btnOK = new Janus.Windows.EditControls.UIButton();
			this.btnHelp = new Janus.Windows.EditControls.UIButton();
			this.btnCancel = new Janus.Windows.EditControls.UIButton();
			this.btnNo = new Janus.Windows.EditControls.UIButton();
			((System.ComponentModel.ISupportInitialize)(this.contentGroup)).BeginInit();
			this.contentGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonGroup)).BeginInit();
			this.buttonGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentGroup
			// 
			this.contentGroup.BackColor = System.Drawing.Color.Ivory;
			this.contentGroup.Controls.Add(this.rtbMessageBox);
			this.contentGroup.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.contentGroup.Location = new System.Drawing.Point(0, 0);
			this.contentGroup.Name = "contentGroup";
			this.contentGroup.Padding = new System.Windows.Forms.Padding(6, 6, 6, 0);
			this.contentGroup.Size = new System.Drawing.Size(329, 112);
			this.contentGroup.TabIndex = 0;
			this.contentGroup.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | 
			    System.Windows.Forms.AnchorStyles.Bottom | 
			    System.Windows.Forms.AnchorStyles.Left | 
            System.Windows.Forms.AnchorStyles.Right);
			// 
			// rtbMessageBox
			// 
			this.rtbMessageBox.BackColor = System.Drawing.Color.Ivory;
			this.rtbMessageBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbMessageBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtbMessageBox.Location = new System.Drawing.Point(6, 6);
			this.rtbMessageBox.Name = "rtbMessageBox";
			this.rtbMessageBox.ReadOnly = true;
			this.rtbMessageBox.Size = new System.Drawing.Size(317, 106);
			this.rtbMessageBox.TabIndex = 10;
			this.rtbMessageBox.TabStop = false;
			this.rtbMessageBox.Text = "";
			// 
			// buttonGroup
			// 
			this.buttonGroup.Controls.Add(this.grpLine);
			this.buttonGroup.Controls.Add(this.chkShow);
			this.buttonGroup.Controls.Add(this.btnYes);
			this.buttonGroup.Controls.Add(this.btnOK);
			this.buttonGroup.Controls.Add(this.btnHelp);
			this.buttonGroup.Controls.Add(this.btnCancel);
			this.buttonGroup.Controls.Add(this.btnNo);
			this.buttonGroup.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonGroup.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.buttonGroup.Location = new System.Drawing.Point(0, 112);
			this.buttonGroup.Name = "buttonGroup";
			this.buttonGroup.Size = new System.Drawing.Size(329, 70);
			this.buttonGroup.TabIndex = 1;
			// 
			// grpLine
			// 
			this.grpLine.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | 
			    System.Windows.Forms.AnchorStyles.Left) 
			    | System.Windows.Forms.AnchorStyles.Right);
			this.grpLine.Location = new System.Drawing.Point(-1, 32);
			this.grpLine.Name = "grpLine";
			this.grpLine.Size = new System.Drawing.Size(332, 2);
			this.grpLine.TabIndex = 4;
			this.grpLine.TabStop = false;
			// 
			// chkShow
			// 
			this.chkShow.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | 
			    System.Windows.Forms.AnchorStyles.Left));
			this.chkShow.AutoSize = true;
			this.chkShow.Location = new System.Drawing.Point(6, 9);
			this.chkShow.Name = "chkShow";
			this.chkShow.Size = new System.Drawing.Size(198, 17);
			this.chkShow.TabIndex = 11;
			this.chkShow.Text = "Diese Meldung nicht mehr anzeigen.";
			this.chkShow.UseVisualStyleBackColor = true;
			this.chkShow.Visible = false;
			// 
			// btnYes
			// 
			this.btnYes.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | 
			    System.Windows.Forms.AnchorStyles.Left));
			this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.btnYes.Location = new System.Drawing.Point(57, 41);
			this.btnYes.Name = "btnYes";
			this.btnYes.Size = new System.Drawing.Size(75, 23);
			this.btnYes.TabIndex = 0;
			this.btnYes.Tag = "";
			this.btnYes.Text = "&Ja";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | 
			    System.Windows.Forms.AnchorStyles.Left));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(6, 41);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Tag = "";
			this.btnOK.Text = "&OK";
			// 
			// btnHelp
			// 
			this.btnHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnHelp.Location = new System.Drawing.Point(248, 41);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(75, 23);
			this.btnHelp.TabIndex = 4;
			this.btnHelp.Tag = "";
			this.btnHelp.Text = "&Hilfe...";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | 
			    System.Windows.Forms.AnchorStyles.Left));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(168, 41);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Tag = "";
			this.btnCancel.Text = "&Abbrechen";
			// 
			// btnNo
			// 
			this.btnNo.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | 
			    System.Windows.Forms.AnchorStyles.Left));
			this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.btnNo.Location = new System.Drawing.Point(87, 41);
			this.btnNo.Name = "btnNo";
			this.btnNo.Size = new System.Drawing.Size(75, 23);
			this.btnNo.TabIndex = 2;
			this.btnNo.Tag = "";
			this.btnNo.Text = "&Nein";
			// 
			// MellerenMessageBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(329, 182);
			this.Controls.Add(this.buttonGroup);
			this.Controls.Add(this.contentGroup);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(333, 162);
			this.Name = "MellerenMessageBox";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Meldung";
			((System.ComponentModel.ISupportInitialize)(this.contentGroup)).EndInit();
			this.contentGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.buttonGroup)).EndInit();
			this.buttonGroup.ResumeLayout(false);
			this.buttonGroup.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private Janus.Windows.EditControls.UIGroupBox contentGroup;
		private Janus.Windows.EditControls.UIGroupBox buttonGroup;
		private Janus.Windows.EditControls.UIButton btnNo;
		private Janus.Windows.EditControls.UIButton btnOK;
		private Janus.Windows.EditControls.UIButton btnYes;
		private Janus.Windows.EditControls.UIButton btnHelp;
		private Janus.Windows.EditControls.UIButton btnCancel;
		private System.Windows.Forms.RichTextBox rtbMessageBox;
		private System.Windows.Forms.CheckBox chkShow;
		private System.Windows.Forms.GroupBox grpLine;
	}
}


#pragma warning restore
