/*
 * Opens the report definition dialog for the active plant document. Both a plant document and the
 * AdminPlantDocs permission are required.
 */
using Melleren.Documents;

namespace Melleren.Command
{
    class CmdAdminReportDef : CmdBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            return app.Documents.ActiveDocument is UiPlantDocument && app.Perms.AdminPlantDocs;
        }

        public override void Execute(object param)
        {
            if (CanExecute(param))
            {
                // The cast cannot yield null here, because CanExecute has already checked the
                // document type.
                using(AdminReportDefForm reportDef = new AdminReportDefForm(app.Documents.ActiveDocument as UiPlantDocument))
                {
                    reportDef.ShowDialog(app.MainForm);
                }
            }
        }

        #endregion
    }
}
