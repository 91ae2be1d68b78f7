/*
 * Writes a trace line each time a single Janus GridEX control raises one of the events this class
 * handles, so the order and frequency of those events can be watched while the grid is in use. The
 * constructor stores the grid and a text prefix. The events are split into groups, and most groups
 * have a public Subscribe method that attaches handlers and an UnSubscribe method that removes the
 * same handlers. Every handler ignores its arguments and passes the prefix joined with the event
 * name to Trace.WriteLine, so the output goes to the listeners registered on Trace. A caller
 * chooses which groups to watch by calling their Subscribe methods after construction, and calls
 * the matching UnSubscribe method to stop.
 */
using System;
using System.Diagnostics;
using Janus.Windows.GridEX;
using System.Windows.Forms;

namespace Melleren.DebugUtil
{
    /// <summary>
    /// The only state is the grid and the prefix. The class does not record which groups are
    /// attached, so the caller must pair each Subscribe call with its UnSubscribe call. While any
    /// handler is attached, the grid's event lists hold references to this tracer, so the tracer
    /// stays alive at least as long as the grid does.
    /// </summary>
    internal class GridEXEventTracer
    {
        /// <summary>
        /// The control whose events are traced. It is set only in the constructor and used by every
        /// Subscribe and UnSubscribe method, so attaching and detaching always act on the same grid
        /// instance.
        /// </summary>
        GridEX grid;
        /// <summary>
        /// Text placed before every event name with no separator added. A prefix of "Orders: "
        /// gives lines like "Orders: Click", which lets traces from several tracers on different
        /// grids be told apart in one output. A null prefix is treated as empty by string
        /// concatenation, so only the event name is written.
        /// </summary>
        string prefix;
        /// <summary>
        /// Only stores the two references and attaches nothing, so nothing is traced until a
        /// Subscribe method runs. The grid is not checked for null. A null grid therefore fails
        /// later, with a NullReferenceException, at the first event access inside a Subscribe or
        /// UnSubscribe method.
        /// </summary>
        public GridEXEventTracer (GridEX grid, string prefix)
	    {
            this.grid = grid;
            this.prefix = prefix;
	    }
        #region Action

        /// <summary>
        /// Attaches the click handlers. Calling this twice adds each handler twice, and every click
        /// is then written twice. A single UnSubscribeActionEvents call removes only one of the two
        /// copies.
        /// </summary>
        public void SubscribeActionEvents ()
        {
            // These are the standard Control click events. The grid's own RowDoubleClick is a
            // separate event, traced in the miscellaneous group.
            this.grid.Click += new EventHandler(grid_Click);
            this.grid.DoubleClick += new EventHandler(grid_DoubleClick);
        }

        /// <summary>
        /// Removal works even though new delegate objects are built here, because two delegates are
        /// equal when they point at the same method on the same target instance. Removing a handler
        /// that was never added leaves the event unchanged and throws nothing, so calling this
        /// before Subscribe is harmless.
        /// </summary>
        public void UnSubscribeActionEvents()
        {
            this.grid.Click -= new EventHandler(grid_Click);
            this.grid.DoubleClick -= new EventHandler(grid_DoubleClick);
        }

        /// <summary>
        /// The sender and the event data are ignored, so the line does not say where on the grid
        /// the click happened.
        /// </summary>
        void grid_Click(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "Click");
        }
        /// <summary>
        /// Written as a separate line, so a double click can be told apart from single clicks in
        /// the trace.
        /// </summary>
        void grid_DoubleClick(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "DoubleClick");
        }
        #endregion

        #region Appearance

        /// <summary>
        /// Paint is raised whenever the control repaints, so with this group attached the trace can
        /// grow quickly during scrolling, resizing or editing.
        /// </summary>
        public void SubscribeAppearanceEvents()
        {
            this.grid.Paint += new PaintEventHandler(grid_Paint);
        }
        /// <summary>
        /// Detaches the one Paint handler. This works on the same basis as the other UnSubscribe
        /// methods: the new delegate equals the one added earlier.
        /// </summary>
        public void UnSubscribeAppearanceEvents()
        {
            this.grid.Paint -= new PaintEventHandler(grid_Paint);
        }

        /// <summary>
        /// Draws nothing and does not use e.Graphics, so the grid's own painting is unchanged; the
        /// handler only adds the cost of one trace call per paint.
        /// </summary>
        void grid_Paint(object sender, PaintEventArgs e)
        {
            Trace.WriteLine(prefix + "Paint");
        }

        #endregion

        #region Behavior

        /// <summary>
        /// Attaches six handlers for style, help, UI cue, accessibility help, system color and IME
        /// mode events. UnSubscribeBehaviorEvents removes the same six in the same order.
        /// </summary>
        public void SubscribeBehaviorEvents()
        {
            this.grid.StyleChanged += new EventHandler(grid_StyleChanged);
            this.grid.HelpRequested += new HelpEventHandler(grid_HelpRequested);
            this.grid.ChangeUICues += new UICuesEventHandler(grid_ChangeUICues);
            this.grid.QueryAccessibilityHelp += new QueryAccessibilityHelpEventHandler(grid_QueryAccessibilityHelp);
            this.grid.SystemColorsChanged += new EventHandler(grid_SystemColorsChanged);
            this.grid.ImeModeChanged += new EventHandler(grid_ImeModeChanged);
        }
        /// <summary>
        /// Mirrors SubscribeBehaviorEvents line for line. When an event is added to one list, it
        /// must be added to the other, or its handler stays attached.
        /// </summary>
        public void UnSubscribeBehaviorEvents()
        {
            this.grid.StyleChanged -= new EventHandler(grid_StyleChanged);
            this.grid.HelpRequested -= new HelpEventHandler(grid_HelpRequested);
            this.grid.ChangeUICues -= new UICuesEventHandler(grid_ChangeUICues);
            this.grid.QueryAccessibilityHelp -= new QueryAccessibilityHelpEventHandler(grid_QueryAccessibilityHelp);
            this.grid.SystemColorsChanged -= new EventHandler(grid_SystemColorsChanged);
            this.grid.ImeModeChanged -= new EventHandler(grid_ImeModeChanged);
        }

        /// <summary>
        /// The cue flags in e are not logged, so the line says only that focus or keyboard cue
        /// display changed, not which cue.
        /// </summary>
        void grid_ChangeUICues(object sender, UICuesEventArgs e)
        {
            Trace.WriteLine(prefix + "ChangeUICues");
        }
        /// <summary>
        /// hlpevent.Handled is left as it is, so this handler does not mark the help request as
        /// dealt with.
        /// </summary>
        void grid_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Trace.WriteLine(prefix + "HelpRequested");
        }
        void grid_ImeModeChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "ImeModeChanged");
        }
        /// <summary>
        /// None of the help fields in e are filled in, so this handler supplies no accessibility
        /// help.
        /// </summary>
        void grid_QueryAccessibilityHelp(object sender, QueryAccessibilityHelpEventArgs e)
        {
            Trace.WriteLine(prefix + "QueryAccessibilityHelp");
        }
        void grid_StyleChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "StyleChanged");
        }
        /// <summary>
        /// Raised when the system colors change while the grid is alive, so it is seldom seen
        /// during normal use.
        /// </summary>
        void grid_SystemColorsChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "SystemColorsChanged");
        }
        #endregion

        #region Drag/Drop

        /// <summary>
        /// Attaches the six drag-and-drop handlers. DragEnter, DragOver, DragLeave and DragDrop
        /// cover drags over the grid, while QueryContinueDrag and GiveFeedback cover drags that
        /// start from it. Attaching these does not by itself let the grid accept drops; that
        /// depends on the grid's AllowDrop setting.
        /// </summary>
        public void SubscribeDragDropEvents()
        {
            this.grid.DragDrop += new DragEventHandler(grid_DragDrop);
            this.grid.DragEnter += new DragEventHandler(grid_DragEnter);
            this.grid.QueryContinueDrag += new QueryContinueDragEventHandler(grid_QueryContinueDrag);
            this.grid.GiveFeedback += new GiveFeedbackEventHandler(grid_GiveFeedback);
            this.grid.DragOver += new DragEventHandler(grid_DragOver);
            this.grid.DragLeave += new EventHandler(grid_DragLeave);
        }
        /// <summary>
        /// Removes the same six drag handlers that SubscribeDragDropEvents added, in the same
        /// order.
        /// </summary>
        public void UnSubscribeDragDropEvents()
        {
            this.grid.DragDrop -= new DragEventHandler(grid_DragDrop);
            this.grid.DragEnter -= new DragEventHandler(grid_DragEnter);
            this.grid.QueryContinueDrag -= new QueryContinueDragEventHandler(grid_QueryContinueDrag);
            this.grid.GiveFeedback -= new GiveFeedbackEventHandler(grid_GiveFeedback);
            this.grid.DragOver -= new DragEventHandler(grid_DragOver);
            this.grid.DragLeave -= new EventHandler(grid_DragLeave);
        }

        /// <summary>
        /// The dropped data in e is not read, so the line records only that a drop reached the
        /// grid.
        /// </summary>
        void grid_DragDrop(object sender, DragEventArgs e)
        {
            Trace.WriteLine(prefix + "DragDrop");
        }
        /// <summary>
        /// e.Effect is not changed, so this handler has no say in whether the drop is accepted.
        /// </summary>
        void grid_DragEnter(object sender, DragEventArgs e)
        {
            Trace.WriteLine(prefix + "DragEnter");
        }
        /// <summary>
        /// Takes plain EventArgs, unlike the other drag-target handlers, so no position or data is
        /// available here.
        /// </summary>
        void grid_DragLeave(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "DragLeave");
        }
        /// <summary>
        /// DragOver repeats while the pointer moves over the grid during a drag, so one drag
        /// usually produces many of these lines between DragEnter and DragLeave or DragDrop.
        /// </summary>
        void grid_DragOver(object sender, DragEventArgs e)
        {
            Trace.WriteLine(prefix + "DragOver");
        }
        /// <summary>
        /// e.UseDefaultCursors is left unchanged, so the cursor shown during the drag is not
        /// affected by this tracer.
        /// </summary>
        void grid_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            Trace.WriteLine(prefix + "GiveFeedback");
        }
        /// <summary>
        /// e.Action is left unchanged, so the drag goes on, drops or cancels exactly as it would
        /// without this handler.
        /// </summary>
        void grid_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            Trace.WriteLine(prefix + "QueryContinueDrag");
        }
        #endregion

        #region Focus

        /// <summary>
        /// Attaches the focus and validation handlers. The order of the Enter, Leave, Validating
        /// and Validated lines in the trace shows how the grid gains focus and how it validates
        /// when focus moves away.
        /// </summary>
        public void SubscribeFocusEvents()
        {
            this.grid.Leave += new EventHandler(grid_Leave);
            this.grid.Validated += new EventHandler(grid_Validated);
            // Validating uses a CancelEventHandler, unlike the other three, because its arguments
            // can stop the focus change.
            this.grid.Validating += new System.ComponentModel.CancelEventHandler(grid_Validating);
            this.grid.Enter += new EventHandler(grid_Enter);
        }
        /// <summary>
        /// Removes the four focus handlers. The Validating removal must use the same delegate type
        /// as the one used when adding it.
        /// </summary>
        public void UnSubscribeFocusEvents()
        {
            this.grid.Leave -= new EventHandler(grid_Leave);
            this.grid.Validated -= new EventHandler(grid_Validated);
            this.grid.Validating -= new System.ComponentModel.CancelEventHandler(grid_Validating);
            this.grid.Enter -= new EventHandler(grid_Enter);
        }


        void grid_Enter(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "Enter");
        }
        void grid_Leave(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "Leave");
        }
        void grid_Validated(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "Validated");
        }
        /// <summary>
        /// e.Cancel is not set, so this handler never stops focus from leaving the grid.
        /// </summary>
        void grid_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Trace.WriteLine(prefix + "Validating");
        }

        #endregion

        #region Key
        /// <summary>
        /// Attaches the key handlers. A character key normally produces KeyDown, KeyPress and KeyUp
        /// lines in that order, while keys that produce no character give no KeyPress line.
        /// </summary>
        public void SubscribeKeyEvents()
        {
            this.grid.KeyUp += new KeyEventHandler(grid_KeyUp);
            this.grid.KeyPress += new KeyPressEventHandler(grid_KeyPress);
            this.grid.KeyDown += new KeyEventHandler(grid_KeyDown);
        }
        /// <summary>
        /// Removes the three key handlers added by SubscribeKeyEvents.
        /// </summary>
        public void UnSubscribeKeyEvents()
        {
            this.grid.KeyUp -= new KeyEventHandler(grid_KeyUp);
            this.grid.KeyPress -= new KeyPressEventHandler(grid_KeyPress);
            this.grid.KeyDown -= new KeyEventHandler(grid_KeyDown);
        }

        /// <summary>
        /// Neither e.Handled nor e.SuppressKeyPress is set, so the key still reaches the grid's own
        /// handling. The key code is not logged.
        /// </summary>
        void grid_KeyDown(object sender, KeyEventArgs e)
        {
            Trace.WriteLine(prefix + "KeyDown");
        }

        /// <summary>
        /// The typed character is not logged, so repeated presses of different keys give identical
        /// lines.
        /// </summary>
        void grid_KeyPress(object sender, KeyPressEventArgs e)
        {
            Trace.WriteLine(prefix + "KeyPress");
        }

        void grid_KeyUp(object sender, KeyEventArgs e)
        {
            Trace.WriteLine(prefix + "KeyUp");
        }

        #endregion

        #region Layout
        /// <summary>
        /// Attaches the resize, layout and move handlers. Unlike the other Subscribe methods, this
        /// one is private, so it can only be called from inside the class.
        /// </summary>
        void SubscribeLayoutEvents()
        {
            this.grid.Resize += new EventHandler(grid_Resize);
            this.grid.Layout += new LayoutEventHandler(grid_Layout);
            this.grid.Move += new EventHandler(grid_Move);
        }
        /// <summary>
        /// e.AffectedControl and e.AffectedProperty are ignored, so the line does not say what
        /// caused the layout pass.
        /// </summary>
        void grid_Layout(object sender, LayoutEventArgs e)
        {
            Trace.WriteLine(prefix + "Layout");
        }
        void grid_Move(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "Move");
        }

        /// <summary>
        /// A size change raises both this Resize event and SizeChanged. If the property-change
        /// group is attached as well, both lines appear for one resize.
        /// </summary>
        void grid_Resize(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "Resize");
        }
        #endregion

        #region Miscellaneous
        /// <summary>
        /// Attaches handlers for the events GridEX adds on top of the standard control events.
        /// These cover editing, adding, updating and deleting records, expanding and collapsing
        /// rows, column, group and layout changes, filtering, sorting, selection and drawing.
        /// UnSubscribeMiscEvents removes the same 65 handlers in the same order, so the two lists
        /// must be changed together.
        /// </summary>
        public void SubscribeMiscEvents()
        {
            // GetChildList, GetNewRow, ParseEditValue, InitCustomEdit, EndCustomEdit and NotInList
            // pass arguments a handler can fill in. The handlers here leave those arguments
            // untouched, so this tracer supplies no values through them.
            grid.GetChildList += new GetChildListEventHandler(grid_GetChildList);
            grid.DraggingColumnSet += new ColumnSetActionCancelEventHandler(grid_DraggingColumnSet);
            // FormattingRow and LoadingRow are traced without the row they concern, so lines for
            // different rows cannot be told apart.
            grid.FormattingRow += new RowLoadEventHandler(grid_FormattingRow);
            grid.SizingColumnSet += new SizingColumnSetEventHandler(grid_SizingColumnSet);
            grid.MovingColumn += new MovingColumnEventHandler(grid_MovingColumn);
            grid.EditingCell += new EditingCellEventHandler(grid_EditingCell);
            grid.SizingColumn += new SizingColumnEventHandler(grid_SizingColumn);
            grid.RecordAdded += new EventHandler(grid_RecordAdded);
            grid.EditModeChanged += new EventHandler(grid_EditModeChanged);
            grid.CellValueChanged += new ColumnActionEventHandler(grid_CellValueChanged);
            grid.CancelingCellEdit += new ColumnActionCancelEventHandler(grid_CancelingCellEdit);
            grid.RowDrag += new RowDragEventHandler(grid_RowDrag);
            grid.Scroll += new EventHandler(grid_Scroll);
            grid.FirstChange += new RowActionEventHandler(grid_FirstChange);
            grid.RowDoubleClick += new RowActionEventHandler(grid_RowDoubleClick);
            grid.FieldChooserClosed += new EventHandler(grid_FieldChooserClosed);
            grid.CurrentLayoutChanged += new EventHandler(grid_CurrentLayoutChanged);
            grid.LinkClicked += new ColumnActionEventHandler(grid_LinkClicked);
            grid.RowCollapsed += new RowActionEventHandler(grid_RowCollapsed);
            grid.SelectionChanged += new EventHandler(grid_SelectionChanged);
            grid.UpdatingCell += new UpdatingCellEventHandler(grid_UpdatingCell);
            grid.ColumnVisibleChanging += new ColumnActionCancelEventHandler(grid_ColumnVisibleChanging);
            grid.GroupsChanged += new GroupsChangedEventHandler(grid_GroupsChanged);
            // None of the handlers that take CancelEventArgs, or one of the grid's
            // ...CancelEventArgs types, set Cancel. No add, update, delete, filter, layout change,
            // drag, expand, collapse, visibility change or edit cancel is stopped by this tracer.
            grid.UpdatingRecord += new System.ComponentModel.CancelEventHandler(grid_UpdatingRecord);
            grid.ColumnButtonClick += new ColumnActionEventHandler(grid_ColumnButtonClick);
            grid.CellEditCanceled += new ColumnActionEventHandler(grid_CellEditCanceled);
            grid.AddingRecord += new System.ComponentModel.CancelEventHandler(grid_AddingRecord);
            grid.LayoutLoad += new EventHandler(grid_LayoutLoad);
            grid.SizingCards += new SizingCardsEventHandler(grid_SizingCards);
            grid.ParseEditValue += new ParseEditValueEventHandler(grid_ParseEditValue);
            grid.CollapsingRow += new RowActionCancelEventHandler(grid_CollapsingRow);
            grid.Error += new ErrorEventHandler(grid_Error);
            grid.DeletingRecord += new RowActionCancelEventHandler(grid_DeletingRecord);
            grid.EndCustomEdit += new EndCustomEditEventHandler(grid_EndCustomEdit);
            grid.RecordUpdated += new EventHandler(grid_RecordUpdated);
            grid.ExpandingRow += new RowActionCancelEventHandler(grid_ExpandingRow);
            grid.RowExpanded += new RowActionEventHandler(grid_RowExpanded);
            grid.FilterApplied += new EventHandler(grid_FilterApplied);
            grid.CancelingRowEdit += new RowActionCancelEventHandler(grid_CancelingRowEdit);
            grid.ColumnHeaderClick += new ColumnActionEventHandler(grid_ColumnHeaderClick);
            grid.CurrentCellChanging += new CurrentCellChangingEventHandler(grid_CurrentCellChanging);
            grid.RowEditCanceled += new RowActionEventHandler(grid_RowEditCanceled);
            grid.RecordsDeleted += new EventHandler(grid_RecordsDeleted);
            grid.GroupByBoxHeaderClick += new GroupActionEventHandler(grid_GroupByBoxHeaderClick);
            grid.InitCustomEdit += new InitCustomEditEventHandler(grid_InitCustomEdit);
            grid.CellEdited += new ColumnActionEventHandler(grid_CellEdited);
            grid.ApplyingFilter += new System.ComponentModel.CancelEventHandler(grid_ApplyingFilter);
            grid.InputMaskError += new InputMaskErrorEventHandler(grid_InputMaskError);
            grid.DropDown += new ColumnActionEventHandler(grid_DropDown);
            grid.ColumnVisibleChanged += new ColumnActionEventHandler(grid_ColumnVisibleChanged);
            grid.DrawGridArea += new DrawGridAreaEventHandler(grid_DrawGridArea);
            grid.GetNewRow += new GetNewRowEventHandler(grid_GetNewRow);
            grid.DraggingColumn += new ColumnActionCancelEventHandler(grid_DraggingColumn);
            grid.DeletingRecords += new System.ComponentModel.CancelEventHandler(grid_DeletingRecords);
            grid.RowCountChanged += new EventHandler(grid_RowCountChanged);
            grid.ColumnMoved += new ColumnActionEventHandler(grid_ColumnMoved);
            grid.NotInList += new NotInListEventHandler(grid_NotInList);
            grid.CurrentCellChanged += new EventHandler(grid_CurrentCellChanged);
            grid.LoadingRow += new RowLoadEventHandler(grid_LoadingRow);
            grid.SortKeysChanged += new EventHandler(grid_SortKeysChanged);
            grid.DropDownHide += new DropDownHideEventHandler(grid_DropDownHide);
            grid.GroupsChanging += new GroupsChangingEventHandler(grid_GroupsChanging);
            grid.CellUpdated += new ColumnActionEventHandler(grid_CellUpdated);
            grid.CurrentLayoutChanging += new System.ComponentModel.CancelEventHandler(grid_CurrentLayoutChanging);
            grid.DraggingGroup += new GroupActionCancelEventHandler(grid_DraggingGroup);
        }
        /// <summary>
        /// Removes exactly the handlers SubscribeMiscEvents attached, line for line. A line missing
        /// here would leave that handler attached, and it would keep writing and keep the tracer
        /// reachable from the grid.
        /// </summary>
        public void UnSubscribeMiscEvents()
        {
            grid.GetChildList -= new GetChildListEventHandler(grid_GetChildList);
            grid.DraggingColumnSet -= new ColumnSetActionCancelEventHandler(grid_DraggingColumnSet);
            grid.FormattingRow -= new RowLoadEventHandler(grid_FormattingRow);
            grid.SizingColumnSet -= new SizingColumnSetEventHandler(grid_SizingColumnSet);
            grid.MovingColumn -= new MovingColumnEventHandler(grid_MovingColumn);
            grid.EditingCell -= new EditingCellEventHandler(grid_EditingCell);
            grid.SizingColumn -= new SizingColumnEventHandler(grid_SizingColumn);
            grid.RecordAdded -= new EventHandler(grid_RecordAdded);
            grid.EditModeChanged -= new EventHandler(grid_EditModeChanged);
            grid.CellValueChanged -= new ColumnActionEventHandler(grid_CellValueChanged);
            grid.CancelingCellEdit -= new ColumnActionCancelEventHandler(grid_CancelingCellEdit);
            grid.RowDrag -= new RowDragEventHandler(grid_RowDrag);
            grid.Scroll -= new EventHandler(grid_Scroll);
            grid.FirstChange -= new RowActionEventHandler(grid_FirstChange);
            grid.RowDoubleClick -= new RowActionEventHandler(grid_RowDoubleClick);
            grid.FieldChooserClosed -= new EventHandler(grid_FieldChooserClosed);
            grid.CurrentLayoutChanged -= new EventHandler(grid_CurrentLayoutChanged);
            grid.LinkClicked -= new ColumnActionEventHandler(grid_LinkClicked);
            grid.RowCollapsed -= new RowActionEventHandler(grid_RowCollapsed);
            grid.SelectionChanged -= new EventHandler(grid_SelectionChanged);
            grid.UpdatingCell -= new UpdatingCellEventHandler(grid_UpdatingCell);
            grid.ColumnVisibleChanging -= new ColumnActionCancelEventHandler(grid_ColumnVisibleChanging);
            grid.GroupsChanged -= new GroupsChangedEventHandler(grid_GroupsChanged);
            grid.UpdatingRecord -= new System.ComponentModel.CancelEventHandler(grid_UpdatingRecord);
            grid.ColumnButtonClick -= new ColumnActionEventHandler(grid_ColumnButtonClick);
            grid.CellEditCanceled -= new ColumnActionEventHandler(grid_CellEditCanceled);
            grid.AddingRecord -= new System.ComponentModel.CancelEventHandler(grid_AddingRecord);
            grid.LayoutLoad -= new EventHandler(grid_LayoutLoad);
            grid.SizingCards -= new SizingCardsEventHandler(grid_SizingCards);
            grid.ParseEditValue -= new ParseEditValueEventHandler(grid_ParseEditValue);
            grid.CollapsingRow -= new RowActionCancelEventHandler(grid_CollapsingRow);
            grid.Error -= new ErrorEventHandler(grid_Error);
            grid.DeletingRecord -= new RowActionCancelEventHandler(grid_DeletingRecord);
            grid.EndCustomEdit -= new EndCustomEditEventHandler(grid_EndCustomEdit);
            grid.RecordUpdated -= new EventHandler(grid_RecordUpdated);
            grid.ExpandingRow -= new RowActionCancelEventHandler(grid_ExpandingRow);
            grid.RowExpanded -= new RowActionEventHandler(grid_RowExpanded);
            grid.FilterApplied -= new EventHandler(grid_FilterApplied);
            grid.CancelingRowEdit -= new RowActionCancelEventHandler(grid_CancelingRowEdit);
            grid.ColumnHeaderClick -= new ColumnActionEventHandler(grid_ColumnHeaderClick);
            grid.CurrentCellChanging -= new CurrentCellChangingEventHandler(grid_CurrentCellChanging);
            grid.RowEditCanceled -= new RowActionEventHandler(grid_RowEditCanceled);
            grid.RecordsDeleted -= new EventHandler(grid_RecordsDeleted);
            grid.GroupByBoxHeaderClick -= new GroupActionEventHandler(grid_GroupByBoxHeaderClick);
            grid.InitCustomEdit -= new InitCustomEditEventHandler(grid_InitCustomEdit);
            grid.CellEdited -= new ColumnActionEventHandler(grid_CellEdited);
            grid.ApplyingFilter -= new System.ComponentModel.CancelEventHandler(grid_ApplyingFilter);
            grid.InputMaskError -= new InputMaskErrorEventHandler(grid_InputMaskError);
            grid.DropDown -= new ColumnActionEventHandler(grid_DropDown);
            grid.ColumnVisibleChanged -= new ColumnActionEventHandler(grid_ColumnVisibleChanged);
            grid.DrawGridArea -= new DrawGridAreaEventHandler(grid_DrawGridArea);
            grid.GetNewRow -= new GetNewRowEventHandler(grid_GetNewRow);
            grid.DraggingColumn -= new ColumnActionCancelEventHandler(grid_DraggingColumn);
            grid.DeletingRecords -= new System.ComponentModel.CancelEventHandler(grid_DeletingRecords);
            grid.RowCountChanged -= new EventHandler(grid_RowCountChanged);
            grid.ColumnMoved -= new ColumnActionEventHandler(grid_ColumnMoved);
            grid.NotInList -= new NotInListEventHandler(grid_NotInList);
            grid.CurrentCellChanged -= new EventHandler(grid_CurrentCellChanged);
            grid.LoadingRow -= new RowLoadEventHandler(grid_LoadingRow);
            grid.SortKeysChanged -= new EventHandler(grid_SortKeysChanged);
            grid.DropDownHide -= new DropDownHideEventHandler(grid_DropDownHide);
            grid.GroupsChanging -= new GroupsChangingEventHandler(grid_GroupsChanging);
            grid.CellUpdated -= new ColumnActionEventHandler(grid_CellUpdated);
            grid.CurrentLayoutChanging -= new System.ComponentModel.CancelEventHandler(grid_CurrentLayoutChanging);
            grid.DraggingGroup -= new GroupActionCancelEventHandler(grid_DraggingGroup);
        }


        /// <summary>
        /// e.Cancel is not set, so adding the record goes ahead as far as this handler is
        /// concerned.
        /// </summary>
        void grid_AddingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Trace.WriteLine(prefix + "AddingRecord");
        }

        /// <summary>
        /// Paired with FilterApplied. Because this handler never cancels, each ApplyingFilter line
        /// here can be followed by a FilterApplied line unless another handler cancels.
        /// </summary>
        void grid_ApplyingFilter(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Trace.WriteLine(prefix + "ApplyingFilter");
        }

        /// <summary>
        /// e.Cancel is not set, so the cell edit cancel is not blocked. The column in e is not
        /// logged.
        /// </summary>
        void grid_CancelingCellEdit(object sender, ColumnActionCancelEventArgs e)
        {
            Trace.WriteLine(prefix + "CancelingCellEdit");
        }

        /// <summary>
        /// Like CancelingCellEdit, but for the whole row. The row in e is not logged and Cancel is
        /// left unset.
        /// </summary>
        void grid_CancelingRowEdit(object sender, RowActionCancelEventArgs e)
        {
            Trace.WriteLine(prefix + "CancelingRowEdit");
        }

        void grid_CellEditCanceled(object sender, ColumnActionEventArgs e)
        {
            Trace.WriteLine(prefix + "CellEditCanceled");
        }

        /// <summary>
        /// CellEdited, CellUpdated and CellValueChanged are traced separately, so their relative
        /// order in the trace shows the sequence the grid uses while a cell is being edited.
        /// </summary>
        void grid_CellEdited(object sender, ColumnActionEventArgs e)
        {
            Trace.WriteLine(prefix + "CellEdited");
        }

        void grid_CellUpdated(object sender, ColumnActionEventArgs e)
        {
            Trace.WriteLine(prefix + "CellUpdated");
        }

        void grid_CellValueChanged(object sender, ColumnActionEventArgs e)
        {
            Trace.WriteLine(prefix + "CellValueChanged");
        }

        /// <summary>
        /// e.Cancel is not set, so the collapse goes ahead unless another handler cancels it.
        /// </summary>
        void grid_CollapsingRow(object sender, RowActionCancelEventArgs e)
        {
            Trace.WriteLine(prefix + "CollapsingRow");
        }

        void grid_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            Trace.WriteLine(prefix + "ColumnButtonClick");
        }

        /// <summary>
        /// The clicked column is not logged, so clicks on different headers give identical lines.
        /// </summary>
        void grid_ColumnHeaderClick(object sender, ColumnActionEventArgs e)
        {
            Trace.WriteLine(prefix + "ColumnHeaderClick");
        }

        void grid_ColumnMoved(object sender, ColumnActionEventArgs e)
        {
            Trace.WriteLine(prefix + "ColumnMoved");
        }

        void grid_ColumnVisibleChanged(object sender, ColumnActionEventArgs e)
        {
            Trace.WriteLine(prefix + "ColumnVisibleChanged");
        }

        /// <summary>
        /// e.Cancel is not set, so the visibility change is not blocked here.
        /// </summary>
        void grid_ColumnVisibleChanging(object sender, ColumnActionCancelEventArgs e)
        {
            Trace.WriteLine(prefix + "ColumnVisibleChanging");
        }

        void grid_CurrentCellChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "CurrentCellChanged");
        }

        /// <summary>
        /// The target cell in e is not logged, and nothing in e is changed, so this handler never
        /// blocks the move to another cell.
        /// </summary>
        void grid_CurrentCellChanging(object sender, CurrentCellChangingEventArgs e)
        {
            Trace.WriteLine(prefix + "CurrentCellChanging");
        }

        void grid_CurrentLayoutChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "CurrentLayoutChanged");
        }

        /// <summary>
        /// e.Cancel is not set, so switching layouts is not blocked.
        /// </summary>
        void grid_CurrentLayoutChanging(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Trace.WriteLine(prefix + "CurrentLayoutChanging");
        }

        /// <summary>
        /// DeletingRecord takes per-row arguments while DeletingRecords takes plain
        /// CancelEventArgs. Both are traced, so one delete action can show both lines. Neither sets
        /// Cancel.
        /// </summary>
        void grid_DeletingRecord(object sender, RowActionCancelEventArgs e)
        {
            Trace.WriteLine(prefix + "DeletingRecord");
        }

        void grid_DeletingRecords(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Trace.WriteLine(prefix + "DeletingRecords");
        }

        /// <summary>
        /// DraggingColumn, DraggingColumnSet and DraggingGroup are all cancelable and none sets
        /// Cancel here, so the drags go ahead.
        /// </summary>
        void grid_DraggingColumn(object sender, ColumnActionCancelEventArgs e)
        {
            Trace.WriteLine(prefix + "DraggingColumn");
        }

        void grid_DraggingColumnSet(object sender, ColumnSetActionCancelEventArgs e)
        {
            Trace.WriteLine(prefix + "DraggingColumnSet");
        }

        void grid_DraggingGroup(object sender, GroupActionCancelEventArgs e)
        {
            Trace.WriteLine(prefix + "DraggingGroup");
        }

        /// <summary>
        /// Draws nothing and leaves e unchanged. Like Paint, this can fire often while the grid is
        /// redrawn.
        /// </summary>
        void grid_DrawGridArea(object sender, DrawGridAreaEventArgs e)
        {
            Trace.WriteLine(prefix + "DrawGridArea");
        }

        void grid_DropDown(object sender, ColumnActionEventArgs e)
        {
            Trace.WriteLine(prefix + "DropDown");
        }

        void grid_DropDownHide(object sender, DropDownHideEventArgs e)
        {
            Trace.WriteLine(prefix + "DropDownHide");
        }

        /// <summary>
        /// e is left unchanged, so editing starts unless another handler cancels it.
        /// </summary>
        void grid_EditingCell(object sender, EditingCellEventArgs e)
        {
            Trace.WriteLine(prefix + "EditingCell");
        }

        void grid_EditModeChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "EditModeChanged");
        }

        /// <summary>
        /// e is left unchanged, so this handler supplies no value from a custom editor.
        /// </summary>
        void grid_EndCustomEdit(object sender, EndCustomEditEventArgs e)
        {
            Trace.WriteLine(prefix + "EndCustomEdit");
        }

        /// <summary>
        /// Only the event name is written and the error details in e are not logged. The trace
        /// shows that an error happened but not which one.
        /// </summary>
        void grid_Error(object sender, ErrorEventArgs e)
        {
            Trace.WriteLine(prefix + "Error");
        }

        /// <summary>
        /// e.Cancel is not set, so the expansion goes ahead unless another handler cancels it.
        /// </summary>
        void grid_ExpandingRow(object sender, RowActionCancelEventArgs e)
        {
            Trace.WriteLine(prefix + "ExpandingRow");
        }

        void grid_FieldChooserClosed(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "FieldChooserClosed");
        }

        void grid_FilterApplied(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "FilterApplied");
        }

        void grid_FirstChange(object sender, RowActionEventArgs e)
        {
            Trace.WriteLine(prefix + "FirstChange");
        }

        void grid_FormattingRow(object sender, RowLoadEventArgs e)
        {
            Trace.WriteLine(prefix + "FormattingRow");
        }

        /// <summary>
        /// e is left unchanged, so this handler supplies no child list.
        /// </summary>
        void grid_GetChildList(object sender, GetChildListEventArgs e)
        {
            Trace.WriteLine(prefix + "GetChildList");
        }

        /// <summary>
        /// e is left unchanged, so this handler supplies no new row object.
        /// </summary>
        void grid_GetNewRow(object sender, GetNewRowEventArgs e)
        {
            Trace.WriteLine(prefix + "GetNewRow");
        }

        void grid_GroupByBoxHeaderClick(object sender, GroupActionEventArgs e)
        {
            Trace.WriteLine(prefix + "GroupByBoxHeaderClick");
        }

        void grid_GroupsChanged(object sender, GroupsChangedEventArgs e)
        {
            Trace.WriteLine(prefix + "GroupsChanged");
        }

        /// <summary>
        /// The group change in e is neither logged nor cancelled.
        /// </summary>
        void grid_GroupsChanging(object sender, GroupsChangingEventArgs e)
        {
            Trace.WriteLine(prefix + "GroupsChanging");
        }

        /// <summary>
        /// e is left unchanged, so no custom editor is set up by this handler.
        /// </summary>
        void grid_InitCustomEdit(object sender, InitCustomEditEventArgs e)
        {
            Trace.WriteLine(prefix + "InitCustomEdit");
        }

        /// <summary>
        /// As with Error, the mask failure details in e are not logged.
        /// </summary>
        void grid_InputMaskError(object sender, InputMaskErrorEventArgs e)
        {
            Trace.WriteLine(prefix + "InputMaskError");
        }

        void grid_LayoutLoad(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "LayoutLoad");
        }

        void grid_LinkClicked(object sender, ColumnActionEventArgs e)
        {
            Trace.WriteLine(prefix + "LinkClicked");
        }

        void grid_LoadingRow(object sender, RowLoadEventArgs e)
        {
            Trace.WriteLine(prefix + "LoadingRow");
        }

        /// <summary>
        /// e is left unchanged, so this handler does not prevent the column from moving.
        /// </summary>
        void grid_MovingColumn(object sender, MovingColumnEventArgs e)
        {
            Trace.WriteLine(prefix + "MovingColumn");
        }

        /// <summary>
        /// e is left unchanged, so a value typed that is not in the list gets no answer from this
        /// handler.
        /// </summary>
        void grid_NotInList(object sender, NotInListEventArgs e)
        {
            Trace.WriteLine(prefix + "NotInList");
        }

        /// <summary>
        /// e is left unchanged, so the edit text is not parsed by this handler.
        /// </summary>
        void grid_ParseEditValue(object sender, ParseEditValueEventArgs e)
        {
            Trace.WriteLine(prefix + "ParseEditValue");
        }

        void grid_RecordAdded(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "RecordAdded");
        }

        void grid_RecordsDeleted(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "RecordsDeleted");
        }

        void grid_RecordUpdated(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "RecordUpdated");
        }

        void grid_RowCollapsed(object sender, RowActionEventArgs e)
        {
            Trace.WriteLine(prefix + "RowCollapsed");
        }

        void grid_RowCountChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "RowCountChanged");
        }

        void grid_RowDoubleClick(object sender, RowActionEventArgs e)
        {
            Trace.WriteLine(prefix + "RowDoubleClick");
        }

        /// <summary>
        /// The dragged row in e is not logged, and no drag is started from this handler.
        /// </summary>
        void grid_RowDrag(object sender, RowDragEventArgs e)
        {
            Trace.WriteLine(prefix + "RowDrag");
        }

        void grid_RowEditCanceled(object sender, RowActionEventArgs e)
        {
            Trace.WriteLine(prefix + "RowEditCanceled");
        }

        void grid_RowExpanded(object sender, RowActionEventArgs e)
        {
            Trace.WriteLine(prefix + "RowExpanded");
        }

        /// <summary>
        /// No scroll position is logged, and continuous scrolling produces one line per event.
        /// </summary>
        void grid_Scroll(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "Scroll");
        }

        void grid_SelectionChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "SelectionChanged");
        }

        void grid_SizingCards(object sender, SizingCardsEventArgs e)
        {
            Trace.WriteLine(prefix + "SizingCards");
        }

        /// <summary>
        /// e is left unchanged, so this handler does not cancel or adjust the column resize.
        /// </summary>
        void grid_SizingColumn(object sender, SizingColumnEventArgs e)
        {
            Trace.WriteLine(prefix + "SizingColumn");
        }

        void grid_SizingColumnSet(object sender, SizingColumnSetEventArgs e)
        {
            Trace.WriteLine(prefix + "SizingColumnSet");
        }

        void grid_SortKeysChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "SortKeysChanged");
        }

        /// <summary>
        /// e is left unchanged, so the new cell value is neither changed nor rejected here.
        /// </summary>
        void grid_UpdatingCell(object sender, UpdatingCellEventArgs e)
        {
            Trace.WriteLine(prefix + "UpdatingCell");
        }

        /// <summary>
        /// e.Cancel is not set, so the record update goes ahead as far as this tracer is concerned.
        /// </summary>
        void grid_UpdatingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Trace.WriteLine(prefix + "UpdatingRecord");
        }

        #endregion

        #region Mouse

        /// <summary>
        /// Attaches the mouse handlers. MouseMove is raised repeatedly while the pointer moves over
        /// the grid, so this group can write many lines quickly. Coordinates and buttons in e are
        /// not logged.
        /// </summary>
        public void SubscribeMouseEvents()
        {
            this.grid.MouseLeave += new EventHandler(grid_MouseLeave);
            this.grid.MouseDown += new MouseEventHandler(grid_MouseDown);
            this.grid.MouseHover += new EventHandler(grid_MouseHover);
            this.grid.MouseUp += new MouseEventHandler(grid_MouseUp);
            this.grid.MouseEnter += new EventHandler(grid_MouseEnter);
            this.grid.MouseMove += new MouseEventHandler(grid_MouseMove);
        }

        /// <summary>
        /// Removes the six mouse handlers added by SubscribeMouseEvents, in the same order.
        /// </summary>
        public void UnSubscribeMouseEvents()
        {
            this.grid.MouseLeave -= new EventHandler(grid_MouseLeave);
            this.grid.MouseDown -= new MouseEventHandler(grid_MouseDown);
            this.grid.MouseHover -= new EventHandler(grid_MouseHover);
            this.grid.MouseUp -= new MouseEventHandler(grid_MouseUp);
            this.grid.MouseEnter -= new EventHandler(grid_MouseEnter);
            this.grid.MouseMove -= new MouseEventHandler(grid_MouseMove);
        }

        /// <summary>
        /// The button and position are not logged, so left and right presses give the same line.
        /// </summary>
        void grid_MouseDown(object sender, MouseEventArgs e)
        {
            Trace.WriteLine(prefix + "MouseDown");
        }

        void grid_MouseEnter(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "MouseEnter");
        }

        /// <summary>
        /// MouseHover fires after the pointer rests over the grid, so it shows up between
        /// MouseEnter and MouseLeave only when the pointer pauses.
        /// </summary>
        void grid_MouseHover(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "MouseHover");
        }

        void grid_MouseLeave(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "MouseLeave");
        }

        void grid_MouseMove(object sender, MouseEventArgs e)
        {
            Trace.WriteLine(prefix + "MouseMove");
        }

        void grid_MouseUp(object sender, MouseEventArgs e)
        {
            Trace.WriteLine(prefix + "MouseUp");
        }
        #endregion

        #region PropertyChange

        /// <summary>
        /// Attaches 18 handlers for the standard ...Changed notifications inherited from Control.
        /// Each handler names only the property that changed, not its old or new value.
        /// </summary>
        public void SubscribePropertyChangedEvents()
        {
            this.grid.FontChanged += new EventHandler(grid_FontChanged);
            this.grid.VisibleChanged += new EventHandler(grid_VisibleChanged);
            this.grid.CursorChanged += new EventHandler(grid_CursorChanged);
            this.grid.CausesValidationChanged += new EventHandler(grid_CausesValidationChanged);
            this.grid.BindingContextChanged += new EventHandler(grid_BindingContextChanged);
            this.grid.ParentChanged += new EventHandler(grid_ParentChanged);
            this.grid.EnabledChanged += new EventHandler(grid_EnabledChanged);
            this.grid.LocationChanged += new EventHandler(grid_LocationChanged);
            this.grid.ForeColorChanged += new EventHandler(grid_ForeColorChanged);
            this.grid.TextChanged += new EventHandler(grid_TextChanged);
            this.grid.BackColorChanged += new EventHandler(grid_BackColorChanged);
            this.grid.DockChanged += new EventHandler(grid_DockChanged);
            this.grid.TabStopChanged += new EventHandler(grid_TabStopChanged);
            this.grid.ContextMenuChanged += new EventHandler(grid_ContextMenuChanged);
            this.grid.TabIndexChanged += new EventHandler(grid_TabIndexChanged);
            this.grid.RightToLeftChanged += new EventHandler(grid_RightToLeftChanged);
            this.grid.BackgroundImageChanged += new EventHandler(grid_BackgroundImageChanged);
            this.grid.SizeChanged += new EventHandler(grid_SizeChanged);
        }

        /// <summary>
        /// Mirrors SubscribePropertyChangedEvents line for line, removing all 18 handlers.
        /// </summary>
        public void UnSubscribePropertyChangedEvents()
        {
            this.grid.FontChanged -= new EventHandler(grid_FontChanged);
            this.grid.VisibleChanged -= new EventHandler(grid_VisibleChanged);
            this.grid.CursorChanged -= new EventHandler(grid_CursorChanged);
            this.grid.CausesValidationChanged -= new EventHandler(grid_CausesValidationChanged);
            this.grid.BindingContextChanged -= new EventHandler(grid_BindingContextChanged);
            this.grid.ParentChanged -= new EventHandler(grid_ParentChanged);
            this.grid.EnabledChanged -= new EventHandler(grid_EnabledChanged);
            this.grid.LocationChanged -= new EventHandler(grid_LocationChanged);
            this.grid.ForeColorChanged -= new EventHandler(grid_ForeColorChanged);
            this.grid.TextChanged -= new EventHandler(grid_TextChanged);
            this.grid.BackColorChanged -= new EventHandler(grid_BackColorChanged);
            this.grid.DockChanged -= new EventHandler(grid_DockChanged);
            this.grid.TabStopChanged -= new EventHandler(grid_TabStopChanged);
            this.grid.ContextMenuChanged -= new EventHandler(grid_ContextMenuChanged);
            this.grid.TabIndexChanged -= new EventHandler(grid_TabIndexChanged);
            this.grid.RightToLeftChanged -= new EventHandler(grid_RightToLeftChanged);
            this.grid.BackgroundImageChanged -= new EventHandler(grid_BackgroundImageChanged);
            this.grid.SizeChanged -= new EventHandler(grid_SizeChanged);
        }

        void grid_BackColorChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "BackColorChanged");
        }

        void grid_BackgroundImageChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "BackgroundImageChanged");
        }

        /// <summary>
        /// Raised when the grid's binding context changes, for example after the grid is placed on
        /// a form. The data source itself is not logged.
        /// </summary>
        void grid_BindingContextChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "BindingContextChanged");
        }

        void grid_CausesValidationChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "CausesValidationChanged");
        }

        void grid_ContextMenuChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "ContextMenuChanged");
        }

        void grid_CursorChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "CursorChanged");
        }

        void grid_DockChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "DockChanged");
        }

        void grid_EnabledChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "EnabledChanged");
        }

        void grid_FontChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "FontChanged");
        }

        void grid_ForeColorChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "ForeColorChanged");
        }

        /// <summary>
        /// A position change raises both this event and Move from the layout group. When both
        /// groups are attached, one move gives two lines.
        /// </summary>
        void grid_LocationChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "LocationChanged");
        }

        /// <summary>
        /// Fires when the grid is added to or removed from a container. It is not raised until
        /// after this handler group has been attached.
        /// </summary>
        void grid_ParentChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "ParentChanged");
        }

        void grid_RightToLeftChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "RightToLeftChanged");
        }

        /// <summary>
        /// Raised together with Resize on a size change, so the two lines appear side by side when
        /// both groups are attached.
        /// </summary>
        void grid_SizeChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "SizeChanged");
        }

        void grid_TabIndexChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "TabIndexChanged");
        }

        void grid_TabStopChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "TabStopChanged");
        }

        /// <summary>
        /// Only the fact of the change is logged; the new Text value is not written.
        /// </summary>
        void grid_TextChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "TextChanged");
        }

        void grid_VisibleChanged(object sender, EventArgs e)
        {
            // Raised when Visible changes, including when a parent is shown or hidden.
            Trace.WriteLine(prefix + "VisibleChanged");
        }
        #endregion

    }
}
