/*
 * Calculates the figures for the selected period of the active plant document and, when that
 * succeeds, shows the period code in an info message.
 */
using System;
using System.Windows.Forms;
using Melleren.Facade;
using Melleren.Framework;
using Melleren.Documents;


namespace Melleren.Command
{
  class CmdCalculateFigures : CmdBase
  {
    public CmdCalculateFigures()
    { }

    /// <summary>
    /// Enabled only in a writable session, with a UiPlantDocument active and a selected period id
    /// of zero or more.
    /// </summary>
    public override bool CanExecute(object param)
    {
      if (app.Perms.ReadOnly)
        return false;
      Melleren.Documents.IDocument doc = app.Documents.ActiveDocument;
      return (doc is UiPlantDocument) && ((UiPlantDocument)doc).SelcetedPeriodId >= 0;
    }

    public override void Execute(object param)
    {
      if (!CanExecute(param))
        return;

      UiPlantDocument doc = (UiPlantDocument)app.Documents.ActiveDocument;
      // Pending view changes and panel input are applied first. If either step fails, the
      // calculation does not start.
      if (!app.Documents.UpdateViews(doc))
        return;
      if (!app.Panels.ApplyInput())
        return;

      using (BackgroundWorkerForm backgorundForm = new BackgroundWorkerForm())
      {
        // The success message appears only when CalcPeriod returns true. The using block disposes
        // the form in both cases.
        if (backgorundForm.CalcPeriod(doc, doc.SelectedPeriodRow, null))
        {
          // Erfolgsmeldung
          MellerenApplication.ShowInfo(String.Format(Melleren.Properties.StringResources.MsgCalcSeletedPeriod, FWUtil.GetPeriodCode(doc.SelectedPeriodRow.FirstDay, doc.SelectedPeriodRow.LastDay)), HelpId.NoHelpAvailiable);
        }
      }
      return;

    }
  }
}
