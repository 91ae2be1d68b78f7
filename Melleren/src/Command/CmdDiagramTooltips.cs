/*
 * Toggles the persisted diagram tooltip setting. It is always enabled, overriding the schema check
 * inherited from CmdDiagram, and IsChecked reports the current value.
 */
namespace Melleren.Command
{
  class CmdDiagramTooltips : CmdDiagram
  {
    public override bool CanExecute(object param)
    {
      return true;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        Melleren.Properties.Settings.Default.Diagram_ShowTooltip = !Melleren.Properties.Settings.Default.Diagram_ShowTooltip;
      }
    }

    internal override bool IsChecked()
    {
      return Melleren.Properties.Settings.Default.Diagram_ShowTooltip;
    }
  }
}
