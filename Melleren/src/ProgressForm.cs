/*
 * A borderless, manually positioned window without a control box. It holds a progress bar from 0
 * to 100 and a status label that trims long text with an ellipsis.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.EditControls;

namespace Melleren
{
	/// <summary>
	/// Status window of the simple view: a label and a progress bar on a panel. SimpleMainForm
	/// sets, sizes and shows them itself.
	/// </summary>
	internal class ProgressForm : Form
	{
		internal Panel panel;
		internal Label statusLabel;
		internal UIProgressBar progressBar;

		public ProgressForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.panel = new Panel();
			this.statusLabel = new Label();
			this.progressBar = new UIProgressBar();
			this.panel.SuspendLayout();
			this.SuspendLayout();

			this.progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			this.progressBar.Location = new Point(8, 8);
			this.progressBar.Size = new Size(120, 18);
			this.progressBar.Minimum = 0;
			this.progressBar.Maximum = 100;
			this.progressBar.Name = "progressBar";

			this.statusLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.statusLabel.AutoEllipsis = true;
			this.statusLabel.Location = new Point(136, 8);
			this.statusLabel.Size = new Size(256, 18);
			this.statusLabel.TextAlign = ContentAlignment.MiddleLeft;
			this.statusLabel.Name = "statusLabel";

			this.panel.BorderStyle = BorderStyle.FixedSingle;
			this.panel.Dock = DockStyle.Fill;
			this.panel.Controls.Add(this.progressBar);
			this.panel.Controls.Add(this.statusLabel);
			this.panel.Name = "panel";

			this.ClientSize = new Size(400, 36);
			this.Controls.Add(this.panel);
			this.ControlBox = false;
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Name = "ProgressForm";
			this.panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
