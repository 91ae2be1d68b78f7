/*
 * Calls Reset on Settings.Default. The command is always enabled and asks for no confirmation.
 */
namespace Melleren.Command
{
  class CmdResetOptions : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return true;
    }

    public override void Execute(object param)
    {
      if (CanExecute(param))
      {
        Melleren.Properties.Settings.Default.Reset();
      }
    }
  }
}
