/*
 * View toggles. The status bar uses a persisted setting, while the property, symbol and trace
 * panels use the Closed flag of the main form's panels. For panels, IsChecked returns the inverse
 * of Closed, and for the status bar it returns the setting, so a check mark always means shown.
 * CmdViewToolBars is hidden and disabled, and its Execute does nothing.
 */
namespace Melleren.Command
{
  class CmdViewStatusBar : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return true;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        Melleren.Properties.Settings.Default.StatusBarVisible = !Melleren.Properties.Settings.Default.StatusBarVisible;
      }
    }

    internal override bool IsChecked()
    {
      return Melleren.Properties.Settings.Default.StatusBarVisible;
    }
  }

  class CmdViewPropertyPanel : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return true;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        // The panel's own Closed state holds the toggle instead of a setting, so running the
        // command twice restores the panel.
        app.MainForm.propertyPanel.Closed = !app.MainForm.propertyPanel.Closed;
      }
    }

    internal override bool IsChecked()
    {
      return !app.MainForm.propertyPanel.Closed;
    }
  }
  class CmdViewSymbolPanel : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return true;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        app.MainForm.symbolPanel.Closed = !app.MainForm.symbolPanel.Closed;
      }
    }

    internal override bool IsChecked()
    {
      return !app.MainForm.symbolPanel.Closed;
    }
  }
  /// <summary>
  /// Works on app.MainForm.tracePanel, a different path from app.Panels.TracePanel, which
  /// CmdTracePanelClear uses.
  /// </summary>
  class CmdViewTracePanel : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return true;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        app.MainForm.tracePanel.Closed = !app.MainForm.tracePanel.Closed;
      }
    }

    internal override bool IsChecked()
    {
      return !app.MainForm.tracePanel.Closed;
    }
  }
  class CmdViewToolBars : CmdBase
  {
    public override bool CanExecute(object param)
    {
      // Dieser Command wird im Hauptmenü ausgeblendet.
      return false;
    }

    public override bool IsVisible()
    {
      return false;
    }

    public override void Execute(object param)
    {
      if (CanExecute(param))
      {
      }
    }
  }

}
