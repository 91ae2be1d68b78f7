/*
 * Opens EditParamsForm for the active plant document. This requires the AdminUiParam permission,
 * the same one the UI parameter setup command uses.
 */
using Melleren.Documents;

namespace Melleren.Command
{
    class CmdEditParamDefinition : CmdBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            return app.Documents.ActiveDocument is UiPlantDocument && app.Perms.AdminUiParam;
        }

        public override void Execute(object param)
        {
            if(CanExecute(param))
            {
                // The cast cannot yield null here, because CanExecute has already checked the
                // document type.
                using (EditParamsForm editParamsForm = new EditParamsForm(app.Documents.ActiveDocument as UiPlantDocument))
                {
                    editParamsForm.ShowDialog(app.MainForm);
                }
            }
        }
        #endregion


    }
}
