/*
 * Lays out its controls in code for a 460 by 300 client area; anchoring keeps the text box filling
 * the window and both buttons in the lower right corner as it is resized above the 300 by 200
 * minimum. Escape cancels through CancelButton, but no AcceptButton is set, so Enter types a line
 * break into the box instead of closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Melleren
{
    /// <summary>
    /// Dialog for editing a longer text. The caller fills and reads <see cref="textBox"/>; OK
    /// closes with DialogResult.OK, Abbrechen with Cancel.
    /// </summary>
    public class EditMultiLineForm : Form
    {
        public TextBox textBox = new TextBox();
        private readonly Button btnOk = new Button();
        private readonly Button btnCancel = new Button();

        public EditMultiLineForm()
        {
            SuspendLayout();
            Text = "Text bearbeiten";
            ClientSize = new Size(460, 300);
            MinimumSize = new Size(300, 200);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;

            // A 12-unit margin on each side: 12 + 436 = 448, twelve short of the 460 width, and
            // the box ends at 254, twelve above the buttons at 266.
            textBox.SetBounds(12, 12, 436, 242);
            textBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBox.Multiline = true;
            textBox.AcceptsReturn = true;
            textBox.ScrollBars = ScrollBars.Vertical;

            btnOk.SetBounds(262, 266, 90, 24);
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;

            btnCancel.SetBounds(358, 266, 90, 24);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Text = "Abbrechen";
            btnCancel.DialogResult = DialogResult.Cancel;

            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { textBox, btnOk, btnCancel });
            ResumeLayout(false);
        }
    }
}
