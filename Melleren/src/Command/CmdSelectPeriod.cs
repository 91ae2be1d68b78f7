/*
 * Sets the active plant document's selected period from an int param. A negative value clears the
 * period.
 */
namespace Melleren.Command
{
  class CmdSelectPeriod : CmdBase
  {
    public override bool CanExecute(object param)
    {
      return (app.Documents.ActiveDocument is Melleren.Documents.UiPlantDocument && param is int);
    }

    public override void Execute(object param)
    {
      if (CanExecute(param))
      {
        Documents.UiPlantDocument doc = (Documents.UiPlantDocument)(app.Documents.ActiveDocument);
        int value = (int)param;
        // The comparison skips the write when nothing changes. For example, param 3 with period 3
        // already selected does nothing.
        if (value != doc.SelcetedPeriodId)
        {
          if (value < 0)
          {
            doc.ThePlant.SetSelectedPeriodNull();
          }
          else
          {
            doc.ThePlant.SelectedPeriod = value;
          }
        }
      }
    }
  }

}
