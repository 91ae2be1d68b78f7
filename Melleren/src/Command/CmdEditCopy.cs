/*
 * Copies from the active document view. It is enabled only on a plant schema page whose view
 * reports CanCopy, and Execute repeats that check before calling Copy.
 */
namespace Melleren.Command
{
  class CmdEditCopy : CmdBase
  {
    public override bool CanExecute(object param)
    {
      if (!(app.Panels.ContentPanel.SelectedDocumentPage is Documents.PlantShemaPage))
        return false;
      Melleren.Documents.IDocumentView docView = this.GetActiveView();

      return docView != null && docView.CanCopy();
    }
    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        GetActiveView().Copy();
      }
    }
  }
}
