/*
 * Modal dialog around a calendar limited to one selected day; OK and Cancel end it through their
 * DialogResult values, and Enter and Escape reach them through AcceptButton and CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.EditControls;

namespace Melleren
{
	/// <summary>
	/// Picks one day from a calendar; the caller marks days in bold and reads
	/// Calendar.SelectionStart after OK.
	/// </summary>
	internal class SelectDateForm : Form
	{
		private MonthCalendar calendar;
		private UIButton btnOK;
		private UIButton btnCancel;

		public SelectDateForm()
		{
			InitializeComponent();
			FormUtil.SetAppIcon(this);
		}

		/// <summary>
		/// Returns the control itself, so the caller can set it up before showing and read it
		/// afterwards.
		/// </summary>
		public MonthCalendar Calendar
		{
			get { return calendar; }
		}

		private void calendar_DateSelected(object sender, DateRangeEventArgs e)
		{
			// A chosen day moves the focus to OK, so Enter takes it.
			btnOK.Focus();
		}

		private void InitializeComponent()
		{
			this.calendar = new MonthCalendar();
			this.btnOK = new UIButton();
			this.btnCancel = new UIButton();
			this.SuspendLayout();

			this.calendar.Location = new Point(12, 12);
			this.calendar.MaxSelectionCount = 1;
			this.calendar.Name = "calendar";
			this.calendar.DateSelected += new DateRangeEventHandler(this.calendar_DateSelected);

			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(12, 190);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";

			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(93, 190);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Abbrechen";

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.Padding = new Padding(0, 0, 12, 12);
			this.Controls.Add(this.calendar);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Datum auswählen";
			this.Name = "SelectDateForm";
			this.ResumeLayout(false);
		}
	}
}
