/*
 * Undoes the last change in the active view. It is enabled only while a plant schema page is
 * selected and the view's CanUndo returns true.
 */
namespace Melleren.Command
{
  class CmdEditUndo : CmdBase
  {
    public override bool CanExecute(object param)
    {
      if (!(app.Panels.ContentPanel.SelectedDocumentPage is Documents.PlantShemaPage))
        return false;
      Melleren.Documents.IDocumentView docView = this.GetActiveView();
      return docView != null && docView.CanUndo();
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        GetActiveView().Undo();
      }
    }
  }
}
