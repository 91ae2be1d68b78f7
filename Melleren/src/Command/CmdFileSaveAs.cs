/*
 * Calls SaveDocumentAs for the active document. This requires AdminPlantDocs permission and
 * CanSaveAs, while visibility depends on the permission alone.
 */
namespace Melleren.Command
{
  class CmdFileSaveAs : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return app.Perms.AdminPlantDocs && app.Documents.ActiveDocument != null && app.Documents.ActiveDocument.CanSaveAs;
    }
    public override bool IsVisible()
    {
      return app.Perms.AdminPlantDocs;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        app.Documents.SaveDocumentAs(app.Documents.ActiveDocument);
      }
    }
  }
}
