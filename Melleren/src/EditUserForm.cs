/*
 * Before the dialog is shown, the caller calls AddNewUser or EditUser; m_User, null for a new
 * user, decides between adding and changing. OK checks the input, then either adds a row with a
 * fresh Guid or writes the fields into the existing row. Both go straight into the shared
 * permission tables, and nothing is saved here. Cancel closes without touching any row. Box
 * lengths follow the limits of the table's columns.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;
using Melleren.Common;

namespace Melleren
{
	/// <summary>
	/// Adds a user or edits one (login name, name, password) in the permission data of the
	/// running program. OK writes the row; AdminUserForm saves the permissions.
	/// </summary>
	internal class EditUserForm : Form
	{
		private MellerenApplication m_App = MellerenApplication.Current;
		/// <summary>
		/// Null for a new user; after OK it holds the row that was added.
		/// </summary>
		private PermissionData.UserRow m_User;

		private Label lblLoginName;
		private Label lblName;
		private Label lblPassword;
		private Label lblConfirm;
		private EditBox txtLoginName;
		private EditBox txtName;
		private EditBox txtPassword;
		private EditBox txtConfirm;
		private UIButton btnOK;
		private UIButton btnCancel;

		public EditUserForm()
		{
			InitializeComponent();
			FormUtil.SetAppIcon(this);
			PermissionData.UserDataTable users = m_App.Perms.Data.User;
			txtLoginName.MaxLength = MaxLength(users.LoginNameColumn);
			txtName.MaxLength = MaxLength(users.NameColumn);
			txtPassword.MaxLength = MaxLength(users.PasswordColumn);
			txtConfirm.MaxLength = txtPassword.MaxLength;
		}

		private static int MaxLength(DataColumn column)
		{
			// A column without a limit reports -1, so the boxes fall back to 32767 characters.
			return column.MaxLength > 0 ? column.MaxLength : 32767;
		}

		/// <summary>
		/// Prepares the dialog for a new user.
		/// </summary>
		public void AddNewUser()
		{
			m_User = null;
			Text = "Benutzer hinzufügen";
			txtLoginName.Text = string.Empty;
			txtName.Text = string.Empty;
			txtPassword.Text = string.Empty;
			txtConfirm.Text = string.Empty;
		}

		/// <summary>
		/// Loads the user with this key for editing.
		/// </summary>
		public void EditUser(Guid userGuid)
		{
			// An unknown key throws before any box is changed.
			m_User = m_App.Perms.Data.User.FindByUserGuid(userGuid);
			if (m_User == null)
				throw new ArgumentException("Der Benutzer wurde nicht gefunden.", "userGuid");
			Text = "Benutzer bearbeiten";
			txtLoginName.Text = m_User.LoginName;
			txtName.Text = m_User.Name;
			// A null password shows as empty, and OK then stores an empty string.
			txtPassword.Text = m_User.IsPasswordNull() ? string.Empty : m_User.Password;
			txtConfirm.Text = txtPassword.Text;
		}

		/// <summary>
		/// Login name given and not used by another user (case is ignored, as at logon), password
		/// confirmed.
		/// </summary>
		private bool ValidateInput()
		{
			string login = txtLoginName.Text.Trim();
			if (login.Length == 0)
			{
				MellerenApplication.ShowWarning("Bitte geben Sie einen Anmeldenamen ein!", HelpId.NoHelpAvailiable, this);
				txtLoginName.Focus();
				return false;
			}
			// Deleted rows are skipped, since their values can't be read, and so is the user being
			// edited, so keeping one's own name passes. For example, "Admin" is refused when
			// another user has "admin".
			foreach (PermissionData.UserRow row in m_App.Perms.Data.User.Rows)
			{
				if (row.RowState != DataRowState.Deleted && row != m_User
					&& string.Equals(row.LoginName, login, StringComparison.OrdinalIgnoreCase))
				{
					MellerenApplication.ShowWarning(String.Format("Der Anmeldename '{0}' wird bereits verwendet!", login), HelpId.NoHelpAvailiable, this);
					txtLoginName.Focus();
					return false;
				}
			}
			// Passwords are not trimmed and are compared exactly; an empty password passes.
			if (txtPassword.Text != txtConfirm.Text)
			{
				MellerenApplication.ShowWarning("Das Kennwort und seine Bestätigung stimmen nicht überein!", HelpId.NoHelpAvailiable, this);
				txtConfirm.Focus();
				return false;
			}
			return true;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (!ValidateInput())
				return;

			string login = txtLoginName.Text.Trim();
			string name = txtName.Text.Trim();
			if (m_User == null)
			{
				// The row is only added to the table; it is saved elsewhere.
				m_User = m_App.Perms.Data.User.AddUserRow(Guid.NewGuid(), login, name, txtPassword.Text);
			}
			else
			{
				m_User.LoginName = login;
				m_User.Name = name;
				m_User.Password = txtPassword.Text;
			}
			// Only this path returns OK; a failed check leaves the dialog open.
			DialogResult = DialogResult.OK;
			Close();
		}

		private static Label NewLabel(string text, int top)
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Location = new Point(12, top + 3);
			label.Text = text;
			return label;
		}

		private static EditBox NewBox(int top)
		{
			EditBox box = new EditBox();
			box.Location = new Point(130, top);
			box.Size = new Size(200, 20);
			return box;
		}

		private void InitializeComponent()
		{
			this.lblLoginName = NewLabel("Anmeldename:", 12);
			this.lblName = NewLabel("Name:", 40);
			this.lblPassword = NewLabel("Kennwort:", 68);
			this.lblConfirm = NewLabel("Kennwort bestätigen:", 96);
			this.txtLoginName = NewBox(12);
			this.txtName = NewBox(40);
			this.txtPassword = NewBox(68);
			this.txtConfirm = NewBox(96);
			this.btnOK = new UIButton();
			this.btnCancel = new UIButton();
			this.SuspendLayout();

			this.txtLoginName.Name = "txtLoginName";
			this.txtName.Name = "txtName";
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtConfirm.Name = "txtConfirm";
			this.txtConfirm.PasswordChar = '*';

			this.btnOK.Location = new Point(174, 132);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);

			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(255, 132);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Abbrechen";

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(344, 167);
			this.Controls.Add(this.lblLoginName);
			this.Controls.Add(this.txtLoginName);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.lblConfirm);
			this.Controls.Add(this.txtConfirm);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Benutzer";
			this.Name = "EditUserForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
