/*
 * Opens the first PDF manual found in the Anleitungen folder next to the executable.
 * IsExpertVersion decides whether the expert or the standard file name pattern is used. The path
 * and whether the file exists are looked up once per command instance and then cached. Instances
 * created through the CmdBase key methods start fresh each time.
 */
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace Melleren.Command
{
  class CmdHelpContext : CmdBase
  {
    const string SearchPatternHelp = "*_Bedienungsanleitung_V*.pdf";
    const string SearchPatternExpertHelp = "*_Bedienungsanleitung_Expert_V*.pdf";

    private string _helpFile;
    /// <summary>
    /// Null means not checked yet. Because it is nullable, a false result is cached as well.
    /// </summary>
    private bool? _helpFileExists;

    public override bool CanExecute(object param)
    {
      if (!HelpFileExists)
        return false;
      return true;
    }

    public override void Execute(object param)
    {
      if (!this.CanExecute(param))
        return;

      Process.Start(HelpFile);
    }

    private string HelpFile
    {
      get
      {
        if (_helpFile == null)
        {
          string searchPattern = app.IsExpertVersion ? SearchPatternExpertHelp : SearchPatternHelp;
          string helpFile = null;
          string helpFileFolder = Path.Combine(Application.StartupPath, "Anleitungen");
          if (Directory.Exists(helpFileFolder))
          {
            // Only the first match is used. Directory.GetFiles does not guarantee an order, so
            // with several matching manuals the chosen one may vary.
            string[] imagePaths = Directory.GetFiles(helpFileFolder, searchPattern, SearchOption.TopDirectoryOnly);
            foreach (string path in imagePaths)
            {
              helpFile = path;
              break;
            }
          }
          // An empty string marks a search that found nothing, as opposed to null, which means not
          // yet searched. File.Exists returns false for it.
          _helpFile = (helpFile == null) ? string.Empty : helpFile;
        }
        return _helpFile;
      }
    }

    private bool HelpFileExists
    {
      get
      {
        if (!_helpFileExists.HasValue)
        {
          _helpFileExists = File.Exists(HelpFile);
        }
        return _helpFileExists.Value;
      }
    }
  }
}
