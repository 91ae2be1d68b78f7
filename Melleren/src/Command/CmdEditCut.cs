/*
 * Cuts from the active view, but only when a plant schema page is selected and the view's CanCut
 * returns true. Other page types leave the command disabled.
 */
namespace Melleren.Command
{
  class CmdEditCut : CmdBase
  {
    public override bool CanExecute(object param)
    {
      if (!(app.Panels.ContentPanel.SelectedDocumentPage is Documents.PlantShemaPage))
        return false;
      Melleren.Documents.IDocumentView docView = this.GetActiveView();
      return docView != null && docView.CanCut();
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        GetActiveView().Cut();
      }
    }
  }
}
