/*
 * Enabled whenever a UiPlantDocument is active. Execute stays the inherited no-op.
 */
using Melleren.Documents;

namespace Melleren.Command
{
  class CmdPeriod : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return (app.Documents.ActiveDocument is UiPlantDocument);
    }
  }
}
