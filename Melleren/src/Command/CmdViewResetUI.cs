/*
 * Empties the stored panel and command layout settings and sets the status bar back to visible.
 * The command is always enabled.
 */
using System;

namespace Melleren.Command
{
  class CmdViewResetUI : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return true;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        Melleren.Properties.Settings.Default.PanelLayout = String.Empty;
        Melleren.Properties.Settings.Default.CommandLayout = string.Empty;

        Melleren.Properties.Settings.Default.StatusBarVisible = true;
      }
    }
  }

}
