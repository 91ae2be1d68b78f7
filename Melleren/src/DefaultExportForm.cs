/*
 * Lets the user pick a year and run one of two exports for the plant document, an operations log
 * or operations data, each covering January 1 to December 31 of that year. A button click builds
 * an IExport, asks for a target file through the save dialog, sets the destination and period, and
 * hands the export to the BackgroundWorker. Progress events from the export go through
 * ReportProgress to the progress bar and status label. While the worker runs, the cancel button
 * sends a cancel request instead of closing the form. On completion the result chooses the status
 * text, an error dialog, or opening the file and closing the form; m_exportFileName carries the
 * chosen path from the dialog to that last step.
 */
using System;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using Melleren.Common;
using Melleren.Facade;
using Melleren.Facade.ImportExport;

using Melleren.Documents;
using Melleren.Framework;

namespace Melleren
{
    public partial class DefaultExportForm : Form
    {

        #region Members

        private MellerenApplication m_App = MellerenApplication.Current;
        /// <summary>
        /// Plant document handed to both export builders.
        /// </summary>
        private UiPlantDocument m_PlantDoc;

        private string m_exportDir;
        /// <summary>
        /// Path chosen in the last save dialog; OpenExportedFile reads it after a successful
        /// export.
        /// </summary>
        private string m_exportFileName;
        /// <summary>
        /// Requested year; it only seeds the year control, and the exports read the control
        /// instead.
        /// </summary>
        private int m_Year;

        #endregion


        #region Constructors

        internal DefaultExportForm(UiPlantDocument doc, int year)
        {
            InitializeComponent();
            FormUtil.SetAppIcon(this);
            m_PlantDoc = doc;
            // A year of zero or less, e.g. 0, falls back to the current year. ShowStatus(0, "")
            // then replaces the designer's placeholder bar value of 50 and the status text.
            m_Year = year > 0 ? year : DateTime.Now.Year; //default to current year
            InitControls();
            ShowStatus(0, "");
        }

        private void InitControls()
        {
            // Clamps into the control's 1900..4000 range before assigning, e.g. 1850 becomes 1900
            // and 5000 becomes 4000.
            int year = m_Year;
            if (year > iudYear.Maximum)
            { year = iudYear.Maximum; }
            else if (year < iudYear.Minimum)
            { year = iudYear.Minimum; }

            iudYear.Value = year;
            chkOpenFile.Checked = true;
        }
        #endregion

        #region Properties

        /// <summary>
        /// When non-empty, this takes precedence as the save dialog's starting folder.
        /// </summary>
        internal string ExportDir
        {
            get { return m_exportDir; }
            set { m_exportDir = value; }
        }

        #endregion

        #region Methoden

        #region Export Aufrufe
        private void ExportOperationsLog()
        {
            DefaultExport.OperationsLog opLog = new DefaultExport.OperationsLog(m_PlantDoc);
            IExport ep = opLog.GetExportProcessor();
            // A null processor ends the click without any message.
            if (ep == null) { return; }

            m_exportFileName = SelectOperationsLogFile(ep, Path.GetFileNameWithoutExtension("Standardbetriebsprotokoll.xls"));
            // Null or empty means the dialog was cancelled or the processor cannot choose a
            // destination file, so nothing is exported.
            if (String.IsNullOrEmpty(m_exportFileName)) { return; }

            ep.DataDestination = m_exportFileName;
            // The period spans the whole year currently shown in the control, which may differ
            // from m_Year.
            ep.ExportPeriod.First = new DateTime(iudYear.Value, 1, 1);
            ep.ExportPeriod.Last = new DateTime(iudYear.Value, 12, 31);

            StartExportAsync(ep);
        }
        /// <summary>
        /// Returns the chosen path or null. The suggested name is base_year.extension: base
        /// "Standardbetriebsprotokoll", year 2023 and extensions "xls;xlsx" give
        /// Standardbetriebsprotokoll_2023.xls, with a filter built from both extensions.
        /// </summary>
        private string SelectOperationsLogFile(IExport ep, string fileName)
        {
            if ((ep == null) || (ep.CanSelectDataDestinationFile == false)) { return null; }

            sfDialog.Title = "Exportdatei auswählen";
            sfDialog.CheckFileExists = false;
            sfDialog.CheckPathExists = true;
            sfDialog.OverwritePrompt = true;

            string[] extensions = ep.DataSourceExtensions.Split(';');
            fileName = string.Format("{0}_{1}", fileName, iudYear.Value);
            // Split returns at least one element for any string, so the first entry always becomes
            // the default extension.
            if (extensions.Length > 0)
            {
                sfDialog.DefaultExt = extensions[0];
                fileName += "." + sfDialog.DefaultExt;
            }

            string initialDirectory;
            // Starting folder order: ExportDir, then the folder of the processor's current
            // destination, then the user's personal documents folder.
            if (!string.IsNullOrEmpty(ExportDir)) { initialDirectory = ExportDir; }
            else if (!string.IsNullOrEmpty(ep.DataDestination)) { initialDirectory = Path.GetDirectoryName(ep.DataDestination); }
            else { initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal); }

            sfDialog.FileName = fileName;
            sfDialog.InitialDirectory = initialDirectory;
            sfDialog.Filter = Util.BuildFileFilter("Export Dateien", extensions);

            // ShowDialog blocks; only OK returns a path.
            if (sfDialog.ShowDialog() == DialogResult.OK)
            { return sfDialog.FileName; }

            return null;
        }


        private void ExportOperationsData()
        {
            DefaultExport.OperationsData opData = new DefaultExport.OperationsData(m_PlantDoc);
            IExport ep = opData.GetExportProcessor();
            if (ep == null) { return; }

            m_exportFileName = SelectOperationsDataFile(ep, Path.GetFileNameWithoutExtension("Betriebsdaten.csv"));
            if (String.IsNullOrEmpty(m_exportFileName)) { return; }
 
            ep.DataDestination = m_exportFileName;
            ep.ExportPeriod.First = new DateTime(iudYear.Value, 1, 1);
            ep.ExportPeriod.Last = new DateTime(iudYear.Value, 12, 31);

            StartExportAsync(ep);
        }
        /// <summary>
        /// Same steps as SelectOperationsLogFile, applied to the operations-data processor.
        /// </summary>
        private string SelectOperationsDataFile(IExport ep, string fileName)
        {
            if ((ep == null) || (ep.CanSelectDataDestinationFile == false)) { return null; }

            sfDialog.Title = "Exportdatei auswählen";
            sfDialog.CheckFileExists = false;
            sfDialog.CheckPathExists = true;
            sfDialog.OverwritePrompt = true;

            string[] extensions = ep.DataSourceExtensions.Split(';');
            fileName = string.Format("{0}_{1}", fileName, iudYear.Value);
            if (extensions.Length > 0)
            {
                sfDialog.DefaultExt = extensions[0];
                fileName += "." + sfDialog.DefaultExt;
            }

            string initialDirectory;
            if (!string.IsNullOrEmpty(ExportDir)) { initialDirectory = ExportDir; }
            else if (!string.IsNullOrEmpty(ep.DataDestination)) { initialDirectory = Path.GetDirectoryName(ep.DataDestination); }
            else { initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal); }

            sfDialog.FileName = fileName;
            sfDialog.InitialDirectory = initialDirectory;
            sfDialog.Filter = Util.BuildFileFilter("Export Dateien", extensions);

            if (sfDialog.ShowDialog() == DialogResult.OK)
            { return sfDialog.FileName; }

            return null;
        }


        private void StartExportAsync(IExport export)
        {
            // Subscribed only for this run and removed once the worker has finished, so repeated
            // exports do not stack handlers on the same processor.
            export.Progress += new ProgressEventHandler(export_Progress);

            //controls bis zum Ende sperren (nachher wieder aktivieren)
            grpContent.Enabled = false;
            // Until FinishAsyncExport restores it, btnCancel sends a cancel request instead of
            // closing the form.
            btnCancel.Text = "Vorgang abbrechen";

            bgWorker.RunWorkerAsync(export);
            // Holds this method until the worker is done while still pumping messages, so
            // ProgressChanged, RunWorkerCompleted and clicks on the cancel button run on the UI
            // thread.
            while (bgWorker.IsBusy) { Application.DoEvents(); }

            export.Progress -= new ProgressEventHandler(export_Progress);
        }


        /// <summary>
        /// Treats args.Progress as a fraction: 0.375 becomes 37, because the cast truncates.
        /// ReportProgress hands the value and message to bgWorker_ProgressChanged instead of
        /// touching controls here. Setting args.Cancel passes a pending cancel request on to the
        /// export.
        /// </summary>
        void export_Progress(object sender, ProgressEventArgs args)
        {
            //Wird bei jedem Schritt des IExport Prozesses aufgerufen!

            int progress = (int)(args.Progress * 100);
            bgWorker.ReportProgress(progress, args.Message);

            if (bgWorker.CancellationPending)
            { args.Cancel = true; }
        }

        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            //hier werden die Exportprozesse ausgeführt!
            IExport exp = e.Argument as IExport;
            // Runs the whole export on the worker thread; an exception thrown here reaches
            // bgWorker_RunWorkerCompleted as e.Error.
            ExportResult exRes = exp.ExportRecValues();

            e.Result = exRes;
            // Setting e.Cancel makes completion report Cancelled even if the export returned a
            // result.
            if (bgWorker.CancellationPending)
            { e.Cancel = true; }
        }

        private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ShowStatus(e.ProgressPercentage, (e.UserState as String));
        }
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled and Error are checked before the result because reading e.Result throws
            // when the run was cancelled or failed.
            if (e.Cancelled)
            {
                ShowStatus(0, "Der Export wurde abgebrochen...");
            }
            else if (e.Error != null)
            {
                MellerenApplication.ShowException("Fehler beim Export!", e.Error, this);
                ShowStatus(0, "Der Export wurde mit einem Fehler beendet!");
            }
            else if (e.Result is Melleren.Facade.ImportExport.ExportResult)
            {
                ExportResult exRes = e.Result as ExportResult;

                // A result with warnings also counts as success.
                if ((exRes.ResultCode == ResultCode.OK) || (exRes.ResultCode == ResultCode.OK_with_warnings))
                {
                    ShowStatus(100, String.Format("Es wurden {0} Datensätze exportiert.", exRes.RecordsExported));
                    // Opens the file only when the checkbox is ticked, which InitControls does by
                    // default.
                    if (chkOpenFile.Checked) { OpenExportedFile(); }
                    // dialog schließen
                    this.Close();
                }
                else
                {
                    ShowErrorMessage(exRes);
                    ShowStatus(0, "Der Export wurde mit einem Fehler beendet!");
                }
            }
            else
            {
                ShowStatus(0, "");
            }

            // Runs on every outcome, re-enabling the year control and export buttons and restoring
            // the cancel button.
            FinishAsyncExport();
        }

        /// <summary>
        /// Lists only Error-level messages, and the header wording depends on their count: none,
        /// one or several. With zero errors only the generic header is shown.
        /// </summary>
        private void ShowErrorMessage(ExportResult res)
        {
            StringBuilder lines = new StringBuilder();
            int errors = 0;
            foreach (DataExchangeMessage msg in res.Messages)
            {
                if (msg.Level == MessageLevel.Error)
                {
                    errors++;
                    lines.AppendLine(msg.Text);
                }
            }

            StringBuilder bld = new StringBuilder();
            if (errors == 0) { bld.Append("Beim Export ist ein Fehler aufgetreten!"); }
            if (errors == 1) { bld.Append("Beim Export ist folgender Fehler aufgetreten!"); }
            if (errors > 1) { bld.Append("Beim Export sind folgende Fehler aufgetreten!"); }
            bld.AppendLine();
            bld.Append(lines);

            MellerenApplication.ShowError(bld.ToString(), HelpId.NoHelpAvailiable, this);
        }

        private void FinishAsyncExport()
        {
            //Controls aktivieren
            grpContent.Enabled = true;
            btnCancel.Text = "Beenden";
            btnCancel.Enabled = true;
        }

        /// <summary>
        /// Clamps into the bar's range, e.g. 130 shows as Maximum; a null or empty message clears
        /// the label.
        /// </summary>
        private void ShowStatus(int progress, string message)
        {
            if (progress > progBar.Maximum)
            { progBar.Value = progBar.Maximum; }
            else if (progress < progBar.Minimum)
            { progBar.Value = progBar.Minimum; }
            else
            { progBar.Value = progress; }

            if (string.IsNullOrEmpty(message))
            { lblMessage.Text = ""; }
            else
            { lblMessage.Text = message; }
        }

        private void OpenExportedFile()
        {
            try
            {
                // Nothing is opened when no path was recorded; failures while opening are shown in
                // a dialog and not rethrown.
                if (!string.IsNullOrEmpty(m_exportFileName))
                { FWUtil.OpenWithExcel(m_exportFileName); }
            }
            catch (Exception excp)
            {
                MellerenApplication.ShowException("Fehler beim Öffnen der Exportdatei!", excp, this);
            }
        }

        #endregion

        #endregion

        #region Event Handler
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // While the worker runs, the first click requests cancellation and disables the
            // button, so further clicks do nothing. When idle, the click closes the form.
            if (bgWorker.IsBusy)
            {
                if (!bgWorker.CancellationPending)
                {
                    ShowStatus(progBar.Value, "Export wird abgebrochen...");
                    btnCancel.Enabled = false;
                    bgWorker.CancelAsync();
                }
            }
            else
            { this.Close(); }
        }

        private void btnExportRecValues_Click(object sender, EventArgs e)
        {
            // Exceptions from building the processor or choosing the file are shown in a dialog
            // instead of escaping the click handler.
            try { ExportOperationsData(); }
            catch (Exception excp)
            {
                MellerenApplication.ShowException("Fehler bei Betriebsdaten-Export", excp, this);
            }
        }
        private void btnProtocol_Click(object sender, EventArgs e)
        {
            // Same handling as the operations-data button, for the operations log.
            try { ExportOperationsLog(); }
            catch (Exception excp)
            {
                MellerenApplication.ShowException("Fehler beim Erstellen des Standard-Betriebsprotokolls", excp, this);
            }
        }

        #endregion

    }
}
