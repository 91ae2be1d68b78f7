/*
 * Prints the active document view when one exists and reports CanPrint. Unlike the edit commands,
 * it works on any page type.
 */
namespace Melleren.Command
{
  class CmdFilePrint : CmdBase
  {
    public override bool CanExecute(object param)
    {
      Melleren.Documents.IDocumentView docView = this.GetActiveView();

      return docView != null && docView.CanPrint();
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        GetActiveView().Print();
      }
    }
  }
}
