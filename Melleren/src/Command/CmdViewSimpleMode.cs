using Melleren.Common;
using Melleren.Properties;
using Melleren.Documents;

namespace Melleren.Command
{
    /// <summary>
    /// Wechselt die Ansicht der Anwendung in den einfachen Modus
    /// </summary>
	class CmdViewSimpleMode : CmdBase
	{
        /// <summary>
        /// Auch im erweiterten Modus ausführbar
        /// </summary>
        /// <param name="param">Noch nicht benutzt</param>
        /// <returns><code>True</code> - ausführbar</returns>
		public override bool CanExecute(object param)
		{
			// Always true, so switching is offered in either mode.
			return true;
		}

        /// <summary>
        /// Wechseln der Ansicht
        /// </summary>
        /// <param name="param">Noch nicht benutzt</param>
		public override void Execute(object param)
		{
			if (CanExecute(param))
			{
                // The mode switches only when the prompt is confirmed or suppressed.
                if (this.PropmtChangeToSimpleView())
                {
                    app.AppMode = ApplicationMode.Simple;
                }
			}
		}

        /// <summary>
        /// Eventuell zeigt die Warnung an, dass beim Umschalten der Ansicht eventuell
        /// alle geöffneten Dokumente geschlossen werden.
        /// </summary>
        /// <returns><code>true</code> Ansicht kann umgeschaltet werden</returns>
		private bool PropmtChangeToSimpleView()
        {
            // The key is shared with the advanced-mode command, so a suppression stored by either
            // one skips this prompt too.
            if (app.Settings.IsSuppressedMessage(SuppresedMessageKey.ToggleMainView))
            {
                return true;
            }

            using (MellerenMessageBox dlg = new MellerenMessageBox())
            {
                dlg.CheckBoxChecked = false;
                dlg.CheckBoxText = Melleren.Properties.StringResources.SupressMessage;
                dlg.ShowCheckBox = true;
                dlg.Buttons = System.Windows.Forms.MessageBoxButtons.OKCancel;
                dlg.MessageType = MessageType.Info;
                dlg.Message = StringResources.MsgChangeToSimpleView;
                dlg.HelpId = HelpId.NoHelpAvailiable;
                dlg.IsRtfMessage = false;

                dlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                bool ok = dlg.ShowDialog(app.DialogParent) == System.Windows.Forms.DialogResult.OK;
                // Suppression is saved only when the user confirms with OK and ticks the checkbox.
                // Cancel with a ticked box saves nothing.
                if (ok && dlg.CheckBoxChecked)
                {
                    app.Settings.AddSuppressedMessage(SuppresedMessageKey.ToggleMainView);
                }
                return ok;
            }
        }
	}
}
