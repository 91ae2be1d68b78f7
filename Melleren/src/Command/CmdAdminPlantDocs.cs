/*
 * Opens the plant document administration dialog, owned by the main form, for users with the
 * AdminPlantDocs permission.
 */
namespace Melleren.Command
{
    class CmdAdminPlantDocs : CmdBase
    {
        #region Override of CmdBase

        public override bool CanExecute(object param)
        {
            return app.Perms.AdminPlantDocs;
        }

        public override void Execute(object param)
        {
            // The permission is checked again here, so a direct call without it does nothing.
            if (CanExecute(param))
            {
                using(AdminPlantDocsForm plantDocsForm = new AdminPlantDocsForm())
                {
                    plantDocsForm.ShowDialog(app.MainForm);
                }
            }
        }

        #endregion
    }
}
