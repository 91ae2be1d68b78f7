/*
 * Opens the user administration dialog, owned by the main form, only for users with the AdminUsers
 * permission.
 */
namespace Melleren.Command
{
    class CmdAdminUser : CmdBase
    {
        #region Override of CmdBase

        public override bool CanExecute(object param)
        {
            return app.Perms.AdminUsers;
        }

        public override void Execute(object param)
        {
            // Execute repeats the permission check before it creates the form.
            if (CanExecute(param))
            {
                using (AdminUserForm adminUser = new AdminUserForm())
                {
                    adminUser.ShowDialog(app.MainForm);
                }
            }
        }

        #endregion
    }
}
