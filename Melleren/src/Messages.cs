/*
 * Holds a fixed table of program messages keyed by MessageId and shows them in a modal
 * MellerenMessageBox. The constructor builds the table once. Show(MessageId, ...) looks up the
 * entry, fills its resource text with the caller's arguments and hands every setting to the
 * lower-level Show. That overload configures the box, opens it over the application's main form
 * and writes the checkbox state back through the ref parameter. An unknown id shows the "message
 * not found" entry instead, and a failure while building the box falls back to a plain MessageBox.
 */
using System;
using System.Windows.Forms;
using Melleren.Properties;

namespace Melleren
{
	/// <summary>
	/// MELLEREN-Programmmeldungen, die mit der Nummer und den Argumenten zum
	/// Anzeigen aufgerufen werden.
	/// </summary>
	internal class Messages
	{
		/// <summary>
		/// Describes how one message is shown: its dialog type, format text, help topic, buttons
		/// and whether the text is RTF.
		/// </summary>
		private class MessageItem
		{
			internal MessageId MessageId;
			internal MessageType MessageType;
			internal string Message;
			internal HelpId HelpId;
			internal MessageBoxButtons Buttons;
			internal bool IsRtfMessage;

			public MessageItem(MessageId id, MessageType mType, string msg, HelpId helpId,
				MessageBoxButtons buttons, bool isRtfMessage)
			{
				this.MessageId = id;
				this.MessageType = mType;
				this.Message = msg;
				this.HelpId = helpId;
				this.Buttons = buttons;
				this.IsRtfMessage = isRtfMessage;
			}
		}

		/// <summary>
		/// Maps a boxed MessageId to its MessageItem. Hashtable.Add throws on a duplicate key, so
		/// each id can be registered only once in BuildMessages.
		/// </summary>
		System.Collections.Hashtable _messageItems;

		public Messages()
		{
			_messageItems = BuildMessages();
		}

		/// <summary>
		/// Baut die Tabelle mit den vorhandenen Meldungen auf.
		/// </summary>
		/// <returns></returns>
		private System.Collections.Hashtable BuildMessages()
		{
			System.Collections.Hashtable t = new System.Collections.Hashtable();
			MessageItem mi = null;

			// Die Textmeldung kommt aus den Ressourcen.
			mi = new MessageItem(MessageId.MsgErrorMessageNotFound, MessageType.Error,
				Strings.Find(MessageId.MsgErrorMessageNotFound.ToString()), HelpId.NoHelpAvailiable, MessageBoxButtons.OK, false);
			t.Add(mi.MessageId, mi);

			mi = new MessageItem(MessageId.MsgUpdateFigureWarning, MessageType.Warning,
				Strings.Find(MessageId.MsgUpdateFigureWarning.ToString()), HelpId.NoHelpAvailiable,
				MessageBoxButtons.YesNoCancel, false);
			t.Add(mi.MessageId, mi);

			mi = new MessageItem(MessageId.MsgUpdatePeriodWarning, MessageType.Warning,
				Strings.Find(MessageId.MsgUpdatePeriodWarning.ToString()), HelpId.NoHelpAvailiable,
				MessageBoxButtons.YesNoCancel, false);
			t.Add(mi.MessageId, mi);

			return t;
		}

		/// <summary>
		/// Anzeigen der Meldung
		/// </summary>
		/// <param name="messageId"></param>
		/// <returns></returns>
		public DialogResult Show(MessageId messageId, bool showCheckbox, string checkBoxText, ref bool isChecked, params object[] args)
		{
			DialogResult dlgRes = DialogResult.Cancel;

			// For an unregistered id, the "not found" entry is shown with the id as {0}, without a
			// checkbox. Cancel is returned whatever the user clicks.
			if (!_messageItems.ContainsKey(messageId))
			{
				MessageItem entry = (MessageItem)_messageItems[MessageId.MsgErrorMessageNotFound];

				string msg = String.Format(entry.Message, messageId);

				// Nur eigener Hinweis bei ungültigem Bezeichner.
				Show(entry.MessageType, msg, entry.HelpId, entry.Buttons, entry.IsRtfMessage, false, null, ref isChecked);

				return dlgRes;
			}

			MessageItem mi = (MessageItem)_messageItems[messageId];
			
			// The stored text is a composite format string, so "{0}" in the resource is filled
			// from args[0], and so on.
			string helpText = String.Format(mi.Message, args);

			// Nachricht
			dlgRes = Show(mi.MessageType, helpText, mi.HelpId, mi.Buttons, mi.IsRtfMessage, showCheckbox, checkBoxText, ref isChecked);

			return dlgRes;
		}

		public DialogResult Show(MessageId messageId, params object[] args)
		{
			// This overload shows no checkbox, so the write-back into this local is discarded.
			bool isChecked = false;
			return Show(messageId, false, null, ref isChecked, args);
		}

		public DialogResult Show(MessageType messageType, string message, HelpId helpId,
			MessageBoxButtons buttons, bool isRtfMessage, bool showCheckbox, string checkBoxText, ref bool isChecked)
		{
			DialogResult dlgRes = DialogResult.Cancel;

			try
			{
				using (MellerenMessageBox box = new MellerenMessageBox())
				{
					box.Buttons = buttons;
					box.MessageType = messageType;
					box.Message = message;
					box.HelpId = helpId;
					box.IsRtfMessage = isRtfMessage;
					box.ShowCheckBox = showCheckbox;
					// The box's own checkbox caption is only overridden when a non-empty text is
					// given.
					if (!string.IsNullOrEmpty(checkBoxText))
						box.CheckBoxText = checkBoxText;
					// The caller's value is the initial state, and it is copied back after the
					// dialog closes, so the caller sees the user's final choice.
					box.CheckBoxChecked = isChecked;

					// Rahmenfenster direkt aufsetzen
					box.StartPosition = FormStartPosition.CenterParent;

					// Bei Exceptions kommt immer die Form in den Vordergrund,
					// wenn als Besitzer immer MainForm gesetzt wird.
					dlgRes = box.ShowDialog(MellerenApplication.Current.MainForm);

					isChecked = box.CheckBoxChecked;
				}
			}
			catch
			{
				// Hier wird immer dann eine Standardmeldung angezeigt, wenn ein Problem
				// beim Erstellen unserer eigenen Boxen aufkommt!!!
				MessageBox.Show(string.Format(
					Melleren.Properties.StringResources.ExShowMessageBox, message),
					Properties.StringResources.ProgException, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);

				// None, unlike the Cancel default, marks that the custom box could not be shown.
				dlgRes = DialogResult.None;
			}

			return dlgRes;
		}
	}
}
