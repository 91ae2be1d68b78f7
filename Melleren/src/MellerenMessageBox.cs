using System;
using System.Windows.Forms;

namespace Melleren
{
	/// <summary>
	/// MELLEREN-Messagebox.
	/// </summary>
	internal partial class MellerenMessageBox : Form
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public MellerenMessageBox()
		{
			InitializeComponent();
		}

		private const int ButtonSpacing = 4;

		private HelpId helpId;
		private MessageType messageType;
		private MessageBoxButtons buttons;
		private string message = string.Empty;
		private bool isRtfMessage;

		#region Properties

		/// <summary>
		/// Art der Meldung.
		/// </summary>
		public MessageType MessageType
		{
			get { return this.messageType; }
			set { this.messageType = value; }
		}

		/// <summary>
		/// Buttons.
		/// </summary>
		public MessageBoxButtons Buttons
		{
			get { return this.buttons; }
			set { this.buttons = value; }
		}

		/// <summary>
		/// Text.
		/// </summary>
		public string Message
		{
			get { return this.message; }
			set { this.message = value; }
		}

		/// <summary>
		/// HelpId.
		/// </summary>
		public HelpId HelpId
		{
			get { return this.helpId; }
			set { this.helpId = value; }
		}

		/// <summary>
		/// Rtf-Meldung.
		/// </summary>
		public bool IsRtfMessage
		{
			get { return this.isRtfMessage; }
			set { this.isRtfMessage = value; }
		}

		/// <summary>
		/// ShowCheckBox.
		/// </summary>
		public bool ShowCheckBox
		{
			get { return this.chkShow.Visible; }
			set { this.chkShow.Visible = value; }
		}

		public string CheckBoxText
		{
			get { return this.chkShow.Text; }
			set { this.chkShow.Text = value; }
		}

		public bool CheckBoxChecked
		{
			get { return this.chkShow.Checked; }
			set { this.chkShow.Checked = value; }
		}
		#endregion

		/// <summary>
		/// Buttons für diese Messagebox anzeigen.
		/// </summary>
		private void SetButtonVisibility()
		{
			// Runs once from OnLoad, so ShowCheckBox, Buttons and HelpId must be set before the
			// dialog is shown; later changes do not move the buttons.

			if (!this.chkShow.Visible)
			{
				// Without the checkbox the strip above the separator line is cut off: 70 - 32
				// leaves a 38 pixel button bar. Running this twice would shrink it again.
				this.buttonGroup.Height = this.buttonGroup.Height - this.grpLine.Location.Y;
			}

			// The button bar is docked to the bottom, so its top edge is where the message area
			// must end.
			this.contentGroup.Height = this.buttonGroup.Location.Y;

			// Hidden only after the bar has shrunk: a hidden button does not follow its bottom anchor
			// under Mono, and the visible ones are placed at OK's position below.
			this.btnCancel.Visible = false;
			this.btnOK.Visible = false;
			this.btnYes.Visible = false;
			this.btnNo.Visible = false;
			this.btnHelp.Visible = (this.helpId != HelpId.NoHelp);

			int oldPosY = this.btnOK.Location.Y;
			int oldPosX = this.btnOK.Location.X;

			// 2 Buttons
			if (this.buttons == MessageBoxButtons.OKCancel)
			{
				this.btnOK.Visible = true;
				this.btnOK.Location = new System.Drawing.Point(oldPosX, oldPosY);

				this.btnCancel.Visible = true;
				// Buttons sit 4 pixels apart, starting at OK's designer position: 6, then 6 + 75 +
				// 4 = 85, then 164.
				this.btnCancel.Location = new System.Drawing.Point(this.btnOK.Location.X + this.btnOK.Width + ButtonSpacing, oldPosY);
			}
			// 2 Buttons
			else if (this.buttons == MessageBoxButtons.YesNo)
			{
				this.btnYes.Visible = true;
				this.btnYes.Location = new System.Drawing.Point(oldPosX, oldPosY);

				this.btnNo.Visible = true;
				this.btnNo.Location = new System.Drawing.Point(this.btnYes.Location.X + this.btnYes.Width + ButtonSpacing, oldPosY);
			}
			// 3 Buttons
			else if (this.buttons == MessageBoxButtons.YesNoCancel)
			{
				this.btnYes.Visible = true;
				this.btnYes.Location = new System.Drawing.Point(oldPosX, oldPosY);

				this.btnNo.Visible = true;
				this.btnNo.Location = new System.Drawing.Point(this.btnYes.Location.X + this.btnYes.Width + ButtonSpacing, oldPosY);

				this.btnCancel.Visible = true;
				this.btnCancel.Location = new System.Drawing.Point(this.btnNo.Location.X + this.btnNo.Width + ButtonSpacing, oldPosY);
			}
			// 1 Button
			else
			{
				// Every other MessageBoxButtons value, such as RetryCancel, falls back to a single
				// OK button.
				this.btnOK.Visible = true;
				this.btnOK.Location = new System.Drawing.Point(oldPosX, oldPosY);
			}
		}

		 /// <summary>
		/// Den Text für die Meldung in der MELLERENMessageBox formatieren.
		 /// </summary>
		private void FormatRtfText()
		{
			// rtf-Meldung nehmen.
			if (this.isRtfMessage)
			{
				// Message must already be valid RTF here; it is neither escaped nor built.
				this.rtbMessageBox.Rtf = this.message;
			}
			// Format für normales rtf.
			else
			{
				MessageBuilder builder = new MessageBuilder();
				builder.BuildFromText(this.message);
				this.rtbMessageBox.Rtf = builder.GetRtfMessage(this.messageType);
			}
		}

		/// <summary>
		/// Den Fenstertitel für die Meldung in der MELLERENMessageBox formatieren.
		/// </summary>
		private void FormatWindowTitle()
		{
			// The resource key is "MessageType_" plus the enum name, so each MessageType needs a
			// matching string entry for its title.
			this.Text = Melleren.Properties.Strings.Find("MessageType_" + this.messageType.ToString());
		}

		#region events

		private void btnOK_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		#region Hilfe öffnen

		private void btnHelp_Click(object sender, EventArgs e)
		{
		}

		#endregion

		#region OnLoad

		protected override void OnLoad(EventArgs e)
		{
			try
			{
				// Buttons bestimmen.
				this.SetButtonVisibility();

				// Rtf-Text für die Meldung holen.
				this.FormatRtfText();

				// Fenstertitel bestimmen.
				this.FormatWindowTitle();
			}
			catch
			{
				// Any setup failure is reported with the raw message text, and the dialog still
				// loads.
				MessageBox.Show(string.Format(Melleren.Properties.StringResources.ExShowMessageBox, this.message), Melleren.Properties.StringResources.ProgException, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			base.OnLoad(e);
		}

		#endregion

		#endregion
	}
}
