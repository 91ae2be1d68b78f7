/*
 * Opens the export definition dialog for the active plant document. Both a plant document and the
 * AdminPlantDocs permission are required.
 */
using Melleren.Documents;

namespace Melleren.Command
{
    class CmdAdminExportDef: CmdBase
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
                using (AdminExportDefForm exportDef = new AdminExportDefForm(app.Documents.ActiveDocument as UiPlantDocument))
                {
                    exportDef.ShowDialog(app.MainForm);
                }
            }
        }

        #endregion
    }
}
