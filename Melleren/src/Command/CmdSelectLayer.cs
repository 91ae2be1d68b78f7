/*
 * Sets or clears the active plant document's selected layer from a string param. Any other param
 * type disables the command.
 */
namespace Melleren.Command
{
  class CmdSelectLayer : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return (app.Documents.ActiveDocument is Melleren.Documents.UiPlantDocument && param is string);
    }

    public override void Execute(object param)
    {
      if (CanExecute(param))
      {
        Documents.UiPlantDocument doc = (Documents.UiPlantDocument)(app.Documents.ActiveDocument);
        string selectedLayer = (string)param;
        // An empty string clears the layer. Both branches write only on a real change: selecting
        // layer "A" when "A" is already selected writes nothing.
        if (selectedLayer == string.Empty)
        {
          if (!doc.ThePlant.IsSelectedLayerNull())
          {
            doc.ThePlant.SetSelectedLayerNull();
          }
        }
        else
        {
          if (doc.ThePlant.IsSelectedLayerNull() || doc.ThePlant.SelectedLayer != selectedLayer)
          {
            doc.ThePlant.SelectedLayer = selectedLayer;
          }
        }
      }
    }
  }
}
