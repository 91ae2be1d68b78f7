/*
 * Sets up a window whose text box fills it and shows text read-only in a fixed-width font,
 * unwrapped and scrollable. Callers set txtSource directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Melleren
{
	/// <summary>
	/// Modeless window showing the source code generated for the figure calculation (read-only).
	/// </summary>
	internal class ViewSourceCodeForm : Form
	{
		internal TextBox txtSource;

		public ViewSourceCodeForm()
		{
			InitializeComponent();
			FormUtil.SetAppIcon(this);
		}

		private void InitializeComponent()
		{
			this.txtSource = new TextBox();
			this.SuspendLayout();

			this.txtSource.Dock = DockStyle.Fill;
			this.txtSource.Font = new Font(FontFamily.GenericMonospace, 9F);
			this.txtSource.Multiline = true;
			this.txtSource.ReadOnly = true;
			this.txtSource.ScrollBars = ScrollBars.Both;
			this.txtSource.WordWrap = false;
			this.txtSource.Name = "txtSource";

			this.ClientSize = new Size(700, 500);
			this.Controls.Add(this.txtSource);
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Quelltext der Kennzahlenberechnung";
			this.Name = "ViewSourceCodeForm";
			this.ResumeLayout(false);
		}
	}
}
