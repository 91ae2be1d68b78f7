/*
 * Recalculates all periods of the active plant document for users who are not read-only. When the
 * calculation reports success, an info message is shown.
 */
using Melleren.Documents;

namespace Melleren.Command
{
    class CmdCalculateAllFigures : CmdBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            if (app.Perms.ReadOnly)
                return false;
            
            return app.Documents.ActiveDocument is UiPlantDocument;
        }

        public override void Execute(object param)
        {
            if (CanExecute(param))
            {
                UiPlantDocument doc = app.Documents.ActiveDocument as UiPlantDocument;
                // Views and panel input must be applied successfully first. If UpdateViews fails,
                // ApplyInput is not called, and nothing is calculated.
                if (app.Documents.UpdateViews(doc) && app.Panels.ApplyInput())
                {
                    using (var progressForm = new BackgroundWorkerForm())
                    {
                        // The info message appears only when CalcAllPeriods returns true;
                        // otherwise the user sees nothing here.
                        if (progressForm.CalcAllPeriods(doc, null))
                        {
                            MellerenApplication.ShowInfo(Properties.StringResources.MsgCalcAllPeriods, HelpId.NoHelpAvailiable);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
