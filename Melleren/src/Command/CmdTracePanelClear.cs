/*
 * Clears the trace panel's output. The command is enabled only while app.Panels.TracePanel is not
 * null.
 */
namespace Melleren.Command
{
  class CmdTracePanelClear : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return app.Panels.TracePanel != null;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        app.Panels.TracePanel.ClearOutput();
      }
    }
  }
}
