/*
 * Pastes a chart through the chart property page. This needs the AdminChartTemplate permission, an
 * active plant document and the page's own readiness check. The same permission also controls
 * whether the command is visible.
 */
using Melleren.Documents;
using Melleren.Panels;

namespace Melleren.Command
{
    class CmdChartPaste : CmdChartBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            if (!app.Perms.AdminChartTemplate)
                return false;

            if (!(app.Documents.ActiveDocument is UiPlantDocument))
                return false;

            // The property page decides whether pasting is possible in its current state.
            if (!ChartPropertyPage.CanExecuteCmdPasteChart())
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
                ChartPropertyPage.CmdPasteChart();
            }
        }

        #endregion
    }
}
