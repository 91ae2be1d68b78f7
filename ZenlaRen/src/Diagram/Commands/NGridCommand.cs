/*
 * Exposes the grid of the bound document as commands. These are check buttons that toggle
 * visibility, snapping and the origin display; drop-down menus for grid style, major line color
 * and major line dash pattern; and commands that open property editors for major lines, minor
 * lines and the two stripe sets. GetGridCommands builds the set, and GetDropMenu builds a fresh
 * popup on each request. Each time a popup opens, its WindowPopup handler ticks or seeds the
 * grid's current value. A choice reaches the grid either through Execute with the item's Param or,
 * for color, through the ColorChanged handler.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ZenlaRen.GraphicsCore;
using ZenlaRen.UIControls;
using ZenlaRen.UIControls.CommandBars;
using ZenlaRen.Diagram.WinForm;

namespace ZenlaRen.Diagram.Commands
{
	[Serializable]
	internal class NGridCommand : ZenlaRenCommand
	{
		/// <summary>
		/// Puts the command in the Grid range, so the inherited range check accepts only IDs
		/// 200–299.
		/// </summary>
		internal NGridCommand( NCommandType type ): base(type)
		{
			m_CommandRange = CommandRange.Grid;
		}
		
		/// <summary>
		/// Adds grid-specific conditions on top of the inherited checks (bound document, ID in
		/// range). A null grid disables every grid command, and the style and color pickers are
		/// enabled only while the grid is visible.
		/// </summary>
		public override bool CanExecute()
		{
			if ( !base.CanExecute() )
				return false;

			// Do not execute without having a grid
			if ( m_Grid == null )
				return false;
			
			switch ( m_CommandID )
			{
				// Commands that require a visible grid
				case (int)CommandID.ID_GRID_STYLE:
				case (int)CommandID.ID_MAJOR_PEN_COLOR:
					return m_Grid.Visible;

				case (int)CommandID.ID_MAJOR_PEN_STYLE:
					// The dash pattern applies to major lines, so it is also disabled while the
					// style draws major dots. For example, a visible grid in MajorDots style
					// enables the color picker but not this command.
					return m_Grid.Visible && m_Grid.Style != GridStyle.MajorDots;
			}
			return true;
		}
		
		public override bool Execute( Object param )
		{
			if ( !CanExecute() )
				return false;

			CommandID cmd = (CommandID)m_CommandID;
			switch ( cmd )
			{
				case CommandID.ID_SHOW_GRID:
					// Toggle: IsChecked returns the current flag, so assigning its negation flips
					// it.
					m_Grid.Visible = !IsChecked();
					break;
				case CommandID.ID_SNAP_TO_GRID:
					m_Grid.Snap = !IsChecked();
					break;
				case CommandID.ID_GRID_ORIGIN:
					m_Grid.ShowOrigin = !IsChecked();
					break;

				case CommandID.ID_MAJOR_PEN_COLOR:
					// A non-null param only leads on to the repaint below. The color itself is
					// written by PenColorChanged when the color popup reports a change.
					if ( param == null ) 
						return false;
					break;

				case CommandID.ID_MAJOR_PEN_STYLE:
					if ( param == null ) 
						return false;
					// param must be a boxed DashStyle, as supplied by the items of
					// GetGridPenStyleMenu; any other type makes the cast throw.
					DashStyle ds = (DashStyle)param;	
					LinePattern pattern = LinePattern.Solid;
					// Translates the WinForms dash style into the grid's LinePattern. A DashStyle
					// not listed here, such as Custom, leaves the Solid default.
					switch ( ds )
					{
						case DashStyle.Solid:		pattern = LinePattern.Solid; break;
						case DashStyle.Dash:		pattern = LinePattern.Dash;  break;
						case DashStyle.DashDot:		pattern = LinePattern.DashDot; break;
						case DashStyle.DashDotDot:	pattern = LinePattern.DashDotDot; break;
						case DashStyle.Dot:			pattern = LinePattern.Dot; break;
					}
					m_Grid.MajorLines.Pattern	= pattern;
					break;

				case CommandID.ID_GRID_STYLE:
					if ( param == null ) 
						return false;
					// param must be a GridStyle, the value stored in each item built by
					// GetGridStyleMenu.
					m_Grid.Style = (GridStyle)param;
					break;

				case CommandID.ID_GRID_MAJOR_LINEPROPS:
					m_Grid.MajorLines.ShowEditor();
					break;
				case CommandID.ID_GRID_MINOR_LINEPROPS:
					m_Grid.MinorLines.ShowEditor();
					break;
				case CommandID.ID_GRID_HORZ_STRIPES:
					m_Grid.HorizontalStripes.ShowEditor();
					break;
				case CommandID.ID_GRID_VERT_STRIPES:
					m_Grid.VerticalStripes.ShowEditor();
					break;				
			}
			// Reached by every ID that passes the checks above, so the panel also repaints after
			// an editor closes, not only after a flag changes.
			m_DocumentManager.DiagramPanel.Refresh();
			OnCommandExecuted();
			return true;
		}
		
		public override bool IsChecked()
		{
			// Only the three toggles report a check state. The drop-down and editor commands
			// return false here, as does any command that cannot run.
			if ( !CanExecute() )
				return false;

			switch ( m_CommandID )
			{
				case (int)CommandID.ID_SHOW_GRID:		return m_Grid.Visible;
				case (int)CommandID.ID_SNAP_TO_GRID:	return m_Grid.Snap;
				case (int)CommandID.ID_GRID_ORIGIN:		return m_Grid.ShowOrigin;
			}
			return false;
		}

		/// <summary>
		/// Creates a new popup on every call and subscribes this command's handlers to it, so the
		/// handlers read and write whatever grid is bound when they fire. IDs without a drop-down
		/// get null.
		/// </summary>
		public override NPopupWindow GetDropMenu()
		{
			switch ( m_CommandID )
			{
				case (int)CommandID.ID_MAJOR_PEN_COLOR:
				{
					NColorPopupWindow pop = new NColorPopupWindow();
					pop.ColorMode = ColorSelectMode.Hue4D;
					pop.WindowPopup += new EventHandler(ColorMenu_Popup);
					pop.ColorChanged += new EventHandler(PenColorChanged);
					return pop;
				}

				case (int)CommandID.ID_GRID_STYLE:
				{
					NPopupWindow pop = GetGridStyleMenu();
					pop.WindowPopup += new EventHandler(GridStyleMenu_Popup);
					return pop;
				}
				case (int)CommandID.ID_MAJOR_PEN_STYLE:
				{
					NPopupWindow pop = GetGridPenStyleMenu();
					pop.WindowPopup	+= new EventHandler(GridPenStyleMenu_Popup);
					return pop;
				}
			}
			return null;
		}

		/// <summary>
		/// Each item carries its GridStyle in Param, the value Execute casts back and
		/// GridStyleMenu_Popup compares against to place the tick.
		/// </summary>
		internal NPopupWindow GetGridStyleMenu()
		{
			NPopupWindow pmenu	= new NPopupWindow();

			NPopupItem item		= new NPopupItem();
			item.Text			= "Major Lines";
			item.Param			= GridStyle.MajorLines;
			pmenu.MenuItems.Add( item );

			item				= new NPopupItem();
			item.Text			= "Major Dots";
			item.Param			= GridStyle.MajorDots;
			pmenu.MenuItems.Add( item );

			item				= new NPopupItem();
			item.Text			= "MajorMinor Lines";
			item.Param			= GridStyle.MajorMinorLines;
			pmenu.MenuItems.Add( item );

			item				= new NPopupItem();
			item.Text			= "Interlaced";
			item.Param			= GridStyle.Interlaced;
			pmenu.MenuItems.Add( item );

			item				= new NPopupItem();
			item.Text			= "Interlaced Horizontally";
			item.Param			= GridStyle.InterlacedHorizontal;
			pmenu.MenuItems.Add( item );

			item				= new NPopupItem();
			item.Text			= "Interlaced Vertically";
			item.Param			= GridStyle.InterlacedVertical;
			pmenu.MenuItems.Add( item );

			// Binds all six items to this command in one pass and hides their images, so the
			// entries show as text only.
			foreach ( NPopupItem subItem in pmenu.MenuItems )
			{
				subItem.Command			= this;
				subItem.ShouldDrawImage	= false;
			}
			return pmenu;
		}
		
		/// <summary>
		/// Builds pen preview items in the order Solid, Dash, Dot, DashDot, DashDotDot. Each Param
		/// is the DashStyle that Execute maps to a LinePattern and that GridPenStyleMenu_Popup
		/// compares against.
		/// </summary>
		internal NPopupWindow GetGridPenStyleMenu()
		{
			NPopupWindow pmenu = new NPopupWindow();
			NPopupItem item = new NPenPopupItem();
			item.Command		= this;
			item.Param			= DashStyle.Solid;
			pmenu.MenuItems.Add(item);
	
			item				= new NPenPopupItem();
			item.Command		= this;
			item.Param			= DashStyle.Dash;
			pmenu.MenuItems.Add(item);

			item				= new NPenPopupItem();
			item.Command		= this;
			item.Param			= DashStyle.Dot;
			pmenu.MenuItems.Add(item);
	
			item				= new NPenPopupItem();
			item.Command		= this;
			item.Param			= DashStyle.DashDot;
			pmenu.MenuItems.Add(item);
	
			item				= new NPenPopupItem();
			item.Command		= this;
			item.Param			= DashStyle.DashDotDot;
			pmenu.MenuItems.Add(item);
			return pmenu;
		}
		
		internal static ArrayList GetGridCommands()
		{
			ArrayList commands = new ArrayList();
			NGridCommand cmd = new NGridCommand( NCommandType.CheckButton );
			cmd.ImageIndex		= 0;
			cmd.Description		= "Show Grid";
			cmd.ID				= (int)CommandID.ID_SHOW_GRID;
			// Ctrl+G toggles grid visibility. Snap To Grid below uses Ctrl+Shift+G and the origin
			// uses Ctrl+Shift+O, so the three shortcuts stay distinct.
			NShortcut shortcut = new NShortcut(Keys.G, Keys.Control );
			cmd.Shortcut		= shortcut;
			commands.Add(cmd);

			cmd					= new NGridCommand( NCommandType.CheckButton );
			cmd.ImageIndex		= 5;
			cmd.Description		= "Show Grid Origin";
			cmd.ID				= (int)CommandID.ID_GRID_ORIGIN;
			shortcut			= new NShortcut(Keys.O, Keys.Control | Keys.Shift );
			cmd.Shortcut		= shortcut;
			commands.Add(cmd);

			cmd					= new NGridCommand( NCommandType.CheckButton );
			cmd.ImageIndex		= 1;
			cmd.Description		= "Snap To Grid";
			cmd.ID				= (int)CommandID.ID_SNAP_TO_GRID;
			shortcut			= new NShortcut(Keys.G, Keys.Control | Keys.Shift );
			cmd.Shortcut		= shortcut;
			commands.Add(cmd);

			// DropMenu type: its popup comes from GetDropMenu, which matches on this same ID.
			cmd					= new NGridCommand( NCommandType.DropMenu);
			cmd.ImageIndex		= 2;
			cmd.Description		= "Grid Style";
			cmd.ID				= (int)CommandID.ID_GRID_STYLE;

			commands.Add(cmd);

			cmd					= new NGridCommand( NCommandType.DropMenu  );
			cmd.ImageIndex		= 3;
			cmd.Description		= "Grid Major Line Color";
			cmd.ID				= (int)CommandID.ID_MAJOR_PEN_COLOR;
			commands.Add(cmd);
			cmd					= new NGridCommand( NCommandType.DropMenu  );
			cmd.ImageIndex		= 4;
			cmd.Description		= "Grid Major Line Style";
			cmd.ID				= (int)CommandID.ID_MAJOR_PEN_STYLE;

			commands.Add(cmd);

			// The four editor commands take no param. Each opens the matching editor and then
			// repaints. Major and minor lines share one icon, as do the two stripe sets.
			cmd					= new NGridCommand( NCommandType.Command );
			cmd.Description		= "Grid Major Lines";
			cmd.ImageIndex		= 6;
			cmd.ID				= (int)CommandID.ID_GRID_MAJOR_LINEPROPS;
			commands.Add(cmd);
			
			cmd					= new NGridCommand( NCommandType.Command );
			cmd.Description		= "Grid Minor Lines";
			cmd.ImageIndex		= 6;
			cmd.ID				= (int)CommandID.ID_GRID_MINOR_LINEPROPS;
			commands.Add(cmd);

			cmd					= new NGridCommand( NCommandType.Command );
			cmd.Description		= "Grid Horizontal Stripes";
			cmd.ImageIndex		= 7;
			cmd.ID				= (int)CommandID.ID_GRID_HORZ_STRIPES;
			commands.Add(cmd);

			cmd					= new NGridCommand( NCommandType.Command );
			cmd.Description		= "Grid Vertical Stripes";
			cmd.ImageIndex		= 7;
			cmd.ID				= (int)CommandID.ID_GRID_VERT_STRIPES;
			commands.Add(cmd);

			return commands;
		}

		private void GridStyleMenu_Popup(object sender, System.EventArgs e)
		{
			NPopupWindow styleMenu = sender as NPopupWindow;
			foreach ( NPopupItem item in styleMenu.MenuItems )
			{
				// Ticks only the item whose GridStyle equals the grid's current style. This runs
				// each time the menu opens, so the tick follows changes made elsewhere.
				item.Checked = (m_Grid.Style == (GridStyle)item.Param);
			}
		}

		private void GridPenStyleMenu_Popup(object sender, System.EventArgs e)
		{
			NPopupWindow styleMenu = sender as NPopupWindow;
			DashStyle current = DashStyle.Solid;

			// Reverses the mapping in Execute: the stored LinePattern is turned back into a
			// DashStyle so it can be compared with each item's Param. Any pattern not listed keeps
			// Solid as the current style.
			LinePattern pattern = m_Grid.MajorLines.Pattern;
			switch ( pattern)
			{
				case LinePattern.Dash:			current = DashStyle.Dash; break;
				case LinePattern.DashDot:		current = DashStyle.DashDot; break;
				case LinePattern.DashDotDot:	current = DashStyle.DashDotDot; break;
				case LinePattern.Dot:			current = DashStyle.Dot; break;
				case LinePattern.Solid:			current = DashStyle.Solid; break;
			}

			foreach ( NPopupItem item in styleMenu.MenuItems )
			{
				item.Checked = ( (DashStyle) item.Param == current );
			}
		}

		private void ColorMenu_Popup(object sender, System.EventArgs e)
		{
			NColorPopupWindow colorMenu	= sender as NColorPopupWindow;
			// Seeds the color picker with the current major line color each time it opens.
			colorMenu.InitColor( m_Grid.MajorLines.Color );
		}

		private void PenColorChanged(object sender, System.EventArgs e)
		{
			NColorPopupWindow colorMenu	= sender as NColorPopupWindow;
			// Writes the picked color straight to the major lines and repaints, without going
			// through Execute.
			m_Grid.MajorLines.Color	= colorMenu.Color;
			m_DocumentManager.DiagramPanel.Refresh();
		}
    }
}
