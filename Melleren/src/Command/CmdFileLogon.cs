/*
 * Shows the logon dialog while no one is logged on. If the application has expired, the license
 * dialog is shown instead.
 */
namespace Melleren.Command
{
  class CmdFileLogon : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return !app.Perms.IsLoggedOn;
    }
    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        if (this.app.Perms.IsAppExpired())
        {
          // Die Lizenz ist abgelaufen bzw. noch nicht aktiviert.
          using (InstallLicenseForm f = new InstallLicenseForm())
          {
            f.ShowDialog();
          }
          // The command ends after the license dialog, so logging on requires running the command
          // again.
          return;
        }

        using (LogonForm f = new LogonForm())
        {
          f.ShowDialog();
        }
      }
    }
  }
}
