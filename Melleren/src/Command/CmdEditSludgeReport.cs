/*
 * Opens the sludge report form for the active plant document, but only when a period is selected.
 * Before the form opens, CheckSludgeParams makes sure the required parameters exist. If they are
 * missing, the user is asked, then the missing parameters are added and the document is saved at
 * once.
 */
using System.Windows.Forms;
using Melleren.Documents;

namespace Melleren.Command
{
    class CmdEditSludgeReport : CmdBase
    {

        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            // Without a selected period, the command is disabled.
            return (app.Documents.ActiveDocument is UiPlantDocument) && ((app.Documents.ActiveDocument as UiPlantDocument).SelectedPeriodRow != null); 
        }

        public override void Execute(object param)
        {
            if(CanExecute(param))
            {
                UiPlantDocument doc = app.Documents.ActiveDocument as UiPlantDocument;
                if (!CheckSludgeParams(doc))
                    return;

                using (SludgeReportForm sludgeReportForm = new SludgeReportForm(doc))
                {
                    // A caller can pass a Form as the parameter to own the dialog; any other
                    // parameter falls back to DialogParent.
                    Form owner = param as Form;
                    if (owner == null)
                        owner = app.DialogParent;
                    
                    sludgeReportForm.ShowDialog(owner);
                }
            }
        }

        private bool CheckSludgeParams(UiPlantDocument doc)
        {
            if (doc.CheckSludgeParams())
                return true;

            // Any answer other than Yes aborts the command without changing the document.
            if (MellerenApplication.ShowYesNoQuestion("Parameter für Klärschlammgutachten anlegen?\r\n" +
                                                   "Vor der Eingabe eines Klärschlammgutachtens müssen fehlende Parameter angelegt werden. " +
                                                   "Nach dem Anlegen wird das Anlagendokument automatisch gespeichert. Möchten Sie die Parameter jetzt anlegen?", HelpId.NoHelpAvailiable) != DialogResult.Yes)
                return false;

            doc.AddMissingSludgeParams();
            // The document is saved right after the parameters are added, as the question text
            // tells the user.
            app.Documents.SaveDocument(doc);
            return true;
        }

        #endregion
    }
}
