/*
 * Five commands that set the persisted FwTraceLevel setting to Off, Error, Warning, Info or
 * Verbose. Each one is always enabled. IsChecked tests for equality with its own level, so exactly
 * one command shows as checked whenever the setting holds one of these five values.
 */
using System.Diagnostics;

namespace Melleren.Command
{
  class CmdTraceLevelOff : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return true;
    }

    public override void Execute(object param)
    {
      if (CanExecute(param))
      {
        Melleren.Properties.Settings.Default.FwTraceLevel = TraceLevel.Off;
      }
    }

    /// <summary>
    /// Checked only when the setting is exactly Off.
    /// </summary>
    internal override bool IsChecked()
    {
      return (Melleren.Properties.Settings.Default.FwTraceLevel == TraceLevel.Off);
    }
  }

  class CmdTraceLevelError : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return true;
    }

    public override void Execute(object param)
    {
      if (CanExecute(param))
      {
        Melleren.Properties.Settings.Default.FwTraceLevel = TraceLevel.Error;
      }
    }

    /// <summary>
    /// Uses an equality test, not a comparison, so Error is unchecked while Warning or a higher
    /// level is set.
    /// </summary>
    internal override bool IsChecked()
    {
      return (Melleren.Properties.Settings.Default.FwTraceLevel == TraceLevel.Error);
    }
  }

  class CmdTraceLevelWarning : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return true;
    }

    public override void Execute(object param)
    {
      if (CanExecute(param))
      {
        Melleren.Properties.Settings.Default.FwTraceLevel = TraceLevel.Warning;
      }
    }

    /// <summary>
    /// Checked for Warning alone. Info and Verbose, which also let warnings through in TraceLevel
    /// semantics, leave it unchecked.
    /// </summary>
    internal override bool IsChecked()
    {
      return (Melleren.Properties.Settings.Default.FwTraceLevel == TraceLevel.Warning);
    }
  }

  class CmdTraceLevelInfo : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return true;
    }

    public override void Execute(object param)
    {
      if (CanExecute(param))
      {
        Melleren.Properties.Settings.Default.FwTraceLevel = TraceLevel.Info;
      }
    }

    /// <summary>
    /// Checked only for Info, so the menu shows a single selected level instead of a range.
    /// </summary>
    internal override bool IsChecked()
    {
      return (Melleren.Properties.Settings.Default.FwTraceLevel == TraceLevel.Info);
    }
  }

  class CmdTraceLevelVerbose : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return true;
    }

    public override void Execute(object param)
    {
      if (CanExecute(param))
      {
        Melleren.Properties.Settings.Default.FwTraceLevel = TraceLevel.Verbose;
      }
    }

    /// <summary>
    /// Verbose is the highest TraceLevel value. This command is checked only when the setting
    /// equals it.
    /// </summary>
    internal override bool IsChecked()
    {
      return (Melleren.Properties.Settings.Default.FwTraceLevel == TraceLevel.Verbose);
    }
  }
}
