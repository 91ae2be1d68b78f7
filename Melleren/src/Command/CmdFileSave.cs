/*
 * Saves the active document when the session is not read-only and the document reports IsModified.
 * An unmodified document leaves the command disabled.
 */
namespace Melleren.Command
{
  class CmdFileSave : CmdBase
  {
    public override bool CanExecute(object param)
    {
      if (app.Perms.ReadOnly)
        return false;
      Melleren.Documents.IDocument  doc = app.Documents.ActiveDocument;
      return doc != null && doc.IsModified;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
      {
        app.Documents.SaveDocument(app.Documents.ActiveDocument);
      }
    }
  }
}
