/*
 * Forces a full garbage collection, waits for finalizers, then shows the managed heap size with
 * group separators in an info box.
 */
using System;

namespace Melleren.Command
{
  class CmdDebugShowMemory : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return true;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        GC.Collect();
        GC.WaitForPendingFinalizers();
        long bytes = GC.GetTotalMemory(true);
        MellerenApplication.ShowInfo(String.Format("Verwenderter Speicher {0:#,#} Bytes", bytes), HelpId.NoHelpAvailiable);
      }
    }
  }
}
