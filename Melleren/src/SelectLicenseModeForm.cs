/*
 * Dialog that offers each distinct licence key mode in a drop-down list. The caller sets and reads
 * the choice through the LicenseKeyMode property, and OK or Cancel end the dialog through their
 * DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Melleren.Facade;

namespace Melleren
{
	/// <summary>
	/// Chooses the licence mode the licence manager loads with (opened by holding F8 at start).
	/// </summary>
	internal class SelectLicenseModeForm : Form
	{
		private Label lblMode;
		private UIComboBox cboMode;
		private UIButton btnOK;
		private UIButton btnCancel;

		public SelectLicenseModeForm()
		{
			InitializeComponent();
			FormUtil.SetAppIcon(this);
			// Aliases share the value of the name they stand for, so each mode is listed once.
			foreach (LicenseKeyMode mode in Enum.GetValues(typeof(LicenseKeyMode)))
			{
				if (!cboMode.Items.Contains(mode))
					cboMode.Items.Add(mode.ToString(), mode);
			}
		}

		public LicenseKeyMode LicenseKeyMode
		{
			// When nothing is selected, or the selected value is not a LicenseKeyMode, Default is
			// returned instead.
			get { return cboMode.SelectedValue is LicenseKeyMode ? (LicenseKeyMode)cboMode.SelectedValue : LicenseKeyMode.Default; }
			set { cboMode.SelectedValue = value; }
		}

		private void InitializeComponent()
		{
			this.lblMode = new Label();
			this.cboMode = new UIComboBox();
			this.btnOK = new UIButton();
			this.btnCancel = new UIButton();
			this.SuspendLayout();

			this.lblMode.AutoSize = true;
			this.lblMode.Location = new Point(12, 15);
			this.lblMode.Text = "Lizenzmodus:";

			this.cboMode.ComboStyle = ComboStyle.DropDownList;
			this.cboMode.Location = new Point(100, 12);
			this.cboMode.Size = new Size(180, 20);
			this.cboMode.Name = "cboMode";

			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(124, 50);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";

			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(205, 50);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Abbrechen";

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(294, 85);
			this.Controls.Add(this.lblMode);
			this.Controls.Add(this.cboMode);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Lizenzmodus auswählen";
			this.Name = "SelectLicenseModeForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
