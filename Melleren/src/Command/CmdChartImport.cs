/*
 * Imports a chart through the chart property page. This requires the ChartAdd permission, an
 * active plant document, and the page's own readiness check.
 */
using Melleren.Documents;

namespace Melleren.Command
{
    class CmdChartImport : CmdChartBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            if (!app.Perms.ChartAdd()) 
                return false;

            if (!(app.Documents.ActiveDocument is UiPlantDocument))
                return false;

            if (!ChartPropertyPage.CanExecuteCmdImportChart())
                return false;

            return true;
        }

        public override void Execute(object param)
        {
            // The import is delegated only when every check passes.
            if(CanExecute(param))
                ChartPropertyPage.CmdImportChart();
        }

        #endregion
    }
}
