/*
 * Enabled only while the selected page is a PlantShemaPage or PlantFigurePage. Execute is the
 * inherited no-op.
 */
using Melleren.Documents;

namespace Melleren.Command
{
  class CmdLayer : CmdBase
  {
    public override bool CanExecute(object param)
    {
      DocumentPageBase page = app.Panels.ContentPanel.SelectedDocumentPage;
      return (page is PlantShemaPage || page is PlantFigurePage);
    }
  }
}
