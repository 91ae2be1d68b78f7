/*
 * Lets the user edit a block of text: the caller sets SourceCode and Title, and reads SourceCode
 * back after the dialog closes with OK. Both buttons close through their DialogResult without any
 * checks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.EditControls;

namespace Melleren
{
	/// <summary>
	/// Edits the source code of one system variable; OK hands the text back through SourceCode.
	/// </summary>
	internal class EditSourceCodeForm : Form
	{
		private TextBox txtSource;
		private Panel pnlButtons;
		private UIButton btnOK;
		private UIButton btnCancel;

		public EditSourceCodeForm()
		{
			InitializeComponent();
			FormUtil.SetAppIcon(this);
		}

		public string SourceCode
		{
			get { return txtSource.Text; }
			set { txtSource.Text = value; }
		}

		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		private void InitializeComponent()
		{
			this.txtSource = new TextBox();
			this.pnlButtons = new Panel();
			this.btnOK = new UIButton();
			this.btnCancel = new UIButton();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();

			this.txtSource.AcceptsReturn = true;
			this.txtSource.AcceptsTab = true;
			this.txtSource.Dock = DockStyle.Fill;
			this.txtSource.Font = new Font(FontFamily.GenericMonospace, 9F);
			this.txtSource.Multiline = true;
			this.txtSource.ScrollBars = ScrollBars.Both;
			this.txtSource.WordWrap = false;
			this.txtSource.Name = "txtSource";

			this.btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(452, 8);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";

			this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(533, 8);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Abbrechen";

			this.pnlButtons.Controls.Add(this.btnOK);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Dock = DockStyle.Bottom;
			this.pnlButtons.Size = new Size(620, 40);

			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(620, 440);
			this.Controls.Add(this.txtSource);
			this.Controls.Add(this.pnlButtons);
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "EditSourceCodeForm";
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
