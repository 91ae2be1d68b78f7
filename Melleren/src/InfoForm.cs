using System;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Melleren.Controls;
using Melleren.Properties;

namespace Melleren
{
	/// <summary>
	/// Program information: version, the licence in use and the logged-on user. "Lizenz
	/// installieren" closes the dialog and asks the caller to open the licence installation.
	/// </summary>
	internal class InfoForm : Form
	{
		private MellerenApplication m_App = MellerenApplication.Current;
		/// <summary>
		/// Stays false unless the install button was used.
		/// </summary>
		private bool m_InstallLicenseAfterClosing;

		private Label lblProduct;
		private Label lblVersion;
		private Label lblUser;
		private LicenseInfo licenseInfo;
		private UIButton btnInstallLicense;
		private UIButton btnClose;

		public InfoForm()
		{
			InitializeComponent();
			FormUtil.SetAppIcon(this);

			lblProduct.Text = Application.ProductName;
			lblVersion.Text = String.Format(StringResources.CopyrightInfo, Application.ProductVersion, Application.CompanyName);
			lblUser.Text = m_App.Perms.IsLoggedOn
				? String.Format("Angemeldeter Benutzer: {0}", m_App.Perms.CurrentUserName)
				: "Kein Benutzer angemeldet";
			licenseInfo.UpdateLicenseInfo(m_App.Perms);
		}

		/// <summary>
		/// True when the dialog was closed with "Lizenz installieren".
		/// </summary>
		public bool InstallLicenseAfterClosing
		{
			get { return m_InstallLicenseAfterClosing; }
		}

		private void btnInstallLicense_Click(object sender, EventArgs e)
		{
			m_InstallLicenseAfterClosing = true;
			// OK sets this close apart from the Close button, which returns Cancel.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			this.lblProduct = new Label();
			this.lblVersion = new Label();
			this.lblUser = new Label();
			this.licenseInfo = new LicenseInfo();
			this.btnInstallLicense = new UIButton();
			this.btnClose = new UIButton();
			this.SuspendLayout();

			this.lblProduct.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
			this.lblProduct.Location = new Point(12, 12);
			this.lblProduct.Size = new Size(400, 28);

			this.lblVersion.Location = new Point(14, 44);
			this.lblVersion.Size = new Size(400, 18);

			this.lblUser.Location = new Point(14, 66);
			this.lblUser.Size = new Size(400, 18);

			this.licenseInfo.Location = new Point(12, 92);
			this.licenseInfo.Size = new Size(400, 150);
			this.licenseInfo.Name = "licenseInfo";

			this.btnInstallLicense.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnInstallLicense.Location = new Point(12, 255);
			this.btnInstallLicense.Size = new Size(130, 23);
			this.btnInstallLicense.Name = "btnInstallLicense";
			this.btnInstallLicense.Text = "Lizenz installieren...";
			this.btnInstallLicense.Click += new EventHandler(this.btnInstallLicense_Click);

			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(337, 255);
			this.btnClose.Size = new Size(75, 23);
			this.btnClose.Name = "btnClose";
			this.btnClose.Text = "Schließen";

			this.AcceptButton = this.btnClose;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(424, 290);
			this.Controls.Add(this.lblProduct);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblUser);
			this.Controls.Add(this.licenseInfo);
			this.Controls.Add(this.btnInstallLicense);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Info";
			this.Name = "InfoForm";
			this.ResumeLayout(false);
		}
	}
}
