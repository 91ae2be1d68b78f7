/*
 * Logs off and clears the stored credentials, but only after CloseAllDocuments returns true.
 * Otherwise the session stays logged on.
 */
namespace Melleren.Command
{
  class CmdFileLogoff : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return app.Perms.IsLoggedOn;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        if (app.Documents.CloseAllDocuments())
        {
          // Verbindung trennen
          app.Perms.Logoff();
          Melleren.Properties.Settings.Default.ClearCredentials();
        }
      }
    }
  }
}
