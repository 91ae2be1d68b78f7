/*
 * Runs a modal dialog that edits, in place, the toolbars hosted by a ZenlaRenToolBar and the
 * keyboard shortcuts of the commands its manager holds; no separate apply step exists, so every
 * edit goes straight into the toolbar and command objects. On the ToolBars tab, a checked list
 * mirrors toolbar visibility, the buttons list shows the selected toolbar's buttons, and a
 * catalogue lists the commands of one range; add, remove and move change tb.Buttons and then call
 * PopulateButtons to rebuild the list. On the Keyboard tab, a pending shortcut is built from the
 * modifiers combo and one bare key, PopulateShortcutsUsedBy lists commands already holding that
 * combination, and Assign copies it to the selected command. The constructor must create the
 * controls and set both fields before populating, because setting selections raises handlers that
 * read them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


namespace ZenlaRen.Diagram.WinForm
{
	/// <summary>
	/// A Diagram command editor.
	/// </summary>
	[ ToolboxItem( false ) ]
	public class NCommandEditor : System.Windows.Forms.Form
	{
		#region Fields
		/// <summary>
		/// Taken from the command bar; supplies the per-range command arrays and the full list
		/// returned by GetCommands.
		/// </summary>
		internal ZenlaRenCommandManager m_Manager = null;
		internal ZenlaRenToolBar m_CommandBar = null;
		/// <summary>
		/// Pending shortcut being composed; a Key of Keys.None means no key has been pressed yet.
		/// Assign copies its values into the command rather than handing over this instance, so it
		/// can be reused for the next shortcut.
		/// </summary>
		internal UIControls.CommandBars.NShortcut m_NewShortcut;
		#endregion

		#region Constructors
		public NCommandEditor( ZenlaRenToolBar cmdBar )
		{
			InitializeComponent( );

			groupBox1.TextOrigin = UIControls.NGroupBoxTextOrigin.MarginOffset;

			// Store the parameters into local variable
			m_CommandBar = cmdBar;
			// Must be set before the populate calls below, which read the manager's commands.
			m_Manager = m_CommandBar.m_Manager;
			m_NewShortcut = new UIControls.CommandBars.NShortcut( Keys.None, Keys.None );

			// Populate all the collections
			PopulateToolBars( );

			// Ends by selecting the first command, which raises allCommands_SelectedIndexChanged;
			// that handler uses m_NewShortcut, so it must already exist.
			PopulateAllCommands( );
			// Selecting Keys.None here raises the modifiers handler, which stores None as the
			// pending modifier; no key is set yet, so nothing else is refreshed.
			PopulateModifiers( );
			// The ranges combo is sorted, so index 0 is "Document"; this raises
			// ranges_SelectedIndexChanged and fills the catalogue with document commands.
			this.ranges.SelectedIndex = 0;
			this.keys.BackColor = SystemColors.Window;
        }
		#endregion

		#region  Control Events
		
		/// <summary>
		/// Asks for a name, then creates an empty toolbar with 22x22 buttons and adds it to the
		/// command bar. Because the list is sorted, the new item is selected by reference rather
		/// than by index; that selection raises toolbars_SelectedIndexChanged, which shows its
		/// empty button list.
		/// </summary>
		private void newToolbar_Click(object sender, EventArgs e)
		{
			VisualInterface.NNewToolBarEditor toolBarDlg = new VisualInterface.NNewToolBarEditor( m_CommandBar );

			if ( toolBarDlg.ShowDialog( ) == DialogResult.OK )
			{
				UIControls.CommandBars.NToolBar tb = new UIControls.CommandBars.NToolBar( );
				tb.ButtonSize = new Size( 22, 22 ); // set the default button size 
				tb.Text = toolBarDlg.tbText.Text;

				m_CommandBar.AddToolBar( tb, -1 );

				toolbars.Items.Add( tb );
				toolbars.SelectedItem = tb;
			}
		}
		
		private void close_Click(object sender, EventArgs e)
		{
			this.Close( );
		}

		/// <summary>
		/// ItemCheck fires before the check state changes, so e.NewValue is the state being set.
		/// While the form is hidden, PopulateToolBars is still calling SetItemChecked, and the
		/// early return keeps that initial fill from altering any toolbar. The toolbar is taken
		/// from the list's selection, and toolbars without buttons are left as they are.
		/// </summary>
		private void toolbars_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if ( !this.Visible )
				return;

			UIControls.CommandBars.NToolBar tb = ( sender as CheckedListBox ).SelectedItem as UIControls.CommandBars.NToolBar;

			if ( tb.Buttons.Count == 0 )
				return;

			//parent tab page visibility
			tb.Parent.Visible = true;

			//toolbar visibility
			tb.Visible = ( e.NewValue == CheckState.Checked ) ? true : false;
		}

		/// <summary>
		/// Rebuilding the list clears its selection, so Remove is disabled until a button is picked
		/// again. Default toolbars cannot be deleted, only reset.
		/// </summary>
		private void toolbars_SelectedIndexChanged(object sender, EventArgs e)
		{
			resetToolbar.Enabled = true;

			UIControls.CommandBars.NToolBar tb = toolbars.SelectedItem as UIControls.CommandBars.NToolBar;

			// enum all toolbar buttons
			PopulateButtons( tb );

			remove.Enabled = false;

			if ( allButtons.SelectedItem != null )
				add.Enabled = true;

			deleteTb.Enabled = m_CommandBar.IsDefaultToolBar( tb ) ? false : true;
		}
		
		/// <summary>
		/// Add is enabled only once both a target toolbar and a catalogue entry are selected.
		/// </summary>
		private void allButtons_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ( toolbars.SelectedItem == null || allButtons.SelectedItem == null )
				return;		

			add.Enabled = true;					
		}

		/// <summary>
		/// Catalogue items wrap their button in Param. A fresh button is created on every add, so
		/// one catalogue entry can be added many times. The separator entry has no command and is
		/// copied through the button constructor instead.
		/// </summary>
		private void add_Click(object sender, EventArgs e)
		{
			if ( allButtons.SelectedItem == null )
				return;
			if ( toolbars.SelectedItem == null )
				return;

			// get stuff
			UIControls.CommandBars.NToolBarButton tbb = ( allButtons.SelectedItem as UIControls.ListBoxes.NListBoxItem ).Param as UIControls.CommandBars.NToolBarButton;
			UIControls.CommandBars.NToolBar tb = toolbars.SelectedItem as UIControls.CommandBars.NToolBar;

			UIControls.CommandBars.NToolBarButton bt;

			if ( tbb.Command != null )
				bt = new UIControls.CommandBars.NToolBarButton( tbb.Command );
			else
				bt = new UIControls.CommandBars.NToolBarButton( tbb );
			
			// make sure it it visible
			if ( !tb.Visible )
                tb.Visible = true;

			// Checking the item raises toolbars_ItemCheck, which keeps the toolbar visible.
			toolbars.SetItemChecked( toolbars.SelectedIndex, true );

			// add it to the collection
			int idx = buttons.SelectedIndex;
			// Inserts after the selected button; with nothing selected, SelectedIndex is -1 and
			// the button goes first. For example, if index 2 is selected, the new button goes to 3
			// and index 3 is selected. This relies on PopulateButtons keeping list order equal to
			// tb.Buttons order.
			tb.Buttons.Insert( idx + 1, bt );
			
			// repopulate the toolbars
			PopulateButtons( tb );
			buttons.SelectedIndex = idx + 1;
			}

		/// <summary>
		/// Only an explicit Yes continues; No and Cancel both leave the toolbar unchanged.
		/// </summary>
		private void resetToolbar_Click(object sender, EventArgs e)
		{
			if ( toolbars.SelectedItem == null )
				return;

			if ( MessageBox.Show( "Are you sure you want to reset the toolbar and lose all your settings?", "Nevron Diagram Command Editor", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning ) != DialogResult.Yes )
				return;             

			//get the selected toolbar
			UIControls.CommandBars.NToolBar tb = toolbars.SelectedItem as UIControls.CommandBars.NToolBar;
			
			// remove all the commands
			tb.Buttons.Clear( );
			
			// Default contents are chosen by the toolbar's Text; a name matching none of the four,
			// such as a user-created toolbar, leaves this list empty and the toolbar with no
			// buttons.
			ArrayList arrToAdd = new ArrayList( );

			if ( tb.Text == "Grid ToolBar" )
				arrToAdd = m_CommandBar.GetGridButtons( );
			else if ( tb.Text == "Standard ToolBar" )
				arrToAdd = m_CommandBar.GetStandardButtons( );
			else if ( tb.Text == "Layout ToolBar" )
				arrToAdd = m_CommandBar.GetLayoutButtons( );
			else if ( tb.Text == "View ToolBar" )
				arrToAdd = m_CommandBar.GetViewButtons( );
			
			foreach ( UIControls.CommandBars.NToolBarButton toolBarButton in arrToAdd )
				tb.Buttons.Add( toolBarButton );

			PopulateButtons( tb );
		}

		/// <summary>
		/// A toolbar's last remaining button cannot be removed. The removed button's list index is
		/// kept so the selection can stay near it.
		/// </summary>
		private void remove_Click(object sender, EventArgs e)
		{
			if ( buttons.SelectedItem == null )
				return;

			// get the command
			UIControls.CommandBars.NToolBarButton selButton = ( buttons.SelectedItem as UIControls.ListBoxes.NListBoxItem ).Param as UIControls.CommandBars.NToolBarButton;
			
			// just a security mesure :), can't have an empty toolbar!
			if ( selButton.Parent.Buttons.Count == 1 )
				return;

			int itemCount = buttons.SelectedIndex;

			// remove it
			selButton.Parent.Buttons.RemoveAt( selButton.Parent.Buttons.IndexOf( selButton ) );

			// repopulate the toolbars
			PopulateButtons( selButton.Parent );
			// Example with five buttons: removing index 1 leaves four, 1 is not above 2, so index
			// 1, the following button, is selected. Removing index 4 gives 4 > 2, so index 3 is
			// selected.
			if ( itemCount > ( buttons.Items.Count - 2 ) )
				itemCount -- ;

			buttons.SelectedIndex = itemCount;
		}
		
		/// <summary>
		/// Move Down is disabled on the last item and Move Up on the first; both stay enabled
		/// everywhere in between.
		/// </summary>
		private void buttons_SelectedIndexChanged(object sender, EventArgs e)
		{
			remove.Enabled = true;
			moveDown.Enabled = moveUp.Enabled = true;

			int currIndex = buttons.SelectedIndex;
			if ( currIndex == buttons.Items.Count - 1 )
				moveDown.Enabled = false;

			if ( currIndex == 0 )
				moveUp.Enabled = false;
		}

		/// <summary>
		/// Example: a button at index 2 of five is removed, leaving four, then reinserted at 3, so
		/// it swaps places with its former neighbour and the selection follows it.
		/// </summary>
		private void moveDown_Click(object sender, EventArgs e)
		{
			if ( buttons.SelectedItem == null )
				return;
			
			if ( buttons.SelectedIndex == ( buttons.Items.Count - 1 ) )
				return;

			// get all variables
			UIControls.CommandBars.NToolBarButton button = ( buttons.SelectedItem as UIControls.ListBoxes.NListBoxItem ).Param as UIControls.CommandBars.NToolBarButton;
			UIControls.CommandBars.NToolBar tb = toolbars.SelectedItem as UIControls.CommandBars.NToolBar;
			
			int idx = tb.Buttons.IndexOf( button );
			tb.Buttons.Remove( button );
			
			tb.Buttons.Insert( idx + 1, button );

			PopulateButtons( tb );
			buttons.SelectedIndex = idx + 1;
			}

		/// <summary>
		/// Mirror of moveDown_Click: the guard above keeps idx - 1 from going below zero.
		/// </summary>
		private void moveUp_Click(object sender, EventArgs e)
		{
			if ( buttons.SelectedItem == null )
				return;
			
			if ( buttons.SelectedIndex == 0 )
				return;

			// get all variables
			UIControls.CommandBars.NToolBarButton button = ( buttons.SelectedItem as UIControls.ListBoxes.NListBoxItem ).Param as UIControls.CommandBars.NToolBarButton;
			UIControls.CommandBars.NToolBar tb = toolbars.SelectedItem as UIControls.CommandBars.NToolBar;
			
			int idx = tb.Buttons.IndexOf( button );
			tb.Buttons.Remove( button );
			
			tb.Buttons.Insert( idx - 1, button );

			PopulateButtons( tb );
			buttons.SelectedIndex = idx - 1;
			}
		
		/// <summary>
		/// Maps each range name to one manager array. "Tools" joins the interactivity commands and
		/// the tools commands into one list, interactivity first. A name not handled here leaves
		/// the catalogue unchanged.
		/// </summary>
		private void ranges_SelectedIndexChanged(object sender, EventArgs e)
		{
			// get the selected item
			string answ = (string)ranges.SelectedItem;
			
			switch ( answ )
			{
				case "Standard":				
					PopulateAllButtons( this.m_Manager.m_arrStandardCommands );
					break;
				case "View":
					PopulateAllButtons( this.m_Manager.m_arrViewCommands );
					break;
				case "Grid":
					PopulateAllButtons( this.m_Manager.m_arrGridCommands);
					break;
				case "Layout":
					PopulateAllButtons( this.m_Manager.m_arrLayoutCommands );
					break;
				case "Tools":
                    ArrayList arrCommands = new ArrayList( );
					arrCommands.AddRange( this.m_Manager.m_arrInteractivityCommands );
					arrCommands.AddRange( this.m_Manager.m_arrToolsCommands );
				
					PopulateAllButtons( arrCommands );
					break;					
				case "Document":
					PopulateAllButtons( this.m_Manager.m_arrDocumentCommands );
					break;
				case "Page":
					PopulateAllButtons( this.m_Manager.m_arrPageCommands );
					break;
			}
		}

		/// <summary>
		/// Only OK proceeds. The toolbar is removed from this list first, then from the command bar
		/// by its Text, so the name is what identifies it there.
		/// </summary>
		private void deleteTb_Click(object sender, EventArgs e)
		{
			// get the toolbar to delete
			if ( toolbars.SelectedItem == null )

				return;

			UIControls.CommandBars.NToolBar toolBar = toolbars.SelectedItem as UIControls.CommandBars.NToolBar;

			if ( MessageBox.Show( "Are you sure you want to delete the '" + toolBar.Text + "' toolbar?", "Nevron Diagram Command Editor", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning ) != DialogResult.OK )
				return;             

			toolbars.Items.Remove( toolBar ); // remove it from the list
			m_CommandBar.RemoveToolBar( toolBar.Text ); // remove it from the command bar
		}

		/// <summary>
		/// Shows the command's current shortcut and clears the pending key so a new one can be
		/// pressed. The chosen modifier stays, since the modifiers combo is not touched.
		/// </summary>
		private void allCommands_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ( allCommands.SelectedItem == null )
				return;

			// get the commands shortcut
			UIControls.CommandBars.NCommand command = ( allCommands.SelectedItem as UIControls.ListBoxes.NListBoxItem ).Param as UIControls.CommandBars.NCommand;
			PopulateShortcuts( command );
			
			keys.Text = "";
			keys.ReadOnly = false;
			newShortcut.Text = "";
			keys.BackColor = SystemColors.Window;
			m_NewShortcut.Key = Keys.None;
			clearShortcut.Enabled = false;
			assignShortcut.Enabled = false;
		}
		
		private void removeShortcut_Click(object sender, EventArgs e)
		{
			if ( allCommands.SelectedItem == null )
				return;

			// remove to shortcut
			UIControls.CommandBars.NCommand command = ( allCommands.SelectedItem as UIControls.ListBoxes.NListBoxItem ).Param as UIControls.CommandBars.NCommand;
			// Clearing the shortcut leaves PopulateShortcuts with nothing to show.
			command.Shortcut = null;
			PopulateShortcuts( command );
			}
		
		private void modifiers_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Changing the modifier updates the pending shortcut. Once a key is set, the conflict
			// list and the displayed text are refreshed as well.
			if ( modifiers.SelectedItem == null )
				return;

			// set the modifier
			m_NewShortcut.Modifiers = (Keys)modifiers.SelectedItem;

			if ( m_NewShortcut.Key != Keys.None )
			{
				newShortcut.Text = m_NewShortcut.ToString( );
				PopulateShortcutsUsedBy( );
			}
		}
		
		/// <summary>
		/// Only bare keys are taken, because modifiers come from the combo; a key pressed with
		/// Ctrl, Shift or Alt is ignored. KeyDown still fires on a read-only box, so ReadOnly acts
		/// as a lock that accepts one key until Clear or another command is chosen.
		/// </summary>
		private void keys_KeyDown(object sender, KeyEventArgs e)
		{
			if ( e.Modifiers != 0 )
				return;
			
			// can't press a key if none is selected
			if ( allCommands.SelectedItem == null )
				return;

			// can't press another key if one is already pressed
			if ( keys.ReadOnly == true )
                return;

			// store the keycode
			m_NewShortcut.Key = e.KeyCode;
			keys.ReadOnly = true; // don't allow any other key changes

			// since a key is pressed, activate the Clear button
			clearShortcut.Enabled = true;
			assignShortcut.Enabled = true;

			// modify the textbox
			newShortcut.Text = m_NewShortcut.ToString( );

			// re-populate the shortcuts collection
			PopulateShortcutsUsedBy( );
		}
		
		/// <summary>
		/// Drops the pending key but keeps the selected modifier, and unlocks the key box for
		/// another key.
		/// </summary>
		private void clearShortcut_Click(object sender, EventArgs e)
		{
			keys.Text = "";
			newShortcut.Text = "";
			keys.ReadOnly = false;
			m_NewShortcut.Key = Keys.None;

			clearShortcut.Enabled = false;
			assignShortcut.Enabled = false;
		}

		/// <summary>
		/// The key box is unlocked even if the user then cancels at the prompt.
		/// </summary>
		private void assignShortcut_Click(object sender, EventArgs e)
		{
			if ( allCommands.SelectedItem == null )
				return;
			
			keys.ReadOnly = false;
			
			// Relies on the conflict list built by the last PopulateShortcutsUsedBy call. On Yes,
			// only the first listed command loses its shortcut.
			if ( shortcutUsedBy.Items.Count > 0 )
				if ( MessageBox.Show( "Assigning the shortcut to this command will remove it from its previous owner. Continue?", "Nevron Diagram Command Editor", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning ) != DialogResult.Yes )
					return;
				else // remove the command from it previous owner
					( shortcutUsedBy.Items[0] as UIControls.CommandBars.NCommand ).Shortcut = null;

			// get the command to re-assign
			UIControls.CommandBars.NCommand command = ( allCommands.SelectedItem as UIControls.ListBoxes.NListBoxItem ).Param as UIControls.CommandBars.NCommand;

			// The key and modifiers are copied into the command's own shortcut object, creating
			// one if it has none, so m_NewShortcut is never shared with a command.
			if ( command.Shortcut == null )
				command.Shortcut = new UIControls.CommandBars.NShortcut( m_NewShortcut.Key, m_NewShortcut.Modifiers );
			else
			{	// modify the properties
				command.Shortcut.Key = m_NewShortcut.Key;
				command.Shortcut.Modifiers = m_NewShortcut.Modifiers;
			}

			// re-populate the list of current commands
			PopulateShortcuts( command );
		}
		
		#endregion // control events

		#region  Internal Members

		/// <summary>
		/// Adds one catalogue entry per command, each wrapping a new button. An image is attached
		/// only when ImageIndex lies from 0 to Count - 1. The counter i tracks the index of the
		/// item just added. A final separator entry is always appended: for three commands, items
		/// 0-2 are commands and item 3 is the separator.
		/// </summary>
		internal void PopulateAllButtons( ArrayList commands )
		{
			allButtons.Items.Clear( );

			int i = 0;
			foreach ( UIControls.CommandBars.NCommand command in commands )
			{
				UIControls.CommandBars.NToolBarButton button = new UIControls.CommandBars.NToolBarButton( command );

				allButtons.Items.Add( button );
				if ( command.ImageList != null && command.ImageIndex > -1 && command.ImageIndex <= command.ImageList.Images.Count - 1 )
					allButtons.Items[i].Image = command.ImageList.Images[command.ImageIndex];

				i++;
			}

			// add a button separator
			UIControls.CommandBars.NToolBarButton separator = new UIControls.CommandBars.NToolBarButton( );
			separator.Style = UIControls.NToolBarButtonStyle.Separator;

			allButtons.Items.Add( separator );
		}

		/// <summary>
		/// Walks two levels, each child of the command bar and then each of its children. The
		/// foreach cast requires every grandchild to be an NToolBar. Because the list is sorted,
		/// the index returned by Add is used to check visible toolbars.
		/// </summary>
		internal void PopulateToolBars( )
		{
			toolbars.Items.Clear( );

			foreach ( System.Windows.Forms.Control tp in m_CommandBar.Controls )
				foreach ( UIControls.CommandBars.NToolBar tb in tp.Controls )
				{
					int idx = toolbars.Items.Add( tb );
					if ( tb.Visible )
						toolbars.SetItemChecked( idx, true );
				}
		}
		
		/// <summary>
		/// A null toolbar is ignored. Items are added in tb.Buttons order, so a list index equals
		/// the button's position in the toolbar, which add, remove and move rely on. Buttons
		/// without a command, such as separators, get no image.
		/// </summary>
		internal void PopulateButtons( UIControls.CommandBars.NToolBar tb )
		{
			if ( tb == null )
				return;

			buttons.Items.Clear( );

			int i = 0;
			foreach ( UIControls.CommandBars.NToolBarButton tbb in tb.Buttons )
			{
				buttons.Items.Add( tbb );
				if ( tbb.Command != null && tbb.Command.ImageList != null && tbb.Command.ImageIndex > -1 && tbb.Command.ImageIndex <= tbb.Command.ImageList.Images.Count - 1 )
					buttons.Items[i].Image = tbb.Command.ImageList.Images[tbb.Command.ImageIndex];

				i++;
			}
		}
		
		/// <summary>
		/// Array.Sort with a keys array reorders the commands alongside their descriptions, so the
		/// list shows commands alphabetically by description. Commands of type CommandStart and
		/// CommandStop are skipped, and i counts only the items actually added, so Items[i] is
		/// always the one just added.
		/// </summary>
		internal void PopulateAllCommands( )
		{
			allCommands.Items.Clear( );
			
			// 'manage' the items so they can be sorted alphabetically
			UIControls.CommandBars.NCommand[] arrCommands = new UIControls.CommandBars.NCommand[m_Manager.GetCommands( ).Count];
			string[] arrDescriptions = new string[arrCommands.Length];

			int i;
			for ( i = 0; i < arrCommands.Length; i++ )
			{
				arrCommands[i] = m_Manager.GetCommands( )[i] as UIControls.CommandBars.NCommand;
				arrDescriptions[i] = arrCommands[i].Description;
			}

			// sort both strings and commands
			Array.Sort( arrDescriptions, arrCommands );
				
			// add the items to the list box
			i = 0;
			foreach ( UIControls.CommandBars.NCommand command in arrCommands )
				// do not add start or stop commands to the list
				if ( command.CommandType != UIControls.NCommandType.CommandStart && command.CommandType != UIControls.NCommandType.CommandStop )
				{
					allCommands.Items.Add( command );
					if ( command.ImageList != null && command.ImageIndex > -1 && command.ImageIndex < command.ImageList.Images.Count )
						allCommands.Items[i].Image = command.ImageList.Images[command.ImageIndex];

					i++;
				}

			allCommands.SelectedIndex = 0;
		}

		/// <summary>
		/// Shows at most one entry, the command's current shortcut, already selected.
		/// </summary>
		internal void PopulateShortcuts( UIControls.CommandBars.NCommand comm )
		{
			shortcuts.Items.Clear( );

			if ( comm.Shortcut != null )
				shortcuts.SelectedIndex = shortcuts.Items.Add( comm.Shortcut );
		}

		/// <summary>
		/// Both combinations are reduced to one Keys value by OR-ing key and modifiers; Keys keeps
		/// key codes and modifier flags in separate bits, so for example Keys.S | Keys.Control
		/// matches only Ctrl+S. The selected command itself is listed if it already holds that
		/// combination. Re-selecting index 0 on each pass keeps the first match shown.
		/// </summary>
		internal void PopulateShortcutsUsedBy( )
		{
			if ( allCommands.SelectedItem == null )
				return;
			
			ArrayList arrCommands = new ArrayList( );
			
			for ( int i = 0; i < allCommands.Items.Count; i++ )
			{
				UIControls.CommandBars.NCommand command = allCommands.Items[i].Param as UIControls.CommandBars.NCommand;
				if ( command.Shortcut != null )
				{
					// get the two values
					int mK = (int)command.Shortcut.Key | (int)command.Shortcut.Modifiers;
					Keys newMK = m_NewShortcut.Key | m_NewShortcut.Modifiers;

					// if they're the same add the string
                    if ( mK == (int)newMK )
						arrCommands.Add( command );
				}
			}

			// populate the shortcutUsedBy
			shortcutUsedBy.Items.Clear( );
			
			foreach ( UIControls.CommandBars.NCommand command in arrCommands )
			{
				shortcutUsedBy.Items.Add( command );
				if ( shortcutUsedBy.Items.Count > 0 )
					shortcutUsedBy.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Offers seven choices: none, each single modifier, and each pair; the three-modifier
		/// combination is not offered. Selecting index 0 raises modifiers_SelectedIndexChanged.
		/// </summary>
		internal void PopulateModifiers( )
		{
			modifiers.Items.Clear( );
			
			modifiers.Items.Add( Keys.None );
			modifiers.Items.Add( Keys.Control );
			modifiers.Items.Add( Keys.Shift );
			modifiers.Items.Add( Keys.Alt );

			// control and key combinations
			modifiers.Items.Add( Keys.Shift | Keys.Control );
			modifiers.Items.Add( Keys.Shift | Keys.Alt );
			modifiers.Items.Add( Keys.Control | Keys.Alt );

			modifiers.SelectedIndex = 0;
		}
		#endregion

		#region  Windows Forms Generated Code

		/// <summary>
		/// Designer components are released only on an explicit dispose, not from a finalizer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		private System.Windows.Forms.CheckedListBox toolbars;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button close;
		private System.Windows.Forms.Button newToolbar;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button add;
		private System.Windows.Forms.Button remove;
		private System.Windows.Forms.Button resetToolbar;
		private System.Windows.Forms.Button moveUp;
		private System.Windows.Forms.Button moveDown;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox ranges;
		private UIControls.TabControl.NTabControl tabControl1;
		private UIControls.TabControl.NTabPage tabPage1;
		private UIControls.TabControl.NTabPage tabPage2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button removeShortcut;
		private System.Windows.Forms.Button assignShortcut;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox shortcuts;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ComboBox shortcutUsedBy;
		private System.Windows.Forms.Label label7;
		private UIControls.NGroupBox groupBox1;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ComboBox modifiers;
		private System.Windows.Forms.TextBox keys;
		private System.Windows.Forms.TextBox newShortcut;
		private System.Windows.Forms.Button clearShortcut;
		private System.Windows.Forms.Button deleteTb;
		private UIControls.ListBoxes.NListBox allButtons;
		private UIControls.ListBoxes.NListBox buttons;
		private UIControls.ListBoxes.NListBox allCommands;
		
		/// <summary>
		/// Builds and wires all controls. The ranges and toolbars lists are sorted, so their
		/// indices follow alphabetical order rather than insertion order. The Close button is both
		/// AcceptButton and CancelButton, so Enter and Escape both close the dialog.
		/// </summary>
		private void InitializeComponent( )
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NCommandEditor));
            this.toolbars = new System.Windows.Forms.CheckedListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.close = new System.Windows.Forms.Button();
            this.newToolbar = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.add = new System.Windows.Forms.Button();
            this.remove = new System.Windows.Forms.Button();
            this.resetToolbar = new System.Windows.Forms.Button();
            this.moveUp = new System.Windows.Forms.Button();
            this.moveDown = new System.Windows.Forms.Button();
            this.ranges = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tabControl1 = new ZenlaRen.UIControls.TabControl.NTabControl();
            this.tabPage1 = new ZenlaRen.UIControls.TabControl.NTabPage();
            this.buttons = new ZenlaRen.UIControls.ListBoxes.NListBox();
            this.allButtons = new ZenlaRen.UIControls.ListBoxes.NListBox();
            this.deleteTb = new System.Windows.Forms.Button();
            this.tabPage2 = new ZenlaRen.UIControls.TabControl.NTabPage();
            this.allCommands = new ZenlaRen.UIControls.ListBoxes.NListBox();
            this.groupBox1 = new ZenlaRen.UIControls.NGroupBox();
            this.clearShortcut = new System.Windows.Forms.Button();
            this.keys = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.newShortcut = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.modifiers = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.assignShortcut = new System.Windows.Forms.Button();
            this.shortcutUsedBy = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.removeShortcut = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.shortcuts = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolbars
            // 
            this.toolbars.Location = new System.Drawing.Point(248, 16);
            this.toolbars.Name = "toolbars";
            this.toolbars.Size = new System.Drawing.Size(200, 79);
            this.toolbars.Sorted = true;
            this.toolbars.TabIndex = 1;
            this.toolbars.ThreeDCheckBoxes = true;
            this.toolbars.SelectedIndexChanged += new System.EventHandler(this.toolbars_SelectedIndexChanged);
            this.toolbars.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.toolbars_ItemCheck);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(248, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "ToolBars:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(248, 136);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "ToolBar buttons:";
            // 
            // close
            // 
            this.close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.close.Location = new System.Drawing.Point(381, 5);
            this.close.Name = "close";
            this.close.Size = new System.Drawing.Size(72, 23);
            this.close.TabIndex = 0;
            this.close.Text = "&Close";
            this.close.Click += new System.EventHandler(this.close_Click);
            // 
            // newToolbar
            // 
            this.newToolbar.Location = new System.Drawing.Point(384, 104);
            this.newToolbar.Name = "newToolbar";
            this.newToolbar.Size = new System.Drawing.Size(64, 24);
            this.newToolbar.TabIndex = 7;
            this.newToolbar.Text = "&New ...";
            this.newToolbar.Click += new System.EventHandler(this.newToolbar_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "Buttons:";
            // 
            // add
            // 
            this.add.Enabled = false;
            this.add.Location = new System.Drawing.Point(216, 208);
            this.add.Name = "add";
            this.add.Size = new System.Drawing.Size(24, 23);
            this.add.TabIndex = 3;
            this.add.Text = ">";
            this.add.Click += new System.EventHandler(this.add_Click);
            // 
            // remove
            // 
            this.remove.Enabled = false;
            this.remove.Location = new System.Drawing.Point(216, 232);
            this.remove.Name = "remove";
            this.remove.Size = new System.Drawing.Size(24, 23);
            this.remove.TabIndex = 4;
            this.remove.Text = "<";
            this.remove.Click += new System.EventHandler(this.remove_Click);
            // 
            // resetToolbar
            // 
            this.resetToolbar.Enabled = false;
            this.resetToolbar.Location = new System.Drawing.Point(312, 104);
            this.resetToolbar.Name = "resetToolbar";
            this.resetToolbar.Size = new System.Drawing.Size(64, 24);
            this.resetToolbar.TabIndex = 6;
            this.resetToolbar.Text = "&Reset";
            this.resetToolbar.Click += new System.EventHandler(this.resetToolbar_Click);
            // 
            // moveUp
            // 
            this.moveUp.Enabled = false;
            this.moveUp.Location = new System.Drawing.Point(344, 336);
            this.moveUp.Name = "moveUp";
            this.moveUp.Size = new System.Drawing.Size(104, 24);
            this.moveUp.TabIndex = 9;
            this.moveUp.Text = "Move &Up";
            this.moveUp.Click += new System.EventHandler(this.moveUp_Click);
            // 
            // moveDown
            // 
            this.moveDown.Enabled = false;
            this.moveDown.Location = new System.Drawing.Point(248, 336);
            this.moveDown.Name = "moveDown";
            this.moveDown.Size = new System.Drawing.Size(96, 24);
            this.moveDown.TabIndex = 8;
            this.moveDown.Text = "Move &Down";
            this.moveDown.Click += new System.EventHandler(this.moveDown_Click);
            // 
            // ranges
            // 
            this.ranges.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ranges.Items.AddRange(new object[] {
            "Document",
            "Grid",
            "Layout",
            "Page",
            "Standard",
            "Tools",
            "View"});
            this.ranges.Location = new System.Drawing.Point(0, 16);
            this.ranges.Name = "ranges";
            this.ranges.Size = new System.Drawing.Size(208, 21);
            this.ranges.Sorted = true;
            this.ranges.TabIndex = 0;
            this.ranges.SelectedIndexChanged += new System.EventHandler(this.ranges_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(104, 16);
            this.label4.TabIndex = 15;
            this.label4.Text = "Command Ranges:";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.HasArrows = false;
            this.tabControl1.Location = new System.Drawing.Point(0, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedTab = this.tabPage1;
            this.tabControl1.Size = new System.Drawing.Size(460, 391);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Caption = "ToolBars";
            this.tabPage1.Controls.Add(this.buttons);
            this.tabPage1.Controls.Add(this.allButtons);
            this.tabPage1.Controls.Add(this.deleteTb);
            this.tabPage1.Controls.Add(this.toolbars);
            this.tabPage1.Controls.Add(this.newToolbar);
            this.tabPage1.Controls.Add(this.resetToolbar);
            this.tabPage1.Controls.Add(this.moveUp);
            this.tabPage1.Controls.Add(this.moveDown);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.ranges);
            this.tabPage1.Controls.Add(this.add);
            this.tabPage1.Controls.Add(this.remove);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.TabIndex = 0;
            this.tabPage1.ToolTipText = "Edit toolbars and their buttons";
            // 
            // buttons
            // 
            this.buttons.BackColor = System.Drawing.SystemColors.Control;
            this.buttons.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.buttons.ItemHeight = 22;
            this.buttons.Location = new System.Drawing.Point(248, 152);
            this.buttons.Name = "buttons";
            this.buttons.Size = new System.Drawing.Size(200, 180);
            this.buttons.TabIndex = 3;
            this.buttons.SelectedIndexChanged += new System.EventHandler(this.buttons_SelectedIndexChanged);
            // 
            // allButtons
            // 
            this.allButtons.BackColor = System.Drawing.SystemColors.Control;
            this.allButtons.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.allButtons.ItemHeight = 22;
            this.allButtons.Location = new System.Drawing.Point(0, 56);
            this.allButtons.Name = "allButtons";
            this.allButtons.Size = new System.Drawing.Size(208, 290);
            this.allButtons.TabIndex = 2;
            this.allButtons.SelectedIndexChanged += new System.EventHandler(this.allButtons_SelectedIndexChanged);
            // 
            // deleteTb
            // 
            this.deleteTb.Enabled = false;
            this.deleteTb.Location = new System.Drawing.Point(248, 104);
            this.deleteTb.Name = "deleteTb";
            this.deleteTb.Size = new System.Drawing.Size(56, 24);
            this.deleteTb.TabIndex = 5;
            this.deleteTb.Text = "D&elete";
            this.deleteTb.Click += new System.EventHandler(this.deleteTb_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Caption = "Keyboard";
            this.tabPage2.Controls.Add(this.allCommands);
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Controls.Add(this.shortcutUsedBy);
            this.tabPage2.Controls.Add(this.label9);
            this.tabPage2.Controls.Add(this.removeShortcut);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.shortcuts);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.TabIndex = 1;
            this.tabPage2.ToolTipText = "Edit shortcuts";
            // 
            // allCommands
            // 
            this.allCommands.BackColor = System.Drawing.SystemColors.Control;
            this.allCommands.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.allCommands.ItemHeight = 22;
            this.allCommands.Location = new System.Drawing.Point(16, 24);
            this.allCommands.Name = "allCommands";
            this.allCommands.Size = new System.Drawing.Size(416, 136);
            this.allCommands.TabIndex = 0;
            this.allCommands.SelectedIndexChanged += new System.EventHandler(this.allCommands_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.clearShortcut);
            this.groupBox1.Controls.Add(this.keys);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.newShortcut);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.modifiers);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.assignShortcut);
            this.groupBox1.Location = new System.Drawing.Point(8, 216);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(432, 104);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Create New Shortcut";
            // 
            // clearShortcut
            // 
            this.clearShortcut.Enabled = false;
            this.clearShortcut.Location = new System.Drawing.Point(312, 31);
            this.clearShortcut.Name = "clearShortcut";
            this.clearShortcut.Size = new System.Drawing.Size(112, 23);
            this.clearShortcut.TabIndex = 2;
            this.clearShortcut.Text = "&Clear";
            this.clearShortcut.Click += new System.EventHandler(this.clearShortcut_Click);
            // 
            // keys
            // 
            this.keys.Location = new System.Drawing.Point(144, 32);
            this.keys.Name = "keys";
            this.keys.Size = new System.Drawing.Size(160, 20);
            this.keys.TabIndex = 1;
            this.keys.Text = "";
            this.keys.KeyDown += new System.Windows.Forms.KeyEventHandler(this.keys_KeyDown);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 56);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(88, 16);
            this.label11.TabIndex = 15;
            this.label11.Text = "New Shortcut:";
            // 
            // newShortcut
            // 
            this.newShortcut.BackColor = System.Drawing.SystemColors.Control;
            this.newShortcut.Location = new System.Drawing.Point(8, 72);
            this.newShortcut.Name = "newShortcut";
            this.newShortcut.ReadOnly = true;
            this.newShortcut.Size = new System.Drawing.Size(296, 20);
            this.newShortcut.TabIndex = 3;
            this.newShortcut.Text = "";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(144, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(152, 16);
            this.label10.TabIndex = 12;
            this.label10.Text = "Press Key";
            // 
            // modifiers
            // 
            this.modifiers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modifiers.Location = new System.Drawing.Point(8, 32);
            this.modifiers.Name = "modifiers";
            this.modifiers.Size = new System.Drawing.Size(128, 21);
            this.modifiers.TabIndex = 0;
            this.modifiers.SelectedIndexChanged += new System.EventHandler(this.modifiers_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 13);
            this.label7.TabIndex = 10;
            this.label7.Text = "Modifiers:";
            // 
            // assignShortcut
            // 
            this.assignShortcut.Enabled = false;
            this.assignShortcut.Location = new System.Drawing.Point(312, 70);
            this.assignShortcut.Name = "assignShortcut";
            this.assignShortcut.Size = new System.Drawing.Size(112, 24);
            this.assignShortcut.TabIndex = 4;
            this.assignShortcut.Text = "&Assign";
            this.assignShortcut.Click += new System.EventHandler(this.assignShortcut_Click);
            // 
            // shortcutUsedBy
            // 
            this.shortcutUsedBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.shortcutUsedBy.Location = new System.Drawing.Point(16, 338);
            this.shortcutUsedBy.Name = "shortcutUsedBy";
            this.shortcutUsedBy.Size = new System.Drawing.Size(416, 21);
            this.shortcutUsedBy.TabIndex = 4;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(16, 322);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(152, 16);
            this.label9.TabIndex = 8;
            this.label9.Text = "Shortcut currently used by:";
            // 
            // removeShortcut
            // 
            this.removeShortcut.Location = new System.Drawing.Point(320, 184);
            this.removeShortcut.Name = "removeShortcut";
            this.removeShortcut.Size = new System.Drawing.Size(112, 24);
            this.removeShortcut.TabIndex = 2;
            this.removeShortcut.Text = "&Remove";
            this.removeShortcut.Click += new System.EventHandler(this.removeShortcut_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 168);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 16);
            this.label6.TabIndex = 3;
            this.label6.Text = "Current Shortcut:";
            // 
            // shortcuts
            // 
            this.shortcuts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.shortcuts.Location = new System.Drawing.Point(16, 184);
            this.shortcuts.Name = "shortcuts";
            this.shortcuts.Size = new System.Drawing.Size(288, 21);
            this.shortcuts.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 16);
            this.label5.TabIndex = 1;
            this.label5.Text = "All Commands:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.close);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 399);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(460, 32);
            this.panel1.TabIndex = 17;
            // 
            // label8
            // 
            this.label8.Dock = System.Windows.Forms.DockStyle.Top;
            this.label8.Location = new System.Drawing.Point(0, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(460, 8);
            this.label8.TabIndex = 18;
            // 
            // NCommandEditor
            // 
            this.AcceptButton = this.close;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.close;
            this.ClientSize = new System.Drawing.Size(460, 431);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NCommandEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Diagram Command Editor";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
