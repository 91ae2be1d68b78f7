/*
 * Exports one plant from the configured data source into a new database file of type
 * SqlLiteServer, in a folder and under a file name the user chooses. The constructor builds the
 * source path from settings, then fills the plant list. Choosing a plant or a folder rebuilds the
 * proposed file name. The button runs the export on the UI thread, and progress events repaint the
 * status area through Application.DoEvents.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Melleren.Common;

namespace Melleren
{
    public partial class ExportLightDbForm 
        : Form
    {
        private MellerenApplication m_App = MellerenApplication.Current;
        private Facade.PlantSystem m_PlantSystem;

        /// <summary>
        /// Source data source, built from settings once; both the plant list query and the exporter
        /// read from it.
        /// </summary>
        private DataSourcePath m_Path;

        public ExportLightDbForm()
        {
            InitializeComponent();
            FormUtil.SetAppIcon(this);

            m_Path = new DataSourcePath();
            m_Path.SourceType = Melleren.Properties.Settings.Default.DefDataSourceType;
            m_Path.Connection = Melleren.Properties.Settings.Default.ConnectionString;
            m_PlantSystem = new Melleren.Facade.PlantSystem(m_App.Perms);

            InitControls();
        }

        private void InitControls()
        {
            // The directory must be set before the combo is filled, because selecting a plant
            // raises SelectedValueChanged, which builds the file name from this directory.
            txtBackupDir.Text = Melleren.Properties.Settings.Default.GetExportLightDbDirectory();
            
            PopulatePlantCombo();

            ShowProgress(Melleren.Properties.StringResources.Ready, 0.0f);
        }

        private void PopulatePlantCombo()
        {
            cboPlant.Items.Clear();

            try
            {
                foreach (PlantListItem item in m_PlantSystem.GetPlantList(m_Path).Values)
                {
                    // The plant name is the shown text and its Guid is the value that StartBackup
                    // casts back.
                    cboPlant.Items.Add(item.Name, item.PlantGuid);
                }

                // The plant Guid stored in settings is preferred, then the first item; an empty
                // list leaves nothing selected and the file name empty.
                if (cboPlant.Items.Contains(Melleren.Properties.Settings.Default.PlantGuid))
                {
                    cboPlant.SelectedValue = Melleren.Properties.Settings.Default.PlantGuid;
                }
                else if (cboPlant.Items.Count > 0)
                {
                    cboPlant.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException(Melleren.Properties.StringResources.ExQueryPlantDocs, ex);
            }
        }

        private void UpdateBackupFileName()
        {
            txtBackupName.Text = string.Empty;

            if (string.IsNullOrEmpty(cboPlant.Text))
            {
                return;
            }

            string fileName = Melleren.Framework.FileSystem.BuildValidFileName
                (StringUtil.LimitLength(cboPlant.Text, 100, "~~~"));

            // For a plant named Nord this gives "Nord (yyyy-MM-dd)" with today's date, followed by
            // DefaultLightDatabaseExt.
            fileName = string.Format("{0} ({1:yyyy-MM-dd}){2}",
                fileName, DateTime.Now, AlyFiles.DefaultLightDatabaseExt);

            try
            {
                // Uniqueness is checked against the full path in the chosen folder, but only the
                // name part is shown; if the folder text makes these calls throw, the unchecked
                // name is kept.
                fileName = Path.Combine(txtBackupDir.Text, fileName);
                fileName = Melleren.Framework.FileSystem.GetUniqueFileName(fileName);
                fileName = Path.GetFileName(fileName);
            }
            catch
            {
            }

            txtBackupName.Text = fileName;
        }
        
        private void StartBackup()
        {
            // Without a selected plant Guid the click does nothing.
            if (!(cboPlant.SelectedValue is Guid))
            {
                return;
            }

            string backupPath = Path.Combine(txtBackupDir.Text, txtBackupName.Text);
            DataSourcePath dstPath = new DataSourcePath(DataSourceType.SqlLiteServer,
                "Data Source = " + backupPath + "; Max Database Size = 4091");

            dstPath.PlantGuid = m_Path.PlantGuid;
            
            Facade.Le.ExportDatabase exporter = new Melleren.Facade.Le.ExportDatabase(m_Path, dstPath);
            // Subscribed before the export starts and removed in finally, so the form holds no
            // handler after either outcome.
            exporter.Progress += backup_Progress;

            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabling the group blocks a second start while DoEvents in ShowProgress still
                // pumps clicks during the export.
                grpBack.Enabled = false;

                Guid plantGuid = (Guid)cboPlant.SelectedValue;
                ShowProgress("melleRen Light Datenbank wird ertellt...", 0.0f);
                exporter.ExportPlant(plantGuid);

                ClearProgress();

                MellerenApplication.ShowInfo("Die melleRen Light Datenbank wurde erstellt!", HelpId.NoHelpAvailiable, this);

                // The form closes only on success; after a failure it stays open with the controls
                // enabled again.
                Close();
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException("Fehler beim Erstellen der melleRen Light Datenbank!", ex, this);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                grpBack.Enabled = true;
                exporter.Progress -= backup_Progress;
            }
        }

        private void cboPlant_SelectedValueChanged(object sender, EventArgs e)
        {
            UpdateBackupFileName();
        }

        private void txtBackupDir_ButtonClick(object sender, EventArgs e)
        {
            if (Melleren.Framework.FileSystem.IsValidPath(txtBackupDir.Text))
            {
                fbDialog.SelectedPath = txtBackupDir.Text;
            }

            if (fbDialog.ShowDialog(this) == DialogResult.OK)
            {
                txtBackupDir.Text = fbDialog.SelectedPath;

                UpdateBackupFileName();
            }
        }

        private void btnBackup_Click(object sender, EventArgs e)
        {
            try
            {
                // StartBackup catches export errors itself; this catch covers the steps before its
                // try, such as building the paths or the exporter.
                StartBackup();
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException("Fehler beim Erstellen der melleRen Light Datenbank!", ex, this);
            }
        }

        private void backup_Progress(object sender, ProgressEventArgs args)
        {
            ShowProgress(args.Message, args.Progress);
        }

        private void ShowProgress(string msg, float progress)
        {
            statusLabel.Text = msg;
            // Progress is a fraction: 0.37 gives 37, and values above 1 are capped at 100.
            progressBar.Value = (int)Math.Min(progress * 100d, 100d);

            // At zero the bar is hidden and the label spans the width minus 6 on each side;
            // otherwise it starts at 6*2+88 = 100, right of the bar, and ends 6 from the edge.
            if (progress == 0.0f)
            {
                progressBar.Visible = false;
                statusLabel.Left = progressBar.Left;
                statusLabel.Width = this.ClientSize.Width - 2 * statusLabel.Left;
            }
            else
            {
                progressBar.Visible = true;
                statusLabel.Left = progressBar.Left * 2 + progressBar.Width;
                statusLabel.Width = this.ClientSize.Width - statusLabel.Left - progressBar.Left;
            }

            progressBar.Refresh();
            statusLabel.Refresh();
            // The export runs on the UI thread, so without this the label and bar would not
            // repaint until it ends.
            Application.DoEvents();
        }

        private void ClearProgress()
        {
            ShowProgress(string.Empty, 0.0f);
        }
    }
}
