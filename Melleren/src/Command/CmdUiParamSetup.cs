/*
 * Opens EditUiParamForm for the active plant document. This needs the AdminUiParam permission, the
 * same one the parameter definition command requires.
 */
using Melleren.Documents;

namespace Melleren.Command
{
    class CmdUiParamSetup : CmdBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            return app.Documents.ActiveDocument is UiPlantDocument && app.Perms.AdminUiParam;
        }

        public override void Execute(object param)
        {
            if (CanExecute(param))
            {
                // The cast cannot yield null here, because CanExecute has already checked the
                // document type.
                using (EditUiParamForm editUiParamForm = 
                    new EditUiParamForm(app.Documents.ActiveDocument as UiPlantDocument))
                {
                    editUiParamForm.ShowDialog(app.MainForm);
                }
            }
        }

        #endregion


    }
}
