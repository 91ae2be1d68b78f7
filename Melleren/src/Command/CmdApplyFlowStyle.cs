/*
 * Applies the LineLinkStyle passed as the command parameter to the plant schema on the selected
 * content page. The command is disabled without the EditSchema permission, when the parameter is
 * of another type, or when no PlantShemaPage is selected.
 */
using Melleren.Documents;
using Melleren.Properties;
using ZenlaRen.Diagram;


namespace Melleren.Command
{
    class CmdApplyFlowStyle : CmdBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            if (!app.Perms.EditSchema)
                return false;

            if (!(param is LineLinkStyle))
                return false;

            return app.Panels.ContentPanel.SelectedDocumentPage is PlantShemaPage;
        }

        public override void Execute(object param)
        {
            // Both casts are safe here, because CanExecute has checked the page type and the
            // parameter type.
            if(CanExecute(param))
                (app.Panels.ContentPanel.SelectedDocumentPage as PlantShemaPage).PlantSchema.ApplyLinkStyle((LineLinkStyle) param);
        }

        #endregion
    }
}
