/*
 * Shows the info dialog. If the user asked for a license installation there, the license dialog
 * opens next.
 */
using Melleren.Framework;

namespace Melleren.Command
{
  class CmdHelpInfo : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return true;
    }

    public override void Execute(object param)
    {
      if (CanExecute(param))
      {
        bool jumpToInstallLicense = false;
        using (InfoForm f = new InfoForm())
        {
          f.ShowDialog();
          // The flag is read before the info form is disposed, and the license dialog opens only
          // after the info dialog has closed.
          jumpToInstallLicense = f.InstallLicenseAfterClosing;
        }
        if (jumpToInstallLicense)
        {
          using (InstallLicenseForm f = new InstallLicenseForm())
          {
            f.ShowDialog();
          }
        }
      }
    }
  }



}
