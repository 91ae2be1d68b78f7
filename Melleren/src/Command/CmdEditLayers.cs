/*
 * Opens the layer editor for the active plant document, for every user who is not read-only.
 */
using Melleren.Documents;
using Melleren.Facade;

namespace Melleren.Command
{
    class CmdEditLayers : CmdBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            // The read-only check comes first, so such users never get the dialog, even when a
            // plant document is open.
            if (app.Perms.ReadOnly)
                return false;

            return (app.Documents.ActiveDocument is UiPlantDocument); 
        }

        public override void Execute(object param)
        {
            if(CanExecute(param))
            {
                using (EditLayersForm editLayersForm = 
                    new EditLayersForm(app.Documents.ActiveDocument as UiPlantDocument))
                {
                    editLayersForm.ShowDialog(app.MainForm);
                }
            }
        }
        #endregion


    }
}
