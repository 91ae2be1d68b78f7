/*
 * Calls UpdateDiagram on the selected page's plant schema, enabled only while that page is a
 * PlantShemaPage.
 */
namespace Melleren.Command
{
  class CmdDiagramUpdate : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return (app.Panels.ContentPanel.SelectedDocumentPage is Documents.PlantShemaPage);
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        ((Documents.PlantShemaPage)app.Panels.ContentPanel.SelectedDocumentPage).PlantSchema.UpdateDiagram();
      }
    }
  }
}
