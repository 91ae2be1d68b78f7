/*
 * Edits one report definition row of a plant document. EditReport loads an existing row (fetching
 * its template data if the row has none) and AddReport builds a detached row with defaults; both
 * fill the controls through UpdateControls and then show the form modally. Apply validates through
 * ValidateAll, writes the control values back into the row and adds a detached row to the report
 * table. OK, install, uninstall and generate all run Apply first, so each commits the edits before
 * acting. m_ReportRow is shared by every member and must be set by EditReport or AddReport before
 * anything reads it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Janus.Windows.GridEX;
using Melleren.Framework;
using Melleren.Common;

namespace Melleren
{
    public partial class EditReportForm : Form
    {
        private const string NewReportName = "[Bezeichnung eingeben]";
        private const string NewReportKeyPrefix = "REPORT_";
        private const string NewCategory = "ReportCategory.Common";
        /// <summary>
        /// One-letter template source stored in the row. It must match a combo value built in
        /// PopulateTemplateSourceCombo, and GenerateReport treats it as "no source".
        /// </summary>
        private const string NewReportSource = "N";

        private MellerenApplication m_App = MellerenApplication.Current;
        private Documents.UiPlantDocument m_Doc;
        /// <summary>
        /// Null until EditReport or AddReport assigns it; UpdateControls and Apply dereference it
        /// without a check.
        /// </summary>
        private PlantDocumentData.ReportRow m_ReportRow;

        /// <summary>
        /// Only the combo is filled here; the other controls stay empty until EditReport or
        /// AddReport supplies a row.
        /// </summary>
        internal EditReportForm(Documents.UiPlantDocument doc)
        {
            InitializeComponent();
            FormUtil.SetAppIcon(this);

            m_Doc = doc;
            InitControls();
        }

        private void InitControls()
        {
            PopulateTemplateSourceCombo();
        }

        /// <summary>
        /// Display text comes from the string resource "RTS_" plus the enum name, and the value is
        /// the name's first character. The enum names therefore need distinct first letters so that
        /// SelectedValue maps back to a single entry.
        /// </summary>
        private void PopulateTemplateSourceCombo()
        {
            cboTemplateSource.Items.Clear();

            string strValue;
            string strText;
            foreach (Facade.ReportTemplateSource value in Enum.GetValues(typeof(Facade.ReportTemplateSource)))
            {
                strValue = value.ToString();
                strText = Properties.Strings.Find("RTS_" + strValue);
                strValue = strValue.Substring(0, 1);        // N, D, F

                cboTemplateSource.Items.Add(strText, strValue);
            }
        }

        /// <summary>
        /// Copies the row into the controls and sets which ones are editable, then refreshes the
        /// report buttons.
        /// </summary>
        private void UpdateControls()
        {
            bool bAdminUi = m_App.Perms.AdminUiParam;
            bool bEditSchema = m_App.Perms.EditSchema;
            // A user with only the admin UI right may edit a non-system report but not a system
            // one; the edit schema right allows editing any report.
            bool bEditColumns = (bAdminUi && !m_ReportRow.IsSystem) || bEditSchema;

            chkIsSystem.Checked = m_ReportRow.IsSystem;
            chkIsSystem.Enabled = bEditSchema;

            txtReportKey.Text = m_ReportRow.ReportKey;
            txtReportKey.Enabled = bEditColumns;

            txtName.Text = m_ReportRow.Name;
            txtName.Enabled = bEditColumns;

            txtTemplateFile.Text = m_ReportRow.IsTemplateFileNull() ? string.Empty : m_ReportRow.TemplateFile;
            txtTemplateFile.Enabled = bEditColumns;

            // Removing template data only makes sense when the row holds some.
            btnDeleteTemplateData.Enabled = !m_ReportRow.IsTemplateDataNull();

            txtDescription.Text = m_ReportRow.IsDescriptionNull() ? string.Empty : m_ReportRow.Description;
            txtDescription.Enabled = bEditColumns;

            // Selects the entry whose one-letter value equals the stored source.
            cboTemplateSource.SelectedValue = m_ReportRow.TemplateSource;
            cboTemplateSource.Enabled = bEditColumns;

            UpdateFromReportClass();
        }
        /// <summary>
        /// Builds a temporary report instance from ReportClass to decide the button states. A
        /// failed creation yields null through CreateReportInstance, which disables both buttons.
        /// </summary>
        private void UpdateFromReportClass()
        {
            Melleren.Reports.PlantDocumentReport rep = null;

            if (m_ReportRow != null && m_ReportRow.ReportClass.Length > 0)
            {
                rep = CreateReportInstance(m_ReportRow.ReportClass, m_ReportRow.Name, m_Doc);
            }

            btnSettings.Enabled = rep != null && rep.IsEditSettingsSupported;
            btnCreateReport.Enabled = rep != null;
        }

        /// <summary>
        /// Template data is loaded before UpdateControls so that the delete button reflects it.
        /// ShowDialog blocks until the form closes.
        /// </summary>
        internal void EditReport(PlantDocumentData.ReportRow reportRow)
        {
            m_ReportRow = reportRow;
            if (m_ReportRow.IsTemplateDataNull())
            {
                LoadTemplateData();
            }
            UpdateControls();
            ShowDialog();
        }

        /// <summary>
        /// The new row stays detached, outside the table, until Apply adds it, so cancelling leaves
        /// the report table untouched.
        /// </summary>
        internal void AddReport()
        {
            m_ReportRow = m_Doc.Report.NewReportRow();
            m_ReportRow.IsSystem = false;
            m_ReportRow.ReportKey = BuildNewReportKey();
            m_ReportRow.Name = NewReportName;
            m_ReportRow.Category = NewCategory;
            m_ReportRow.ReportClass = "Melleren.Reports.DefaultReport, Melleren.Reports";
            m_ReportRow.TemplateSource = NewReportSource;

            UpdateControls();

            ShowDialog();
        }

        private bool ValidateAll()
        {
            // Checks the typed file name, not the stored row. A ".docx" template makes
            // BuildReportClass return the Word processor string, which is refused without the Word
            // report permission.
            if (!Facade.Permissions.Current.CreateWordReports &&
                BuildReportClass(txtTemplateFile.Text) == "Melleren.Reports.DefaultReport, Melleren.Reports|Obrotro.Reporting.WordXMLReportProcessor, Obrotro.Reporting")
            {
                MellerenApplication.ShowError("Die Berichtsdefinition kann nicht gespeichert werden!\r\n" +
                       "Das Anlegen bzw. Ändern von Word-Berichten (*.docx) kann nur mit der entsprechenden Berechtigung bzw. Lizenz durchgeführt werden.",
                       HelpId.NoHelpAvailiable, this);
                return false;
            }

            //Form controls validation
            //
            ValidateChildren(); // Perform form validation

            // Any text left on the error provider after ValidateChildren blocks saving; warnings
            // only ask for confirmation below.
            if (GetAllErrors().Count > 0)
            {
                MellerenApplication.ShowError("Fehler in Eingaben!\r\n" +
                    "Die Parameterdefinition kann nicht gespeichert werden da ein oder mehrere Fehler fesgestellt wurden. " +
                    "Bitte Überprüfen Sie die Eingaben.", HelpId.NoHelpAvailiable, this);
                return false;
            }

            List<string> allWarnings = GetAllWarnings();
            if (allWarnings.Count > 0)
            {
                StringBuilder allWarningTexts = new StringBuilder("Bei der Überprüfung sind Warnungen aufgetreten!");
                allWarningTexts.AppendLine();
                foreach (string warn in allWarnings)
                {
                    allWarningTexts.AppendLine(warn);
                }
                allWarningTexts.AppendLine();
                allWarningTexts.Append("Sollen die Eingaben trotzdem gespeichert werden?");
                // Any answer other than Yes cancels the save.
                if (MellerenApplication.ShowMessageBox(MessageType.Warning, allWarningTexts.ToString(), HelpId.NoHelpAvailiable,
                    MessageBoxButtons.YesNo, false, new System.Drawing.Size(400, 220), this) != DialogResult.Yes)
                    return false;
            }

            return true;
        }
        private List<string> GetAllErrors()
        {
            List<string> allErrors = new List<string>();
            string strError;

            // Only direct children of the form are scanned. Every input control is added straight
            // to the form. A copy is scanned: under Mono the provider adds its icon control to the
            // form on a first query.
            foreach (Control ctl in new System.Collections.ArrayList(Controls))
            {
                strError = error.GetError(ctl);
                if (!string.IsNullOrEmpty(strError)) allErrors.Add(strError);
            }
            return allErrors;
        }
        private List<string> GetAllWarnings()
        {
            List<string> allWarnings = new List<string>();
            string strError;

            foreach (Control ctl in new System.Collections.ArrayList(Controls))
            {
                strError = warning.GetError(ctl);
                if (!string.IsNullOrEmpty(strError)) allWarnings.Add(strError);
            }
            return allWarnings;
        }
        /// <summary>
        /// DataError goes to the warning provider, which allows saving after a prompt.
        /// ConstraintViolated goes to the error provider, which blocks saving. Each branch clears
        /// the other provider, so a control shows at most one of the two; levels not listed leave
        /// both as they are.
        /// </summary>
        private void SetValidationResult(Control ctl, Facade.ValidationResult res)
        {
            if (res.Level == Facade.ErrorLevel.None)
            {
                error.SetError(ctl, null);
                warning.SetError(ctl, null);
            }
            else if (res.Level == Facade.ErrorLevel.DataError)
            {
                warning.SetError(ctl, res.Text);
                error.SetError(ctl, null);
            }
            else if (res.Level == Facade.ErrorLevel.ConstraintViolated)
            {
                warning.SetError(ctl, null);
                error.SetError(ctl, res.Text);
            }
        }

        /// <summary>
        /// Returns true only when validation passed and every value was written. Exceptions are
        /// reported here and turned into false, so callers just stop.
        /// </summary>
        private bool Apply()
        {
            try
            {
                if (!ValidateAll()) return false;

                ApplyStringValue(m_Doc.Report.ReportKeyColumn, txtReportKey.Text);
                ApplyStringValue(m_Doc.Report.NameColumn, txtName.Text);
                m_ReportRow.IsSystem = chkIsSystem.Checked;
                // The combo values are the one-letter strings added in
                // PopulateTemplateSourceCombo.
                m_ReportRow.TemplateSource = (string)cboTemplateSource.SelectedValue;
                ApplyStringValue(m_Doc.Report.DescriptionColumn, txtDescription.Text);
                ApplyStringValue(m_Doc.Report.TemplateFileColumn, txtTemplateFile.Text);
                // ReportClass: Kann nicht editiert werden
                //
                m_ReportRow.ReportClass = BuildReportClass(txtTemplateFile.Text);

                // Add row
                //
                if (m_ReportRow.RowState == DataRowState.Detached)
                    m_Doc.Report.AddReportRow(m_ReportRow);

                return true;
            }
            catch (Exception exc)
            {
                MellerenApplication.ShowError(
                    "Fehler beim Speichern des Parameters!" + Environment.NewLine + exc.Message, HelpId.NoHelpAvailiable, this);
            }
            return false;
        }
        /// <summary>
        /// The extension comparison ignores case: "Plan.DOCX" gives the Word variant, while
        /// "plan.xrtp" or an empty name gives the plain default class.
        /// </summary>
        private string BuildReportClass(string templateName)
        {
            if (!string.IsNullOrEmpty(templateName) && string.Compare(Path.GetExtension(templateName), ".docx", true) == 0)
                return "Melleren.Reports.DefaultReport, Melleren.Reports|Obrotro.Reporting.WordXMLReportProcessor, Obrotro.Reporting";

            return "Melleren.Reports.DefaultReport, Melleren.Reports";
        }
        /// <summary>
        /// Text is trimmed before storing. Blank text becomes DBNull in a nullable column and an
        /// empty string otherwise; for example, "  R1 " is stored as "R1".
        /// </summary>
        private void ApplyStringValue(System.Data.DataColumn dataColumn, string sValue)
        {
            string sTrim = sValue.Trim();

            if (sTrim.Length == 0 && dataColumn.AllowDBNull)
            {
                m_ReportRow[dataColumn] = System.Convert.DBNull;
            }
            else
            {
                m_ReportRow[dataColumn] = sTrim;
            }
        }

        /// <summary>
        /// Cancelling the file dialog leaves the current file name unchanged.
        /// </summary>
        private void txtTemplateFile_ButtonClick(object sender, EventArgs e)
        {
            try
            {
                if (ofDialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtTemplateFile.Text = ofDialog.FileName;
                }
            }
            catch (Exception exc)
            {
                MellerenApplication.ShowError("Fehler bei Auswahl der Berichtsvorlage!" + Environment.NewLine + exc.Message, HelpId.NoHelpAvailiable, this);
            }
        }
        private void btnAddTemplateData_Click(object sender, EventArgs e)
        {
            try
            {
                InstallTemplate();
            }
            catch (Exception exc)
            {
                MellerenApplication.ShowError("Fehler beim Installieren der Berichtsvorlage!" + Environment.NewLine + exc.Message, HelpId.NoHelpAvailiable, this);
            }
        }
        private void btnDeleteTemplateData_Click(object sender, EventArgs e)
        {
            try
            {
                UninstallTemplate();
            }
            catch (Exception exc)
            {
                MellerenApplication.ShowError("Fehler beim Deinstallieren der Berichtsvorlage!" + Environment.NewLine + exc.Message, HelpId.NoHelpAvailiable, this);
            }
        }
        private void btnCreateReport_Click(object sender, EventArgs e)
        {
            try
            {
                GenerateReport();
            }
            catch (Exception exc)
            {
                MellerenApplication.ShowError("Fehler beim Erstellen des Berichts!" + Environment.NewLine + exc.Message, HelpId.NoHelpAvailiable, this);
            }
        }
        /// <summary>
        /// When Apply fails, the dialog stays open with the user's input intact.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (Apply())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception exc)
            {
                MellerenApplication.ShowError("Fehler!" + Environment.NewLine + exc.ToString(), HelpId.NoHelpAvailiable, this);
            }
        }
        /// <summary>
        /// Row values already written by an Apply triggered from install, uninstall or generate are
        /// not reverted here.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #region Status
        // Eventually status is shown in main form 
        // (if dialog is not visible)
        //

        private ProgressInfo ShowStatus(ProgressInfo info)
        {
            // A null info clears the status display.
            if (info != null)
                return this.ShowStatus(info.Message, info.Progress);
            return this.ShowStatus(string.Empty, 0.0);
        }
        /// <summary>
        /// Returns the previous message and progress so a caller can restore them. When the form is
        /// hidden, the call is forwarded to the application status instead.
        /// </summary>
        private ProgressInfo ShowStatus(string msg, double progval)
        {
            if (this.Visible == false)
            {
                return MellerenApplication.Current.ShowStatus(msg, progval);
            }
            else
            {
                ProgressInfo old = new ProgressInfo(this.statusLabel.Text, this.progressBar.Value);
                this.statusLabel.Text = msg;
                // progval is a fraction: 0.37 becomes 37, and 1.5 is capped at 100.
                this.progressBar.Value = (int)Math.Min(progval * 100.0, (double)100.00);
                // A zero value hides the bar.
                this.progressBar.Visible = (this.progressBar.Value > 0);
                this.statusLabel.Text = msg;
                this.statusLabel.Visible = !string.IsNullOrEmpty(statusLabel.Text);
                if (this.statusLabel.Visible)
                {
                    // The wait cursor is shown for as long as a status message is displayed.
                    if (Cursor.Current != Cursors.WaitCursor) Cursor.Current = Cursors.WaitCursor;
                }
                else
                {
                    if (Cursor.Current != Cursors.Default) Cursor.Current = Cursors.Default;
                }
                this.SizeStausLabel();
                this.progressBar.Refresh();
                this.statusLabel.Refresh();
                // Lets the form repaint while a long synchronous call such as Publish is running.
                Application.DoEvents();
                return old;
            }
        }
        /// <summary>
        /// Fits the label between the progress bar and the OK button. With the bar visible at Left
        /// 6 and Width 88, x becomes 96; with OK at Left 282, the width becomes 184. It reads the
        /// current position of OK, which moves when the form is resized.
        /// </summary>
        private void SizeStausLabel()
        {
            int x = this.progressBar.Left;
            if (this.progressBar.Visible)
                x += this.progressBar.Width + 2;

            int width = btnOK.Left - 2 - x;
            this.statusLabel.Left = x;
            this.statusLabel.Width = width;
        }
        /// <summary>
        /// Converts a count into a fraction: 3 of 12 gives 0.25, shown as 25. A max of zero or less
        /// shows 0 and avoids dividing by zero.
        /// </summary>
        private ProgressInfo ShowStatus(string msg, int current, int max)
        {
            if (max > 0.0)
            {
                return this.ShowStatus(msg, (double)current / (double)max);
            }
            return this.ShowStatus(msg, 0.0);
        }
        private void ClearStatus()
        {
            this.ShowStatus(string.Empty, 0.0);
        }
        #endregion

        /// <summary>
        /// Fills the row's template data from the document's source path and key.
        /// </summary>
        private void LoadTemplateData()
        {
            Facade.PlantSystem ps = new Facade.PlantSystem(m_App.Perms);
            ps.LoadReportTemplateData(m_Doc.SourcePath, m_Doc.Key, m_ReportRow);
        }
        /// <summary>
        /// Any exception is traced and turned into null, which callers read as "no report
        /// available".
        /// </summary>
        private Melleren.Reports.PlantDocumentReport CreateReportInstance(string typeName, string name, Facade.PlantDocument doc)
        {
            try
            {
                return Melleren.Reports.ReportSystem.CreateReportInstance(typeName, name, doc);
            }
            catch (Exception ex)
            {
                FWTrace.TraceException(ex, "Fehler beim Erstellen des Berichtsprozessors.");
                return null;
            }
        }
        /// <summary>
        /// Tries REPORT_0001 upward until no row in the table has the key: if 0001 and 0002 exist,
        /// the result is REPORT_0003. Only rows already in the table are checked.
        /// </summary>
        private string BuildNewReportKey()
        {
            string prefix = NewReportKeyPrefix;
            int nextNo = 1;
            string key = prefix + nextNo.ToString("0000");

            while (m_Doc.Report.FindByReportKey(key) != null)
            {
                key = prefix + (++nextNo).ToString("0000");
            }
            return key;
        }

        /// <summary>
        /// Apply runs first so that ReportSystem sees the current values, including the template
        /// file name.
        /// </summary>
        private void InstallTemplate()
        {
            if (!Apply()) return;

            string vorlagenDatei = m_ReportRow.TemplateFile;
            // A relative name is resolved under the "Reports" folder next to the executable. For
            // example, "plan.xrtp" becomes StartupPath\Reports\plan.xrtp.
            if (!Path.IsPathRooted(vorlagenDatei))
                vorlagenDatei = Path.Combine(Path.Combine(Application.StartupPath, "Reports"), vorlagenDatei);

            if (!File.Exists(vorlagenDatei))
            {
                MellerenApplication.ShowWarning("Die Vorlagedatei existiert nicht!\r\n" +
                    "Bitte geben sie einen gültigen Dateinamen für die Berichtsvorlage an.",
                    HelpId.NoHelpAvailiable, this);
                return;
            }

            if (MellerenApplication.ShowYesNoQuestion("Berichtsvorlage installieren?\r\n" +
                "Wenn die Berichtsvorlage installiert wird, dann werden alle Vorlagedateien zentral am Server gespeichert. " +
                "Der Bericht kann von allen Arbeitsstationen erstellt werden.\r\n" +
                "Möchten Sie den Bericht jetzt installieren?", HelpId.NoHelpAvailiable, this) != DialogResult.Yes)
            {
                return;
            }

            Melleren.Reports.ReportSystem rs = new Melleren.Reports.ReportSystem(
                        m_Doc, m_ReportRow,
                        Properties.Settings.Default.GetReportTemplateDirectory(),
                        Properties.Settings.Default.GetReportDirectory());
            rs.InstallReport(vorlagenDatei);
            // Refreshes the controls so that the delete button reflects the newly installed data.
            UpdateControls();
        }
        private void UninstallTemplate()
        {
            if (!Apply()) return;

            // Prevents the row from keeping the database source once its data is removed;
            // GenerateReport refuses "D" when the template data is null.
            if (m_ReportRow.TemplateSource == "D")
                m_ReportRow.TemplateSource = NewReportSource;

            Melleren.Reports.ReportSystem rs = new Melleren.Reports.ReportSystem(
                        m_Doc, m_ReportRow,
                        Properties.Settings.Default.GetReportTemplateDirectory(),
                        Properties.Settings.Default.GetReportDirectory());
            rs.UnInstallReport();
            UpdateControls();
        }
        /// <summary>
        /// Apply runs first and then the source is checked: "N" and "D" without data are refused
        /// with a warning. "F" reads templates from the Reports folder, "D" from the configured
        /// template directory, and any other letter is only traced.
        /// </summary>
        private void GenerateReport()
        {
            if (!Apply()) return;

            if (m_ReportRow.TemplateSource == "N")
            {
                MellerenApplication.ShowWarning("Es wurde keine Quelle angegeben!\r\n" +
                    "Wenn keine Quelle für die Berichtsvorlage angegeben ist kann der Bericht nicht erstellt werden.", HelpId.NoHelpAvailiable, this);
                return;
            }
            if (m_ReportRow.TemplateSource == "D" && m_ReportRow.IsTemplateDataNull())
            {
                MellerenApplication.ShowWarning("Es wurde kein Bericht installiert!\r\n" +
                    "Wenn als Quelle 'Datenbank' angegeben wird dann muss der Bericht installiert werden bevor er erstellt werden kann.", HelpId.NoHelpAvailiable, this);
                return;
            }

            string templateDirectory;
            bool bDeleteInstalledTemplate = false;
            if (m_ReportRow.TemplateSource == "F")
            {
                templateDirectory = Path.Combine(Application.StartupPath, "Reports");
            }
            else if (m_ReportRow.TemplateSource == "D")
            {
                templateDirectory = Properties.Settings.Default.GetReportTemplateDirectory();
                // For the database source, the previously installed template copy is deleted
                // before publishing.
                bDeleteInstalledTemplate = true;
            }
            else
            {
                FWTrace.TraceError(string.Format(@"Unbekannte Quelle '{0}' der Berichtsvorlage!", m_ReportRow.TemplateSource));
                return;
            }

            Melleren.Reports.ReportSystem rs = new Melleren.Reports.ReportSystem(m_Doc, m_ReportRow,
                        templateDirectory,
                        Properties.Settings.Default.GetReportDirectory());

            // Word reports are refused unless .NET Framework 3.5 or later is installed.
            if (Melleren.Reports.ReportSystem.IsWordXmlReport(m_ReportRow) &&
                !DotNetInfo.IsFwOrAboveInstalled("v3.5", 0))
            {
                MellerenApplication.ShowWarning(Melleren.Properties.StringResources.MsgNet35RequiredForDocx, HelpId.NoHelpAvailiable, this);
                return;
            }

            if (bDeleteInstalledTemplate)
            {
                rs.DeleteInstalledTemplate();
            }

            string reportPath = null;
            rs.Progress += new ProgressEventHandler(rs_Progress);
            try
            {
                // The form is disabled during Publish so that no second action starts. The finally
                // block re-enables it and clears the status even when Publish throws; the
                // exception itself reaches btnCreateReport_Click.
                this.Enabled = false;
                reportPath = rs.Publish();
            }
            finally
            {
                // A new delegate for the same target and method compares equal, so this removes
                // the handler added above.
                rs.Progress -= new Melleren.Common.ProgressEventHandler(rs_Progress);
                this.ClearStatus();
                this.Enabled = true;
            }

            // Show it
            if (!string.IsNullOrEmpty(reportPath))
            {
                OpenFileWithDefaultProgram(reportPath);
            }
        }
        private void rs_Progress(object sender, ProgressEventArgs args)
        {
            this.ShowStatus(args.Message, args.Progress);
        }
        /// <summary>
        /// With UseShellExecute at its .NET Framework default of true, starting a file name opens
        /// it in the program associated with its extension.
        /// </summary>
        private void OpenFileWithDefaultProgram(String fileName)
        {
            try
            {
                System.Diagnostics.Process rep = new System.Diagnostics.Process();
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(fileName);
                rep.StartInfo = startInfo;
                rep.Start();
            }
            catch (Exception exc)
            {
                MellerenApplication.ShowError("Fehler bei der Anzeige des Berichts!" + Environment.NewLine + exc.Message, HelpId.NoHelpAvailiable, this);
            }
        }
    }
}
