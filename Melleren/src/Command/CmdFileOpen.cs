/*
 * Opens a document file for AdminPlantDocs users. IsVisible always returns false, so the command
 * stays hidden even when enabled.
 */
namespace Melleren.Command
{
  class CmdFileOpen : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return app.Perms.AdminPlantDocs;
    }
    public override bool IsVisible()
    {
      return false;
    }
    public override void Execute(object param)
    {
      if (this.CanExecute(param))
        app.Documents.OpenDocumentFile();
    }
  }
}
