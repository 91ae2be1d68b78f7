/*
 * Fixed start window that stays topmost, without control box or taskbar entry. The constructor
 * fills title and version from the application's assembly data.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Melleren.Properties;

namespace Melleren
{
	/// <summary>
	/// The start screen: program name and version, and a status line showing the start step.
	/// </summary>
	internal class SplashForm : Form
	{
		private Label lblTitle;
		private Label lblVersion;
		private Label lblStatus;

		public SplashForm()
		{
			InitializeComponent();
			lblTitle.Text = Application.ProductName;
			lblVersion.Text = String.Format(StringResources.CopyrightInfo, Application.ProductVersion, Application.CompanyName);
		}

		/// <summary>
		/// Shows the start step and repaints at once; the start runs on the UI thread.
		/// </summary>
		public void ShowStatus(string status)
		{
			lblStatus.Text = status;
			lblStatus.Refresh();
		}

		private void InitializeComponent()
		{
			this.lblTitle = new Label();
			this.lblVersion = new Label();
			this.lblStatus = new Label();
			this.SuspendLayout();

			this.lblTitle.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Bold);
			this.lblTitle.Location = new Point(20, 30);
			this.lblTitle.Size = new Size(380, 40);
			this.lblTitle.Name = "lblTitle";

			this.lblVersion.Location = new Point(22, 80);
			this.lblVersion.Size = new Size(378, 20);
			this.lblVersion.Name = "lblVersion";

			this.lblStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lblStatus.AutoEllipsis = true;
			this.lblStatus.Location = new Point(22, 170);
			this.lblStatus.Size = new Size(378, 20);
			this.lblStatus.Name = "lblStatus";

			this.BackColor = Color.White;
			this.ClientSize = new Size(420, 200);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblStatus);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.Name = "SplashForm";
			this.ResumeLayout(false);
		}
	}
}
