using System;
using System.Drawing;
using System.Windows.Forms;

namespace Melleren
{
	/// <summary>
	/// Shows the text of one import/export protocol entry (read-only, modeless).
	/// </summary>
	internal class ViewProtocolForm : Form
	{
		private TextBox txtProtocol;

		public ViewProtocolForm()
		{
			InitializeComponent();
			FormUtil.SetAppIcon(this);
		}

		public string ProtocolText
		{
			get { return txtProtocol.Text; }
			set
			{
				// Protocols may be stored with bare line feeds; the text box breaks lines at CR LF.
				string text = value ?? string.Empty;
				txtProtocol.Text = text.Replace("\r\n", "\n").Replace("\n", "\r\n");
				txtProtocol.Select(0, 0);
			}
		}

		private void InitializeComponent()
		{
			this.txtProtocol = new TextBox();
			this.SuspendLayout();

			this.txtProtocol.Dock = DockStyle.Fill;
			this.txtProtocol.Multiline = true;
			this.txtProtocol.ReadOnly = true;
			this.txtProtocol.ScrollBars = ScrollBars.Both;
			this.txtProtocol.WordWrap = false;
			this.txtProtocol.Name = "txtProtocol";

			this.ClientSize = new Size(600, 400);
			this.Controls.Add(this.txtProtocol);
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Protokoll";
			this.Name = "ViewProtocolForm";
			this.ResumeLayout(false);
		}
	}
}
