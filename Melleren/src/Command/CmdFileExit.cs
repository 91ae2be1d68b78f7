namespace Melleren.Command
{
  class CmdFileExit : CmdBase
  {
    /// <summary>
    /// Always enabled so the program can be ended even while the display is blocked.
    /// </summary>
    public override bool CanExecute(object param)
    {
      // Das Beenden des Programms muss immer mödlich sein, auch wenn die Anzeige momentan blockiert ist.
      return true;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        app.MainForm.Close();
      }
    }
  }
}
