namespace Melleren
{
	partial class AddChartForm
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
            this.cbTemplate = new Janus.Windows.EditControls.UIComboBox();
            this.txtChartKey = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtDescription = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblName = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblCategory1 = new System.Windows.Forms.Label();
            this.txtCategory3 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblCategory2 = new System.Windows.Forms.Label();
            this.txtCategory2 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblCategory3 = new System.Windows.Forms.Label();
            this.txtCategory1 = new Janus.Windows.GridEX.EditControls.EditBox();
            ((System.ComponentModel.ISupportInitialize)(this.backFrame)).BeginInit();
            this.backFrame.SuspendLayout();
            this.SuspendLayout();
            // 
            // backFrame
            // 
            this.backFrame.Controls.Add(this.txtName);
            this.backFrame.Controls.Add(this.cbTemplate);
            this.backFrame.Controls.Add(this.txtChartKey);
            this.backFrame.Controls.Add(this.txtDescription);
            this.backFrame.Controls.Add(this.lblName);
            this.backFrame.Controls.Add(this.lblDescription);
            this.backFrame.Controls.Add(this.lblCategory1);
            this.backFrame.Controls.Add(this.txtCategory3);
            this.backFrame.Controls.Add(this.lblCategory2);
            this.backFrame.Controls.Add(this.txtCategory2);
            this.backFrame.Controls.Add(this.lblCategory3);
            this.backFrame.Controls.Add(this.txtCategory1);
            this.backFrame.Size = new System.Drawing.Size(421, 252);
            // 
            // cbTemplate
            // 
            this.cbTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTemplate.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cbTemplate.Location = new System.Drawing.Point(103, 10);
            this.cbTemplate.Name = "cbTemplate";
            this.cbTemplate.Size = new System.Drawing.Size(311, 20);
            this.cbTemplate.TabIndex = 2;
            this.cbTemplate.Visible = false;
            // 
            // txtChartKey
            // 
            this.txtChartKey.Location = new System.Drawing.Point(103, 10);
            this.txtChartKey.Name = "txtChartKey";
            this.txtChartKey.Size = new System.Drawing.Size(243, 20);
            this.txtChartKey.TabIndex = 3;
            this.txtChartKey.Visible = false;
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(103, 10);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(311, 20);
            this.txtName.TabIndex = 1;
            this.txtName.TextChanged += new System.EventHandler(this.ControlChanged);
            // 
            // txtDescription
            // 
            this.txtDescription.AcceptsReturn = true;
            this.txtDescription.AcceptsTab = true;
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDescription.Location = new System.Drawing.Point(103, 115);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(311, 137);
            this.txtDescription.TabIndex = 11;
            this.txtDescription.TextChanged += new System.EventHandler(this.ControlChanged);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.BackColor = System.Drawing.Color.Transparent;
            this.lblName.Location = new System.Drawing.Point(3, 13);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(72, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Bezeichnung:";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Location = new System.Drawing.Point(3, 116);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(76, 13);
            this.lblDescription.TabIndex = 10;
            this.lblDescription.Text = "Anmerkungen:";
            // 
            // lblCategory1
            // 
            this.lblCategory1.AutoSize = true;
            this.lblCategory1.BackColor = System.Drawing.Color.Transparent;
            this.lblCategory1.Location = new System.Drawing.Point(3, 39);
            this.lblCategory1.Name = "lblCategory1";
            this.lblCategory1.Size = new System.Drawing.Size(83, 13);
            this.lblCategory1.TabIndex = 4;
            this.lblCategory1.Text = "Hauptkategorie:";
            // 
            // txtCategory3
            // 
            this.txtCategory3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCategory3.Location = new System.Drawing.Point(103, 89);
            this.txtCategory3.Name = "txtCategory3";
            this.txtCategory3.Size = new System.Drawing.Size(311, 20);
            this.txtCategory3.TabIndex = 9;
            this.txtCategory3.TextChanged += new System.EventHandler(this.ControlChanged);
            // 
            // lblCategory2
            // 
            this.lblCategory2.AutoSize = true;
            this.lblCategory2.BackColor = System.Drawing.Color.Transparent;
            this.lblCategory2.Location = new System.Drawing.Point(3, 65);
            this.lblCategory2.Name = "lblCategory2";
            this.lblCategory2.Size = new System.Drawing.Size(89, 13);
            this.lblCategory2.TabIndex = 6;
            this.lblCategory2.Text = "Unterkategorie 1:";
            // 
            // txtCategory2
            // 
            this.txtCategory2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCategory2.Location = new System.Drawing.Point(103, 62);
            this.txtCategory2.Name = "txtCategory2";
            this.txtCategory2.Size = new System.Drawing.Size(311, 20);
            this.txtCategory2.TabIndex = 7;
            this.txtCategory2.TextChanged += new System.EventHandler(this.ControlChanged);
            // 
            // lblCategory3
            // 
            this.lblCategory3.AutoSize = true;
            this.lblCategory3.BackColor = System.Drawing.Color.Transparent;
            this.lblCategory3.Location = new System.Drawing.Point(3, 92);
            this.lblCategory3.Name = "lblCategory3";
            this.lblCategory3.Size = new System.Drawing.Size(89, 13);
            this.lblCategory3.TabIndex = 8;
            this.lblCategory3.Text = "Unterkategorie 2:";
            // 
            // txtCategory1
            // 
            this.txtCategory1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCategory1.Location = new System.Drawing.Point(103, 36);
            this.txtCategory1.Name = "txtCategory1";
            this.txtCategory1.Size = new System.Drawing.Size(311, 20);
            this.txtCategory1.TabIndex = 5;
            this.txtCategory1.TextChanged += new System.EventHandler(this.ControlChanged);
            // 
            // AddChartForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(421, 288);
            this.MinimizeBox = false;
            this.Name = "AddChartForm";
            this.OKButtonVisible = true;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Diagramm erstellen";
            ((System.ComponentModel.ISupportInitialize)(this.backFrame)).EndInit();
            this.backFrame.ResumeLayout(false);
            this.backFrame.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion

		private Janus.Windows.GridEX.EditControls.EditBox txtName;
		private Janus.Windows.EditControls.UIComboBox cbTemplate;
		private Janus.Windows.GridEX.EditControls.EditBox txtChartKey;
		private Janus.Windows.GridEX.EditControls.EditBox txtDescription;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblCategory1;
		private Janus.Windows.GridEX.EditControls.EditBox txtCategory3;
		private System.Windows.Forms.Label lblCategory2;
		private Janus.Windows.GridEX.EditControls.EditBox txtCategory2;
		private System.Windows.Forms.Label lblCategory3;
		private Janus.Windows.GridEX.EditControls.EditBox txtCategory1;
   }
}
