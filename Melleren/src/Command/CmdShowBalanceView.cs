/*
 * Calls ShowBalanceView(true) on the active document when it is a UiPlantDocument. Otherwise
 * Execute returns without effect.
 */
namespace Melleren.Command
{
  class CmdShowBalanceView : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return (app.Documents.ActiveDocument is Melleren.Documents.UiPlantDocument);
    }

    public override void Execute(object param)
    {
      if (CanExecute(param))
      {
        ((Melleren.Documents.UiPlantDocument)app.Documents.ActiveDocument).ShowBalanceView(true);
      }
      return;
    }
  }
}
