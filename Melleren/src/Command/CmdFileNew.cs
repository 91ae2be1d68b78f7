/*
 * Creates a new plant document. It is enabled and visible only with AdminPlantDocs permission.
 */
namespace Melleren.Command
{
  class CmdFileNew : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return app.Perms.AdminPlantDocs;
    }
    public override bool IsVisible()
    {
      return app.Perms.AdminPlantDocs;
    }

    public override void Execute(object param)
    {
      if (this.CanExecute(param))
        app.Documents.NewPlantDocument();
    }
  }
}
