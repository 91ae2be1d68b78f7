/*
 * Shows the user input form for the active plant document to any logged-on user, through the
 * static UserInputForm.Show.
 */
using Melleren.Documents;
using Melleren.UserInput;

namespace Melleren.Command
{
    class CmdEditUserInput : CmdBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            return (app.Documents.ActiveDocument is UiPlantDocument) && app.Perms.IsLoggedOn;
        }

        public override void Execute(object param)
        {
            if (CanExecute(param))
            {
                // The cast cannot yield null here, because CanExecute has already checked the
                // document type.
                UserInputForm.Show(app.Documents.ActiveDocument as UiPlantDocument);
            }
        }
        #endregion
    }
}
