/*
 * Opens the Anleitungen folder next to the executable through the shell. The command is enabled
 * only when that folder exists.
 */
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace Melleren.Command
{
  class CmdHelpIndex : CmdBase
  {
    private string _helpFileFolder;
    private bool? _helpFileFolderExists;

    public override bool CanExecute(object param)
    {
      if (!HelpFileFolderExists)
        return false;
      return true;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        Process.Start(HelpFileFolder);
      }
    }

    private string HelpFileFolder
    {
      get
      {
        // The path is stored only when the folder exists. Otherwise the field stays null, and the
        // next read searches again.
        if (_helpFileFolder == null)
        {
          string helpFileFolder = Path.Combine(Application.StartupPath, "Anleitungen");
          if (Directory.Exists(helpFileFolder))
          {
            _helpFileFolder = helpFileFolder;
          }
        }
        return _helpFileFolder;
      }
    }

    private bool HelpFileFolderExists
    {
      get
      {
        if (!_helpFileFolderExists.HasValue)
        {
          // Directory.Exists returns false for a null path, so a missing folder caches false here.
          _helpFileFolderExists = Directory.Exists(HelpFileFolder);
        }
        return _helpFileFolderExists.Value;
      }
    }
  }
}
