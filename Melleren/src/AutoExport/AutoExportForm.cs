/*
 * Runs the configured automatic export for a plant document in a small dialog. The constructor
 * wraps the document in an AutoExport helper, InitControls fills the period pickers and target
 * path from the document settings, and the Start button builds an export processor and hands it to
 * a BackgroundWorker. The processor's progress events drive the progress bar and also carry
 * cancellation back into the export. The completion handler reports the result, may launch the
 * post-export command and closes the dialog on success.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Melleren.Common;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Facade.ImportExport;
using Melleren.Properties;
using System.Diagnostics;

namespace Melleren.AutoExport
{
	/// <summary>
	/// Provides the user interface, which is used for the automatic export of process data.
	/// </summary>
	public class AutoExportForm : System.Windows.Forms.Form
	{
		#region Attributes

		UiPlantDocument m_PlantDoc;
		AutoExport m_AutoExport;
		/// <summary>
		/// Target path handed to the processor and substituted into the post-export command; it is
		/// set from AutoExportPath in InitControls, so it stays null when no export definition
		/// exists.
		/// </summary>
		String m_ExportFileName;
		MellerenApplication m_App = MellerenApplication.Current;

		private System.Windows.Forms.SaveFileDialog sfDialog;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Janus.Windows.EditControls.UIGroupBox grpContent;
		private System.ComponentModel.BackgroundWorker bgWorker;
		private System.Windows.Forms.ProgressBar progBar;
		private System.Windows.Forms.Label lblMessage;
		private Janus.Windows.EditControls.UIButton btnCancel;
		private Janus.Windows.EditControls.UIButton btnStart;
		private Label label1;
		private DateTimePicker m_dtpExpLast;
		private DateTimePicker m_dtpExpFirst;
		private Label m_lblExpPeriod;
		private Janus.Windows.EditControls.UICheckBox chkExecCommand;
		#endregion

		#region Konstruktion

		internal AutoExportForm(UiPlantDocument doc)
		{
			// Required for designer support.
			InitializeComponent();
			this.Icon = Melleren.Properties.Resources.IcoApp;
			m_PlantDoc = doc;
			m_AutoExport = new AutoExport(m_PlantDoc);

			InitControls();
			// Clears the designer's placeholder status text and the progress bar's preset value of
			// 50.
			ShowStatus(0, "");
		}

		private void InitControls()
		{
			PlantDocumentData.ExportDefinitionRow row = m_AutoExport.GetExportDefinitionRow();
			if (row == null)
			{
				// Without a definition the Start button inside this group cannot be used; the
				// Cancel button lies outside the group and still closes the form.
				grpContent.Enabled = false;
				return;
			}

			// set the form title
			if (!String.IsNullOrEmpty(row.Name))
			{
				this.Text = row.Name;
			}

			SetDateValue(m_dtpExpFirst, m_AutoExport.FirstDayInDefaultPeriod);
			SetDateValue(m_dtpExpLast, m_AutoExport.LastDayInDefaultPeriod);
			m_ExportFileName = m_PlantDoc.DocumentSettings.AutoExportPath;
			chkExecCommand.Enabled = m_AutoExport.HasPostExportCommand();
			// The checkbox starts checked exactly when a post-export command is configured.
			chkExecCommand.Checked = chkExecCommand.Enabled;
		}

		#endregion

		#region Main Routines

		private void StartAutoExport()
		{
			IExport expProc = m_AutoExport.GetExportProcessor();
			// Without a processor or a target path the click does nothing and shows no message.
			if (expProc == null)
			{
				return;
			}

			if (String.IsNullOrEmpty(m_ExportFileName))
			{
				return;
			}
			// set export target
			expProc.DataDestination = m_ExportFileName;

			// set the export period
			// Bug 479: Only the date part is relevant. Ignore the time part of the export period
			expProc.ExportPeriod.First = m_dtpExpFirst.Value.Date;
			expProc.ExportPeriod.Last = m_dtpExpLast.Value.Date;

			StartExportAsync(expProc);
		}

		private void SetDateValue(DateTimePicker ctl, DateTime dt)
		{
			// A default period date outside the picker's allowed range falls back to MinDate,
			// because the Value setter throws for out-of-range dates.
			if (dt >= ctl.MinDate && dt <= ctl.MaxDate)
			{
				ctl.Value = dt;
			}
			else
			{
				ctl.Value = ctl.MinDate;
			}

		}

		#endregion


		#region Background worker routines
		private void StartExportAsync(IExport export)
		{
			export.Progress += new ProgressEventHandler(export_Progress);

			grpContent.Enabled = false;
			btnCancel.Text = "Vorgang abbrechen";
			bgWorker.RunWorkerAsync(export);

			// Blocks this method until the worker stops, while DoEvents keeps the form responsive
			// so progress updates and Cancel clicks are still processed.
			while (bgWorker.IsBusy)
			{
				Application.DoEvents();
			}

			// A new delegate instance still removes the earlier subscription because delegates
			// compare by target and method.
			export.Progress -= new ProgressEventHandler(export_Progress);
		}

		private void FinishAsyncExport()
		{
			// Runs after every outcome, including success where Close was already called, and
			// restores the controls that StartExportAsync and btnCancel_Click changed.
			grpContent.Enabled = true;
			btnCancel.Text = "Beenden";
			btnCancel.Enabled = true;
		}

		private void export_Progress(object sender, ProgressEventArgs args)
		{
			// Progress arrives as a fraction; 0.425 becomes 42 because the cast truncates.
			int prog = (int)(args.Progress * 100f);
			bgWorker.ReportProgress(prog, args.Message);

			// Cancellation is cooperative: a CancelAsync request only reaches the export when it
			// raises its next progress event and sees args.Cancel.
			if (bgWorker.CancellationPending)
			{
				args.Cancel = true;
			}
		}

		private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// call the export
			e.Result = ((IExport)e.Argument).ExportRecValues();

			// Marking the run cancelled makes the completion handler report an abort instead of
			// reading the result, even if the export returned one.
			if (bgWorker.CancellationPending)
			{
				e.Cancel = true;
			}
		}

		private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			ShowStatus(e.ProgressPercentage, e.UserState as String);
		}

		private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Cancelled)
			{
				ShowStatus(0, "Der Export wurde abgebrochen...");
			}
			else if (e.Error != null)
			{
				MellerenApplication.ShowException("Fehler beim Export!", e.Error, this);
				ShowStatus(0, "Der Export wurde mit einem Fehler beendet!");
			}
			else if (e.Result is ExportResult)
			{
				ExportResult result = (ExportResult)e.Result;
				// Only these two codes count as success; every other code goes to
				// ShowErrorMessage.
				if (result.ResultCode == ResultCode.Succeeded || result.ResultCode == ResultCode.SucceededDataClean)
				{
					ShowStatus(100, String.Format("Es wurden {0} Datensätze exportiert.", result.RecordsExported));
					ExecutePostExportCommand();
					// On success the post-export command runs before the dialog closes.
					Close();
				}
				else
				{
					ShowErrorMessage(result);
					ShowStatus(0, "Der Export wurde mit einem Fehler beendet!");
				}
			}
			else
			{
				// A result that is not an ExportResult, such as null, just clears the status.
				ShowStatus(0, "");
			}

			FinishAsyncExport();
		}


		private void ExecutePostExportCommand()
		{
			// Both a configured command and the ticked checkbox are required.
			if (!m_AutoExport.HasPostExportCommand() || !chkExecCommand.Checked)
			{
				return;
			}

			// command for post export
			try
			{
				String fileName;
				String args;
				m_AutoExport.GetPostExportCommand(out fileName, out args);

				if (!String.IsNullOrEmpty(args))
				{
					// replace tokens for file target
					String fe = String.IsNullOrEmpty(m_ExportFileName) ? String.Empty : m_ExportFileName;
					// Both placeholder spellings are replaced case-sensitively; for example args
					// <exportpath> with target D:\out.xls become D:\out.xls.
					args = args.Replace("<Exportziel>", fe);
					args = args.Replace("<exportpath>", fe);
				}

				ProcessStartInfo psi = new ProcessStartInfo(fileName, args);
				psi.CreateNoWindow = true;
				Process.Start(psi);
			}
			catch (Exception ex)
			{
				// Launch failures, such as a missing program file, are shown in a message instead
				// of propagating.
				MellerenApplication.ShowError("Fehler beim Ausführen des Befehls!" + Environment.NewLine + ex.Message, HelpId.NoHelpAvailiable, this);
			}
		}

		private void ShowErrorMessage(ExportResult res)
		{
			StringBuilder sbrErr = new StringBuilder();
			int errors = 0;
			// Only Error-level messages are listed; their count picks the header wording, and with
			// zero errors only the generic header is shown.
			foreach (DataExchangeMessage msg in res.Messages)
			{
				if (msg.Level == MessageLevel.Error)
				{
					errors++;
					sbrErr.AppendLine(msg.Text);
				}
			}

			StringBuilder sbrMsg = new StringBuilder();
			if (errors == 0)
				sbrMsg.Append("Beim Export ist ein Fehler aufgetreten!");
			if (errors == 1)
				sbrMsg.Append(@"Beim Export ist folgender Fehler aufgetreten!");
			if (errors > 1)
				sbrMsg.Append(@"Beim Export sind folgende Fehler aufgetreten!");

			sbrMsg.AppendLine();
			sbrMsg.Append(sbrErr);

			MellerenApplication.ShowError(sbrMsg.ToString(), HelpId.NoHelpAvailiable, this);
		}

		#endregion

		/// <summary>
		/// visualize the current position of utility progress and an optional message
		/// may be called from background worker.
		/// </summary>
		/// <param name="progress">Ist der Fortschrittswert der Operation. Wert hat Zahl zw. 0 und 100.</param>
		/// <param name="message">Anzuzeigende Statusmeldung.</param>
		private void ShowStatus(int progress, string message)
		{
			// clamp the progress to Minimum and Maximum of the progress bar
			if (progress > progBar.Maximum)
			{
				// Clamping keeps the setter in range, so 150 shows as Maximum, since
				// ProgressBar.Value throws outside Minimum to Maximum.
				progBar.Value = progBar.Maximum;
			}
			else if (progress < progBar.Minimum)
			{
				progBar.Value = progBar.Minimum;
			}
			else
			{
				progBar.Value = progress;
			}
			// set the message
			if (String.IsNullOrEmpty(message))
			{
				lblMessage.Text = "";
			}
			else
			{
				lblMessage.Text = message;
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// terminate the background task
			if (bgWorker.IsBusy)
			{
				// Repeated clicks issue no second cancel request; the button also stays disabled
				// until FinishAsyncExport.
				if (!bgWorker.CancellationPending)
				{
					ShowStatus(progBar.Value, "Export wird abgebrochen...");
					btnCancel.Enabled = false;
					bgWorker.CancelAsync();
				}
			}
			else
			{
				// When no export runs, this button simply closes the dialog.
				Close();
			}
		}

		private void btnStart_Click(object sender, EventArgs e)
		{
			// start export
			try
			{
				// Only errors while preparing the export land here; errors inside the worker
				// arrive as e.Error in bgWorker_RunWorkerCompleted.
				StartAutoExport();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Fehler beim Exportieren der Daten!", ex, this);
			}
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.sfDialog = new System.Windows.Forms.SaveFileDialog();
			this.grpContent = new Janus.Windows.EditControls.UIGroupBox();
			this.chkExecCommand = new Janus.Windows.EditControls.UICheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_dtpExpLast = new System.Windows.Forms.DateTimePicker();
			this.m_dtpExpFirst = new System.Windows.Forms.DateTimePicker();
			this.m_lblExpPeriod = new System.Windows.Forms.Label();
			this.btnStart = new Janus.Windows.EditControls.UIButton();
			this.bgWorker = new System.ComponentModel.BackgroundWorker();
			this.progBar = new System.Windows.Forms.ProgressBar();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnCancel = new Janus.Windows.EditControls.UIButton();
			((System.ComponentModel.ISupportInitialize)(this.grpContent)).BeginInit();
			this.grpContent.SuspendLayout();
			this.SuspendLayout();
			// 
			// sfDialog
			// 
			this.sfDialog.Filter = "Excel-Dateien|*.xls";
			// 
			// grpContent
			// 
			this.grpContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpContent.Controls.Add(this.chkExecCommand);
			this.grpContent.Controls.Add(this.label1);
			this.grpContent.Controls.Add(this.m_dtpExpLast);
			this.grpContent.Controls.Add(this.m_dtpExpFirst);
			this.grpContent.Controls.Add(this.m_lblExpPeriod);
			this.grpContent.Controls.Add(this.btnStart);
			this.grpContent.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.grpContent.Location = new System.Drawing.Point(0, 0);
			this.grpContent.Name = "grpContent";
			this.grpContent.Size = new System.Drawing.Size(294, 100);
			this.grpContent.TabIndex = 22;
			// 
			// chkExecCommand
			// 
			this.chkExecCommand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.chkExecCommand.Location = new System.Drawing.Point(17, 74);
			this.chkExecCommand.Name = "chkExecCommand";
			this.chkExecCommand.Size = new System.Drawing.Size(265, 23);
			this.chkExecCommand.TabIndex = 27;
			this.chkExecCommand.Text = "Befehl nach Export auführen ";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(167, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(10, 13);
			this.label1.TabIndex = 25;
			this.label1.Text = "-";
			// 
			// m_dtpExpLast
			// 
			this.m_dtpExpLast.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.m_dtpExpLast.Location = new System.Drawing.Point(183, 11);
			this.m_dtpExpLast.Name = "m_dtpExpLast";
			this.m_dtpExpLast.Size = new System.Drawing.Size(98, 20);
			this.m_dtpExpLast.TabIndex = 26;
			// 
			// m_dtpExpFirst
			// 
			this.m_dtpExpFirst.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.m_dtpExpFirst.Location = new System.Drawing.Point(65, 11);
			this.m_dtpExpFirst.Name = "m_dtpExpFirst";
			this.m_dtpExpFirst.Size = new System.Drawing.Size(98, 20);
			this.m_dtpExpFirst.TabIndex = 24;
			// 
			// m_lblExpPeriod
			// 
			this.m_lblExpPeriod.AutoSize = true;
			this.m_lblExpPeriod.BackColor = System.Drawing.Color.Transparent;
			this.m_lblExpPeriod.Location = new System.Drawing.Point(9, 14);
			this.m_lblExpPeriod.Name = "m_lblExpPeriod";
			this.m_lblExpPeriod.Size = new System.Drawing.Size(51, 13);
			this.m_lblExpPeriod.TabIndex = 23;
			this.m_lblExpPeriod.Text = "Zeitraum:";
			// 
			// btnStart
			// 
			this.btnStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btnStart.Location = new System.Drawing.Point(12, 38);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(270, 34);
			this.btnStart.TabIndex = 22;
			this.btnStart.Text = "Export starten...";
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// bgWorker
			// 
			this.bgWorker.WorkerReportsProgress = true;
			this.bgWorker.WorkerSupportsCancellation = true;
			this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
			this.bgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorker_ProgressChanged);
			this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
			// 
			// progBar
			// 
			this.progBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.progBar.Location = new System.Drawing.Point(12, 122);
			this.progBar.Name = "progBar";
			this.progBar.Size = new System.Drawing.Size(270, 23);
			this.progBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.progBar.TabIndex = 23;
			this.progBar.Value = 50;
			// 
			// lblMessage
			// 
			this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblMessage.Location = new System.Drawing.Point(14, 103);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(268, 16);
			this.lblMessage.TabIndex = 22;
			this.lblMessage.Text = "Statustext";
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(12, 153);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(270, 25);
			this.btnCancel.TabIndex = 24;
			this.btnCancel.Text = "Beenden";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// AutoExportForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(294, 190);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.progBar);
			this.Controls.Add(this.grpContent);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(310, 228);
			this.Name = "AutoExportForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Automatisierter Export";
			((System.ComponentModel.ISupportInitialize)(this.grpContent)).EndInit();
			this.grpContent.ResumeLayout(false);
			this.grpContent.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion


	}
}
