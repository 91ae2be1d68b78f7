/*
 * Aligns, resizes, spaces and centers the selected diagram nodes through one NLayoutFormatter per
 * command. CanExecute enables each command ID by the number of selected nodes, plus grid
 * visibility for the two grid commands. Execute repeats that check, calls the formatter method
 * matching the ID with the whole document, then repaints the diagram panel and raises
 * OnCommandExecuted. The ID lists in CanExecute and Execute must stay in step, since an ID that
 * CanExecute omits is disabled and never reaches Execute's switch. GetLayoutCommands creates the
 * twenty-one toolbar commands that carry these IDs.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Diagram.Format;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.UIControls.CommandBars;
using ZenlaRen.UIControls;

namespace ZenlaRen.Diagram.Commands
{
	/// <summary>
	/// Layout command.
	/// </summary>
	[Serializable]
    internal class NLayoutCommand: ZenlaRenCommand
    {
        /// <summary>
        /// Formatter.
        /// </summary>
        [NonSerialized]
        internal NLayoutFormatter m_Formatter;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">Command type.</param>
        internal NLayoutCommand(NCommandType type)
            : base(type)
        {
            // Every instance belongs to the Layout range, whatever its ID.
            m_CommandRange = CommandRange.Layout;
            // Each command gets its own formatter. The field is NonSerialized, so serialization
            // leaves it out, and only this constructor assigns it.
            m_Formatter = new NLayoutFormatter();
        }


        /// <summary>
        /// Determines whether the specified command can be executed.
        /// </summary>
        /// <returns>If command can execute, return true; otherwise return false.</returns>
        public override bool CanExecute()
        {
            // The base check runs first; the rules below then read m_Document and m_Grid.
            if (!base.CanExecute())
                return false;

            // Every enable rule below depends on this count of selected items that match the Node
            // mask.
            int selCount = m_Document.Selection.GetSelected(VisualObjectMask.Node).Count;
            switch (m_CommandID)
            {
                case (int)CommandID.ID_ALIGN_TO_GRID:
                case (int)CommandID.ID_SIZE_TO_GRID:
                    // Grid commands need at least one selected node and a visible grid. One node
                    // on a hidden grid gives false, and one node on a visible grid gives true.
                    return (selCount > 0) && m_Grid.Visible;

                case (int)CommandID.ID_ALIGN_LEFTS:
                case (int)CommandID.ID_ALIGN_CENTERS:
                case (int)CommandID.ID_ALIGN_TOPS:
                case (int)CommandID.ID_ALIGN_MIDDLES:
                case (int)CommandID.ID_ALIGN_RIGHTS:
                case (int)CommandID.ID_ALIGN_BOTTOMS:
                case (int)CommandID.ID_MAKE_SAME_WIDTH:
                case (int)CommandID.ID_MAKE_SAME_HEIGHT:
                case (int)CommandID.ID_MAKE_SAME_SIZE:
                case (int)CommandID.ID_INCREASE_HORIZONTAL_SPACING:
                case (int)CommandID.ID_DECREASE_HORIZONTAL_SPACING:
                case (int)CommandID.ID_REMOVE_HORIZONTAL_SPACING:
                case (int)CommandID.ID_INCREASE_VERTICAL_SPACING:
                case (int)CommandID.ID_DECREASE_VERTICAL_SPACING:
                case (int)CommandID.ID_REMOVE_VERTICAL_SPACING:
                    // Each of these works across several selected nodes, so it needs two or more.
                    // A selCount of 1 gives false, and 2 gives true.
                    return selCount > 1;

                case (int)CommandID.ID_CENTER_HORIZONTALLY:
                case (int)CommandID.ID_CENTER_VERTICALLY:
                    // Centering is enabled for a single node; zero selected nodes disables it.
                    return selCount >= 1;
                case (int)CommandID.ID_EQUAL_HORIZONTAL_SPACING:
                case (int)CommandID.ID_EQUAL_VERTICAL_SPACING:
                    // Equal spacing needs three or more nodes, since two nodes have only one gap
                    // to even out. A selCount of 2 gives false, and 3 gives true.
                    return selCount > 2;
            }
            // Any ID not listed above is disabled, so Execute's switch never has to handle it.
            return false;
        }


        /// <summary>
        /// Executes the commands.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <returns>If the command can be executed, return true,otherwise false.</returns>
        public override bool Execute(object param)
        {
            // Checked again so a command triggered while disabled, for example with too few nodes
            // selected, changes nothing and returns false. m_bSuspendExecute is not consulted in
            // this class.
            if (!CanExecute()) return false;

            // Each branch passes the whole document rather than the selected nodes; which objects
            // move is decided inside NLayoutFormatter. param is not used by any branch.
            switch (m_CommandID)
            {
                // Reached only when at least one node is selected and the grid is visible, per
                // CanExecute.
                case (int)CommandID.ID_ALIGN_TO_GRID:
                    m_Formatter.AlignToGrid(m_Document);
                    break;
                case (int)CommandID.ID_SIZE_TO_GRID:
                    m_Formatter.SizeToGrid(m_Document);
                    break;

                // The alignment and same-size branches that follow are reached only with two or
                // more selected nodes.
                case (int)CommandID.ID_ALIGN_LEFTS:
                    m_Formatter.AlignLefts(m_Document);
                    break;
                case (int)CommandID.ID_ALIGN_CENTERS:
                    m_Formatter.AlignCenters(m_Document);
                    break;
                case (int)CommandID.ID_ALIGN_RIGHTS:
                    m_Formatter.AlignRights(m_Document);
                    break;

                case (int)CommandID.ID_ALIGN_TOPS:
                    m_Formatter.AlignTops(m_Document);
                    break;
                case (int)CommandID.ID_ALIGN_MIDDLES:
                    m_Formatter.AlignMiddles(m_Document);
                    break;
                case (int)CommandID.ID_ALIGN_BOTTOMS:
                    m_Formatter.AlignBottoms(m_Document);
                    break;

                case (int)CommandID.ID_MAKE_SAME_WIDTH:
                    m_Formatter.MakeSameWidth(m_Document);
                    break;
                case (int)CommandID.ID_MAKE_SAME_HEIGHT:
                    m_Formatter.MakeSameHeight(m_Document);
                    break;
                case (int)CommandID.ID_MAKE_SAME_SIZE:
                    m_Formatter.MakeSameSize(m_Document);
                    break;

                // Reached only with three or more selected nodes; the increase, decrease and
                // remove spacing branches need just two.
                case (int)CommandID.ID_EQUAL_HORIZONTAL_SPACING:
                    m_Formatter.MakeHorizontalSpacingEqual(m_Document);
                    break;
                case (int)CommandID.ID_INCREASE_HORIZONTAL_SPACING:
                    m_Formatter.IncreaseHorizontalSpacing(m_Document);
                    break;
                case (int)CommandID.ID_DECREASE_HORIZONTAL_SPACING:
                    m_Formatter.DecreaseHorizontalSpacing(m_Document);
                    break;
                case (int)CommandID.ID_REMOVE_HORIZONTAL_SPACING:
                    m_Formatter.RemoveHorizontalSpacing(m_Document);
                    break;

                case (int)CommandID.ID_EQUAL_VERTICAL_SPACING:
                    m_Formatter.MakeVerticalSpacingEqual(m_Document);
                    break;
                case (int)CommandID.ID_INCREASE_VERTICAL_SPACING:
                    m_Formatter.IncreaseVerticalSpacing(m_Document);
                    break;
                case (int)CommandID.ID_DECREASE_VERTICAL_SPACING:
                    m_Formatter.DecreaseVerticalSpacing(m_Document);
                    break;
                case (int)CommandID.ID_REMOVE_VERTICAL_SPACING:
                    m_Formatter.RemoveVerticalSpacing(m_Document);
                    break;

                // The centering branches are reached with one or more selected nodes.
                case (int)CommandID.ID_CENTER_HORIZONTALLY:
                    m_Formatter.CenterHorizontally(m_Document);
                    break;
                case (int)CommandID.ID_CENTER_VERTICALLY:
                    m_Formatter.CenterVertically(m_Document);
                    break;
            }

            // The panel is repainted once, after whichever formatter call ran, so the new layout
            // becomes visible.
            m_DocumentManager.DiagramPanel.Refresh();

            // Raised last, after both the layout change and the repaint.
            OnCommandExecuted();
            return true;
        }


        /// <summary>
        /// Builds one command per layout ID, twenty-one in all, in toolbar order. All are plain
        /// Command type with no shortcut or Tag. Image indexes run from 1 to 20 in list order, and
        /// Center Vertically takes 0. The ID assigned here is the value CanExecute and Execute
        /// switch on.
        /// </summary>
        internal static ArrayList GetLayoutCommands()
        {
            ArrayList commands = new ArrayList();
            NLayoutCommand command;

            // The two grid commands come first and are the only ones that also depend on grid
            // visibility.
            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 1;
            command.Description = "Align To Grid";
            command.ID = (int)CommandID.ID_ALIGN_TO_GRID;
            commands.Add(command);

            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 2;
            command.Description = "Size To Grid";
            command.ID = (int)CommandID.ID_SIZE_TO_GRID;
            commands.Add(command);

            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 3;
            command.Description = "Align Lefts";
            command.ID = (int)CommandID.ID_ALIGN_LEFTS;
            commands.Add(command);

            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 4;
            command.Description = "Align Centers";
            command.ID = (int)CommandID.ID_ALIGN_CENTERS;
            commands.Add(command);

            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 5;
            command.Description = "Align Rights";
            command.ID = (int)CommandID.ID_ALIGN_RIGHTS;
            commands.Add(command);

            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 6;
            command.Description = "Align Tops";
            command.ID = (int)CommandID.ID_ALIGN_TOPS;
            commands.Add(command);

            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 7;
            command.Description = "Align Middles";
            command.ID = (int)CommandID.ID_ALIGN_MIDDLES;
            commands.Add(command);

            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 8;
            command.Description = "Align Bottoms";
            command.ID = (int)CommandID.ID_ALIGN_BOTTOMS;
            commands.Add(command);

            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 9;
            command.Description = "Make Same Width";
            command.ID = (int)CommandID.ID_MAKE_SAME_WIDTH;
            commands.Add(command);

            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 10;
            command.Description = "Make Same Height";
            command.ID = (int)CommandID.ID_MAKE_SAME_HEIGHT;
            commands.Add(command);

            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 11;
            command.Description = "Make Same Size";
            command.ID = (int)CommandID.ID_MAKE_SAME_SIZE;
            commands.Add(command);

            // The spacing group starts here. Make Horizontal Spacing Equal needs three selected
            // nodes, while the increase, decrease and remove commands that follow need two.
            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 12;
            command.Description = "Make Horizontal Spacing Equal";
            command.ID = (int)CommandID.ID_EQUAL_HORIZONTAL_SPACING;
            commands.Add(command);

            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 13;
            command.Description = "Increase Horizontal Spacing";
            command.ID = (int)CommandID.ID_INCREASE_HORIZONTAL_SPACING;
            commands.Add(command);

            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 14;
            command.Description = "Decrease Horizontal Spacing";
            command.ID = (int)CommandID.ID_DECREASE_HORIZONTAL_SPACING;
            commands.Add(command);

            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 15;
            command.Description = "Remove Horizontal Spacing";
            command.ID = (int)CommandID.ID_REMOVE_HORIZONTAL_SPACING;
            commands.Add(command);

            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 16;
            command.Description = "Make Vertical Spacing Equal";
            command.ID = (int)CommandID.ID_EQUAL_VERTICAL_SPACING;
            commands.Add(command);

            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 17;
            command.Description = "Increase Vertical Spacing";
            command.ID = (int)CommandID.ID_INCREASE_VERTICAL_SPACING;
            commands.Add(command);

            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 18;
            command.Description = "Decrease Vertical Spacing";
            command.ID = (int)CommandID.ID_DECREASE_VERTICAL_SPACING;
            commands.Add(command);

            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 19;
            command.Description = "Remove Vertical Spacing";
            command.ID = (int)CommandID.ID_REMOVE_VERTICAL_SPACING;
            commands.Add(command);

            // Like the grid commands, the two centering commands at the end of the list are
            // enabled with a single selected node.
            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 20;
            command.Description = "Center Horizontally";
            command.ID = (int)CommandID.ID_CENTER_HORIZONTALLY;
            commands.Add(command);

            command = new NLayoutCommand(NCommandType.Command);
            command.ImageIndex = 0;
            command.Description = "Center Vertically";
            command.ID = (int)CommandID.ID_CENTER_VERTICALLY;
            commands.Add(command);

            return commands;
        }
    }
}
