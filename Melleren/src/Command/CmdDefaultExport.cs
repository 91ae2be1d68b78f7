/*
 * Opens the default export dialog for the active plant document. A CmdDefaultExportParam passed as
 * the parameter supplies the parent form, the year and the export folder. Without one, defaults
 * are built from the application, the document and the settings.
 */
using System;
using Melleren.Documents;
using Melleren.Properties;

namespace Melleren.Command
{
    class CmdDefaultExport : CmdBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            return app.Documents.ActiveDocument is UiPlantDocument;
        }

        public override void Execute(object param)
        {
            if (CanExecute(param))
            {
                UiPlantDocument doc = app.Documents.ActiveDocument as UiPlantDocument;

                // Any other parameter, including null, leads to defaults: the dialog parent, the
                // year of the selected period's first day or the current year if no period is
                // selected, and the report directory.
                CmdDefaultExportParam exportParam = param as CmdDefaultExportParam;
                if (exportParam == null)
                {
                    exportParam = new CmdDefaultExportParam
                                      {
                                          ParentForm = app.DialogParent, 
                                          Year = doc.SelectedPeriodRow != null ? doc.SelectedPeriodRow.FirstDay.Year : DateTime.Now.Year, 
                                          ExportDir = Settings.Default.GetReportDirectory()
                                      };

                }
                using (DefaultExportForm exportForm = new DefaultExportForm(doc, exportParam.Year))
                {
                    // The export folder is set after construction and before the dialog is shown.
                    exportForm.ExportDir = exportParam.ExportDir;
                    exportForm.ShowDialog(exportParam.ParentForm);
                }
            }
        }

        #endregion
    }
}
