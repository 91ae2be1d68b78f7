using Melleren.Common;
using Melleren.Properties;
using Melleren.Documents;

namespace Melleren.Command
{
    /// <summary>
    /// Wechselt die Ansicht der Anwendung in den erweiterten Modus
    /// </summary>
    class CmdViewAdvancedMode : CmdBase
    {
        /// <summary>
        /// Auch im einfachen Modus ausführbar
        /// </summary>
        /// <param name="param">Noch nicht benutzt</param>
        /// <returns><code>True</code> - ausführbar</returns>
        public override bool CanExecute(object param)
        {
            // Always true, so the command is available in either mode.
            return true;
        }

        /// <summary>
        /// Wechselt in den erweiterten Modus
        /// </summary>
        /// <param name="param">Noch nicht benutzt</param>
        public override void Execute(object param)
        {
            if (CanExecute(param))
            {
                // AppMode changes only after confirmation or when the prompt is suppressed. Cancel
                // leaves the mode untouched.
                if (this.PropmtChangeToAdvancedView())
                {
                    app.AppMode = ApplicationMode.Advanced;
                }
            }
        }

        /// <summary>
        /// Eventuell zeigt die Warnung an, dass beim Umschalten der Ansicht eventuell
        /// alle geöffneten Dokumente geschlossen werden.
        /// </summary>
        /// <returns><code>true</code> Ansicht kann umgeschaltet werden</returns>
        private bool PropmtChangeToAdvancedView()
        {
            // ToggleMainView is the same key the simple-mode command uses, so suppressing either
            // prompt suppresses both.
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
                dlg.Message = StringResources.MsgChangeToAdvancedView;
                dlg.HelpId = HelpId.NoHelpAvailiable;
                dlg.IsRtfMessage = false;

                dlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                // Only OK counts as consent. Closing the dialog any other way returns false.
                bool ok = dlg.ShowDialog(app.DialogParent) == System.Windows.Forms.DialogResult.OK;
                // A ticked checkbox is stored only together with OK, so cancelling never
                // suppresses future prompts.
                if (ok && dlg.CheckBoxChecked)
                {
                    app.Settings.AddSuppressedMessage(SuppresedMessageKey.ToggleMainView);
                }
                return ok;
            }
        }
    }
}
