/*
 * Opens the options dialog modally and disposes it once it closes. The command is always enabled.
 */
namespace Melleren.Command
{
  class CmdExtrasOptions : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return true;
    }
    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        using (OptionForm f = new OptionForm())
        {
          f.ShowDialog();
        }
      }
    }
  }
}
