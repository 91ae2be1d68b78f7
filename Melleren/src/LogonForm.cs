/*
 * Prefills the user name from the stored credentials and the checkbox from the auto-logon setting.
 * Logon checks the input with Perms.Logon. A failure clears the password and leaves the form open
 * for another try. A success stores or clears the credentials as the checkbox says, saves the
 * settings and closes with OK. Cancel closes without changing any setting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;
using Melleren.Properties;

namespace Melleren
{
	/// <summary>
	/// Logs a user on through Permissions.Logon. With "Anmeldung speichern" the credentials are
	/// kept for the automatic logon at the next start.
	/// </summary>
	internal class LogonForm : Form
	{
		private MellerenApplication m_App = MellerenApplication.Current;

		private Label lblUser;
		private Label lblPassword;
		private EditBox txtUser;
		private EditBox txtPassword;
		private UICheckBox chkSaveCredentials;
		private UIButton btnOK;
		private UIButton btnCancel;

		public LogonForm()
		{
			InitializeComponent();
			FormUtil.SetAppIcon(this);

			string pwd;
			// Only the stored user name is put into the form; the password box starts empty.
			txtUser.Text = Settings.Default.GetCredentials(out pwd);
			chkSaveCredentials.Checked = Settings.Default.UseAutoLogon;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// With a remembered user name the caret starts in the password box.
			if (txtUser.Text.Length > 0)
				txtPassword.Focus();
			else
				txtUser.Focus();
		}

		private void Logon()
		{
			// The user name is trimmed, but the password is passed exactly as typed.
			string user = txtUser.Text.Trim();
			string pwd = txtPassword.Text;

			if (!m_App.Perms.Logon(user, pwd))
			{
				MellerenApplication.ShowWarning("Die Anmeldung ist fehlgeschlagen!\r\nBitte prüfen Sie Benutzername und Kennwort.", HelpId.NoHelpAvailiable, this);
				txtPassword.Text = string.Empty;
				txtPassword.Focus();
				return;
			}

			// Settings change only after a successful logon, so a failed try never touches stored
			// credentials.
			Settings.Default.UseAutoLogon = chkSaveCredentials.Checked;
			if (chkSaveCredentials.Checked)
				Settings.Default.SaveCredentials(user, pwd);
			else
				Settings.Default.ClearCredentials();
			// Saving here makes the choice last to the next start.
			Settings.Default.Save();

			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			Logon();
		}

		private void InitializeComponent()
		{
			this.lblUser = new Label();
			this.lblPassword = new Label();
			this.txtUser = new EditBox();
			this.txtPassword = new EditBox();
			this.chkSaveCredentials = new UICheckBox();
			this.btnOK = new UIButton();
			this.btnCancel = new UIButton();
			this.SuspendLayout();

			this.lblUser.AutoSize = true;
			this.lblUser.Location = new Point(12, 17);
			this.lblUser.Text = "Benutzername:";

			this.txtUser.Location = new Point(110, 14);
			this.txtUser.Size = new Size(190, 20);
			this.txtUser.Name = "txtUser";
			this.txtUser.TabIndex = 0;

			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new Point(12, 45);
			this.lblPassword.Text = "Kennwort:";

			this.txtPassword.Location = new Point(110, 42);
			this.txtPassword.Size = new Size(190, 20);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.TabIndex = 1;

			this.chkSaveCredentials.Location = new Point(110, 70);
			this.chkSaveCredentials.Size = new Size(190, 23);
			this.chkSaveCredentials.Name = "chkSaveCredentials";
			this.chkSaveCredentials.Text = "Anmeldung speichern";
			this.chkSaveCredentials.TabIndex = 2;

			this.btnOK.Location = new Point(144, 105);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Name = "btnOK";
			this.btnOK.Text = "Anmelden";
			this.btnOK.TabIndex = 3;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);

			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(225, 105);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "Abbrechen";
			this.btnCancel.TabIndex = 4;

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(314, 140);
			this.Controls.Add(this.lblUser);
			this.Controls.Add(this.txtUser);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.chkSaveCredentials);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Anmelden";
			this.Name = "LogonForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
