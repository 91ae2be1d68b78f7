/*
 * Exports the calculation schema of the active plant document to a file the user picks. Execute
 * first checks the AdminPlantDocs permission and that a plant document is active. It then proposes
 * a name built from the plant name and today's date in the save-as folder, and asks for the target
 * through a save dialog. The export itself runs through CalcSchemaImportExport.Export while a
 * status message is shown. On success the chosen folder is stored as the last save-as directory;
 * on failure the exception message is shown in an error box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Melleren.Common;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Framework;
using Melleren.Properties;

namespace Melleren.Command
{
    class CmdAdminCalcSchemaExport : CmdBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            // Execute calls this check again, so a direct call without the permission also does
            // nothing.
            if (!app.Perms.AdminPlantDocs)
                return false;

            if (!(app.Documents.ActiveDocument is UiPlantDocument))
                return false;

            return true;
        }

        public override void Execute(object param)
        {
            if (CanExecute(param))
            {
                // CanExecute has already confirmed the type, so this cast cannot yield null.
                var doc = app.Documents.ActiveDocument as UiPlantDocument;

                string exportFile = QueryExportFileName(GetProposedFileName(doc.PlantName));
                // A cancelled dialog returns null, which ends the command before any status or
                // message appears.
                if (string.IsNullOrEmpty(exportFile))
                    return;

                ProgressInfo prog = app.ShowStatus("Rechenschema wird exportiert...");
                try
                {
                    CalcSchemaImportExport impexp = new CalcSchemaImportExport(doc);
                    impexp.Export(exportFile, null);

                    // The status display is ended on both the success and the error path, before
                    // the message box opens.
                    app.ShowStatus(prog);
                    MellerenApplication.ShowInfo(StringResources.MsgCalcSchemaExportOK, HelpId.NoHelpAvailiable);
                    
                    // The folder is stored only after a successful export, so a failed export
                    // leaves the next proposed folder unchanged.
                    Settings.Default.LastSavedAsDirectory = Path.GetDirectoryName(exportFile);
                }
                catch (Exception ex)
                {
                    app.ShowStatus(prog);
                    MellerenApplication.ShowError(string.Format(StringResources.MsgErrorCalcSchemaExport, ex.Message), HelpId.NoHelpAvailiable);    
                }
            }  
        }

        #endregion

        #region Support methods

        private string GetProposedFileName(string plantName)
        {
            // The plant name is cut to at most 100 characters, with "~~~" as the truncation
            // marker, and then turned into a valid file name.
            string filename = FileSystem.BuildValidFileName(StringUtil.LimitLength(plantName, 100, "~~~"));
            // For example, plant "Nord" becomes "Nord (yyyy-MM-dd)" with today's date filled in,
            // followed by the calc schema extension.
            filename = string.Format("{0} ({1:yyyy-MM-dd}){2}", filename, DateTime.Now, AlyFiles.DefaultCalcSchemaExtension);
            // If Combine or GetUniqueFileName throws, the last value reached is returned: either
            // the bare name or the combined path.
            try
            {
                filename = Path.Combine(Settings.Default.GetSaveAsDirectory(), filename);
                filename = FileSystem.GetUniqueFileName(filename); 
            }
            catch
            {
            }
            return filename;
        }

        private string QueryExportFileName(string fileName)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.CheckPathExists = true;
            // DefaultExt gets the extension constant without its first character.
            dialog.DefaultExt = AlyFiles.DefaultCalcSchemaExtension.Remove(0,1);
            dialog.Title = StringResources.ExportCalcSchemaFile;
            dialog.AddExtension = true;
            dialog.Filter = Util.BuildFileFilter(StringResources.CalcSchemaFiles, AlyFiles.GetCalcSchemaExt());
            dialog.FilterIndex = 1;
            dialog.RestoreDirectory = true;
            // The proposed path is split into a starting folder and a file name. A bare name gives
            // an empty folder.
            dialog.InitialDirectory = Path.GetDirectoryName(fileName);
            dialog.FileName = Path.GetFileName(fileName);
            // The user is asked before an existing file is replaced.
            dialog.OverwritePrompt = true;

            if (dialog.ShowDialog() == DialogResult.OK)
                return dialog.FileName;

            return null;
        }

        #endregion
    }
}
