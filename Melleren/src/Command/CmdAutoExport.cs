/*
 * Opens the auto export dialog for the active plant document, and checks no permission before
 * doing so.
 */
using Melleren.AutoExport;
using Melleren.Documents;

namespace Melleren.Command
{
    class CmdAutoExport : CmdBase
    {    
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            return app.Documents.ActiveDocument is UiPlantDocument;
        }

        public override bool IsVisible()
        {
            // Visibility depends only on the user setting ShowAutoExportCommand. CanExecute does
            // not read that setting, so a hidden command can still be executed.
            return Properties.Settings.Default.ShowAutoExportCommand;
        }

        public override void Execute(object param)
        {
            if (CanExecute(param))
            {
                using (var autoExportForm = new AutoExportForm(app.Documents.ActiveDocument as UiPlantDocument))
                {
                    autoExportForm.ShowDialog(app.MainForm);
                }
            }
        }
        #endregion
    }
}
