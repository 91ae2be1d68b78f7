/*
 * Exports the current chart through the chart property page. This requires the ChartAdd
 * permission, an active plant document, and the page's own check that an export is possible now.
 */
using Melleren.Documents;
using Melleren.Facade;

namespace Melleren.Command
{
    class CmdChartExport : CmdChartBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            if (!app.Perms.ChartAdd())
                return false;
            
            if (!(app.Documents.ActiveDocument is UiPlantDocument))
                return false;

            if (!ChartPropertyPage.CanExecuteCmdExportChart())
                return false;
            
            return true;
        }

        public override void Execute(object param)
        {
            // Execute repeats all three checks before it delegates.
            if(CanExecute(param))
                ChartPropertyPage.CmdExportChart();
        }

        #endregion
    }
}
