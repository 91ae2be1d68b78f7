/*
 * Gives the chart commands shared access to the chart property page of the property panel.
 */
using Melleren.Panels;

namespace Melleren.Command
{
    class CmdChartBase : CmdBase
    {
        protected ChartPropertyPage ChartPropertyPage
        {
            get { return app.Panels.PropertyPanel.ChartPropertyPage; }
        }
    }
}
