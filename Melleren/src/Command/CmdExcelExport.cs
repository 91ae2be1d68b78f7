/*
 * Exports the active document view to Excel when the view reports that it can. When no view is
 * active, the command is disabled.
 */
using Melleren.Documents;

namespace Melleren.Command
{
    class CmdExcelExport : CmdBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            IDocumentView view = GetActiveView();
            return view != null && view.CanExportToExcel();
        }

        public override void Execute(object param)
        {
            if (CanExecute(param))
            {
                GetActiveView().ExportToExcel();
            }
        }

        #endregion
    }
}
