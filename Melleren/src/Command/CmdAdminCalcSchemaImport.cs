/*
 * Imports a calculation schema file into the active plant document and reports the outcome.
 * Execute requires the EditSchema permission and an active plant document. It asks for the file
 * through an open dialog, and asks for confirmation only when the document already has figures.
 * The import runs through CalcSchemaImportExport.Import while a status message is shown.
 * ShowResult then sorts the returned messages by level and builds one summary, whose message box
 * type follows the most severe level found.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Melleren.Common;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Facade.ImportExport;
using Melleren.Properties;
using ResultCode=Melleren.Facade.ResultCode;

namespace Melleren.Command
{
    class CmdAdminCalcSchemaImport : CmdBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            if (!app.Perms.EditSchema)
                return false;

            if (!(app.Documents.ActiveDocument is UiPlantDocument))
                return false;

            return true;
        }

        public override void Execute(object param)
        {
            if (CanExecute(param))
            {
                var doc = app.Documents.ActiveDocument as UiPlantDocument;

                string importFile = QueryImportFileName();
                if (string.IsNullOrEmpty(importFile))
                    return;

                // An empty document, with no figures, is imported into without asking the user.
                if (doc.Figure.Count > 0)
                {
                    if (!ConfirmImport())
                        return;
                }
                
                ProgressInfo prog = app.ShowStatus("Rechenschema wird importiert...");
                try
                {
                    CalcSchemaImportExport impexp = new CalcSchemaImportExport(doc);
                    // The ImportResult carries the count of imported records and the message list
                    // that ShowResult evaluates.
                    ImportResult importResult = impexp.Import(importFile, null, true);

                    // The status display is closed before the result box so that it does not stay
                    // visible behind it.
                    app.ShowStatus(prog);

                    ShowResult(importResult);

                }
                catch (Exception ex)
                {
                    app.ShowStatus(prog);
                    // The inner exception's message is passed as a second argument. With no inner
                    // exception, ?. yields null, which string.Format renders as empty text.
                    MellerenApplication.ShowError(string.Format(StringResources.MsgErrorCalcSchemaImport, ex.Message, ex.InnerException?.Message), HelpId.NoHelpAvailiable);    
                }
            }
        }

        #endregion

        #region Support methods

        private bool ConfirmImport()
        {
            // Only OK continues the import; Cancel or closing the box returns false.
            return MellerenApplication.ShowOKCancelQuestion(StringResources.MsgConfirmCalcSchemaImport, HelpId.NoHelpAvailiable) == DialogResult.OK;
        }

        private string QueryImportFileName()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.CheckPathExists = true;
            dialog.DefaultExt = AlyFiles.DefaultCalcSchemaExtension.Remove(0,1);
            dialog.Title = StringResources.ImportCalcSchemaFile;
            dialog.AddExtension = true;
            dialog.Filter = Util.BuildFileFilter(StringResources.CalcSchemaFiles, AlyFiles.GetCalcSchemaExt());
            dialog.FilterIndex = 1;
            dialog.RestoreDirectory = true;
            dialog.InitialDirectory = Settings.Default.GetSaveAsDirectory();

            if (dialog.ShowDialog() == DialogResult.OK)
                return dialog.FileName;

            return null;
        }

        private void ShowResult(ImportResult res)
        {
            StringBuilder warnings = new StringBuilder();
            StringBuilder errors = new StringBuilder();
            StringBuilder infos = new StringBuilder();

            var warnCount = 0;
            var errCount = 0;
            var infoCount = 0;
            // Messages with a level other than Error, Warning or Info are neither counted nor
            // listed.
            foreach (DataExchangeMessage msg in res.Messages)
            {
                if (msg.Level == MessageLevel.Error)
                {
                    errCount += 1;
                    errors.AppendLine(msg.Text);
                }
                else if (msg.Level == MessageLevel.Warning)
                {
                    warnCount += 1;
                    warnings.AppendLine(msg.Text);
                }
                else if (msg.Level == MessageLevel.Info)
                {
                    infoCount += 1;
                    infos.AppendLine(msg.Text);
                }
            }

            StringBuilder sb = new StringBuilder();

            // The wording follows the count: 0 gives "keine Systemvariablen", 1 gives "eine
            // Systemvariable", and 5 gives "5 Systemvariablen".
            if (res.RecordsImported == 0)
                sb.Append("Es wurden keine Systemvariablen importiert!");
            else if (res.RecordsImported == 1)
                sb.Append("Es wurde eine Systemvariable importiert!");
            else
                sb.AppendFormat("Es wurden {0} Systemvariablen importiert!", res.RecordsImported);
            sb.AppendLine();

            // A blank line separates the count sentence from the lists, but only when at least one
            // list follows.
            if (errCount > 0 || warnCount > 0 || infoCount > 0)
                sb.AppendLine();

            if (errCount > 0)
            {
                sb.AppendFormat("Fehler ({0}):", errCount).AppendLine();
                // AppendLine after the collected lines adds an empty line after each section. For
                // example, 2 errors and 1 warning give "Fehler (2):" with two lines, a blank line,
                // then "Warnungen (1):" with one line.
                sb.AppendLine(errors.ToString());
            }

            if (warnCount > 0)
            {
                sb.AppendFormat("Warnungen ({0}):", warnCount).AppendLine();
                sb.AppendLine(warnings.ToString());
            }

            if (infoCount > 0)
            {
                sb.AppendFormat("Infos ({0}):", infoCount).AppendLine();
                sb.AppendLine(infos.ToString());
            }

            // All three box types use the same fixed size of 400 by 220.
            Size dialogSize = new Size(400, 220);
            // An Error box is shown when any error message exists or the overall ResultCode is
            // Error, even without error messages. A Warning box needs warnings and no errors.
            // Otherwise an Info box appears, also when there are no messages at all.
            if (errCount > 0 || res.ResultCode == ResultCode.Error)
                MellerenApplication.ShowMessageBox(MessageType.Error, sb.ToString(), HelpId.NoHelpAvailiable, MessageBoxButtons.OK, false, dialogSize);
            else if (warnCount > 0)
                MellerenApplication.ShowMessageBox(MessageType.Warning, sb.ToString(), HelpId.NoHelpAvailiable, MessageBoxButtons.OK, false, dialogSize);
            else
                MellerenApplication.ShowMessageBox(MessageType.Info, sb.ToString(), HelpId.NoHelpAvailiable, MessageBoxButtons.OK, false, dialogSize);
        }

        #endregion
    }
}
