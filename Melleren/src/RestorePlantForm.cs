/*
 * Lets the user pick a plant backup file, shows what it contains, chooses a target plant in the
 * database (or a new one) and restores the plant document, operating data or both. The constructor
 * builds one data source path from settings. The plant list and the PlantRestore object both use
 * that path, so the combo lists plants of the same database the restore writes to.
 * SelectBackupFile hands the chosen file to UpdateBackupFileInfo. That method loads it into
 * m_Restore and enables the controls, and later steps read m_Restore.BackupInfo. StartRestore asks
 * PromptCommitRestore for confirmation, then runs the restore on the UI thread while ShowProgress
 * repaints the status line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Melleren.Common;
using Melleren.Common.Data;
using Melleren.Facade;
using Melleren.Framework;

namespace Melleren
{
	public class RestorePlantForm : System.Windows.Forms.Form
	{
		#region Members

		/// <summary>
		/// Used only to fetch the plant list for the combo, with the permissions of the current
		/// application.
		/// </summary>
		private PlantSystem m_PlantSystem;
		/// <summary>
		/// Built once in the constructor and shared by the plant list query and the restore.
		/// </summary>
		private DataSourcePath m_Path;
		/// <summary>
		/// Holds the loaded backup between UpdateBackupFileInfo and StartRestore. BackupInfo is
		/// read after LoadBackup has run.
		/// </summary>
		private PlantRestore m_Restore;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Field initializers run before the constructor body, so m_App.Perms is available when
		/// PlantSystem is created.
		/// </summary>
		private MellerenApplication m_App = MellerenApplication.Current;

		public RestorePlantForm()
		{
			// Must come first, since every later step touches designer controls.
			InitializeComponent();

			FormUtil.SetAppIcon(this);

			// get data source to open
			m_Path = new DataSourcePath();
			m_Path.SourceType = Properties.Settings.Default.DefDataSourceType;
			m_Path.Connection    = Properties.Settings.Default.ConnectionString;

			m_PlantSystem = new PlantSystem(m_App.Perms);
			// Created before InitControls, because UpdateBackupFileInfo uses m_Restore whenever
			// the text box names an existing file.
			m_Restore = new PlantRestore(m_Path);

			InitControls();
		}

		private void InitControls()
		{
			// DefaultExt takes the extension without its dot. Both values come from the same
			// constant and replace the designer defaults.
			ofDialog.DefaultExt = AlyFiles.DefaultPlantBackupExtension.Trim('.');
			// Filter is "label|pattern", so an extension such as ".bak" yields the pattern
			// "*.bak".
			ofDialog.Filter = String.Format("Anlagensicherung|*{0}", AlyFiles.DefaultPlantBackupExtension);
			PopulatePlantCombo();

			// No file is chosen yet, so this normally leaves the info box with its message and the
			// restore controls disabled.
			UpdateBackupFileInfo();

			// A progress of 0 hides the bar, so the form opens with only the status text.
			ShowProgress(Properties.StringResources.Ready, 0f);
		}

		private void PopulatePlantCombo()
		{
			cboPlant.Items.Clear();

			// Guid.Empty marks "create a new plant". StartRestore, PromptCommitRestore and
			// cboPlant_SelectedValueChanged all test for it. It is added first, so index 0 always
			// exists.
			cboPlant.Items.Add("<Neue Anlage in Datenbank erstellen>", Guid.Empty);

			try
			{
				// If this throws, the combo keeps only the new-plant entry added above and the
				// error is shown.
				Dictionary<Guid, PlantListItem> m_PlantList = m_PlantSystem.GetPlantList(m_Path);
				foreach (PlantListItem item in m_PlantList.Values)
				{
					// The Guid is stored as the item value. StartRestore reads it back through
					// SelectedValue.
					cboPlant.Items.Add(item.Name, item.PlantGuid);
				}

				// select previous selected item
				if (cboPlant.Items.Contains(Properties.Settings.Default.PlantGuid))
				{
					// Reselects the plant stored in settings when it is still in the list.
					cboPlant.SelectedValue = Properties.Settings.Default.PlantGuid;
				}
				else if (cboPlant.Items.Count > 0)
				{
					cboPlant.SelectedIndex = 0;
				}
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException(Properties.StringResources.ExQueryPlantDocs, ex);
			}
		}

		#endregion

		#region Events Handling

		/// <summary>
		/// Opens the file dialog and, on OK, loads the chosen backup and tries to preselect its
		/// source plant.
		/// </summary>
		private void SelectBackupFile()
		{
			try
			{
				string initialDirectory = string.Empty;
				// Start in the folder of the current file when its path is valid, otherwise in the
				// configured backup folder.
				if (!string.IsNullOrEmpty(txtBackupFile.Text))
				{
					initialDirectory = txtBackupFile.Text.Trim();

					// For a valid path such as "D:\Sich\a.xplant" the dialog starts in "D:\Sich".
					// An invalid path falls back to the settings folder.
					if (FileSystem.IsValidPath(initialDirectory))
					{
						initialDirectory = Path.GetDirectoryName(initialDirectory);
					}
					else
					{
						initialDirectory = string.Empty;
					}
				}

				if (initialDirectory.Length < 1)
				{
					initialDirectory = Properties.Settings.Default.GetBackupDirectory();
				}

				ofDialog.InitialDirectory = initialDirectory;
				// Cancel leaves the text box and the loaded backup as they were.
				if (ofDialog.ShowDialog(this) == DialogResult.OK)
				{
					txtBackupFile.Text = ofDialog.FileName;
					// Must run before BackupInfo is read below, so the plant preselection uses the
					// newly loaded file.
					UpdateBackupFileInfo();

					// Preselects the plant the backup was taken from, if the database has it.
					// Otherwise the current choice stays.
					if (cboPlant.Items.Contains(m_Restore.BackupInfo.PlantGuid))
					{
						cboPlant.SelectedValue = m_Restore.BackupInfo.PlantGuid;
					}
				}
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Fehler bei Auswahl der Sicherungsdatei!", ex, this);
			}
		}

		/// <summary>
		/// Loads the file named in the text box. On success it fills the RTF info box from a
		/// resource template and enables the restore controls. A missing file or a load error
		/// leaves them disabled.
		/// </summary>
		private void UpdateBackupFileInfo()
		{
			string fileName = txtBackupFile.Text.Trim();

			if (File.Exists(fileName))
			{
				try
				{
					m_Restore.LoadBackup(fileName);

					PlantBackupInfo info = m_Restore.BackupInfo;

					// StringReplace, built with '@', fills the named entries of subst into
					// RtfBackupInfoTemplate.
					StringReplace sr = new StringReplace('@');
					Dictionary<string, string> subst = new Dictionary<string, string>();
					// Text values go through EscapeRtf because they end up inside RTF, where a
					// backslash or brace would otherwise be read as markup. Dates, numbers and the
					// Guid are inserted without escaping.
					subst.Add("ClientProgram", EscapeRtf(info.ClientProgram));
					subst.Add("ClientVersion", EscapeRtf(info.ClientVersion));
					subst.Add("DbVersion", EscapeRtf(info.DbVersion));
					subst.Add("BackupDate", info.BackupDate.ToString());
					subst.Add("BackupUser", EscapeRtf(info.BackupUser));
					subst.Add("ComputerName", EscapeRtf(info.ComputerName));
					subst.Add("PlantGuid", info.PlantGuid.ToString());
					subst.Add("PlantName", EscapeRtf(info.PlantName));
					// "0,0" adds group separators: 1234567 becomes "1,234,567" under an English
					// culture.
					subst.Add("RecValueCount", info.RecValueCount.ToString("0,0"));
					subst.Add("FirstRecValue", info.FirstRecValue.ToShortDateString());
					subst.Add("LastRecValue", info.LastRecValue.ToShortDateString());
					// A raw newline does not break a line in RTF. The trailing space ends the
					// \line control word so it does not merge with the next text.
					subst.Add("Remarks", EscapeRtf(info.Remarks).Replace("\n", "\\line "));
					string rtfInfo = sr.Substitute(Properties.StringResources.RtfBackupInfoTemplate, subst);
					rtfBackupInfo.Rtf = rtfInfo;

					// The date range starts as the full span of operating data recorded in the
					// backup.
					ccPeriodFirst.Value = info.FirstRecValue;
					ccPeriodLast.Value = info.LastRecValue;

					// Each successful load checks both boxes again, replacing any earlier choice.
					chkPlantDoc.Checked = true;
					chkRecValues.Checked = true;

					ccPeriodFirst.Enabled = true;
					ccPeriodLast.Enabled = true;
					chkPlantDoc.Enabled = true;
					chkRecValues.Enabled = true;
					btnRestore.Enabled = true;
					// Same rule as chkRecValues_CheckedChanged: the date range is usable only
					// while operating data is both chosen and available.
					grpRecValues.Enabled = chkRecValues.Checked && chkRecValues.Enabled;
					// Only a successful load leaves the controls enabled. A missing file or a load
					// exception falls through to the disabled state below.
					return;
				}
				catch (Exception ex)
				{
					MellerenApplication.ShowException("Fehler beim Laden der Anlagensicherung!", ex, this);
				}
			}

			// Set through Text, not Rtf, because this message is plain text.
			rtfBackupInfo.Text = "Es wurde keine gültige Anlagensicherung ausgewählt!";
			ccPeriodFirst.Enabled = false;
			ccPeriodLast.Enabled = false;
			chkPlantDoc.Enabled = false;
			chkRecValues.Enabled = false;
			btnRestore.Enabled = false;
			grpRecValues.Enabled = false;
		}

		/// <summary>
		/// Escapes the RTF control characters in plain text; null yields an empty string.
		/// </summary>
		private static string EscapeRtf(string text)
		{
			if (text == null)
			{
				return string.Empty;
			}
			return MessageBuilder.Escape(text);
		}

		/// <summary>
		/// Reads the target and date range, confirms, then runs the restore and closes the form
		/// only on success.
		/// </summary>
		private void StartRestore()
		{
			// get selected plant
			if (!(cboPlant.SelectedValue is Guid))
			{
				return;
			}

			Guid plantGuid = (Guid)cboPlant.SelectedValue;
			// The dates are read once, so the confirmation text shows the same range that
			// RestorePlant receives.
			DateTime first = ccPeriodFirst.Value;
			DateTime last = ccPeriodLast.Value;

			// prompt for commit
			if (!PromptCommitRestore(plantGuid, first, last))
			{
				return;
			}

			// Subscribed only for the length of one restore. The matching removal in the finally
			// block keeps a failed run from leaving a handler behind, which would double every
			// later progress update.
			m_Restore.Progress += new ProgressEventHandler(backup_Progress);

			try
			{
				Cursor = Cursors.WaitCursor;
				// grpBack holds every input control, so this locks the whole form except the
				// status line.
				grpBack.Enabled = false;

				ShowProgress("Daten werden wiederhergestellt...", 0f);

				// The date range is passed even when operating data is not restored.
				m_Restore.RestorePlant(plantGuid, chkPlantDoc.Checked, chkRecValues.Checked, first, last);

				ClearProgress();

				MellerenApplication.ShowInfo("Die Daten wurden wiederhergestellt!", HelpId.NoHelpAvailiable, this);
				// On failure the form stays open, and the finally block re-enables the controls
				// for another attempt.
				Close();
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Fehler beim Wiederherstellen!", ex, this);
			}
			finally
			{
				Cursor = Cursors.Default;
				grpBack.Enabled = true;

				// A new delegate for the same method and target compares equal, so this removes
				// the handler added above.
				m_Restore.Progress -= new ProgressEventHandler(backup_Progress);
			}
		}

		/// <summary>
		/// Validates the checkbox choice, then builds a confirmation text. It returns true only
		/// when the user answers Yes. Example: an existing plant that matches the backup, with only
		/// the plant document checked, gives an Info box. Checking operating data as well turns it
		/// into a Warning.
		/// </summary>
		private bool PromptCommitRestore(Guid plantGuid, DateTime first, DateTime last)
		{
			StringBuilder warning = new StringBuilder();
			// Stays Info only when the plant document is restored onto its own plant without
			// operating data. A new plant, a different source plant or any operating data raises
			// it to Warning.
			MessageType msgType = MessageType.Info;

			// At least one of plant document or operating data must be chosen.
			if (!chkRecValues.Checked && !chkPlantDoc.Checked)
			{
				MellerenApplication.ShowWarning("Ungültige Auswahl für Wiederherstellen!\r\n" +
					"Es muss zumindest eine der beiden Optionen 'Anlagendokument' bzw. 'Betriebsdaten' für die Wiederherstellung ausgewählt werden.",
					HelpId.NoHelpAvailiable, this);
				return false;
			}

			// A new plant cannot be created from operating data alone. The combo handler already
			// forces the box on, and this repeats the rule at restore time.
			if (plantGuid == Guid.Empty && !chkPlantDoc.Checked)
			{
				MellerenApplication.ShowWarning("Ungültige Auswahl für Wiederherstellen!\r\n" +
					"Die Option 'Anlagendokument' muss ausgewählt werden wenn ein neues Anlagendokument angelegt werden soll.",
					HelpId.NoHelpAvailiable, this);
				return false;
			}

			// Every message starts with this question line. Sentences are then appended for plant
			// document and operating data.
			warning.AppendLine("Alagensicherung wiederherstellen?");

			if (chkPlantDoc.Checked)
			{
				if (plantGuid == Guid.Empty)
				{
					msgType = MessageType.Warning;
					warning.Append("Es wird ein neues Anlagendokument in der Datenbank erstellt. ");
				}
				else
				{
					if (plantGuid != m_Restore.BackupInfo.PlantGuid)
					{
						msgType = MessageType.Warning;
						warning.Append("Die Datensicherung stammt NICHT von der ausgewählten Anlage! ");
					}

					warning.Append("Das ausgewählte Anlagendokument wird überschrieben! ");
				}
			}

			if (chkRecValues.Checked)
			{
				msgType = MessageType.Warning;
				warning.AppendFormat("Die Betriebsdaten aus dem Zeitraum {0} - {1} werden wiederhergestellt.\r\n" +
									"Alle eventuell vorhandenen Betriebsdaten in diesem Zeitraum werden überschrieben. "
									+ "Falls Parameter gelöscht wurden können die Betriebsdaten nicht wiederhergestellt werden!",
									first.ToShortDateString(), last.ToShortDateString());
			}
			else
			{
				warning.Append("Es werden KEINE Betriebsdaten wiederhergestellt.");
			}

			// A blank line separates the details from the final question.
			warning.AppendLine().AppendLine();
			warning.Append("Möchten Sie den Vorgang fortsetzen?");

			DialogResult ret = MellerenApplication.ShowMessageBox(msgType, warning.ToString(), HelpId.NoHelpAvailiable,
				MessageBoxButtons.YesNo, false, new System.Drawing.Size(374, 240), this);

			// Only Yes proceeds. No or closing the box returns false.
			return ret == DialogResult.Yes;
		}

		/// <summary>
		/// Raised by m_Restore during RestorePlant while StartRestore has it subscribed.
		/// </summary>
		private void backup_Progress(object sender, ProgressEventArgs args)
		{
			ShowProgress(args.Message, args.Progress);
		}

		/// <summary>
		/// Updates the status line and bar synchronously; 0 means idle.
		/// </summary>
		private void ShowProgress(string msg, float progress)
		{
			statusLabel.Text = msg;
			// progress is a fraction, so 0.42 shows as 42, and anything above 1 is capped at 100.
			progressBar.Value = (int)Math.Min(progress * 100, 100);

			// Zero hides the bar and lets the label use the full width. Otherwise the label starts
			// right of the bar; with the designer layout that is 5 * 2 + 93 = 103.
			if (progress == 0f)
			{
				progressBar.Visible = false;
				// With the designer client width of 476 and bar left of 5, the label spans 476 - 2
				// * 5 = 466.
				statusLabel.Left = progressBar.Left;
				statusLabel.Width = ClientSize.Width - 2 * statusLabel.Left;
			}
			else
			{
				progressBar.Visible = true;
				statusLabel.Left = progressBar.Left * 2 + progressBar.Width;
				// With the bar shown, the width is 476 - 103 - 5 = 368, leaving the same 5 margin
				// on the right.
				statusLabel.Width = ClientSize.Width - statusLabel.Left - progressBar.Left;
			}

			// Forces an immediate repaint, since the UI thread is busy inside RestorePlant.
			progressBar.Refresh();
			statusLabel.Refresh();

			// RestorePlant runs on the UI thread, so this pumps messages to let the status and bar
			// repaint during it. grpBack is disabled first so those messages cannot start a second
			// restore or change the selection.
			Application.DoEvents();
		}

		private void ClearProgress()
		{
			// Empties the status text and hides the bar.
			ShowProgress(string.Empty, 0f);
		}

		private void txtBackupFile_ButtonClick(object sender, EventArgs e)
		{
			SelectBackupFile();
		}

		private void btnRestore_Click(object sender, EventArgs e)
		{
			StartRestore();
		}

		/// <summary>
		/// Also fires when PopulatePlantCombo or SelectBackupFile sets the selection in code.
		/// </summary>
		private void cboPlant_SelectedValueChanged(object sender, EventArgs e)
		{
			if (cboPlant.SelectedValue is Guid && (Guid)cboPlant.SelectedValue == Guid.Empty)
			{
				// A new plant needs the plant document, so the box is forced on and locked.
				chkPlantDoc.Checked = true;
				chkPlantDoc.Enabled = false;
			}
			else
			{
				// Unlocks the box but leaves its checked state as it was.
				chkPlantDoc.Enabled = true;
			}
		}

		private void chkRecValues_CheckedChanged(object sender, EventArgs e)
		{
			// After a failed load chkRecValues is disabled, so the date range stays disabled even
			// if the box is checked.
			grpRecValues.Enabled = chkRecValues.Checked && chkRecValues.Enabled;
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Disposes the designer container along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		private Janus.Windows.GridEX.EditControls.EditBox txtBackupFile;
		private System.Windows.Forms.Label lblBackupFile;
		private System.Windows.Forms.Label lblPLant;
		private Janus.Windows.EditControls.UIComboBox cboPlant;
		private Janus.Windows.EditControls.UICheckBox chkRecValues;
		private Janus.Windows.EditControls.UIGroupBox grpRecValues;
		private System.Windows.Forms.Label lblPriodFirst;
		private Janus.Windows.CalendarCombo.CalendarCombo ccPeriodLast;
		private Janus.Windows.CalendarCombo.CalendarCombo ccPeriodFirst;
		private System.Windows.Forms.Label lblPeriodLast;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// statusLabel and progressBar sit on the form itself, outside grpBack, so they stay active
		/// while StartRestore disables grpBack.
		/// </summary>
		private System.Windows.Forms.Label statusLabel;
		private Janus.Windows.EditControls.UIProgressBar progressBar;
		private Janus.Windows.EditControls.UIButton btnRestore;
		private System.Windows.Forms.OpenFileDialog ofDialog;
		private System.Windows.Forms.RichTextBox rtfBackupInfo;
		private Janus.Windows.EditControls.UICheckBox chkPlantDoc;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Container for every input control. StartRestore disables it to block input during a
		/// restore.
		/// </summary>
		private Janus.Windows.EditControls.UIGroupBox grpBack;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtBackupFile = new Janus.Windows.GridEX.EditControls.EditBox();
			this.lblBackupFile = new System.Windows.Forms.Label();
			this.lblPLant = new System.Windows.Forms.Label();
			this.cboPlant = new Janus.Windows.EditControls.UIComboBox();
			this.chkRecValues = new Janus.Windows.EditControls.UICheckBox();
			this.grpRecValues = new Janus.Windows.EditControls.UIGroupBox();
			this.ccPeriodLast = new Janus.Windows.CalendarCombo.CalendarCombo();
			this.lblPeriodLast = new System.Windows.Forms.Label();
			this.lblPriodFirst = new System.Windows.Forms.Label();
			this.ccPeriodFirst = new Janus.Windows.CalendarCombo.CalendarCombo();
			this.chkPlantDoc = new Janus.Windows.EditControls.UICheckBox();
			this.statusLabel = new System.Windows.Forms.Label();
			this.progressBar = new Janus.Windows.EditControls.UIProgressBar();
			this.btnRestore = new Janus.Windows.EditControls.UIButton();
			this.ofDialog = new System.Windows.Forms.OpenFileDialog();
			this.rtfBackupInfo = new System.Windows.Forms.RichTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.grpBack = new Janus.Windows.EditControls.UIGroupBox();

			((System.ComponentModel.ISupportInitialize)(this.grpRecValues)).BeginInit();
			this.grpRecValues.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpBack)).BeginInit();
			this.grpBack.SuspendLayout();

			this.SuspendLayout();

			// 
			// txtBackupFile
			// 
			this.txtBackupFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtBackupFile.ButtonStyle = Janus.Windows.GridEX.EditControls.EditButtonStyle.EllipsisButton;
			this.txtBackupFile.Location = new System.Drawing.Point(16, 23);
			this.txtBackupFile.Name = "txtBackupFile";
			this.txtBackupFile.ReadOnly = true;
			this.txtBackupFile.Size = new System.Drawing.Size(454, 20);
			this.txtBackupFile.TabIndex = 1;
			this.txtBackupFile.ButtonClick += new System.EventHandler(this.txtBackupFile_ButtonClick);
            // 
            // lblBackupFile
            // 
            this.lblBackupFile.AutoSize = true;
			this.lblBackupFile.BackColor = System.Drawing.Color.Transparent;
			this.lblBackupFile.Location = new System.Drawing.Point(2, 8);
			this.lblBackupFile.Name = "lblBackupFile";
			this.lblBackupFile.Size = new System.Drawing.Size(166, 13);
			this.lblBackupFile.TabIndex = 0;
			this.lblBackupFile.Text = "1) Quelle (Backupdatei) angeben:";
			// 
			// lblPLant
			// 
			this.lblPLant.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.lblPLant.AutoSize = true;
			this.lblPLant.BackColor = System.Drawing.Color.Transparent;
			this.lblPLant.Location = new System.Drawing.Point(2, 188);
			this.lblPLant.Name = "lblPLant";
			this.lblPLant.Size = new System.Drawing.Size(202, 13);
			this.lblPLant.TabIndex = 3;
			this.lblPLant.Text = "2) Ziel (Anlage in Datenbank) auswählen:";
			// 
			// cboPlant
			// 
			this.cboPlant.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.cboPlant.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.cboPlant.Location = new System.Drawing.Point(16, 204);
			this.cboPlant.Name = "cboPlant";
			this.cboPlant.Size = new System.Drawing.Size(454, 20);
			this.cboPlant.TabIndex = 4;
			this.cboPlant.SelectedValueChanged += new System.EventHandler(this.cboPlant_SelectedValueChanged);
			// 
			// chkRecValues
			// 
			this.chkRecValues.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkRecValues.Location = new System.Drawing.Point(18, 277);
			this.chkRecValues.Name = "chkRecValues";
			this.chkRecValues.Size = new System.Drawing.Size(101, 23);
			this.chkRecValues.TabIndex = 7;
			this.chkRecValues.Text = "Die Betriebsdaten";
			this.chkRecValues.CheckedChanged += new System.EventHandler(this.chkRecValues_CheckedChanged);
			// 
			// grpRecValues
			// 
			this.grpRecValues.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.grpRecValues.BackColor = System.Drawing.Color.Transparent;
			this.grpRecValues.Controls.Add(this.ccPeriodLast);
			this.grpRecValues.Controls.Add(this.lblPeriodLast);
			this.grpRecValues.Controls.Add(this.lblPriodFirst);
			this.grpRecValues.Controls.Add(this.ccPeriodFirst);
			this.grpRecValues.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.grpRecValues.Location = new System.Drawing.Point(117, 274);
			this.grpRecValues.Name = "grpRecValues";
			this.grpRecValues.Size = new System.Drawing.Size(267, 31);
			this.grpRecValues.TabIndex = 8;
            // 
            // ccPeriodLast
            // 
            this.ccPeriodLast.Location = new System.Drawing.Point(147, 5);
			this.ccPeriodLast.Name = "ccPeriodLast";
			this.ccPeriodLast.Size = new System.Drawing.Size(95, 20);
			this.ccPeriodLast.TabIndex = 3;
			// 
			// lblPeriodLast
			// 
			this.lblPeriodLast.AutoSize = true;
			this.lblPeriodLast.BackColor = System.Drawing.Color.Transparent;
			this.lblPeriodLast.Location = new System.Drawing.Point(124, 9);
			this.lblPeriodLast.Name = "lblPeriodLast";
			this.lblPeriodLast.Size = new System.Drawing.Size(23, 13);
			this.lblPeriodLast.TabIndex = 2;
			this.lblPeriodLast.Text = "bis:";
			// 
			// lblPriodFirst
			// 
			this.lblPriodFirst.AutoSize = true;
			this.lblPriodFirst.BackColor = System.Drawing.Color.Transparent;
			this.lblPriodFirst.Location = new System.Drawing.Point(3, 9);
			this.lblPriodFirst.Name = "lblPriodFirst";
			this.lblPriodFirst.Size = new System.Drawing.Size(22, 13);
			this.lblPriodFirst.TabIndex = 0;
			this.lblPriodFirst.Text = "ab:";
			// 
			// ccPeriodFirst
			// 
			this.ccPeriodFirst.Location = new System.Drawing.Point(27, 5);
			this.ccPeriodFirst.Name = "ccPeriodFirst";
			this.ccPeriodFirst.Size = new System.Drawing.Size(95, 20);
			this.ccPeriodFirst.TabIndex = 1;
			// 
			// chkPlantDoc
			// 
			this.chkPlantDoc.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.chkPlantDoc.Location = new System.Drawing.Point(18, 252);
			this.chkPlantDoc.Name = "chkPlantDoc";
			this.chkPlantDoc.Size = new System.Drawing.Size(360, 23);
			this.chkPlantDoc.TabIndex = 6;
			this.chkPlantDoc.Text = "Das Anlagendokument (Anlagenschema, Parameterdefinitionen, ...)";
			// 
			// statusLabel
			// 
			this.statusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.statusLabel.AutoEllipsis = true;
			this.statusLabel.BackColor = System.Drawing.Color.Transparent;
			this.statusLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.statusLabel.ForeColor = System.Drawing.SystemColors.InfoText;
			this.statusLabel.Location = new System.Drawing.Point(103, 358);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(367, 18);
			this.statusLabel.TabIndex = 2;
			this.statusLabel.Text = "Status";
			this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.statusLabel.UseCompatibleTextRendering = true;
			// 
			// progressBar
			// 
			this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.progressBar.Location = new System.Drawing.Point(5, 356);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(93, 22);
			this.progressBar.TabIndex = 1;
			// 
			// btnRestore
			// 
			this.btnRestore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.btnRestore.Location = new System.Drawing.Point(5, 306);
			this.btnRestore.Name = "btnRestore";
			this.btnRestore.Size = new System.Drawing.Size(465, 47);
			this.btnRestore.TabIndex = 9;
			this.btnRestore.Text = "Anlagensicherung wiederherstellen ...";
			this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
			// 
			// ofDialog
			// 
			this.ofDialog.DefaultExt = "xplant";
			this.ofDialog.Filter = "Anlagensicherung|*.xplant";
			this.ofDialog.Title = "Anlagensicherung auswählen";
			// 
			// rtfBackupInfo
			// 
			this.rtfBackupInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.rtfBackupInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtfBackupInfo.Location = new System.Drawing.Point(16, 52);
			this.rtfBackupInfo.Name = "rtfBackupInfo";
			this.rtfBackupInfo.Size = new System.Drawing.Size(454, 125);
			this.rtfBackupInfo.TabIndex = 2;
			this.rtfBackupInfo.Text = "";
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(2, 235);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(185, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "3) Was soll wiederhergestellt werden?";
			// 
			// grpBack
			// 
			this.grpBack.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.grpBack.BackColor = System.Drawing.Color.Transparent;
			this.grpBack.Controls.Add(this.rtfBackupInfo);
			this.grpBack.Controls.Add(this.label1);
			this.grpBack.Controls.Add(this.lblBackupFile);
			this.grpBack.Controls.Add(this.chkPlantDoc);
			this.grpBack.Controls.Add(this.txtBackupFile);
			this.grpBack.Controls.Add(this.chkRecValues);
			this.grpBack.Controls.Add(this.cboPlant);
			this.grpBack.Controls.Add(this.grpRecValues);
			this.grpBack.Controls.Add(this.lblPLant);
			this.grpBack.Controls.Add(this.btnRestore);
			this.grpBack.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.grpBack.Location = new System.Drawing.Point(0, 0);
			this.grpBack.Name = "grpBack";
			this.grpBack.Size = new System.Drawing.Size(474, 355);
			this.grpBack.TabIndex = 0;
            // 
            // RestorePlantForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(476, 384);
			this.Controls.Add(this.grpBack);
			this.Controls.Add(this.statusLabel);
			this.Controls.Add(this.progressBar);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 320);
			this.Name = "RestorePlantForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Anlagensicherung wiederherstellen";
			((System.ComponentModel.ISupportInitialize)(this.grpRecValues)).EndInit();
			this.grpRecValues.ResumeLayout(false);
			this.grpRecValues.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpBack)).EndInit();
			this.grpBack.ResumeLayout(false);
			this.grpBack.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
