namespace Melleren.DataExchange.CsvExport
{
    partial class ConfigForm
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
            this.m_txtCulture = new System.Windows.Forms.TextBox();
            this.m_lblCulture = new System.Windows.Forms.Label();
            this.m_lblDateFormat = new System.Windows.Forms.Label();
            this.m_txtDateFormat = new System.Windows.Forms.TextBox();
            this.m_lblCulture2 = new System.Windows.Forms.Label();
            this.m_lblNumberFormat = new System.Windows.Forms.Label();
            this.m_txtNumberFormat = new System.Windows.Forms.TextBox();
            this.m_lblDelimiter = new System.Windows.Forms.Label();
            this.m_txtDelimiter = new System.Windows.Forms.TextBox();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnDefaults = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_txtCulture
            // 
            this.m_txtCulture.Location = new System.Drawing.Point(128, 12);
            this.m_txtCulture.MaxLength = 5;
            this.m_txtCulture.Name = "txtCulture";
            this.m_txtCulture.Size = new System.Drawing.Size(95, 20);
            this.m_txtCulture.TabIndex = 1;
            // 
            // m_lblCulture
            // 
            this.m_lblCulture.AutoSize = true;
            this.m_lblCulture.Location = new System.Drawing.Point(12, 15);
            this.m_lblCulture.Name = "lblCulture";
            this.m_lblCulture.Size = new System.Drawing.Size(112, 13);
            this.m_lblCulture.TabIndex = 0;
            this.m_lblCulture.Text = "Sprache bzw. Region:";
            // 
            // m_lblDateFormat
            // 
            this.m_lblDateFormat.AutoSize = true;
            this.m_lblDateFormat.Location = new System.Drawing.Point(12, 41);
            this.m_lblDateFormat.Name = "lblDateFormat";
            this.m_lblDateFormat.Size = new System.Drawing.Size(75, 13);
            this.m_lblDateFormat.TabIndex = 3;
            this.m_lblDateFormat.Text = "Datumsformat:";
            // 
            // m_txtDateFormat
            // 
            this.m_txtDateFormat.Location = new System.Drawing.Point(128, 38);
            this.m_txtDateFormat.MaxLength = 20;
            this.m_txtDateFormat.Name = "txtDateFormat";
            this.m_txtDateFormat.Size = new System.Drawing.Size(95, 20);
            this.m_txtDateFormat.TabIndex = 4;
            // 
            // m_lblCulture2
            // 
            this.m_lblCulture2.AutoSize = true;
            this.m_lblCulture2.Location = new System.Drawing.Point(229, 15);
            this.m_lblCulture2.Name = "lblCulture2";
            this.m_lblCulture2.Size = new System.Drawing.Size(97, 13);
            this.m_lblCulture2.TabIndex = 2;
            this.m_lblCulture2.Text = "(Zahlendarstellung)";
            // 
            // m_lblNumberFormat
            // 
            this.m_lblNumberFormat.AutoSize = true;
            this.m_lblNumberFormat.Location = new System.Drawing.Point(12, 67);
            this.m_lblNumberFormat.Name = "lblNumberFormat";
            this.m_lblNumberFormat.Size = new System.Drawing.Size(72, 13);
            this.m_lblNumberFormat.TabIndex = 5;
            this.m_lblNumberFormat.Text = "Zahlenformat:";
            // 
            // m_txtNumberFormat
            // 
            this.m_txtNumberFormat.Location = new System.Drawing.Point(128, 64);
            this.m_txtNumberFormat.MaxLength = 20;
            this.m_txtNumberFormat.Name = "txtNumberFormat";
            this.m_txtNumberFormat.Size = new System.Drawing.Size(95, 20);
            this.m_txtNumberFormat.TabIndex = 6;
            // 
            // m_lblDelimiter
            // 
            this.m_lblDelimiter.AutoSize = true;
            this.m_lblDelimiter.Location = new System.Drawing.Point(12, 93);
            this.m_lblDelimiter.Name = "lblDelimiter";
            this.m_lblDelimiter.Size = new System.Drawing.Size(75, 13);
            this.m_lblDelimiter.TabIndex = 7;
            this.m_lblDelimiter.Text = "Trennzeichen:";
            // 
            // m_txtDelimiter
            // 
            this.m_txtDelimiter.Location = new System.Drawing.Point(128, 90);
            this.m_txtDelimiter.MaxLength = 1;
            this.m_txtDelimiter.Name = "txtDelimiter";
            this.m_txtDelimiter.Size = new System.Drawing.Size(29, 20);
            this.m_txtDelimiter.TabIndex = 8;
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_btnOK.Location = new System.Drawing.Point(187, 128);
            this.m_btnOK.Name = "btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 10;
            this.m_btnOK.Text = "&OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // m_btnDefaults
            // 
            this.m_btnDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnDefaults.Location = new System.Drawing.Point(9, 128);
            this.m_btnDefaults.Name = "btnDefaults";
            this.m_btnDefaults.Size = new System.Drawing.Size(126, 23);
            this.m_btnDefaults.TabIndex = 9;
            this.m_btnDefaults.Text = "Standardeinstellungen";
            this.m_btnDefaults.UseVisualStyleBackColor = true;
            this.m_btnDefaults.Click += new System.EventHandler(this.btnDefaults_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_btnCancel.Location = new System.Drawing.Point(268, 128);
            this.m_btnCancel.Name = "btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 11;
            this.m_btnCancel.Text = "Abbrechen";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(355, 163);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnDefaults);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_lblDelimiter);
            this.Controls.Add(this.m_txtDelimiter);
            this.Controls.Add(this.m_lblNumberFormat);
            this.Controls.Add(this.m_txtNumberFormat);
            this.Controls.Add(this.m_lblCulture2);
            this.Controls.Add(this.m_lblDateFormat);
            this.Controls.Add(this.m_txtDateFormat);
            this.Controls.Add(this.m_lblCulture);
            this.Controls.Add(this.m_txtCulture);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CSV-Exportkonfiguration";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox m_txtCulture;
        private System.Windows.Forms.Label m_lblCulture;
        private System.Windows.Forms.Label m_lblDateFormat;
        private System.Windows.Forms.TextBox m_txtDateFormat;
        private System.Windows.Forms.Label m_lblCulture2;
        private System.Windows.Forms.Label m_lblNumberFormat;
        private System.Windows.Forms.TextBox m_txtNumberFormat;
        private System.Windows.Forms.Label m_lblDelimiter;
        private System.Windows.Forms.TextBox m_txtDelimiter;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnDefaults;
        private System.Windows.Forms.Button m_btnCancel;
    }
}
