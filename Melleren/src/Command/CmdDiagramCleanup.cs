/*
 * Cleans up the plant, balance and energy diagrams of the active plant document, after the user
 * confirms an info box with OK. This requires the EditSchema permission, which also controls
 * visibility. GetDiagram looks up each diagram's page in the content panel by key. A page that is
 * not found yields null, which is passed on to PlantDocumentCleanup.Cleanup.
 */
using System.Windows.Forms;
using Melleren.Common;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Facade.Diagram;
using Melleren.Properties;

namespace Melleren.Command
{
    class CmdDiagramCleanup : CmdBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            if (!app.Perms.EditSchema)
                return false;

            return app.Documents.ActiveDocument is UiPlantDocument;
        }

        public override bool IsVisible()
        {
            return app.Perms.EditSchema;
        }

        public override void Execute(object param)
        {
            if (CanExecute(param) && PromptForCleanup())
            {
                UiPlantDocument doc = app.Documents.ActiveDocument as UiPlantDocument;
                
                // The tool receives the same active document as doc, through a second cast.
                PlantDocumentCleanup tool = new PlantDocumentCleanup(app.Documents.ActiveDocument as UiPlantDocument);

                // The balance and energy views are hidden before GetDiagram looks up their pages.
                doc.ShowBalanceView(false);
                doc.ShowEnergyView(false);
                
                tool.Cleanup(GetDiagram(doc, DiagramType.Plant), 
                             GetDiagram(doc, DiagramType.Balance),
                             GetDiagram(doc, DiagramType.Energy));
            }
        }

        public bool PromptForCleanup()
        {

            // The box is sized 380 by 200 with OK and Cancel buttons; only OK returns true.
            return MellerenApplication.ShowMessageBox(MessageType.Info, StringResources.MsgDiagramCleanup, HelpId.NoHelpAvailiable, 
                               MessageBoxButtons.OKCancel, false, new System.Drawing.Size(380, 200)) == DialogResult.OK;
        }

        #endregion

        #region Helper methods

        private PlantDiagram GetDiagram(UiPlantDocument doc, DiagramType diagram)
        {
            // The key built from the document and the diagram type identifies the page within the
            // content panel.
            string   key = PlantShemaPage.MakeKey(doc, diagram);
            PlantShemaPage page = app.Panels.ContentPanel.GetPlantSchemaPage(key); 
            if (page == null)
                return null;
            return page.PlantSchema.Diagram;
        }
        #endregion
    }
}
