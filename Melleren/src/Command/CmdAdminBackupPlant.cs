/*
 * Opens the plant backup dialog for users with database or backup admin rights, but only after the
 * user agrees to close the open documents.
 */
namespace Melleren.Command
{
    class CmdAdminBackupPlant : CmdBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            return app.Perms.AdminDatabase || app.Perms.AdminDbBackup;
        }

        public override void Execute(object param)
        {
            // PromptCloseDocuments is asked only when the permission check passes; declining it
            // cancels the backup.
            if (CanExecute(param) && PromptCloseDocuments())
            {
                using (BackupPlantForm backupPlantForm = new BackupPlantForm())
                {
                    backupPlantForm.ShowDialog(app.MainForm);
                }
            }
        }

        #endregion


    }
}
