using System;
using System.Drawing;
using System.Windows.Forms;

using ZenlaRen.Diagram.WinForm;

namespace ZenlaRen.Diagram.VisualInterface
{
	/// <summary>
	/// Asks for the name of a new toolbar (NCommandEditor, "New..."). OK is allowed only for a
	/// name that is not empty and not already taken by a toolbar of the command bar.
	/// </summary>
	internal class NNewToolBarEditor : Form
	{
		internal ZenlaRenToolBar m_CommandBar;
		internal TextBox tbText;
		internal Button ok;
		internal Button cancel;
		internal Label label;

		public NNewToolBarEditor(ZenlaRenToolBar commandBar)
		{
			m_CommandBar = commandBar;

			label = new Label();
			label.Text = "Toolbar name:";
			label.Location = new Point(8, 10);
			label.Size = new Size(240, 16);

			tbText = new TextBox();
			tbText.Location = new Point(8, 28);
			tbText.Size = new Size(240, 20);
			tbText.TextChanged += new EventHandler(tbText_TextChanged);

			ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(92, 60);
			ok.Enabled = false;

			cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point(173, 60);

			this.Text = "New Toolbar";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(256, 92);
			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.Controls.AddRange(new Control[] { label, tbText, ok, cancel });
		}

		private void tbText_TextChanged(object sender, EventArgs e)
		{
			string name = tbText.Text.Trim();
			bool bTaken = false;
			foreach (ZenlaRen.UIControls.CommandBars.NToolBar tb in m_CommandBar.ToolBars)
				if (tb.Text == name)
					bTaken = true;
			ok.Enabled = name.Length > 0 && !bTaken;
		}
	}
}

namespace ZenlaRen.UIControls
{
	/// <summary>Text origins of an NGroupBox caption (NGroupBox.TextOrigin, in pixels).</summary>
	internal sealed class NGroupBoxTextOrigin
	{
		/// <summary>Caption starts after the usual group box margin.</summary>
		public const int MarginOffset = 8;

		private NGroupBoxTextOrigin()
		{
		}
	}
}
