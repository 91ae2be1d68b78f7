/*
 * Deletes the selection on the selected plant schema page, for users with EditSchema permission.
 */
namespace Melleren.Command
{
  class CmdDiagramDelete : CmdBase
  {
    public override bool CanExecute(object param)
    {
      if (!app.Perms.EditSchema)
        return false;
      if (!(app.Panels.ContentPanel.SelectedDocumentPage is Documents.PlantShemaPage))
        return false;
      // Enabled only when DeleteSelection called with true returns a count above zero.
      return (((Documents.PlantShemaPage)app.Panels.ContentPanel.SelectedDocumentPage).PlantSchema.DeleteSelection(true) > 0);
    }

    public override bool IsVisible()
    {
      return app.Perms.EditSchema;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        // A boolean true param goes through QueryDeleteSelection. Any other param, including null,
        // calls DeleteSelection(false) directly.
        bool queryFirst = (param is bool) ? ((bool)param) : false;
        Melleren.Documents.PlantShemaPage page = (Documents.PlantShemaPage)app.Panels.ContentPanel.SelectedDocumentPage;
        if (queryFirst)
          page.PlantSchema.QueryDeleteSelection();
        else
          page.PlantSchema.DeleteSelection(false);
      }
    }
  }
}
