/*
 * Command that opens the diagram import dialog for the active plant document. It requires the
 * schema-edit right and an active UiPlantDocument.
 */
using System.Windows.Forms;

using Melleren.Documents;

namespace Melleren.Command
{
	class CmdAdmizenlaRenImport : CmdBase
	{
		public override bool CanExecute(object param)
		{
			return (app.Perms.EditSchema && 
                ((app.Documents.ActiveDocument) is UiPlantDocument));
		}

		public override void Execute(object param)
		{
			// The repeated check also guarantees the as-cast below yields a document.
			if (CanExecute(param))
			{
                using (ImportDiagramForm dlg = new ImportDiagramForm(app.Documents.ActiveDocument as UiPlantDocument))
                {
                    dlg.ShowDialog(app.MainForm);
                }
			}
		}
	}
}
