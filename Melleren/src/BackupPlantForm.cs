/*
 * Lets the user pick a plant of the configured data source, a target file and remarks, then hands
 * them to PlantBackup. The constructor builds the data source path from the default settings and
 * fills the combo. Each selection change proposes a new file name. The backup button runs
 * StartBackup synchronously on the UI thread, and PlantBackup's progress events update the status
 * line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.Facade;
using Melleren.Framework;

namespace Melleren
{
	/// <summary>
	/// Counterpart of RestorePlantForm: writes one plant of the database (plant document, report
	/// data and operating data) with remarks into a plant backup file (PlantBackup).
	/// </summary>
	internal class BackupPlantForm : Form
	{
		private MellerenApplication m_App = MellerenApplication.Current;
		private PlantSystem m_PlantSystem;
		private DataSourcePath m_Path;

		private Label lblPlant;
		private UIComboBox cboPlant;
		private Label lblBackupFile;
		private EditBox txtBackupFile;
		private Label lblRemarks;
		private TextBox txtRemarks;
		private UIGroupBox grpBack;
		private Label statusLabel;
		private UIProgressBar progressBar;
		private UIButton btnBackup;
		private UIButton btnClose;
		private SaveFileDialog sfDialog;

		public BackupPlantForm()
		{
			InitializeComponent();
			FormUtil.SetAppIcon(this);

			// The plant list and the backup both use this path, built from the default settings.
			m_Path = new DataSourcePath();
			m_Path.SourceType = Properties.Settings.Default.DefDataSourceType;
			m_Path.Connection = Properties.Settings.Default.ConnectionString;
			m_PlantSystem = new PlantSystem(m_App.Perms);

			// DefaultExt takes the extension without its leading dot, while the filter pattern
			// keeps it.
			sfDialog.DefaultExt = AlyFiles.DefaultPlantBackupExtension.Trim('.');
			sfDialog.Filter = String.Format("Anlagensicherung|*{0}", AlyFiles.DefaultPlantBackupExtension);
			PopulatePlantCombo();
			ShowProgress(Properties.StringResources.Ready, 0f);
		}

		private void PopulatePlantCombo()
		{
			cboPlant.Items.Clear();
			try
			{
				Dictionary<Guid, PlantListItem> plantList = m_PlantSystem.GetPlantList(m_Path);
				foreach (PlantListItem item in plantList.Values)
				{
					// Each item shows the plant name and carries its Guid as value, which
					// StartBackup reads back.
					cboPlant.Items.Add(item.Name, item.PlantGuid);
				}
				// The plant last worked on is offered first.
				if (cboPlant.Items.Contains(Properties.Settings.Default.PlantGuid))
					cboPlant.SelectedValue = Properties.Settings.Default.PlantGuid;
				else if (cboPlant.Items.Count > 0)
					cboPlant.SelectedIndex = 0;
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException(Properties.StringResources.ExQueryPlantDocs, ex);
			}
			// Also runs after a failed query: with no selected plant it empties the file name and
			// disables the backup button.
			UpdateBackupFileName();
		}

		/// <summary>
		/// Proposes "plant name-yyyy-MM-dd" in the backup folder, unique there.
		/// </summary>
		private void UpdateBackupFileName()
		{
			UIComboBoxItem item = cboPlant.SelectedItem;
			if (item == null)
			{
				txtBackupFile.Text = string.Empty;
				btnBackup.Enabled = false;
				return;
			}
			// A valid path already entered keeps its folder, so switching plants changes only the
			// file name; otherwise the backup folder from the settings is used.
			string folder = txtBackupFile.Text.Length > 0 && FileSystem.IsValidPath(txtBackupFile.Text)
				? Path.GetDirectoryName(txtBackupFile.Text)
				: Properties.Settings.Default.GetBackupDirectory();
			// The whole name, extension included, passes through BuildValidFileName before the
			// folder is joined.
			string name = FileSystem.BuildValidFileName(String.Format("{0}-{1:yyyy-MM-dd}{2}", item.Text, DateTime.Now, AlyFiles.DefaultPlantBackupExtension));
			txtBackupFile.Text = FileSystem.GetUniqueFileName(Path.Combine(folder, name));
			btnBackup.Enabled = true;
		}

		private void SelectBackupFile()
		{
			string file = txtBackupFile.Text.Trim();
			if (FileSystem.IsValidPath(file))
			{
				sfDialog.InitialDirectory = Path.GetDirectoryName(file);
				sfDialog.FileName = Path.GetFileName(file);
			}
			else
			{
				sfDialog.InitialDirectory = Properties.Settings.Default.GetBackupDirectory();
			}
			if (sfDialog.ShowDialog(this) == DialogResult.OK)
				txtBackupFile.Text = sfDialog.FileName;
		}

		private void StartBackup()
		{
			// Returns silently when no plant is selected, since SelectedValue is then not a Guid.
			if (!(cboPlant.SelectedValue is Guid))
				return;
			Guid plantGuid = (Guid)cboPlant.SelectedValue;
			string fileName = txtBackupFile.Text.Trim();
			// The target folder must already exist; the file itself need not.
			if (!FileSystem.IsValidPath(fileName) || !Directory.Exists(Path.GetDirectoryName(fileName)))
			{
				MellerenApplication.ShowWarning("Ungültiger Dateiname für die Anlagensicherung!", HelpId.NoHelpAvailiable, this);
				return;
			}
			// An existing file is overwritten only after a Yes; any other answer cancels the
			// backup.
			if (File.Exists(fileName) && MellerenApplication.ShowYesNoQuestion(
				String.Format("Die Datei '{0}' existiert bereits. Soll sie überschrieben werden?", fileName),
				MessageType.Warning, HelpId.NoHelpAvailiable, this) != DialogResult.Yes)
			{
				return;
			}

			PlantBackup backup = new PlantBackup(m_Path, Application.ProductName, Application.ProductVersion, Environment.MachineName);
			backup.Progress += new ProgressEventHandler(backup_Progress);
			try
			{
				Cursor = Cursors.WaitCursor;
				// Disabling the group blocks a second start or a plant change while DoEvents in
				// ShowProgress keeps pumping messages.
				grpBack.Enabled = false;
				ShowProgress("Die Anlage wird gesichert...", 0f);

				backup.BackupPlant(plantGuid, fileName, txtRemarks.Text);

				ClearProgress();
				// The chosen folder is stored as DbBackupPath only after a successful backup.
				Properties.Settings.Default.DbBackupPath = Path.GetDirectoryName(fileName);
				MellerenApplication.ShowInfo("Die Anlagensicherung wurde erstellt!", HelpId.NoHelpAvailiable, this);
				Close();
			}
			catch (Exception ex)
			{
				ClearProgress();
				MellerenApplication.ShowException("Fehler beim Sichern der Anlage!", ex, this);
			}
			finally
			{
				Cursor = Cursors.Default;
				grpBack.Enabled = true;
				// Unsubscribed in finally, so the handler is removed after success or failure
				// alike.
				backup.Progress -= new ProgressEventHandler(backup_Progress);
			}
		}

		private void backup_Progress(object sender, ProgressEventArgs args)
		{
			ShowProgress(args.Message, args.Progress);
		}

		/// <summary>
		/// Same status line as RestorePlantForm: progress is a fraction, 0 hides the bar.
		/// </summary>
		private void ShowProgress(string msg, float progress)
		{
			statusLabel.Text = msg;
			// Turns the fraction into a percent clamped to 0..100: 0.457 gives 45, 1.3 gives 100.
			progressBar.Value = (int)Math.Max(0, Math.Min(progress * 100, 100));
			progressBar.Visible = progress != 0f;
			progressBar.Refresh();
			statusLabel.Refresh();
			// The backup runs on the UI thread; grpBack is disabled meanwhile.
			Application.DoEvents();
		}

		private void ClearProgress()
		{
			ShowProgress(string.Empty, 0f);
		}

		/// <summary>
		/// The three numbered steps and both buttons sit in grpBack above the progress bar and
		/// status label. Anonymous handlers wire the combo, the ellipsis button and the backup
		/// button. btnClose closes the form through its Cancel result.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblPlant = new Label();
			this.cboPlant = new UIComboBox();
			this.lblBackupFile = new Label();
			this.txtBackupFile = new EditBox();
			this.lblRemarks = new Label();
			this.txtRemarks = new TextBox();
			this.grpBack = new UIGroupBox();
			this.statusLabel = new Label();
			this.progressBar = new UIProgressBar();
			this.btnBackup = new UIButton();
			this.btnClose = new UIButton();
			this.sfDialog = new SaveFileDialog();
			this.grpBack.SuspendLayout();
			this.SuspendLayout();

			this.lblPlant.AutoSize = true;
			this.lblPlant.Location = new Point(2, 8);
			this.lblPlant.Text = "1) Anlage auswählen:";

			this.cboPlant.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.cboPlant.ComboStyle = ComboStyle.DropDownList;
			this.cboPlant.Location = new Point(16, 24);
			this.cboPlant.Size = new Size(454, 20);
			this.cboPlant.Name = "cboPlant";
			this.cboPlant.SelectedValueChanged += delegate { UpdateBackupFileName(); };

			this.lblBackupFile.AutoSize = true;
			this.lblBackupFile.Location = new Point(2, 54);
			this.lblBackupFile.Text = "2) Ziel (Sicherungsdatei) angeben:";

			this.txtBackupFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtBackupFile.ButtonStyle = EditButtonStyle.EllipsisButton;
			this.txtBackupFile.Location = new Point(16, 70);
			this.txtBackupFile.Size = new Size(454, 20);
			this.txtBackupFile.Name = "txtBackupFile";
			this.txtBackupFile.ButtonClick += delegate { SelectBackupFile(); };

			this.lblRemarks.AutoSize = true;
			this.lblRemarks.Location = new Point(2, 100);
			this.lblRemarks.Text = "3) Bemerkungen:";

			this.txtRemarks.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.txtRemarks.Location = new Point(16, 116);
			this.txtRemarks.Multiline = true;
			this.txtRemarks.ScrollBars = ScrollBars.Vertical;
			this.txtRemarks.Size = new Size(454, 110);
			this.txtRemarks.Name = "txtRemarks";

			this.btnBackup.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnBackup.Location = new Point(314, 236);
			this.btnBackup.Size = new Size(75, 23);
			this.btnBackup.Text = "Sichern";
			this.btnBackup.Click += delegate { StartBackup(); };

			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(395, 236);
			this.btnClose.Size = new Size(75, 23);
			this.btnClose.Text = "Schließen";

			this.grpBack.Controls.Add(this.lblPlant);
			this.grpBack.Controls.Add(this.cboPlant);
			this.grpBack.Controls.Add(this.lblBackupFile);
			this.grpBack.Controls.Add(this.txtBackupFile);
			this.grpBack.Controls.Add(this.lblRemarks);
			this.grpBack.Controls.Add(this.txtRemarks);
			this.grpBack.Controls.Add(this.btnBackup);
			this.grpBack.Controls.Add(this.btnClose);
			this.grpBack.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.grpBack.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.grpBack.Location = new Point(5, 5);
			this.grpBack.Size = new Size(476, 266);

			this.progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.progressBar.Location = new Point(5, 280);
			this.progressBar.Size = new Size(93, 18);

			this.statusLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.statusLabel.AutoEllipsis = true;
			this.statusLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.statusLabel.Location = new Point(103, 280);
			this.statusLabel.Size = new Size(378, 18);

			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(486, 304);
			this.Controls.Add(this.grpBack);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.statusLabel);
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Anlage sichern";
			this.Name = "BackupPlantForm";
			this.grpBack.ResumeLayout(false);
			this.grpBack.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
