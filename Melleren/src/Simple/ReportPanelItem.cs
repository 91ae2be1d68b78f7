/*
 * Shows one report tile with a title, an image and two buttons, and on request builds the report
 * or opens its output folder. The execute button takes one of two paths: a configured report row
 * is published through ReportSystem for the period chosen in the enclosing ReportsPanel, while the
 * key "@DEFAULTEXPORT@" without a row runs CmdDefaultExport. During a build the document's
 * selected period is switched for the duration and restored in a finally block, the tile is
 * disabled, and progress is relayed to the status display. The output folder comes from the tile's
 * configuration when that folder exists, otherwise from the application settings.
 */
using System;
using System.Windows.Forms;

using static Melleren.Common.PlantDocumentData;
using Obrotro.Reporting;
using Melleren.Reports;

using Melleren.Properties;
using System.IO;
using System.Diagnostics;
using Melleren.Framework;
using Melleren.Command;
using Melleren.Common;

namespace Melleren.Simple
{
	public partial class ReportPanelItem :  ViewPanelBase
	{
        /// <summary>
        /// Report definition for this tile; it is null for the default-export tile, and
        /// ExecuteReport uses that to tell the two kinds apart.
        /// </summary>
        ReportRow _reportRow;
        SimpleViewConfig.ReportConfig _config;

        public ReportPanelItem(SimpleViewConfig.ReportConfig config, ReportRow row)
		{
            InitializeComponent();
            _config = config;
            _reportRow = row;
            InitControls();
		}

        void InitControls()
        {
            // The configured title wins over the report name; a null row falls through the
            // null-conditional check to an empty title.
            if (!String.IsNullOrEmpty(_config.Title))
            {
                lblTitle.Text = _config.Title.Trim();
            }
            else if (!String.IsNullOrEmpty(_reportRow?.Name))
            {
                lblTitle.Text = _reportRow.Name;
            }
            else 
            { 
                lblTitle.Text = ""; 
            }
            pbSymbol.Image = _config.Image64x64;
        }

        /// <summary>
        /// ReportsPanel adds each tile to its flow panel, so the period combo's owner is two
        /// parents up. Without such a host this returns -1, and the panel itself also reports -1
        /// when no int period is selected.
        /// </summary>
        int GetSelectedPeriod()
        {
            ReportsPanel reportsPanel = this.Parent?.Parent as ReportsPanel;
            if (reportsPanel is null)
            {
                return -1;
            }
            return reportsPanel.SelectedPeriod;
        }

        /// <summary>
        /// Returns true only when a document report was written; every other path, including the
        /// default export, yields false.
        /// </summary>
        private bool ExecuteReport()
        {
            if (_reportRow != null)
            {
                return ExecuteDocumentReport();
            }
            else if (_config.ReportKey == "@DEFAULTEXPORT@")
            {
                return ExecuteOperatonLog();
            }
            return false;
        }

        private bool ExecuteOperatonLog()
        {
            CmdDefaultExport cmd = new CmdDefaultExport();
            cmd.Execute();
            return false;
        }

        private bool ExecuteDocumentReport()
        {
            int selectedPeriodId = GetSelectedPeriod();
            if (selectedPeriodId < 0)
            {
                MellerenApplication.ShowInfo(
                    StringResources.MsgNoReportPeriod, 
                    HelpId.NoHelpAvailiable,
                    this.ParentForm);
                return false;
            }

            // The document's current period is saved because the report is built against the
            // tile's chosen period. The finally block puts it back on every exit, including the
            // early returns below and exceptions, and restores a negative old value as a null
            // period.
            int oldSelectedPeriodId = _doc.SelcetedPeriodId;
            try
            {
                _doc.ThePlant.SelectedPeriod = selectedPeriodId;

                // This instance serves only to find the format and file name; the output itself is
                // produced by ReportSystem.Publish in BuildReport.
                PlantDocumentReport rep = ReportSystem.CreateReportInstance(_reportRow.ReportClass, _reportRow.Name, _doc);
                ReportFormat repFormat = GetReportFormat(rep);
                string fn = GetReportFileName(rep);

                // DOCX output is refused unless .NET Framework 3.5 or later is reported as
                // installed.
                if (repFormat == ReportFormat.DOCX && !DotNetInfo.IsFwOrAboveInstalled("v3.5"))
                {
                    MellerenApplication.ShowWarning(StringResources.MsgNet35RequiredForDocx, HelpId.NoHelpAvailiable, this);
                    return false;
                }

                string templateDir;
                // Template source "F" reads templates from the Reports folder beside the
                // executable and "D" from the directory in the settings; any other value ends the
                // run without a message.
                if (_reportRow.TemplateSource == "F")
                {
                    templateDir = Path.Combine(Application.StartupPath, "Reports");
                }
                else if (_reportRow.TemplateSource == "D")
                {
                    templateDir = Settings.Default.GetReportTemplateDirectory();
                }
                else
                {
                    return false;
                }

                ReportSystem rs = new ReportSystem(_doc, _reportRow, templateDir, Settings.Default.GetReportDirectory());
                // Asks before replacing an existing file; any answer other than Yes ends the run.
                if (File.Exists(fn))
                {                    
                    if (MellerenApplication.ShowYesNoQuestion(StringResources.MsgOverwriteRepFile) != DialogResult.Yes)
                    {
                        return false;
                    }
                }
                if (!FileSystem.CheckWriteAccessToFile(fn))
                {
                    MellerenApplication.ShowError(StringResources.MsgCantCreateRepFile);
                    return false;
                }
                BuildReport(_reportRow, rs, fn, repFormat);
                // The output folder and report key are stored only after BuildReport returns
                // without throwing.
                Settings.Default.LastReportOutputDirectory = new FileInfo(fn).DirectoryName;
                Settings.Default.LastSelectedReportKey = _reportRow.ReportKey;
                return true;
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException(StringResources.ExBuildingReport, ex, this.ParentForm);
                return false;
            }
            finally
            {
                if (oldSelectedPeriodId < 0)
                {
                    _doc.ThePlant.SetSelectedPeriodNull();
                }
                else
                {
                    _doc.ThePlant.SelectedPeriod = oldSelectedPeriodId;
                }
            }
        }

        string GetReportFileName()
        {
            PlantDocumentReport rep = ReportSystem.CreateReportInstance(_reportRow.ReportClass, _reportRow.Name, _doc);
            return GetReportFileName(rep);
        }

        string GetReportFileName(PlantDocumentReport rep)
        {
            // A null report gives an empty file name.
            if (rep == null) 
            { 
                return String.Empty; 
            }

            ReportFormat repFormat = GetReportFormat(rep);
            
            return GetReportFileName(rep, repFormat);            
        }

        string GetReportFileName(PlantDocumentReport rep, ReportFormat format)
        {
            // The report name is passed through StringUtil.LimitLength with 100 and "~~~", then
            // made valid for the file system. For example, "Monthly summary" with format DOCX and
            // directory C:\Out becomes C:\Out\Monthly summary.DOCX, because the enum name is used
            // as the extension. The path then goes through FileSystem.GetUniqueFileName.
            string name = StringUtil.LimitLength(rep.ReportName, 100, "~~~");
            name = FileSystem.BuildValidFileName(name);
            name = GetReportDirectory() + @"\" + name + "." + format.ToString();
            name = FileSystem.GetUniqueFileName(name);
            return name;
        }

        private string GetReportDirectory()
        {
            // Environment variables in the configured folder are expanded, for example
            // %TEMP%\Reports. An empty or nonexistent folder falls back to the directory from the
            // settings.
            if (!string.IsNullOrEmpty(_config.OutputDir))
            {
                string dir = Environment.ExpandEnvironmentVariables(_config.OutputDir);
                if (Directory.Exists(dir))
                {
                    return dir;
                }
            }
            return Settings.Default.GetReportDirectory();
        }

        private void btnExecute_Click(object sender, System.EventArgs e)
        {
            ExecuteReport();
        }

        ReportFormat GetReportFormat(PlantDocumentReport rep)
        {
            ReportFormat repFormat;
            try
            {
                // Parsing ignores case, so "docx" gives ReportFormat.DOCX. A null, empty or
                // unknown value makes Enum.Parse throw, and the report's own default format is
                // used instead.
                repFormat = (ReportFormat)Enum.Parse(typeof(ReportFormat), _config.OutputFormat, true);
            }
            catch
            {
                repFormat = rep.DefaultFormat;
            }
            return repFormat;
        }

        /// <summary>
        /// Disables the tile and forwards ReportSystem progress events to the status display while
        /// publishing. The finally block detaches the handler, passes the saved pi back to
        /// ShowStatus and re-enables the tile, even when Publish throws.
        /// </summary>
        void BuildReport(ReportRow row, ReportSystem rs, string fileName, ReportFormat format)
        {
            ProgressInfo pi = this.ShowStatus(StringResources.BuildingReport, 0);
            try
            {
                int showReport = 1;
                this.Enabled = false;
                rs.Progress += new ProgressEventHandler(ReportProgress);                
                // Publish returns the name of the written file, and that name is the one opened
                // afterwards.
                fileName = rs.Publish(format, fileName);
                ShowStatus(StringResources.PublishReport, 0);
                if (showReport != 0)
                {
                    ShowStatus(StringResources.ShowReport, 0);
                    ShowReportFile(fileName, format);
                }
            }
            finally
            {
                rs.Progress -= new ProgressEventHandler(ReportProgress);
                ShowStatus(pi);
                this.Enabled = true;
            }
        }
        void ReportProgress(object sender, ProgressEventArgs args)
        {
            ShowStatus(args.Message, args.Progress);
        }

        void ShowReportFile(string fileName, ReportFormat format)
        {            
            OpenFileWithDefaultProgram(fileName);
        }

        /// <summary>
        /// In .NET Framework a ProcessStartInfo built from a path uses the shell, so the file opens
        /// in the program registered for its extension. A failure is shown to the user instead of
        /// being thrown.
        /// </summary>
        void OpenFileWithDefaultProgram(string fileName)
        {
            try
            {
                Process proc = new Process();
                ProcessStartInfo si = new ProcessStartInfo(fileName);
                proc.StartInfo = si;
                proc.Start();
            }
            catch (System.Exception ex)
            {
                MellerenApplication.ShowException(StringResources.ExShowReport, ex);
            }
        }

        /// <summary>
        /// Opens Explorer on the same folder that GetReportDirectory chooses for new reports, or
        /// warns with that folder's path when it does not exist.
        /// </summary>
        void OpenFolderInExplorer()
        {
            try
            {
                string dir = GetReportDirectory();
                if (Directory.Exists(dir))
                {
                    ProcessStartInfo psi = new ProcessStartInfo();
                    psi.FileName = "explorer.exe";
                    psi.Arguments = dir;
                    Process.Start(psi);
                }
                else
                {
                    MellerenApplication.ShowWarning(
                        String.Format(StringResources.FolderDoesNotExists, dir),
                        HelpId.NoHelpAvailiable,
                        this.ParentForm);
                }
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException(StringResources.ExOpenFolderInExplorer, ex, this.ParentForm);
            }
        }

        private void btnExplorer_Click(object sender, EventArgs e)
        {
            OpenFolderInExplorer();
        }
    }
}
