using System.Windows.Forms;

using Melleren.Properties;
using Melleren.Common;
using Melleren.Framework;
using Melleren.Facade;

namespace Melleren.Command
{
    /// <summary>
    /// Startpunkt für das Erstellen einer Datenbankkopie
    /// </summary>
	class CmdLeExportDatabase : CmdBase
	{
        /// <summary>
        /// Prüft, ob der Benutzer berechtigt ist, ein Datenbankkopie zu erstellen
        /// </summary>
        /// <param name="param">Noch nicht benutzt. Erwartet: "Null"</param>
        /// <returns>Liefert <code>true</code> wenn der Benutzer mindestens eins der folgenden Rechte hat: Verwaltung - Datenbank ODER Verwaltung - Datenbank-Sicherung</returns>
		public override bool CanExecute(object param)
		{
			// Either right is enough. A user needs just one of database administration or database
			// backup.
			return (app.Perms.AdminDatabase || app.Perms.AdminDbBackup);
		}

        /// <summary>
        /// Startet den Dialog zum Erstellen einer Datenbankkopie
        /// </summary>
        /// <param name="param">Noch nicht benutzt. Erwartet: "Null"</param>
		public override void Execute(object param)
		{
			// Checked again because Execute can be called without the caller testing CanExecute
			// first.
			if (CanExecute(param))
			{
                // Open documents have to be closed before a copy is made. If the user declines,
                // the dialog is not shown.
                if (PromptCloseDocuments() == false)
                {
                    return;
                }

                // A form shown with ShowDialog is not disposed on close, hence the using block.
                using(ExportLightDbForm dlg = new ExportLightDbForm())
                {
                    dlg.ShowDialog(app.MainForm);
                }
			}
		}
	}
}
