/*
 * Base class for the application's commands. Each subclass overrides CanExecute, Execute,
 * IsVisible and IsChecked. The static ExecuteFromKey, CanExecuteFromKey and GetFromKey build a
 * type name by putting "Melleren.Command.Cmd" before the key, then create that type with its
 * parameterless constructor. Each instance reaches documents, panels and permissions through the
 * application object it captured when it was built. The helpers read the content panel's selected
 * page at the moment they are called.
 */
using System;
using Melleren.Documents;

namespace Melleren.Command
{
  class CmdBase
  {
    /// <summary>
    /// Set once in the constructor from MellerenApplication.Current and used by every check and
    /// action in the subclasses.
    /// </summary>
    protected MellerenApplication app;

    public CmdBase()
    {
      app = MellerenApplication.Current;
    }

    /// <summary>
    /// Disabled by default. A subclass that does not override this never runs, because its Execute
    /// checks CanExecute first.
    /// </summary>
    public virtual bool CanExecute(object param)
    {
      return false;
    }
    public virtual bool IsVisible()
    {
      return true;
    }

    public virtual void Execute(object param)
    { }

    /// <summary>
    /// Forwards null as param. Commands that require a typed param, such as CmdSelectLayer (string)
    /// or CmdSelectPeriod (int), therefore do nothing when called this way.
    /// </summary>
    public virtual void Execute()
    {
      Execute(null);
    }

    /// <summary>
    /// Returns null when no document page is selected, so callers test the result before using it.
    /// </summary>
    internal IDocumentView GetActiveView()
    {
      if (app.Panels.ContentPanel.SelectedDocumentPage != null)
        return app.Panels.ContentPanel.SelectedDocumentPage.DocumentView;
      return null;
    }

    internal virtual bool IsChecked()
    {
      return false;
    }

    /// <summary>
    /// Returns true only when no documents are open afterwards. Answering Yes returns the result of
    /// CloseAllDocuments. Answering No falls through to the count check, which is then false.
    /// </summary>
    protected bool PromptCloseDocuments()
    {
      if (app.Documents.DocumentCount > 0)
      {
        if (MellerenApplication.ShowYesNoQuestion(Melleren.Properties.StringResources.MsgCloseDocsToContinue, HelpId.NoHelpAvailiable) == System.Windows.Forms.DialogResult.Yes)
        {
          return app.Documents.CloseAllDocuments();
        }
      }
      return app.Documents.DocumentCount <= 0;
    }

    /// <summary>
    /// Returns null unless the selected page is a PlantShemaPage, and also when no page is
    /// selected.
    /// </summary>
    protected PlantSchemaControl GetPlantSchemaControl()
    {
      DocumentPageBase page = app.Panels.ContentPanel.SelectedDocumentPage;
      if (page is Documents.PlantShemaPage)
      {
        return ((Documents.PlantShemaPage)page).PlantSchema;
      }
      return null;
    }

    protected void RepaintCurrentDiagram()
    {
      Melleren.Documents.PlantSchemaControl plantSchema = GetPlantSchemaControl();
      if (plantSchema != null)
      {
        plantSchema.Refresh();
      }
    }

    public static void ExecuteFromKey(string key, object param)
    {
      try
      {
        // A key such as "FileSave" maps to Melleren.Command.CmdFileSave. Without an assembly name,
        // Type.GetType searches only the calling assembly and mscorlib.
        string typeName = "Melleren.Command.Cmd" + key;
        Type t = System.Type.GetType(typeName);
        if (t == null)
          MellerenApplication.ShowError(String.Format(Melleren.Properties.StringResources.MsgCmdNotImplemented, typeName), HelpId.NoHelpAvailiable);
        else
        {
          // The cast throws if the type found does not derive from CmdBase, and the catch below
          // reports that like any other failure.
          CmdBase cmd = (CmdBase)Activator.CreateInstance(t);
          cmd.Execute(param);
        }
      }
      catch (Exception e)
      {
        MellerenApplication.ShowException(String.Format(Melleren.Properties.StringResources.ErrorExecutingCommand, key, e.Message), e);
      }
    }
    /// <summary>
    /// There is no try/catch here, so an exception from creating or casting the type reaches the
    /// caller. An unknown key returns false.
    /// </summary>
    public static bool CanExecuteFromKey(string key, object param)
    {
      Type t = System.Type.GetType("Melleren.Command.Cmd" + key);
      if (t != null)
      {
        CmdBase cmd = (CmdBase)Activator.CreateInstance(t);
        return cmd.CanExecute(param);
      }
      return false;
    }
    /// <summary>
    /// Creates a new instance on every call, or returns null for an unknown key.
    /// </summary>
    public static CmdBase GetFromKey(string key)
    {
      Type t = System.Type.GetType("Melleren.Command.Cmd" + key);
      if (t != null)
      {
        return (CmdBase)Activator.CreateInstance(t);
      }
      return null;
    }
  }
}
