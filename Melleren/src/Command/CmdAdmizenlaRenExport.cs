/*
 * Command that opens the diagram export dialog for the active plant document. It is enabled only
 * when the user holds the plant-document admin right and the active document is a UiPlantDocument.
 */
using System.Windows.Forms;

using Melleren.Documents;

namespace Melleren.Command
{
	class CmdAdmizenlaRenExport : CmdBase
	{
        /// <summary>
        /// Prüfen, ob das Anlagendokument exportiert werden kann.
        /// </summary>
        /// <param name="param">Noch nicht benutzt.</param>
        public override bool CanExecute(object param)
		{
            return (app.Perms.AdminPlantDocs &&
                ((app.Documents.ActiveDocument) is UiPlantDocument));
		}

		public override void Execute(object param)
		{
			// Execute repeats the check so that direct calls also do nothing without the right or
			// the document type. The check also makes the as-cast below non-null.
			if (CanExecute(param))
			{
                using (ExportDiagramForm dlg = new ExportDiagramForm(app.Documents.ActiveDocument as UiPlantDocument))
                {
                    dlg.ShowDialog(app.MainForm);
                }
			}
		}
	}
}
