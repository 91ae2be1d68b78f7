/*
 * Opens a database document once logged on, but only if CheckDbConnection(false) also returns
 * true. Otherwise it does nothing.
 */
namespace Melleren.Command
{
  class CmdFileOpenDbDoc : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return app.Perms.IsLoggedOn;
    }
    public override void Execute(object param)
    {
      if (this.CanExecute(param) && MellerenApplication.Current.CheckDbConnection(false))
      {
        app.Documents.OpenDbDocument();
      }
    }
  }
}
