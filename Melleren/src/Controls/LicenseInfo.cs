/*
 * User control that shows license details in read-only boxes and labels. The constructor runs
 * InitializeComponent, which creates every control, and UpdateLicenseInfo then writes into them.
 * It takes the text and colour of the validity label from the time left until expiry, and gives
 * each report option a Ja or Nein label that is green when enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Janus.Windows.GridEX.EditControls;

using Melleren.Facade;


namespace Melleren.Controls
{
    /// <summary>
    /// Anzeige der relevanten Lizenzinformationen.
    /// </summary>
	public class LicenseInfo : UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblExpState;
		private System.Windows.Forms.Label lblExpiration;
		private System.Windows.Forms.Label lblLicense;
		private System.Windows.Forms.Label lblEdition;
		private System.Windows.Forms.Label lblWordReport;
		private System.Windows.Forms.Label lblWordOption;
		private System.Windows.Forms.Label lblEnergyOption;
		private System.Windows.Forms.Label label4;
		private Janus.Windows.GridEX.EditControls.EditBox txtEdition;
		private Janus.Windows.GridEX.EditControls.EditBox txtExpiration;
		private Janus.Windows.GridEX.EditControls.EditBox txtLicense;

        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public LicenseInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Zeigt die übergebenen Informationen in der Lizenz auf der Oberfläche an.
        /// </summary>
        /// <param name="perms">Lizenzinformationen, die angezeigt werden sollen</param>
        public void UpdateLicenseInfo(Permissions perms)
        {
            // The edition is read from the application's current permissions, not from the perms
            // argument. The two can differ if another object is passed in.
            txtEdition.Text = MellerenApplication.Current.Perms.RegVersion;
            txtLicense.Text = perms.RegName;

            DateTime expDate = perms.ExpirationDate;
            // A date of DateTime.MaxValue.Date marks a license without expiry. In that case the
            // validity label is cleared instead of being computed.
            if (expDate == DateTime.MaxValue.Date)
            {
                txtExpiration.Text = "keines";
                
                lblExpState.Text = "";
                lblExpState.ForeColor = SystemColors.ControlText;
            }
            else
            {
                // Adding one day keeps the license valid through the whole expiration day. For
                // example, with expiry on the 10th and the time now 18:00 on the 10th, diff is 6
                // hours.
                TimeSpan diff = perms.ExpirationDate.AddDays(1) - DateTime.Now;
                txtExpiration.Text = perms.ExpirationDate.ToShortDateString();

                // Zero or negative time left means the license has expired. The branches below
                // test from the smallest unit upward.
                if (diff.TotalSeconds <= 0)
                {
                    lblExpState.Text = " (abgelaufen)";
                    lblExpState.ForeColor = Color.Red;
                }
                else if (diff.TotalMinutes < 60)
                {
                    lblExpState.Text = String.Format(" (nur noch {0} Minuten gültig)", (int)diff.TotalMinutes);
                    lblExpState.ForeColor = Color.Brown;
                }
                else if (diff.TotalHours < 48)
                {
                    lblExpState.Text = String.Format(" (nur noch {0} Stunden gültig)", (int)diff.TotalHours);
                    lblExpState.ForeColor = Color.Brown;
                }
                else if (diff.TotalDays < 14)
                {
                    lblExpState.Text = String.Format(" (nur noch {0} Tage gültig)", (int)diff.TotalDays);
                    lblExpState.ForeColor = Color.Brown;
                }
                else
                {
                    lblExpState.Text = String.Format(" (noch {0} Tage gültig)", (int)diff.TotalDays);
                    lblExpState.ForeColor = Color.Green;
                }
            }

            if (perms.IsWordReportsOptionEnabled)
            {
                lblWordOption.Text = "Ja";
                lblWordOption.ForeColor = Color.Green;
            }
            else
            {
                lblWordOption.Text = "Nein";
                lblWordOption.ForeColor = SystemColors.ControlText;
            }

            if (perms.IsEnergyReportOptionEnabled)
            {
                lblEnergyOption.Text = "Ja";
                lblEnergyOption.ForeColor = Color.Green;
            }
            else
            {
                lblEnergyOption.Text = "Nein";
                lblEnergyOption.ForeColor = SystemColors.ControlText;
            }
        }

        #region Vom Windows Form Designer generierter Code

        protected override void Dispose(bool disposing)
		{
			// The components container is released only on an explicit dispose, and only if it
			// exists. Base disposal runs in every case.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.lblExpState = new System.Windows.Forms.Label();
			this.lblExpiration = new System.Windows.Forms.Label();
			this.lblLicense = new System.Windows.Forms.Label();
			this.lblEdition = new System.Windows.Forms.Label();
			this.lblWordReport = new System.Windows.Forms.Label();
			this.lblWordOption = new System.Windows.Forms.Label();
			this.lblEnergyOption = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.txtEdition = new Janus.Windows.GridEX.EditControls.EditBox();
			this.txtExpiration = new Janus.Windows.GridEX.EditControls.EditBox();
			this.txtLicense = new Janus.Windows.GridEX.EditControls.EditBox();
			this.SuspendLayout();
			// 
			// lblExpState
			// 
			this.lblExpState.AutoSize = true;
			this.lblExpState.ForeColor = System.Drawing.Color.Red;
			this.lblExpState.Location = new System.Drawing.Point(158, 49);
			this.lblExpState.Name = "lblExpState";
			this.lblExpState.Size = new System.Drawing.Size(66, 13);
			this.lblExpState.TabIndex = 11;
			this.lblExpState.Text = "(abgelaufen)";
			// 
			// lblExpiration
			// 
			this.lblExpiration.AutoSize = true;
			this.lblExpiration.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblExpiration.Location = new System.Drawing.Point(3, 49);
			this.lblExpiration.Name = "lblExpiration";
			this.lblExpiration.Size = new System.Drawing.Size(69, 13);
			this.lblExpiration.TabIndex = 10;
			this.lblExpiration.Text = "Ablaufdatum:";
			// 
			// lblLicense
			// 
			this.lblLicense.AutoSize = true;
			this.lblLicense.Location = new System.Drawing.Point(3, 27);
			this.lblLicense.Name = "lblLicense";
			this.lblLicense.Size = new System.Drawing.Size(75, 13);
			this.lblLicense.TabIndex = 8;
			this.lblLicense.Text = "Lizenznehmer:";
			// 
			// lblEdition
			// 
			this.lblEdition.AutoSize = true;
			this.lblEdition.Location = new System.Drawing.Point(3, 5);
			this.lblEdition.Name = "lblEdition";
			this.lblEdition.Size = new System.Drawing.Size(42, 13);
			this.lblEdition.TabIndex = 9;
			this.lblEdition.Text = "Edition:";
			// 
			// lblWordReport
			// 
			this.lblWordReport.AutoSize = true;
			this.lblWordReport.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblWordReport.Location = new System.Drawing.Point(3, 71);
			this.lblWordReport.Name = "lblWordReport";
			this.lblWordReport.Size = new System.Drawing.Size(78, 13);
			this.lblWordReport.TabIndex = 14;
			this.lblWordReport.Text = "Word-Berichte:";
			// 
			// lblWordOption
			// 
			this.lblWordOption.AutoSize = true;
			this.lblWordOption.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblWordOption.Location = new System.Drawing.Point(82, 71);
			this.lblWordOption.Name = "lblWordOption";
			this.lblWordOption.Size = new System.Drawing.Size(29, 13);
			this.lblWordOption.TabIndex = 15;
			this.lblWordOption.Text = "Nein";
			// 
			// lblEnergyOption
			// 
			this.lblEnergyOption.AutoSize = true;
			this.lblEnergyOption.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblEnergyOption.Location = new System.Drawing.Point(82, 93);
			this.lblEnergyOption.Name = "lblEnergyOption";
			this.lblEnergyOption.Size = new System.Drawing.Size(29, 13);
			this.lblEnergyOption.TabIndex = 17;
			this.lblEnergyOption.Text = "Nein";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label4.Location = new System.Drawing.Point(3, 93);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(78, 13);
			this.label4.TabIndex = 16;
			this.label4.Text = "Energiebericht:";
			// 
			// txtEdition
			// 
			this.txtEdition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtEdition.BackColor = System.Drawing.SystemColors.Info;
			this.txtEdition.DisabledBackColor = System.Drawing.SystemColors.Info;
			this.txtEdition.DisabledForeColor = System.Drawing.SystemColors.InfoText;
			this.txtEdition.Enabled = false;
			this.txtEdition.Location = new System.Drawing.Point(85, 2);
			this.txtEdition.Name = "txtEdition";
			this.txtEdition.ReadOnly = true;
			this.txtEdition.Size = new System.Drawing.Size(397, 20);
			this.txtEdition.TabIndex = 18;
			this.txtEdition.TabStop = false;
			this.txtEdition.Text = "Premium";
			// 
			// txtExpiration
			// 
			this.txtExpiration.BackColor = System.Drawing.SystemColors.Info;
			this.txtExpiration.DisabledBackColor = System.Drawing.SystemColors.Info;
			this.txtExpiration.DisabledForeColor = System.Drawing.SystemColors.InfoText;
			this.txtExpiration.Enabled = false;
			this.txtExpiration.Location = new System.Drawing.Point(85, 46);
			this.txtExpiration.Name = "txtExpiration";
			this.txtExpiration.ReadOnly = true;
			this.txtExpiration.Size = new System.Drawing.Size(67, 20);
			this.txtExpiration.TabIndex = 19;
			this.txtExpiration.TabStop = false;
			this.txtExpiration.Text = "01.01.2020";
			// 
			// txtLicense
			// 
			this.txtLicense.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtLicense.BackColor = System.Drawing.SystemColors.Info;
			this.txtLicense.DisabledBackColor = System.Drawing.SystemColors.Info;
			this.txtLicense.DisabledForeColor = System.Drawing.SystemColors.InfoText;
			this.txtLicense.Enabled = false;
			this.txtLicense.Location = new System.Drawing.Point(85, 24);
			this.txtLicense.Name = "txtLicense";
			this.txtLicense.ReadOnly = true;
			this.txtLicense.Size = new System.Drawing.Size(397, 20);
			this.txtLicense.TabIndex = 20;
			this.txtLicense.TabStop = false;
			// 
			// LicenseInfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.txtLicense);
			this.Controls.Add(this.txtExpiration);
			this.Controls.Add(this.txtEdition);
			this.Controls.Add(this.lblEnergyOption);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.lblWordOption);
			this.Controls.Add(this.lblWordReport);
			this.Controls.Add(this.lblExpState);
			this.Controls.Add(this.lblExpiration);
			this.Controls.Add(this.lblLicense);
			this.Controls.Add(this.lblEdition);
			this.Name = "LicenseInfo";
			this.Size = new System.Drawing.Size(485, 116);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
