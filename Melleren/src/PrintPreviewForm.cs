/*
 * A modal print preview for a print document. Show binds the document, sets the title and opens
 * the window. Print opens a print dialog on the same document and prints only after OK. The zoom
 * buttons step the zoom by a factor of 1.25 within 0.1 to 5.0 and turn AutoZoom off.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Melleren
{
	/// <summary>
	/// Print preview of a grid print document, with printing from the preview.
	/// </summary>
	internal class PrintPreviewForm : Form
	{
		private PrintPreviewControl previewControl;
		private ToolStrip toolStrip;
		private ToolStripButton btnPrint;
		private ToolStripButton btnZoomIn;
		private ToolStripButton btnZoomOut;
		private ToolStripButton btnClose;

		public PrintPreviewForm()
		{
			InitializeComponent();
			FormUtil.SetAppIcon(this);
		}

		/// <summary>
		/// Shows the preview of the document as a modal window over owner.
		/// </summary>
		public void Show(PrintDocument document, IWin32Window owner)
		{
			previewControl.Document = document;
			// A document without a name gets the plain title.
			Text = string.IsNullOrEmpty(document.DocumentName) ? "Druckvorschau" : "Druckvorschau - " + document.DocumentName;
			ShowDialog(owner);
		}

		private void btnPrint_Click(object sender, EventArgs e)
		{
			using (PrintDialog dlg = new PrintDialog())
			{
				dlg.Document = previewControl.Document;
				dlg.UseEXDialog = true;
				// Printing uses the printer settings chosen in the dialog, which are written to
				// the same document.
				if (dlg.ShowDialog(this) == DialogResult.OK)
					previewControl.Document.Print();
			}
		}

		private void btnZoomIn_Click(object sender, EventArgs e)
		{
			// AutoZoom is switched off first, otherwise the control would keep fitting the page
			// instead of the set zoom.
			previewControl.AutoZoom = false;
			// Each step multiplies by 1.25: 1.0 becomes 1.25, then 1.5625, and the zoom never goes
			// above 5.0.
			previewControl.Zoom = Math.Min(previewControl.Zoom * 1.25, 5.0);
		}

		private void btnZoomOut_Click(object sender, EventArgs e)
		{
			previewControl.AutoZoom = false;
			// Each step divides by 1.25 with 0.1 as the floor: 0.12 would give 0.096, which is
			// raised to 0.1.
			previewControl.Zoom = Math.Max(previewControl.Zoom / 1.25, 0.1);
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.previewControl = new PrintPreviewControl();
			this.toolStrip = new ToolStrip();
			this.btnPrint = new ToolStripButton("Drucken...");
			this.btnZoomIn = new ToolStripButton("Vergrößern");
			this.btnZoomOut = new ToolStripButton("Verkleinern");
			this.btnClose = new ToolStripButton("Schließen");
			this.SuspendLayout();

			this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
			this.btnZoomIn.Click += new EventHandler(this.btnZoomIn_Click);
			this.btnZoomOut.Click += new EventHandler(this.btnZoomOut_Click);
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			this.toolStrip.Items.AddRange(new ToolStripItem[] { this.btnPrint, this.btnZoomIn, this.btnZoomOut, this.btnClose });

			this.previewControl.Dock = DockStyle.Fill;
			this.previewControl.AutoZoom = true;
			this.previewControl.Name = "previewControl";

			this.ClientSize = new Size(800, 600);
			this.Controls.Add(this.previewControl);
			this.Controls.Add(this.toolStrip);
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.WindowState = FormWindowState.Maximized;
			this.Text = "Druckvorschau";
			this.Name = "PrintPreviewForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
