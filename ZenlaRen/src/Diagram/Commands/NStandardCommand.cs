/*
 * Defines the standard editing and file commands (new, open, save, cut, copy, paste, delete, undo,
 * redo, print preview and diagram options) and decides, for each command id, when the command is
 * enabled and what it does. GetStandardCommands builds one instance per id and gives each its
 * image, text and keyboard shortcut. CanExecute decides whether a command is enabled, and Execute
 * runs it. Undo and redo are drop commands, and GetDropMenu supplies their history list popup.
 * Each Execute call that passes CanExecute ends with a diagram panel refresh and a call to
 * OnCommandExecuted.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using ZenlaRen.Diagram.VisualInterface;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.History;
using ZenlaRen.UIControls;
using ZenlaRen.UIControls.CommandBars;

namespace ZenlaRen.Diagram.Commands
{
	[Serializable]
	internal class NStandardCommand : ZenlaRenCommand
	{
		//CTOR

		internal NStandardCommand (NCommandType type) : base(type)
		{
			// Marks the command as part of the standard range, whatever its id is.
			this.m_CommandRange = CommandRange.Standard;
		}

		//INTERFACE

		public override bool IsChecked ()
		{
			// None of the standard commands is a toggle, so none is ever drawn checked.
			return false;
		}

		public override bool CanExecute ()
		{
			// The base rules are checked first, and a false result there disables the command
			// whatever its id.
			if (!base.CanExecute ())
				return false;

			switch ((CommandID)m_CommandID)
			{
				case CommandID.ID_UNDO:
				{
					// Undo is enabled only while the document's history has a step to undo; redo
					// below follows the same rule.
					return ((NHistory)((NDocument)m_Document).History).CanUndo();
				}
				case CommandID.ID_REDO:
				{
					return ((NHistory)((NDocument)m_Document).History).CanRedo();
				}
				case CommandID.ID_PASTE:
				{
					return m_Document.Clipboard.CanPaste();
				}
				// Cut, copy and delete share one rule: each is enabled only when the clipboard
				// reports that it can copy.
				case CommandID.ID_CUT:
				case CommandID.ID_COPY:
				case CommandID.ID_DELETE:
				{
					return m_Document.Clipboard.CanCopy();
				}
			}

			// New, open, save, print preview and diagram options have no extra rule, so they stay
			// enabled once the base check passes.
			return true;
		}

		public override bool Execute (object param)
		{
			// This repeats the enable check, so a disabled command returns false without acting or
			// refreshing.
			if (!CanExecute())
				return false;

			// Only new, open and save overwrite this result; every other case reports success.
			bool bRes = true;
			CommandID id = (CommandID)m_CommandID;

			switch (id)
			{
				case CommandID.ID_UNDO:
				{
					// A non-null param is cast to an int step count. The loop runs param + 1
					// times, so 0 undoes one step and 2 undoes three.
					if (param != null)
					{
						Cursor c = Cursor.Current;
						Cursor.Current = Cursors.WaitCursor;
						// Refresh stays locked while the steps run and is released before the
						// single refresh at the end of Execute; the saved cursor is restored
						// afterwards.
						m_DocumentManager.DiagramPanel.LockRefresh = true;
						for (int i=0; i<=(int)param; i++)
							((NHistory)((NDocument)m_Document).History).Undo();
						m_DocumentManager.DiagramPanel.LockRefresh = false;
						Cursor.Current = c;
					}
					else
						((NHistory)((NDocument)m_Document).History).Undo();
					break;
				}
				case CommandID.ID_REDO:
				{
					// Same count rule as undo: a param of 1 redoes two steps.
					if (param != null)
					{
						Cursor c = Cursor.Current;
						Cursor.Current = Cursors.WaitCursor;
						m_DocumentManager.DiagramPanel.LockRefresh = true;
						for (int i=0; i<=(int)param; i++)
							((NHistory)((NDocument)m_Document).History).Redo();
						m_DocumentManager.DiagramPanel.LockRefresh = false;
						Cursor.Current = c;
					}
					else
						((NHistory)((NDocument)m_Document).History).Redo();
					break;
				}
				case CommandID.ID_NEW:
				{
					bRes = m_DocumentManager.DiagramPanel.DocumentManager.NewDocument();
					break;
				}
				case CommandID.ID_OPEN:
				{
					bRes = m_DocumentManager.DiagramPanel.DocumentManager.OpenDocument();
					break;
				}
				case CommandID.ID_SAVE:
				{
					bRes = m_DocumentManager.DiagramPanel.DocumentManager.SaveDocument();
					break;
				}
				case CommandID.ID_DELETE:
				{
					((NSelection)m_Document.Selection).DeleteObjects();
					break;
				}
				case CommandID.ID_COPY:
				{
					m_Document.Clipboard.Copy();
					break;
				}
				case CommandID.ID_CUT:
				{
					m_Document.Clipboard.Cut();
					break;
				}
				case CommandID.ID_PASTE:
				{
					m_Document.Clipboard.Paste();
					break;
				}
				case CommandID.ID_PRINT_PREVIEW:
				{
					NPrintManager pm = null;
					try
					{
                        pm = new NPrintManager((NDocument)m_Document);
					}
					catch (Exception ex)
					{
						// If the print manager can't be built, the error is shown and pm stays
						// null, so the preview is skipped but Execute still refreshes and returns
						// true.
						MessageBox.Show("Failed to initialize the print manager.",
							"The exception was: "+ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					
					if (pm != null)
					{
						// Page settings are loaded into the manager before the dialog and written
						// back after it closes, so changes made in the preview reach the page.
						pm.LoadFromPage();
						pm.ShowDialog();
						pm.SaveToPage();
					}
				
					break;
				}
				case CommandID.ID_DIAGRAM_OPTIONS:
				{
					m_DocumentManager.DiagramPanel.DocumentManager.ShowOptions();
					break;
				}
			}

			// Runs for every id that passed CanExecute, including one whose new, open or save call
			// returned false.
			m_DocumentManager.DiagramPanel.Refresh();
			OnCommandExecuted ();
		
			return bRes;
		}

		public override NPopupWindow GetDropMenu ()
		{
			switch ((CommandID)m_CommandID)
			{
				case (CommandID.ID_UNDO):
				case (CommandID.ID_REDO):
				{
					// Each call builds a new popup. Its WindowPopup handler fills the list from
					// the history when the window opens, so the entries match the history at that
					// moment.
					NMultiHistoryPopupWindow w = GetUndoRedoMenu ();
					w.Command = this;
					w.WindowPopup += new EventHandler (this.UndoRedoWindowPopup);
					return w;
				}
			}
			return null;
		}

		//IMPLEMENTATION

		internal NMultiHistoryPopupWindow GetUndoRedoMenu ()
		{
			return new NMultiHistoryPopupWindow();
		}

		// File methods here

		internal bool ResolveFile (Stream stream)
		{
			// Stream.Null counts as no file and returns false. Any other stream is closed here, so
			// the caller must not use it after a true result.
			if (stream == Stream.Null)
				return false;
			stream.Close();
			return true;
		}

		internal bool SaveFile (Stream stream)
		{
			// A null stream returns false; any other stream is closed and true is returned.
			if (stream == null)
				return false;
			stream.Close();
			return true;
		}

		// LOAD METHODS

		internal static ArrayList GetStandardCommands ()
		{
			// One command is built per standard id, in toolbar order. The variables c and s are
			// reused for each entry, and every Add stores a new instance.
			ArrayList res = new ArrayList();

			NStandardCommand c;
			NShortcut s;

			// new
			c = new NStandardCommand(NCommandType.None);
			c.ImageIndex = (int)StandardImage.New;
			c.Description = "New";
			c.ID = (int)CommandID.ID_NEW;
			s = new NShortcut (Keys.N, Keys.Control);
			c.Shortcut = s;
			res.Add (c);

			// open
			c = new NStandardCommand(NCommandType.None);
			c.ImageIndex = (int)StandardImage.Open;
			c.Description = "Open";
			c.ID = (int)CommandID.ID_OPEN;
			s = new NShortcut (Keys.O, Keys.Control);
			c.Shortcut = s;
			res.Add (c);

			// save
			c = new NStandardCommand(NCommandType.None);
			c.ImageIndex = (int)StandardImage.Save;
			c.Description = "Save";
			c.ID = (int)CommandID.ID_SAVE;
			s = new NShortcut (Keys.S, Keys.Control);
			c.Shortcut = s;
			res.Add (c);

			// cut
			c = new NStandardCommand(NCommandType.None);
			c.ImageIndex = (int)StandardImage.Cut;
			c.Description = "Cut";
			c.ID = (int)CommandID.ID_CUT;
			s = new NShortcut (Keys.X, Keys.Control);
			c.Shortcut = s;
			res.Add (c);

			// copy
			c = new NStandardCommand(NCommandType.None);
			c.ImageIndex = (int)StandardImage.Copy;
			c.Description = "Copy";
			c.ID = (int)CommandID.ID_COPY;
			s = new NShortcut (Keys.C, Keys.Control);
			c.Shortcut = s;
			res.Add (c);

			// paste
			c = new NStandardCommand(NCommandType.None);
			c.ImageIndex = (int)StandardImage.Paste;
			c.Description = "Paste";
			c.ID = (int)CommandID.ID_PASTE;
			s = new NShortcut (Keys.V, Keys.Control);
			c.Shortcut = s;
			res.Add (c);

			// delete
			c = new NStandardCommand(NCommandType.None);
			c.ImageIndex = (int)StandardImage.Delete;
			c.Description = "Delete";
			c.ID = (int)CommandID.ID_DELETE;
			// Delete uses the bare Delete key with no modifier.
			s = new NShortcut (Keys.Delete, Keys.None);
			c.Shortcut = s;
			res.Add (c);

			// undo
			c = new NStandardCommand(NCommandType.Drop);
			c.ImageIndex = (int)StandardImage.Undo;
			c.Description = "Undo";
			c.ID = (int)CommandID.ID_UNDO;
			s = new NShortcut (Keys.Z, Keys.Control);
			c.Shortcut = s;
			res.Add (c);

			// redo
			c = new NStandardCommand(NCommandType.Drop);
			c.ImageIndex = (int)StandardImage.Redo;
			c.Description = "Redo";
			c.ID = (int)CommandID.ID_REDO;
			s = new NShortcut (Keys.Y, Keys.Control);
			c.Shortcut = s;
			res.Add (c);

			// print
			c = new NStandardCommand(NCommandType.None);
			c.ImageIndex = (int)StandardImage.PrintPreview;
			c.Description = "Print Preview";
			c.ID = (int)CommandID.ID_PRINT_PREVIEW;
			res.Add (c);

			// diagram options
			c = new NStandardCommand (NCommandType.None);
			c.Description = "Diagram Options";
			c.ID = (int)CommandID.ID_DIAGRAM_OPTIONS;
			c.ImageIndex = (int) StandardImage.Options;
			res.Add (c);

			return res;
		}

		/// <summary>
		/// This is the handler hooked up in GetDropMenu; the sender is the popup that raised the
		/// event.
		/// </summary>
		private void UndoRedoWindowPopup (object sender, EventArgs e)
		{
			((NMultiHistoryPopupWindow)sender).PopulateListBox(((NDocument)m_Document).History);
		}
	
 	}
}
