/*
 * Shows the energy view of the active plant document to users with the ShowEnergySchema
 * permission.
 */
using Melleren.Documents;

namespace Melleren.Command
{
    class CmdShowEnergyView : CmdBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            return (app.Documents.ActiveDocument is UiPlantDocument) && app.Perms.ShowEnergySchema;
        }

        public override void Execute(object param)
        {
            // With no plant document or no permission, nothing happens.
            if (CanExecute(param))
            {    
                (app.Documents.ActiveDocument as UiPlantDocument).ShowEnergyView(true);
            }
        }

        #endregion
    }
}
