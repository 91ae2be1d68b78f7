/*
 * Calls ShowFiguresView(true) on the active document, and only when that document is a
 * UiPlantDocument.
 */
namespace Melleren.Command
{
  class CmdShowFiguresView : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return (app.Documents.ActiveDocument is Melleren.Documents.UiPlantDocument);
    }

    public override void Execute(object param)
    {
      if (CanExecute(param))
      {
        ((Melleren.Documents.UiPlantDocument)app.Documents.ActiveDocument).ShowFiguresView(true);
      }
    }
  }
}
