/*
 * Switches the diagram between interaction modes and selects all nodes, with one command object
 * per toolbar button. Each mode command keeps an InteractivityOperation in its Tag. Execute writes
 * that value to the document's Interactivity.ActiveOperation, and IsChecked compares against it,
 * so the button matching the current mode shows checked. The shape and link commands also build
 * drop-down menus from every value of ShapeStyle or LineLinkStyle. Execute accepts such a style as
 * param and stores it as the document's default before switching mode, and each menu's popup
 * handler checks the item equal to that default when it opens. GetInteractivityCommands creates
 * the full set with descriptions, images and shortcuts.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;
using ZenlaRen.UIControls;
using ZenlaRen.UIControls.CommandBars;
using ZenlaRen.Diagram.VisualInterface;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Diagram.Commands
{
	/// <summary>
	/// Interactivity command.
	/// </summary>
	[Serializable]
    internal class NInteractivityCommand : ZenlaRenCommand
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">Command type.</param>
        internal NInteractivityCommand(NCommandType type)
            : base(type)
        {
            // Every instance belongs to the Interactivity range, whatever its command type or ID.
            m_CommandRange = CommandRange.Interactivity;
        }


        /// <summary>
        /// Determines whether the specified command can be executed.
        /// </summary>
        /// <returns>If command can execute, return true; otherwise return false.</returns>
        public override bool CanExecute()
        {
            if (!base.CanExecute()) return false;

            // The Select All rule below and every branch of Execute read m_Document, so a missing
            // document disables the command.
            if (m_Document == null) return false;

            switch (m_CommandID)
            {
                case (int)CommandID.ID_SELECT_ALL:
                    // Select All counts all nodes in the document, not the selection. With 0 or 1
                    // node it is disabled, and with 2 or more it is enabled. Every other ID passes
                    // once the document exists.
                    if (m_Document.GetObjects(VisualObjectMask.Node).Count <= 1) return false;
                    break;
            }
            return true;
        }


        /// <summary>
        /// Determines whether the specified command has been checked.
        /// </summary>
        /// <returns>True if the command has been checked; otherwise false.</returns>
        public override bool IsChecked()
        {
            // Calls the base CanExecute directly rather than this class's override, so the Select
            // All node-count rule plays no part in the checked state.
            if (!base.CanExecute()) return false;

            NWinFormInteractivity interactivity = m_Document.Interactivity;
            switch (m_CommandID)
            {
                case (int)CommandID.ID_CREATE_SHAPE:
                case (int)CommandID.ID_CREATE_LINK:
                case (int)CommandID.ID_SELECT:
                case (int)CommandID.ID_MOVE_RESIZE:
                case (int)CommandID.ID_CREATE_SHAPE_LINK:
                case (int)CommandID.ID_MOVE_RESIZE_SELECT:
                case (int)CommandID.ID_CREATE_FLOW:
                    // m_Tag holds the InteractivityOperation assigned in GetInteractivityCommands.
                    // ActiveOperation holds a single value, so among commands with distinct Tags
                    // at most one reads as checked. For example, after the Pointer command
                    // executes, only Pointer is checked.
                    return (InteractivityOperation)m_Tag == interactivity.ActiveOperation;

                case (int)CommandID.ID_SELECT_ALL:
                // Select All and any ID not listed above never show checked.
                default:
                    return false;
            }
        }


        /// <summary>
        /// Executes the commands.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <returns>If the command can be executed, return true,otherwise false.</returns>
        public override bool Execute(object param)
        {
            // While m_bSuspendExecute is set, the call changes nothing and reports false, before
            // any other check runs.
            if (m_bSuspendExecute) return false;

            // Running CanExecute again means a disabled command, such as Select All with fewer
            // than two nodes, changes nothing and returns false.
            if (!CanExecute()) return false;

            NWinFormInteractivity interactivity = m_Document.Interactivity;

            switch (m_CommandID)
            {
                case (int)CommandID.ID_CREATE_SHAPE:
                    // The mode is switched even when param is null. A null param keeps the current
                    // default shape style.
                    interactivity.ActiveOperation = (InteractivityOperation)m_Tag;
                    if (param != null)
                    {
                        // A non-null param must unbox to ShapeStyle, or the cast throws. By then
                        // the mode switch above has already happened.
                        ShapeStyle style = (ShapeStyle)param;
                        m_Document.Nodes.DefaultShapeProps.Style = style;
                    }
                    break;
                case (int)CommandID.ID_CREATE_LINK:
                // Link and flow creation share this branch and write the same
                // Links.DefaultLineProps.Style, so a style passed to either command becomes the
                // default for both.
                case (int)CommandID.ID_CREATE_FLOW:
                    interactivity.ActiveOperation = (InteractivityOperation)m_Tag;
                    if (param != null)
                    {
                        LineLinkStyle style = (LineLinkStyle)param;
                        m_Document.Links.DefaultLineProps.Style = style;
                    }
                    break;
                case (int)CommandID.ID_SELECT:
                case (int)CommandID.ID_MOVE_RESIZE:
                case (int)CommandID.ID_CREATE_SHAPE_LINK:
                case (int)CommandID.ID_MOVE_RESIZE_SELECT:
                    // These commands only change the mode; any param is ignored.
                    interactivity.ActiveOperation = (InteractivityOperation)m_Tag;
                    break;

                case (int)CommandID.ID_SELECT_ALL:
                    // Selects every node directly and leaves ActiveOperation unchanged; the panel
                    // is repainted so the new selection shows.
                    m_Document.Selection.SelectAll(VisualObjectMask.Node);
                    m_DocumentManager.DiagramPanel.Refresh();
                    // Returns before OnCommandExecuted, so Select All never raises the executed
                    // notification.
                    return true;
            }

            // Raised after ActiveOperation and any default style have been updated, so listeners
            // see the new state.
            OnCommandExecuted();

            return true;
        }

        /// <summary>
        /// Gets the drop menu.
        /// </summary>
        /// <returns>Menu.</returns>
        public override NPopupWindow GetDropMenu()
        {
            // Each call builds a fresh popup, and only the shape and link commands get one. Every
            // other ID, ID_CREATE_FLOW included, returns null.
            switch (m_CommandID)
            {
                case (int)CommandID.ID_CREATE_SHAPE:
                    {
                        NPopupWindow shapes = GetShapesMenu();
                        // The handler is attached to the new popup only, so each menu has a single
                        // subscription. It refreshes the check marks every time the menu opens,
                        // because the default style can change between openings.
                        shapes.WindowPopup += new EventHandler(ShapesMenu_Popup);
                        return shapes;
                    }
                case (int)CommandID.ID_CREATE_LINK:
                    {
                        NPopupWindow links = GetLinksMenu();
                        links.WindowPopup += new EventHandler(LinksMenu_Popup);
                        return links;
                    }
            }

            return null;
        }


        /// <summary>
        /// Gets the shapes menu.
        /// </summary>
        /// <returns>Shapes menu.</returns>
        internal NPopupWindow GetShapesMenu()
        {

            NPopupWindow popup;
            popup = new NPopupWindow();

            // A GDI graphics device is created and initialized for each menu and stored on
            // popup.Tag; nothing else in this file reads it.
            ZenlaRenGraphicsDeviceGDI device = new ZenlaRenGraphicsDeviceGDI();
            device.InitPrimitives();
            popup.Tag = device;

            NShapePopupItem item;
            int index = 0;
            // Enum.GetValues returns the values in ascending numeric order, and that order sets
            // the item order.
            foreach (ShapeStyle style in Enum.GetValues(typeof(ShapeStyle)))
            {
                item = new NShapePopupItem(style);
                item.Command = this;
                // index counts the items added so far, so items 5, 10, 15 and so on get Break.
                // This splits the menu into runs of five: items 0 to 4 form the first run, and 5
                // to 9 the second.
                if (index % 5 == 0 && index > 0) item.Break = true;
                popup.MenuItems.Add(item);
                index++;
            }

            return popup;
        }


        /// <summary>
        /// Gets the links menu.
        /// </summary>
        /// <returns>Links menu.</returns>
        internal NPopupWindow GetLinksMenu()
        {
            NPopupWindow popup = new NPopupWindow();

            NLinkPopupItem item;
            int index = 0;
            // Enum.GetValues sorts by value, so names sharing a value come out next to each other.
            // index equals the number of items added, so MenuItems[index - 1] is the last item
            // added, and comparing against it is enough to drop every repeat.
            foreach (LineLinkStyle style in Enum.GetValues(typeof(LineLinkStyle)))
            {
                // Names that stand for the same route come as repeated values; one item each.
                if (index > 0 && (LineLinkStyle)((NLinkPopupItem)popup.MenuItems[index - 1]).Param == style)
                    continue;
                item = new NLinkPopupItem(style);
                item.Command = this;
                // Breaks fall on added items 6, 12 and so on. Skipped duplicates do not advance
                // index, so each group keeps six visible items.
                if (index % 6 == 0 && index > 0) item.Break = true;
                popup.MenuItems.Add(item);
                index++;
            }
            return popup;
        }


        /// <summary>
        /// Handles the Popup event of the CreateShapesPopup control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ShapesMenu_Popup(object sender, EventArgs e)
        {
            NPopupWindow popup = sender as NPopupWindow;

            // The status bar is taken from m_Control on the first opening only; later openings
            // keep it.
            if (popup.StatusBar == null) popup.StatusBar = m_Control.m_StatusBar;

            ShapeStyle style;
            foreach (NShapePopupItem item in popup.MenuItems)
            {
                style = (ShapeStyle)item.Param;
                // Items equal to the current default shape style are checked and all others
                // cleared, so a style set through Execute since the last opening is shown.
                item.Checked = (style == m_Document.Nodes.DefaultShapeProps.Style);
            }
        }


        /// <summary>
        /// Handles the Popup event of the CreateLinksPopup control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void LinksMenu_Popup(object sender, EventArgs e)
        {
            NPopupWindow popup = sender as NPopupWindow;
            if (popup.StatusBar == null) popup.StatusBar = m_Control.m_StatusBar;

            LineLinkStyle style;
            foreach (NLinkPopupItem item in popup.MenuItems)
            {
                style = (LineLinkStyle)item.Param;
                // Compares against the shared default line style, which ID_CREATE_FLOW also
                // writes, so a style chosen for flows is checked here too.
                item.Checked = (style == m_Document.Links.DefaultLineProps.Style);
            }
        }


        /// <summary>
        /// Builds seven commands in toolbar order. Selector, Pointer and Create Flow Diagram are
        /// Check commands; Create Shapes, Create Links and Create Flows are DropDown commands;
        /// Select All is a plain command. Shortcuts run from Alt+1 to Alt+6, plus Ctrl+A.
        /// </summary>
        internal static ArrayList GetInteractivityCommands()
        {
            ArrayList commands = new ArrayList();
            NInteractivityCommand command;

            // selector
            command = new NInteractivityCommand(NCommandType.Check);
            command.Description = "Selector";
            command.ID = (int)CommandID.ID_SELECT;
            // The Tag is the value Execute assigns to ActiveOperation and IsChecked compares
            // against, so each mode command needs its own operation here.
            command.Tag = InteractivityOperation.Selection;
            command.ImageIndex = 5;
            NShortcut shortcut = new NShortcut(Keys.D1, Keys.Alt);
            command.Shortcut = shortcut;
            commands.Add(command);

            // pointer
            command = new NInteractivityCommand(NCommandType.Check);
            command.Description = "Pointer";
            command.Tag = InteractivityOperation.Pointer;
            command.ImageIndex = 1;
            command.ID = (int)CommandID.ID_MOVE_RESIZE;
            shortcut = new NShortcut(Keys.D2, Keys.Alt);
            command.Shortcut = shortcut;
            commands.Add(command);

            //shape
            command = new NInteractivityCommand(NCommandType.DropDown);
            command.Description = "Create Shapes";
            command.ID = (int)CommandID.ID_CREATE_SHAPE;
            command.Tag = InteractivityOperation.Shape;
            command.ImageIndex = 2;
            shortcut = new NShortcut(Keys.D3, Keys.Alt);
            command.Shortcut = shortcut;
            commands.Add(command);
            //line
            command = new NInteractivityCommand(NCommandType.DropDown);
            command.Description = "Create Links";
            command.ID = (int)CommandID.ID_CREATE_LINK;
            command.Tag = InteractivityOperation.Link;
            command.ImageIndex = 3;
            shortcut = new NShortcut(Keys.D4, Keys.Alt);
            command.Shortcut = shortcut;
            commands.Add(command);

            // flow diagram
            command = new NInteractivityCommand(NCommandType.Check);
            command.Description = "Create Flow Diagram";
            // ID_CREATE_FLOW_DIAGRAM is ID_CREATE_SHAPE_LINK, so IsChecked and Execute handle it by its Tag.
            command.ID = (int)CommandID.ID_CREATE_FLOW_DIAGRAM;
            command.Tag = InteractivityOperation.FlowDiagram;
            command.ImageIndex = 4;
            shortcut = new NShortcut(Keys.D5, Keys.Alt);
            command.Shortcut = shortcut;
            commands.Add(command);

            // select all
            command = new NInteractivityCommand(NCommandType.Command);
            command.Description = "Select All";
            // Select All gets no Tag; its branches in Execute and IsChecked never read m_Tag.
            command.ID = (int)CommandID.ID_SELECT_ALL;
            command.ImageIndex = 5;
            shortcut = new NShortcut(Keys.A, Keys.Control);
            command.Shortcut = shortcut;
            commands.Add(command);

            //flow
            command = new NInteractivityCommand(NCommandType.DropDown);
            command.Description = "Create Flows";
            command.ID = (int)CommandID.ID_CREATE_FLOW;
            // When given a style, this command writes the same default line style as Create Links.
            command.Tag = InteractivityOperation.Flow;
            command.ImageIndex = 3;
            shortcut = new NShortcut(Keys.D6, Keys.Alt);
            command.Shortcut = shortcut;
            commands.Add(command);

            return commands;
        }
    }
}
