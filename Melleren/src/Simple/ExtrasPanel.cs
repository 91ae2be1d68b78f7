using System;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Melleren.Command;

namespace Melleren.Simple
{
	/// <summary>
	/// The "Extras" tab of the simple view: buttons for the program's extra commands (options,
	/// the advanced view, information and remote support). Each button runs its command and is
	/// enabled as the command allows.
	/// </summary>
	public class ExtrasPanel : ViewPanelBase
	{
		private FlowLayoutPanel buttonPanel;

		public ExtrasPanel()
		{
			InitializeComponent();
			AddCommandButton("Optionen...", new CmdExtrasOptions());
			AddCommandButton("Erweiterte Ansicht", new CmdViewAdvancedMode());
			AddCommandButton("Info...", new CmdHelpInfo());
			AddCommandButton("Fernwartung", new CmdHelpSupport());
		}

		private void AddCommandButton(string text, CmdBase cmd)
		{
			UIButton button = new UIButton();
			button.Size = new Size(180, 30);
			button.Text = text;
			button.Tag = cmd;
			button.Click += delegate { cmd.Execute(null); UpdateButtons(); };
			buttonPanel.Controls.Add(button);
		}

		private void UpdateButtons()
		{
			foreach (Control c in buttonPanel.Controls)
			{
				CmdBase cmd = c.Tag as CmdBase;
				if (cmd != null)
				{
					c.Visible = cmd.IsVisible();
					c.Enabled = cmd.CanExecute(null);
				}
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			if (Visible)
				UpdateButtons();
			base.OnVisibleChanged(e);
		}

		private void InitializeComponent()
		{
			this.buttonPanel = new FlowLayoutPanel();
			this.SuspendLayout();
			this.buttonPanel.Dock = DockStyle.Fill;
			this.buttonPanel.FlowDirection = FlowDirection.TopDown;
			this.buttonPanel.Padding = new Padding(12);
			this.buttonPanel.Name = "buttonPanel";
			this.Controls.Add(this.buttonPanel);
			this.Name = "ExtrasPanel";
			this.ResumeLayout(false);
		}
	}
}
