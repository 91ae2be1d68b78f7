/*
 * Connects a list of commands to a command bar. It subscribes to each command's CommandExecuted
 * event. After a command runs, it refreshes every toolbar button from its command. It finds
 * commands by ID or by key shortcut. Button lists come from walking the command bar's child
 * controls: each child is taken as a row, and each row's children are cast to NToolBar.
 * SetCommandBar must be called before button refreshes or button lookups do anything; until then
 * they return early or return null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaRen.UIControls.CommandBars
{
	public class NCommandManager
	{
		public NCommandManager()
		{
			m_arrCommands = new System.Collections.ArrayList();
		}

		#region Events
		/// <summary>
		/// Any exception thrown during the refresh is swallowed, so a failing button update never
		/// reaches the event source.
		/// </summary>
		void UpdateButtons(object sender, EventArgs e)
		{
			try
			{
				if(m_CommandBar == null)
					return;

				UpdateButtons();
			}
			catch(Exception)
			{
				return;
			}
		}

		/// <summary>
		/// OnCommand is raised even when no command bar is attached. The Begin/End update events
		/// fire only around an actual button refresh.
		/// </summary>
		protected virtual void CommandExecuted(object sender, EventArgs e)
		{
			NCommand comm = sender as NCommand;
			if(OnCommand != null)
				OnCommand(comm, new EventArgs());

			if(m_CommandBar == null)
				return;

			if(BeginUpdateAfterExecute != null)
				BeginUpdateAfterExecute(comm, new EventArgs());

			UpdateButtons();

			if(EndUpdateAfterExecute != null)
				EndUpdateAfterExecute(comm, new EventArgs());
		}
		#endregion
		#region public events
		public event EventHandler OnCommand;
		public event EventHandler BeginProcessCmdKey;
		public event EventHandler EndProcessCmdKey;
		public event EventHandler BeginUpdateAfterExecute;
		public event EventHandler EndUpdateAfterExecute;
		#endregion public events
		
		#region Private members
		/// <summary>
		/// Returns null, not an empty list, when no command bar is set.
		/// </summary>
		protected System.Collections.ArrayList GetToolBarButtons()
		{
			if(m_CommandBar == null)
				return null;

			System.Collections.ArrayList arr = new System.Collections.ArrayList();

			foreach (object row in m_CommandBar.Controls)
			{
				foreach (object tb in ((Control)row).Controls) 
				{
					foreach(NToolBarButton tbButton in ((NToolBar)tb).Buttons)
					{
						arr.Add(tbButton);
					}
				}
			}

			return arr;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Each call adds another subscription, so calling it twice makes CommandExecuted run twice
		/// per execution.
		/// </summary>
		protected virtual void InitCommands()
		{
			foreach(NCommand ncm in m_arrCommands)
			{
				ncm.CommandExecuted += new EventHandler(CommandExecuted);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void AttachToCommandExecute(System.Collections.ArrayList commands)
		{
			foreach(NCommand ncm in commands)
				ncm.CommandExecuted += new EventHandler(CommandExecuted);

		}

		/// <summary>
		/// Unlike UpdateButtons, this refreshes every button, including those with no command. It
		/// pushes command state into a hosted control only when the button has both a control and a
		/// command.
		/// </summary>
		internal void UpdateToolBarsAfterExecute(NCommand comm)
		{
			if(BeginUpdateAfterExecute != null)
				BeginUpdateAfterExecute(comm, new EventArgs());

			System.Collections.ArrayList buttons = GetToolBarButtons();
			if(buttons != null)
			foreach(NToolBarButton b in buttons)
			{
				b.UpdateFromCommand();
				if(b.Control != null && b.Command != null)
					b.Command.UpdateControl(b.Control);
			}

			if(EndUpdateAfterExecute != null)
				EndUpdateAfterExecute(comm, new EventArgs());
		}

		/// <summary>
		///  Process a command key.
		/// </summary>
		/// <param name="keys">One of the <see cref="Keys"/> values that represents the key to process. </param>
		/// <retval>true if the keystroke was processed and consumed by the control; otherwise, false to allow further
		/// processing.</retval>
		public bool ProcessCmdKey(Keys keys)
		{
			// Subscribers receive the key value as the sender.
			if(BeginProcessCmdKey != null)
				BeginProcessCmdKey(keys, new EventArgs());
			
			NCommand c = ResolveCommandByShortcut(keys);
			// When no command matches, the method returns false before EndProcessCmdKey is raised,
			// so Begin and End are not always paired.
			if(c == null)
				return false;

			bool retVal = c.Execute(null);

			if(EndProcessCmdKey != null)
				EndProcessCmdKey(keys, new EventArgs());

			return retVal;
		}

		internal NCommand ResolveCommandByShortcut(Keys keys)
		{
			foreach(NCommand ncm in m_arrCommands)
			{
				if(ncm.Shortcut == null)
					continue;
				
				// The key and modifiers are combined before comparing; for example Keys.S |
				// Keys.Control matches a Ctrl+S press. The first matching command in list order
				// wins.
				if((ncm.Shortcut.Key | ncm.Shortcut.Modifiers) == keys)
					return ncm;
			}
			return null;	
		}

		internal NCommand ResolveCommandByID(int id)
		{
			foreach(NCommand ncm in m_arrCommands)
			{
				if(ncm.ID == id)
					return ncm;
			}
			return null;
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ExecuteCommand(int id, object param)
		{
			NCommand ncm = ResolveCommandByID(id);
			return ncm.Execute(param);	
		}

		public NCommand GetCommand(int id)
		{
			foreach(NCommand ncm in m_arrCommands)
			{
				if(ncm.ID == id)
					return ncm;
			}
			return null;	
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public System.Collections.ArrayList GetCommands()
		{
			// This returns the manager's own list, not a copy, so changes to it affect shortcut
			// and ID lookups.
			return m_arrCommands;
		}

		internal System.Collections.ArrayList GetToolBarButtonsFromCommandID(int id)
		{
			if(m_CommandBar == null)
				return null;
			
			System.Collections.ArrayList arr = new System.Collections.ArrayList();
			System.Collections.ArrayList arrAllButtons = GetToolBarButtons();
			foreach(NToolBarButton tb in arrAllButtons)
			{
				if(tb.Command != null)
					if(tb.Command.ID == id)
						arr.Add(tb);
			}

			return arr;	
		}

		/// <summary>
		/// Buttons without a command are skipped.
		/// </summary>
		protected virtual void UpdateButtons()
		{
			if(m_CommandBar == null)
				return;

			foreach (object row in m_CommandBar.Controls) 
			{
				foreach (object tb in ((Control)row).Controls) 
				{
					foreach(NToolBarButton tbButton in ((NToolBar)tb).m_Buttons)
					{
						if(tbButton.Command != null)
						{
							tbButton.UpdateFromCommand();
							if(tbButton.m_Control != null)
								tbButton.m_Command.UpdateControl(tbButton.m_Control);
						}
					}
				}
			}
		}

		#endregion
		#region Properties
		protected System.Collections.ArrayList m_arrCommands;

		[NonSerialized]
		protected NCommandBar m_CommandBar;
		/// <summary>
		/// The link is set in both directions so the bar can reach this manager. Passing null
		/// detaches the bar, after which button updates return early.
		/// </summary>
		public void SetCommandBar(NCommandBar cmdBar)
		{
			m_CommandBar = cmdBar;
			if(cmdBar != null)
				cmdBar.m_Manager = this;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public NCommandBar GetCommandBar()
		{
			return m_CommandBar;
		}
		#endregion
	}
}
