/*
 * Closes the active document by its Key. It is disabled while no document is active, so Execute
 * never reads Key from null.
 */
namespace Melleren.Command
{
  class CmdFileClose : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return app.Documents.ActiveDocument != null;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        app.Documents.CloseDocument(app.Documents.ActiveDocument.Key);
      }
    }
  }
}
