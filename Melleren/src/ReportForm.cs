/*
 * Lets the user pick one of the document's enabled reports, choose an output format that report
 * supports and set a target file, then builds the report through ReportSystem. Choosing a report
 * creates a report instance, which refills the format list and proposes a file name in the report
 * directory. Changing the format rewrites the file's extension, except while the save dialog is
 * being handled; the m_InSelectReportFile flag marks that time. ApplyChanges checks the selection,
 * format, template source and file access before BuildReport publishes, forwarding progress events
 * to the status display. Remembered choices are read from and written back to Settings.Default.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Melleren.Common;
using Melleren.Documents;
using Melleren.Reports;
using Melleren.Common.Data;
using Melleren.Facade;
using Melleren.Framework;
using Melleren.Properties;

using Obrotro.Reporting;

using Janus.Windows.EditControls;

namespace Melleren {
	#region class ProgressInfo
	/// <summary>
	/// Pairs a status message with a progress value; BuildReport gets one back from ShowStatus and
	/// hands it to ShowStatus again when it ends.
	/// </summary>
	internal class ProgressInfo {
		
		/// <summary>
		/// Starts with an empty message and zero progress.
		/// </summary>
		public ProgressInfo() : this(String.Empty, 0) {
		}

		public ProgressInfo(string msg, int progress) {
			Message = msg;
			Progress = progress;
		}
	
		public int Progress;	
		public string Message;
	
	}
	#endregion

	internal partial class ReportForm : PlantDocumentFormBase {

		#region Constructor
		public ReportForm(UiPlantDocument doc) {
			InitializeComponent();
			Document = doc;
		}
		#endregion

		#region UI-Elements
		/// <summary>
		/// Initialisiert die Auswahlliste für die möglichen Reports
		/// </summary>
		private void PupulateReportsCombo(UiPlantDocument doc) {
			cbReport.Items.Clear();
			// An empty filter sorted by Name lists every report row alphabetically; disabled rows
			// are skipped, and each item stores the row's ReportKey as its value.
			foreach(PlantDocumentData.ReportRow row in doc.Report.Select("", "Name")) {
				if(!row.IsReportDisabled())
					cbReport.Items.Add(row.Name, row.ReportKey);
			}
			// Reselects the last built report if it is still listed, otherwise the first one; an
			// empty list leaves nothing selected, so GetSelectedReportRow then returns null.
			if(cbReport.Items.Contains(Settings.Default.LastSelectedReportKey)) {
				cbReport.SelectedValue = Settings.Default.LastSelectedReportKey;
			} else {
				if(cbReport.Items.Count > 0)
					cbReport.SelectedIndex = 0;
			}
		}
		#endregion

		#region PlantDocumentFormBase
		protected override void AddBindings(UiPlantDocument doc) {
			// Two-way binding, so toggling the box writes straight into the OpenReport setting.
			chkOpenReport.DataBindings.Add(new Binding("Checked", Settings.Default, "OpenReport"));
			PupulateReportsCombo(doc);
		}
		protected override void RemoveBindings(UiPlantDocument doc) {
			// Removes the binding added in AddBindings; binding Checked a second time without this
			// would throw.
			chkOpenReport.DataBindings.Clear();
			base.RemoveBindings(doc);
		}

		public override bool ApplyChanges() {
			try {
				PlantDocumentData.ReportRow selectedRow = GetSelectedReportRow();
				if(selectedRow == null)
					return false;
				if(!(this.cbFormat.SelectedValue is ReportFormat))
					return false;

				// Brings the open checkbox and the path extension in line with the current format
				// before the path is read below.
				UpdateExtension();

				ReportFormat format = (ReportFormat)cbFormat.SelectedValue;
				// XLSX output is refused unless framework v3.5 or later is installed.
				if(format == ReportFormat.XLSX && !DotNetInfo.IsFwOrAboveInstalled("v3.5")) {
					MellerenApplication.ShowWarning(StringResources.MsgNet35RequiredForDocx, HelpId.NoHelpAvailiable, this);
					return false;
				}

				string templateDir;
				// "F" means templates in the Reports folder under the startup path and "D" the
				// configured template directory; any other value stops without building.
				if(selectedRow.TemplateSource == "F")
					templateDir = System.IO.Path.Combine(Application.StartupPath, "Reports");
				else if(selectedRow.TemplateSource == "D")
					templateDir = Settings.Default.GetReportTemplateDirectory();
				else
					return false;

				ReportSystem rs = new ReportSystem((Facade.PlantDocument)Document, selectedRow, templateDir, Settings.Default.GetReportDirectory());
				
				string fileName = txtPath.Text;
				// The save dialog has OverwritePrompt off, so replacing an existing file is
				// confirmed here instead.
				if(System.IO.File.Exists(fileName) && MellerenApplication.ShowYesNoQuestion(StringResources.MsgOverwriteRepFile) != DialogResult.Yes)
					return false;
					
				if(!FileSystem.CheckWriteAccessToFile(fileName)) {
					MellerenApplication.ShowError(StringResources.MsgCantCreateRepFile);
					return false;
				}				

				BuildReport(selectedRow, rs, fileName, format);

				// Settings are only updated once BuildReport has returned; an exception skips them
				// and goes to the catch.
				Settings.Default.LastReportOutputDirectory = new System.IO.FileInfo(fileName).DirectoryName;
				Settings.Default.LastSelectedReportKey = selectedRow.ReportKey;
			} catch(Exception ex) {
				// Any failure is shown and false is returned.
				MellerenApplication.ShowException(StringResources.ExBuildingReport, ex);
				return false;
			}
			
			return true;
		}

		private void BuildReport(PlantDocumentData.ReportRow row, ReportSystem rs, string fileName, ReportFormat format) {
			ProgressInfo info = ShowStatus(StringResources.BuildingReport, 0);
			try {
				// Read before the form is disabled, since a control inside a disabled form reports
				// Enabled as false.
				bool openReport = chkOpenReport.Enabled && chkOpenReport.Checked;
				
				Enabled = false;
				// Progress from the report system is shown in the status display; the handler is
				// detached in the finally block even when Publish throws.
				rs.Progress += ReportProgress;
				// The name returned by Publish, not the one passed in, is the file that gets
				// opened.
				fileName = rs.Publish(format, fileName);
	
				ShowStatus(StringResources.PublishReport, 0);
				if(openReport) {
					ShowStatus(StringResources.ShowReport, 0);
					ShowReportFile(fileName, format);
				}
			} finally {
				rs.Progress -= ReportProgress;
				// Puts back the status captured at the start and re-enables the form.
				ShowStatus(info);
				Enabled = true;
			}
		}

		private void ReportProgress(object sender, ProgressEventArgs args) {
			ShowStatus(args.Message, args.Progress);
		}
		#endregion

		/// <summary>
		/// Öffnet den übergebenen Bericht. Der Bericht wird mit dem
		/// Standardprogramm zum Anzeigen geöffnet.
		/// </summary>
		/// <param name="fileName">Berichtsdatei</param>
		private void ShowReportFile(string fileName, ReportFormat format) {
			OpenFileWithDefaultProgram(fileName);
		}

		private void OpenFileWithDefaultProgram(string fileName) {
			try {
				System.Diagnostics.Process p = new System.Diagnostics.Process();
				// A ProcessStartInfo holding only a file name lets the shell open the file with
				// the program registered for its extension. Errors are reported here rather than
				// thrown, so a failed open does not undo the report already written.
				System.Diagnostics.ProcessStartInfo si = new System.Diagnostics.ProcessStartInfo(fileName);
				p.StartInfo = si;
				p.Start();
			} catch(Exception ex) {
				MellerenApplication.ShowException(StringResources.ExShowReport, ex);
			}
		}

		/// <summary>
		/// Liest die Beschreibung für den selektierten Bericht aus und Aktualisiert die entsprechenden Kontrollen
		/// </summary>
		private void UpdateDescription(PlantDocumentData.ReportRow row) {
			if(row != null && !row.IsDescriptionNull())
				txtDescription.Text = row.Description;
			else
				txtDescription.Text = string.Empty;
		}


		private void UpdateFromReportClass(PlantDocumentData.ReportRow row) {
			PlantDocumentReport rep = null;
			cbFormat.Items.Clear();

			// A row without a ReportClass yields no instance; the format list and path then end up
			// empty and disabled, and HasChanges is false.
			if(row != null && row.ReportClass.Length > 0) {
				rep = ReportSystem.CreateReportInstance(row.ReportClass, row.Name, Document);
			}

			// Formats are filled first because GetReportFileName reads the selected format;
			// reversed, the path would stay empty.
			UpdateFormatCombo(rep);
			UpdatePath(rep);			
			
			if(rep != null) {
				HasChanges = true;
				btnSettings.Enabled = rep.IsEditSettingsSupported;
			} else {
				HasChanges = false;
				btnSettings.Enabled = false;
			}
		}

		private void UpdatePath(PlantDocumentReport rep) {
			txtPath.Text = GetReportFileName(rep);
			txtPath.Enabled = rep != null;			
		}

		private void UpdatePath() {
			UpdatePath(CreateReportInstance(GetSelectedReportRow(), Document));
		}
		
		/// <summary>
		/// Aktualisiert die Auswahlliste für die möglichen Formate
		/// </summary>
		private void UpdateFormatCombo(PlantDocumentReport rep) {
			cbFormat.Items.Clear();
			if(rep != null) {
				foreach(ReportFormat format in Enum.GetValues(typeof(ReportFormat))) {
					if(rep.IsReportFormatSupported(format)) {
						cbFormat.Items.Add(format.ToString(), format);			
					}
				}
				// Tries the format from the settings first, then the report's default format, then
				// the first listed one.
				if(cbFormat.Items.Count > 0) {
					// hier zuerst versuchen das unter Einstellungen festgelegte Format zu verwenden
					ReportFormat preferred = Settings.Default.PreferredReportFormat;
					if(cbFormat.Items.Contains(preferred))
						cbFormat.SelectedValue = preferred;
					// falls das nicht funktioniert wird das voreingestellte Format verwendet
					else if(cbFormat.Items.Contains(rep.DefaultFormat))
						cbFormat.SelectedValue = rep.DefaultFormat;
					else
						cbFormat.SelectedIndex = 0;
				}
			} else {
				cbFormat.Enabled = false;
			}
			// The format list is enabled only when the report supports at least one format.
			cbFormat.Enabled = cbFormat.Items.Count > 0;
		}

		private void UpdateExtension() {
			if(cbFormat.SelectedValue is ReportFormat) {
				ReportFormat format = (ReportFormat)cbFormat.SelectedValue;
				// Opening after the build is offered only for HTML, RTF and XLSX.
				chkOpenReport.Enabled = format == ReportFormat.HTML 
					|| format == ReportFormat.RTF 
					|| format == ReportFormat.XLSX;

				// Der Code soll nur ausgeführt werden, wenn nicht SelectReportfile gerade läuft,
				// da bei der Auswahl einer Datei die entsprechende Dateiennamenserweiterung gesetzt werden muss.
				// Sonst funktioniert die Auswahl auf verschiedene Dateiendungen nicht richtig!!!
				if(!m_InSelectReportFile) {
					string path = txtPath.Text;
					// Swaps the extension for the format name, e.g. "C:\R\Plan.HTML" becomes
					// "C:\R\Plan.RTF" when RTF is chosen; invalid paths are left unchanged.
					if(FileSystem.IsValidPath(txtPath.Text))
						txtPath.Text = System.IO.Path.ChangeExtension(path, "." + format.ToString());
				}
			}
		}

		private Melleren.Reports.PlantDocumentReport CreateReportInstance(PlantDocumentData.ReportRow reportRow, Melleren.Facade.PlantDocument doc) {
			if(reportRow == null)
				return null;

			return ReportSystem.CreateReportInstance(reportRow.ReportClass, reportRow.Name, doc);
		}

		private PlantDocumentData.ReportRow GetSelectedReportRow() {
			// Report items carry their ReportKey string; no selection gives null.
			if(cbReport.SelectedValue is string) {
				return Document.Report.FindByReportKey((string)cbReport.SelectedValue);
			} else {
				return null;
			}
		}

		private string GetTemplateFilePath(PlantDocumentData.ReportRow row) {
			string result = null;
			// Returns null when the row has no template file, otherwise that file inside the
			// Reports folder under the startup path.
			if(!row.IsTemplateFileNull())
				result = Application.StartupPath + "\\Reports\\" + row.TemplateFile;
			return result;
		}

		#region Path
		private string GetReportFileName(Melleren.Reports.PlantDocumentReport rep) {
			if(rep != null) {
				if(!(cbFormat.SelectedValue is ReportFormat))
					return string.Empty;
				ReportFormat format = (ReportFormat)cbFormat.SelectedValue;
				return GetReportFileName(rep, format);
			}
			return string.Empty;
		}
			
		
		private string GetReportFileName(PlantDocumentReport rep, ReportFormat format) {
			// The report name is capped at 100 characters with a "~~~" marker, made valid as a
			// file name and placed in the report directory. The format name is used as its
			// extension, e.g. "Plant list" with HTML gives "<report dir>\Plant list.HTML".
			// GetUniqueFileName then has the final say on the name.
			string fileName = StringUtil.LimitLength(rep.ReportName, 100, "~~~");
			fileName = FileSystem.BuildValidFileName(fileName);
			fileName = Melleren.Properties.Settings.Default.GetReportDirectory() + "\\" + fileName + "." + format.ToString();
			fileName = FileSystem.GetUniqueFileName(fileName);
			return fileName;
		}
		#endregion

		private void SelectReportFile() {
			try {
				m_InSelectReportFile = true;
				// Falls back to the preferred format from the settings when no format is selected.
				ReportFormat format = cbFormat.SelectedValue is ReportFormat ? (ReportFormat)cbFormat.SelectedValue : Melleren.Properties.Settings.Default.PreferredReportFormat;

				// Combobox für Berichtsformat zur Auswahl aufbauen
				string[] extensions = new string[cbFormat.Items.Count];
				// Extensions are stored at their item index, so the dialog's filter entries follow
				// the order of the format list.
				foreach(UIComboBoxItem item in cbFormat.Items) {
					extensions[item.Index] = "." + item.Value.ToString();
				}
				repFileDialog.Filter = Util.BuildFileFilter(StringResources.ReportFiles, extensions);
				repFileDialog.DefaultExt = "." + format.ToString();

				// Aktuellen Dateinamen übernehmen
				string fileName = txtPath.Text;
				// Falls back to a newly generated name if the typed path is not valid.
				if(!FileSystem.IsValidPath(fileName))
					fileName = GetReportFileName(CreateReportInstance(GetSelectedReportRow(), Document));
				if(FileSystem.IsValidPath(fileName)) {
					repFileDialog.FileName = System.IO.Path.GetFileName(fileName);
					repFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(fileName);
				}
				
				// Dialog anzeigen und den Dateinamen übernehmen
				if(repFileDialog.ShowDialog(this) == DialogResult.OK) {
					fileName = repFileDialog.FileName;
					
					// The chosen extension without its dot, e.g. ".RTF" to "RTF", selects the
					// matching format if the list holds one. The flag keeps UpdateExtension from
					// rewriting the path during that change.
					if(FileSystem.IsValidPath(fileName) && System.IO.Path.HasExtension(fileName)) {
						string fileExtension = System.IO.Path.GetExtension(fileName).Remove(0, 1);
						if(cbFormat.Items.Contains(fileExtension))
							cbFormat.SelectedItem = cbFormat.Items[fileExtension];
					}
					
					txtPath.Text = fileName;
				}
			} catch(Exception ex) {
				MellerenApplication.ShowException(StringResources.ExSelectReportFile, ex);
			} finally {
				// Cleared in finally so the automatic extension update resumes even after an
				// error.
				m_InSelectReportFile = false;
			}
		}
		#region EventHandlers
		private void cbReport_SelectedValueChanged(object sender, EventArgs e) {
			// Updates the description first, then rebuilds formats, path and settings button from
			// the newly selected row.
			PlantDocumentData.ReportRow row = GetSelectedReportRow();
			UpdateDescription(row);
			UpdateFromReportClass(row);
		}

		private void cbFormat_SelectedValueChanged(object sender, EventArgs e) {
			// Die Dateierweiterung wird nicht automatisch in SelectReportFile gesetzt,
			// da sonst die Darsttellungsformate, die im Dialog ausgewählt werden, nicht korrekt
			// festgestellt werden können.
			UpdateExtension();
		}

		private void txtPath_ButtonClick(object sender, EventArgs e) {
			SelectReportFile();
		}
		#endregion

		/// <summary>
		/// Hält die Information fest, ob die Methode SelectReportFile gerade ausgeführt wird.
		/// </summary>
		private bool m_InSelectReportFile = false;

	}
}
