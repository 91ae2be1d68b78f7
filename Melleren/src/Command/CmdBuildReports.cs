/*
 * Opens the report dialog for the active plant document. No permission is checked, only that a
 * plant document is active.
 */
using Melleren.Documents;

namespace Melleren.Command
{
    class CmdBuildReports : CmdBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            return app.Documents.ActiveDocument is UiPlantDocument;
        }

        public override void Execute(object param)
        {
            if(CanExecute(param))
            {
                // The using block disposes the form once the modal dialog has closed.
                using (ReportForm reportForm = new ReportForm(app.Documents.ActiveDocument as UiPlantDocument))
                {
                    reportForm.ShowDialog(app.MainForm);
                }
            }
        }
        #endregion
    }
}
