/*
 * Edits the current page's settings. Three combo-box commands choose page mode, fit strategy and
 * document alignment, and two plain commands open the fill-effect and border editors.
 * GetCommandControl builds each combo from a fixed set of enum values. UpdateControl copies the
 * page's current value into the combo with m_bSuspendExecute raised, and Execute does nothing
 * while that flag is set. Otherwise Execute writes a non-null param to m_Page for combo IDs or
 * opens the editor for the others, then repaints the diagram panel and raises OnCommandExecuted.
 * Picking an item in a combo returns focus to the diagram panel.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;
using ZenlaRen.UIControls;
using ZenlaRen.UIControls.CommandBars;
using ZenlaRen.Diagram.WinForm;

namespace ZenlaRen.Diagram.Commands
{
	/// <summary>
	/// Page command.
	/// </summary>
	[Serializable]
    internal class NPageCommand : ZenlaRenCommand
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">Command type.</param>
        internal NPageCommand(NCommandType type)
            : base(type)
        {
            // Every instance belongs to the Page range, whatever its ID.
            m_CommandRange = CommandRange.Page;
        }


        /// <summary>
        /// Determines whether the specified command can be executed.
        /// </summary>
        /// <returns>If command can execute, return true; otherwise return false.</returns>
        public override bool CanExecute()
        {
            if (!base.CanExecute()) return false;

            // Every branch of Execute reads m_Page, so a missing page disables the command.
            if (m_Page == null) return false;

            return true;
        }


        /// <summary>
        /// Executes the commands.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <returns>If the command can be executed, return true,otherwise false.</returns>
        public override bool Execute(object param)
        {
            // In this class the flag is raised only by UpdateControl, around its SelectedItem
            // assignments, so any Execute call during those assignments returns false without
            // touching the page.
            if (m_bSuspendExecute) return false;

            if (!CanExecute()) return false;

            switch (m_CommandID)
            {
                case (int)CommandID.ID_PAGE_MODE:
                    // A null param leaves the page mode as it is, yet the panel still repaints and
                    // OnCommandExecuted still runs. A non-null param must unbox to PageMode.
                    if (param != null)
                        m_Page.PageMode = (PageMode)param;
                    break;

                // Same pattern as page mode: a non-null param must unbox to FitStrategy.
                case (int)CommandID.ID_FIT_STRATEGY:
                    if (param != null)
                        m_Page.FitStrategy = (FitStrategy)param;
                    break;

                case (int)CommandID.ID_DOCUMENT_ALIGN:
                    if (param != null)
                        m_Page.DocumentAlignment = (System.Drawing.ContentAlignment)param;
                    break;

                case (int)CommandID.ID_PAGE_FILLEFFECT:
                    m_Page.FillEffect.ShowEditor(FormStartPosition.CenterParent, System.Drawing.Point.Empty);
                    break;

                case (int)CommandID.ID_PAGE_LINEPROPS:
                    m_Page.Border.ShowEditor(FormStartPosition.CenterParent, System.Drawing.Point.Empty);
                    break;
            }

            // Runs for every ID, including combo IDs given a null param.
            m_DocumentManager.DiagramPanel.Refresh();
            OnCommandExecuted();
            return true;
        }

        /// <summary>
        /// Determines whether the specified command has been checked.
        /// </summary>
        /// <returns>True if the command has been checked; otherwise false.</returns>
        public override bool IsChecked()
        {
            // None of the page commands ever shows a checked state.
            return false;
        }

        /// <summary>
        /// Gets the command control.
        /// </summary>
        /// <returns>Command control.</returns>
        public override Control GetCommandControl()
        {
            // Only the three ComboBox-type commands get a control, and each call builds a new
            // combo. Fill effect and border get null.
            switch (m_CommandID)
            {
                case (int)CommandID.ID_PAGE_MODE:
                    return GetPageModeCombo();

                case (int)CommandID.ID_FIT_STRATEGY:
                    return GetFitStrategyCombo();

                case (int)CommandID.ID_DOCUMENT_ALIGN:
                    return GetDocumentAlignCombo();
            }

            return null;
        }

        /// <summary>
        /// Updates the control.
        /// </summary>
        /// <param name="c">Control.</param>
        public override void UpdateControl(Control c)
        {
            // Without a page there is no value to show, so the combo keeps its current selection.
            if (m_Page == null) return;
            NComboBox combo = c as NComboBox;
            // While the list is open the update is skipped, so the item the user is browsing is
            // not replaced.
            if (combo.DroppedDown) return;

            switch (m_CommandID)
            {
                case (int)CommandID.ID_PAGE_MODE:
                    // The flag brackets the assignment and must be cleared afterward, or every
                    // later Execute of this command would return false. SelectedItem is matched
                    // against the boxed enum items added when the combo was built.
                    m_bSuspendExecute = true;
                    combo.SelectedItem = m_Page.PageMode;
                    m_bSuspendExecute = false;
                    break;

                case (int)CommandID.ID_FIT_STRATEGY:
                    m_bSuspendExecute = true;
                    combo.SelectedItem = m_Page.FitStrategy;
                    m_bSuspendExecute = false;
                    break;

                case (int)CommandID.ID_DOCUMENT_ALIGN:
                    m_bSuspendExecute = true;
                    combo.SelectedItem = m_Page.DocumentAlignment;
                    m_bSuspendExecute = false;
                    break;
            }

        }


        /// <summary>
        /// Creates the five page commands in toolbar order. The three ComboBox commands set no
        /// image index and get their controls from GetCommandControl.
        /// </summary>
        internal static ArrayList GetPageCommands()
        {
            ArrayList commands = new ArrayList();

            NPageCommand command;
            command = new NPageCommand(NCommandType.ComboBox);
            command.Description = "Page Mode";
            command.ID = (int)CommandID.ID_PAGE_MODE;
            commands.Add(command);

            command = new NPageCommand(NCommandType.ComboBox);
            command.Description = "Fit Strategy";
            command.ID = (int)CommandID.ID_FIT_STRATEGY;
            commands.Add(command);

            command = new NPageCommand(NCommandType.ComboBox);
            command.Description = "Document Alignment";
            command.ID = (int)CommandID.ID_DOCUMENT_ALIGN;
            commands.Add(command);

            command = new NPageCommand(NCommandType.Command);
            command.Description = "Page Fill Effect";
            command.ImageIndex = 2;
            command.ID = (int)CommandID.ID_PAGE_FILLEFFECT;
            commands.Add(command);

            command = new NPageCommand(NCommandType.Command);
            command.Description = "Page Border";
            command.ImageIndex = 1;
            command.ID = (int)CommandID.ID_PAGE_LINEPROPS;
            commands.Add(command);

            return commands;
        }


        /// <summary>
        /// A flat, owner-drawn drop-down list of three fixed page modes. Its SelectedIndexChanged
        /// handler only moves focus; page changes go through the command set on combo.Command.
        /// </summary>
        internal NComboBox GetPageModeCombo()
        {
            NComboBox combo = new NComboBox();
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Appearance = ControlAppearance.Flat;
            combo.DrawMode = DrawMode.OwnerDrawFixed;
            combo.MouseSelect = true;
            combo.Command = this;
            combo.SelectedIndexChanged += new EventHandler(combo_SelectedIndexChanged);
            combo.Items.Add(PageMode.StepBuilder);
            combo.Items.Add(PageMode.PageBuilder);
            combo.Items.Add(PageMode.Infinite);
            combo.Width = 125;
            return combo;
        }

        /// <summary>
        /// Same setup as the page-mode combo, but narrower and listing the three fit strategies.
        /// </summary>
        internal NComboBox GetFitStrategyCombo()
        {
            NComboBox combo = new NComboBox();
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Appearance = ControlAppearance.Flat;
            combo.DrawMode = DrawMode.OwnerDrawFixed;
            combo.MouseSelect = true;
            combo.Command = this;
            combo.SelectedIndexChanged += new EventHandler(combo_SelectedIndexChanged);
            combo.Items.Add(FitStrategy.Border);
            combo.Items.Add(FitStrategy.Width);
            combo.Items.Add(FitStrategy.Height);
            combo.Width = 70;
            return combo;
        }

        internal NComboBox GetDocumentAlignCombo()
        {
            NComboBox combo = new NComboBox();
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Appearance = ControlAppearance.Flat;
            combo.DrawMode = DrawMode.OwnerDrawFixed;
            combo.MouseSelect = true;
            combo.Command = this;
            combo.Width = 100;
            // ContentAlignment has nine values, so the whole list shows without scrolling.
            // Enum.GetValues orders them by value, which gives the top row, then the middle row,
            // then the bottom row.
            combo.MaxDropDownItems = 9;
            combo.SelectedIndexChanged += new EventHandler(combo_SelectedIndexChanged);

            foreach (System.Drawing.ContentAlignment alignment in Enum.GetValues(typeof(System.Drawing.ContentAlignment)))
            {
                combo.Items.Add(alignment);
            }

            return combo;
        }

        /// <summary>
        /// Sends focus back to the diagram panel after a pick. With no document manager, focus
        /// stays on the combo.
        /// </summary>
        private void combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_DocumentManager != null)
                m_DocumentManager.DiagramPanel.Focus();
        }
    }
}
