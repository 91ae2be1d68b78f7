/*
 * Copies the current chart through the chart property page. This needs the AdminChartTemplate
 * permission, an active plant document and the page's own readiness check. The same permission
 * also controls whether the command is visible.
 */
using Melleren.Documents;
using Melleren.Panels;

namespace Melleren.Command
{
    class CmdChartCopy : CmdChartBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            if (!app.Perms.AdminChartTemplate)
                return false;

            if (!(app.Documents.ActiveDocument is UiPlantDocument))
                return false;

            // The property page itself decides whether copying is possible in its current state.
            if (!ChartPropertyPage.CanExecuteCmdCopyChart())
                return false;
            
            return true;
        }

        public override bool IsVisible()
        {
            return app.Perms.AdminChartTemplate;
        }

        public override void Execute(object param)
        {
            if (CanExecute(param))
            {
                ChartPropertyPage.CmdCopyChart();
            }  
        }

        #endregion
    }
}
