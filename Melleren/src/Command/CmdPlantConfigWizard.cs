/*
 * Opens the configuration wizard modally over the main form for the active plant document. It
 * requires both a UiPlantDocument and EditSchema permission.
 */
using System.Windows.Forms;

namespace Melleren.Command
{
  class CmdPlantConfigWizard : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return (app.Documents.ActiveDocument is Melleren.Documents.UiPlantDocument) && app.Perms.EditSchema;
    }

    public override void Execute(object param)
    {
      if (CanExecute(param))
      {
        using (PlantConfigWizard f = new PlantConfigWizard((Melleren.Documents.UiPlantDocument)app.Documents.ActiveDocument))
        {
          f.ShowDialog(app.MainForm);
        }
      }
    }
  }
}
