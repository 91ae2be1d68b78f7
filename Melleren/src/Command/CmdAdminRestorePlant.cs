/*
 * Opens the plant restore dialog for users with database or restore admin rights, once they agree
 * to close the open documents.
 */
namespace Melleren.Command
{
    class CmdAdminRestorePlant : CmdBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            return app.Perms.AdminDatabase || app.Perms.AdminDbRestore;
        }

        public override void Execute(object param)
        {
            // Declining the close prompt leaves everything unchanged and shows no dialog.
            if (CanExecute(param) && PromptCloseDocuments())
            {
                using (var restorePlantForm = new RestorePlantForm())
                {
                    restorePlantForm.ShowDialog(app.MainForm);
                }
            }
        }

        #endregion
    }
}
