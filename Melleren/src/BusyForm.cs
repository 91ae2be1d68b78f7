using System;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.EditControls;

namespace Melleren
{
	/// <summary>
	/// A small modeless window with a progress bar, shown while the program waits for something
	/// outside it. The caption (Text) says what is awaited.
	/// </summary>
	internal class BusyForm : Form
	{
		private UIProgressBar progressBar;

		public BusyForm()
		{
			InitializeComponent();
			FormUtil.SetAppIcon(this);
		}

		/// <summary>
		/// Progress in percent (0..100); values outside are clamped. Setting it repaints at once
		/// and pumps messages, since the waiting runs on the UI thread.
		/// </summary>
		public int Progress
		{
			get { return progressBar.Value; }
			set
			{
				progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value));
				progressBar.Refresh();
				Application.DoEvents();
			}
		}

		private void InitializeComponent()
		{
			this.progressBar = new UIProgressBar();
			this.SuspendLayout();

			this.progressBar.Location = new Point(12, 14);
			this.progressBar.Size = new Size(330, 20);
			this.progressBar.Minimum = 0;
			this.progressBar.Maximum = 100;
			this.progressBar.Name = "progressBar";

			this.ClientSize = new Size(354, 48);
			this.Controls.Add(this.progressBar);
			this.ControlBox = false;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "BusyForm";
			this.ResumeLayout(false);
		}
	}
}
