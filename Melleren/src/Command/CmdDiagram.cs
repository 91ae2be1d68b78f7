/*
 * Diagram commands that toggle or set persisted values in Settings.Default: anchors, grid display,
 * grid snap, Sankey display and the interactivity mode (Flow or Pointer). CmdDiagram enables a
 * command only while a PlantSchemaControl is on the selected page. Every subclass here overrides
 * CanExecute, though. The EditSchema-gated commands therefore do not depend on the selected page,
 * and Pointer and Sankey are always enabled. IsChecked reads the same setting that Execute writes,
 * so the check mark follows the stored value.
 */
namespace Melleren.Command
{
  /// <summary>
  /// Its CanExecute, the schema-page check, applies only to subclasses that do not override it.
  /// </summary>
  class CmdDiagram : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return (this.GetPlantSchemaControl() != null);
    }
  }

  /// <summary>
  /// Both hidden and disabled without EditSchema permission, like the Flow and grid commands.
  /// </summary>
  class CmdDiagramAnchorShow : CmdDiagram
  {
    public override bool CanExecute(object param)
    {
      return app.Perms.EditSchema;
    }
    public override bool IsVisible()
    {
      return app.Perms.EditSchema;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        // Of the commands in this file, only this one repaints the schema right after changing the
        // setting.
        Melleren.Properties.Settings.Default.Diagram_AnchorsVisible = !Melleren.Properties.Settings.Default.Diagram_AnchorsVisible;
        Melleren.Documents.PlantSchemaControl plantSchema = GetPlantSchemaControl();
        if (plantSchema != null)
        {
          plantSchema.Refresh();
        }
      }
    }

    internal override bool IsChecked()
    {
      return Melleren.Properties.Settings.Default.Diagram_AnchorsVisible;
    }
  }

  class CmdDiagramFlow : CmdDiagram
  {
    public override bool CanExecute(object param)
    {
      return app.Perms.EditSchema;
    }
    public override bool IsVisible()
    {
      return app.Perms.EditSchema;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        // Flow and Pointer write the same setting, so choosing one removes the check mark from the
        // other.
        Melleren.Properties.Settings.Default.Diagram_Interactivity = DiagramInteractivity.Flow;
      }
    }

    internal override bool IsChecked()
    {
      return (Melleren.Properties.Settings.Default.Diagram_Interactivity == DiagramInteractivity.Flow);
    }
  }

  class CmdDiagramGridShow : CmdDiagram
  {
    public override bool CanExecute(object param)
    {
      return app.Perms.EditSchema;
    }
    public override bool IsVisible()
    {
      return app.Perms.EditSchema;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        Melleren.Properties.Settings.Default.Diagram_ShowGrid = !Melleren.Properties.Settings.Default.Diagram_ShowGrid;
      }
    }

    internal override bool IsChecked()
    {
      return Melleren.Properties.Settings.Default.Diagram_ShowGrid;
    }
  }

  class CmdDiagramGridSnap : CmdDiagram
  {
    public override bool CanExecute(object param)
    {
      return app.Perms.EditSchema;
    }
    public override bool IsVisible()
    {
      return app.Perms.EditSchema;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        Melleren.Properties.Settings.Default.Diagram_GridSnap = !Melleren.Properties.Settings.Default.Diagram_GridSnap;
      }
    }

    internal override bool IsChecked()
    {
      return Melleren.Properties.Settings.Default.Diagram_GridSnap;
    }
  }

  /// <summary>
  /// Always enabled, so Pointer mode can be chosen even without EditSchema permission, unlike Flow.
  /// </summary>
  class CmdDiagramPointer : CmdDiagram
  {
    public override bool CanExecute(object param)
    {
      return true;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        Melleren.Properties.Settings.Default.Diagram_Interactivity = DiagramInteractivity.Pointer;
      }
    }

    internal override bool IsChecked()
    {
      return (Melleren.Properties.Settings.Default.Diagram_Interactivity == DiagramInteractivity.Pointer);
    }
  }

  /// <summary>
  /// Always enabled and visible, regardless of permissions or of which page is selected.
  /// </summary>
  class CmdDiagramShowSankey : CmdDiagram
  {
    public override bool CanExecute(object param)
    {
      return true;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        Melleren.Properties.Settings.Default.Diagram_ShowSankey = !Melleren.Properties.Settings.Default.Diagram_ShowSankey;
      }
    }

    internal override bool IsChecked()
    {
      return Melleren.Properties.Settings.Default.Diagram_ShowSankey;
    }
  }

}
