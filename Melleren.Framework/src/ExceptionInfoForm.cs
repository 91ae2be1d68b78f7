/*
 * Lays out its controls in code; the ExceptionInfo setter fills the read-only details box, and the
 * Show properties switch the optional controls, which start hidden while Copy and OK are always
 * shown. Copy puts the title and details on the clipboard, and closing the form can restart the
 * application.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Melleren.Framework
{
    /// <summary>
    /// Shows an exception: a title, the report of ExceptionInfo and, as the caller sets them, a
    /// hint to report the error, a "restart the program" box (acted on only for an unhandled
    /// exception) and a button that starts the debugger.
    /// </summary>
    public class ExceptionInfoForm : Form
    {
        private readonly Label lblTitle = new Label();
        private readonly TextBox txtDetails = new TextBox();
        private readonly Label lblReportError = new Label();
        private readonly CheckBox chkRestart = new CheckBox();
        private readonly Button btnCopy = new Button();
        private readonly Button btnDebug = new Button();
        private readonly Button btnOk = new Button();
        private ExceptionInfo _exceptionInfo;
        private bool _unhandledException;

        public ExceptionInfoForm()
        {
            InitializeComponent();
        }

        public ExceptionInfoForm(ExceptionInfo exceptionInfo) : this()
        {
            ExceptionInfo = exceptionInfo;
        }

        /// <summary>
        /// OK is both AcceptButton and CancelButton, so Enter and Escape each close the form with
        /// DialogResult.OK.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Text = "Fehler";
            ClientSize = new Size(560, 380);
            MinimumSize = new Size(400, 300);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            MinimizeBox = false;

            lblTitle.SetBounds(12, 12, 536, 40);
            lblTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblTitle.Font = new Font(Font, FontStyle.Bold);

            txtDetails.SetBounds(12, 56, 536, 230);
            txtDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtDetails.Multiline = true;
            txtDetails.ReadOnly = true;
            txtDetails.ScrollBars = ScrollBars.Both;
            txtDetails.WordWrap = false;

            lblReportError.SetBounds(12, 292, 536, 32);
            lblReportError.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblReportError.Text = "Bitte melden Sie diesen Fehler dem Support. Mit \"Kopieren\" kommt der Fehlerbericht in die Zwischenablage.";
            lblReportError.Visible = false;

            chkRestart.SetBounds(12, 326, 300, 20);
            chkRestart.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            chkRestart.Text = "Programm neu starten";
            chkRestart.Visible = false;

            btnCopy.SetBounds(12, 348, 90, 24);
            btnCopy.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnCopy.Text = "Kopieren";
            btnCopy.Click += new EventHandler(btnCopy_Click);

            btnDebug.SetBounds(108, 348, 90, 24);
            btnDebug.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnDebug.Text = "Debuggen";
            btnDebug.Visible = false;
            btnDebug.Click += new EventHandler(btnDebug_Click);

            btnOk.SetBounds(458, 348, 90, 24);
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;

            AcceptButton = btnOk;
            CancelButton = btnOk;
            Controls.AddRange(new Control[] { lblTitle, txtDetails, lblReportError, chkRestart, btnCopy, btnDebug, btnOk });
            ResumeLayout(false);
        }

        public string TitleText
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        public ExceptionInfo ExceptionInfo
        {
            get { return _exceptionInfo; }
            set
            {
                _exceptionInfo = value;
                // Line endings are unified: "\r\n" becomes "\n" first, then every "\n" becomes
                // Environment.NewLine, so "a\r\nb\nc" gets the same break after a and after b; in
                // the other order, where Environment.NewLine is "\r\n", each "\r\n" would become
                // "\r\r\n".
                txtDetails.Text = value == null ? string.Empty : value.ToString().Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            }
        }

        /// <summary>
        /// The exception was not handled by the program; only then a checked restart box restarts
        /// it when the form closes.
        /// </summary>
        public bool UnhandledException
        {
            get { return _unhandledException; }
            set { _unhandledException = value; }
        }

        public bool ShowAppRestartCheckBox
        {
            get { return chkRestart.Visible; }
            set { chkRestart.Visible = value; }
        }

        public bool ShowReportErrorLabel
        {
            get { return lblReportError.Visible; }
            set { lblReportError.Visible = value; }
        }

        public bool ShowDebugButton
        {
            get { return btnDebug.Visible; }
            set { btnDebug.Visible = value; }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Restarts only when all three hold: the exception was unhandled, the box was shown
            // and the user checked it; this runs after the base class has handled the close.
            if (_unhandledException && chkRestart.Visible && chkRestart.Checked)
                Application.Restart();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(lblTitle.Text + Environment.NewLine + txtDetails.Text);
        }

        private void btnDebug_Click(object sender, EventArgs e)
        {
            // With a debugger attached it stops here; otherwise it asks to launch and attach one.
            if (Debugger.IsAttached)
                Debugger.Break();
            else
                Debugger.Launch();
        }
    }
}
