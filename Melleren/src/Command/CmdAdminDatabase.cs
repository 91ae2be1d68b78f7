/*
 * Opens the database administration dialog, owned by the main form, for users holding any one of
 * the database, backup or restore admin permissions.
 */
namespace Melleren.Command
{
    class CmdAdminDatabase : CmdBase
    {
        #region Override of CmdBase

        public override bool CanExecute(object param)
        {
            return app.Perms.AdminDatabase || app.Perms.AdminDbBackup || app.Perms.AdminDbRestore;
        }

        public override void Execute(object param)
        {
            // Execute repeats the permission check, so direct calls are restricted as well.
            if (CanExecute(param))
            {
                using (AdminDatabaseForm adminDb = new AdminDatabaseForm())
                {
                    adminDb.ShowDialog(app.MainForm);
                }
            }
        }

        #endregion
    }
}
