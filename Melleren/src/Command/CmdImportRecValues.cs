/*
 * Opens the import dialog for the active plant document, owned by the main form. The command is
 * enabled only while a UiPlantDocument is active.
 */
using System.Windows.Forms;

namespace Melleren.Command
{
  class CmdImportRecValues : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return (app.Documents.ActiveDocument is Melleren.Documents.UiPlantDocument);
    }

    public override void Execute(object param)
    {
      if (CanExecute(param))
      {
        using (ImportRecValuesForm f = new ImportRecValuesForm((Melleren.Documents.UiPlantDocument)app.Documents.ActiveDocument))
        {
          f.ShowDialog(app.MainForm);
        }
      }
    }
  }
}
