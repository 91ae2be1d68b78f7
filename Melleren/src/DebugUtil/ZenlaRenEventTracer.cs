/*
 * Writes the name of each event raised by a diagram control's command manager, document, selection
 * and undo history to System.Diagnostics.Trace, with a caller-chosen prefix in front of each line.
 * The events fall into four groups, and each group has a Subscribe and an UnSubscribe method that
 * attach or detach the same private handler methods. The groups are independent, so a caller can
 * trace, for example, only selection and history changes. Every handler ignores its arguments and
 * writes only its own name, so the trace shows the order and frequency of events but none of their
 * data.
 */
using System;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.Diagram;
using System.Diagnostics;

namespace Melleren.DebugUtil
{
    /// <summary>
    /// Constructing an instance attaches nothing; tracing starts only when one of the Subscribe
    /// methods is called, and stops only through the matching UnSubscribe method.
    /// </summary>
    class ZenlaRenEventTracer
    {
        /// <summary>
        /// Control whose CommandManager and Document are read again at every subscribe and
        /// unsubscribe call; it is not checked for null, so a null here shows up as a
        /// NullReferenceException on the first such call.
        /// </summary>
        private ZenlaRenControl ctl;
        /// <summary>
        /// Put directly before each event name with no separator, so a prefix of "Left: " gives
        /// lines like "Left: Document_AfterAddObject"; in C# concatenation a null prefix counts as
        /// empty.
        /// </summary>
        private string prefix;

        #region Konstruktor

        /// <summary>
        /// Only stores both arguments, so two tracers with different prefixes can watch the same
        /// control and be told apart in the output.
        /// </summary>
        public ZenlaRenEventTracer(ZenlaRenControl ctl, string prefix)
        {
            this.ctl = ctl;
            this.prefix = prefix;
        }

        #endregion

        #region CommandManagerEvents

        /// <summary>
        /// Each line builds a new delegate, and it still removes the attached one because delegate
        /// equality compares target instance and method; one tracer can therefore detach only its
        /// own handlers, never those of another tracer on the same control.
        /// </summary>
        public void UnSubscribeCommandManagerEvents()
        {
            ctl.CommandManager.BeginProcessCmdKey -= new EventHandler(CommandManager_BeginProcessCmdKey);
            ctl.CommandManager.BeginUpdateAfterExecute -= new EventHandler(CommandManager_BeginUpdateAfterExecute);
            ctl.CommandManager.EndProcessCmdKey -= new EventHandler(CommandManager_EndProcessCmdKey);
            ctl.CommandManager.EndUpdateAfterExecute -= new EventHandler(CommandManager_EndUpdateAfterExecute);
            ctl.CommandManager.OnCommand -= new EventHandler(CommandManager_OnCommand);
        }

        /// <summary>
        /// With the usual multicast event accessors, calling this twice without unsubscribing
        /// registers every handler twice, so each event then writes two lines and one UnSubscribe
        /// call removes only one of them.
        /// </summary>
        public void SubscribeCommandManagerEvents()
        {
            ctl.CommandManager.BeginProcessCmdKey += new EventHandler(CommandManager_BeginProcessCmdKey);
            ctl.CommandManager.BeginUpdateAfterExecute += new EventHandler(CommandManager_BeginUpdateAfterExecute);
            ctl.CommandManager.EndProcessCmdKey += new EventHandler(CommandManager_EndProcessCmdKey);
            ctl.CommandManager.EndUpdateAfterExecute += new EventHandler(CommandManager_EndUpdateAfterExecute);
            ctl.CommandManager.OnCommand += new EventHandler(CommandManager_OnCommand);
        }

        /// <summary>
        /// Command-manager events use plain EventHandler, so sender and arguments are typed only as
        /// object and EventArgs here.
        /// </summary>
        void CommandManager_OnCommand(object sender, EventArgs e)
        {
            // Trace.WriteLine is conditional on the TRACE compilation symbol, so in a build
            // without it these handlers still run but write nothing; otherwise the line goes to
            // every listener in Trace.Listeners.
            Trace.WriteLine(prefix + "CommandManager_OnCommand");
        }

        void CommandManager_EndUpdateAfterExecute(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "CommandManager_EndUpdateAfterExecute");
        }

        void CommandManager_EndProcessCmdKey(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "CommandManager_EndProcessCmdKey");
        }

        void CommandManager_BeginUpdateAfterExecute(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "CommandManager_BeginUpdateAfterExecute");
        }

        void CommandManager_BeginProcessCmdKey(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "CommandManager_BeginProcessCmdKey");
        }

        #endregion

        #region Dokumentenevents

        /// <summary>
        /// Removes all nineteen document handlers and must list exactly the events that
        /// SubscribeDocumentEvents attaches; a handler that is attached there but missing here
        /// stays attached after unsubscribing and keeps this tracer reachable from the document.
        /// </summary>
        public void UnSubscribeDocumentEvents()
        {
            ctl.Document.AfterAddObject -= new VisualObjectEventHandler(Document_AfterAddObject);
            ctl.Document.AfterAttachConnector -= new AfterAttachConnectorEventHandler(Document_AfterAttachConnector);
            ctl.Document.AfterBoundsChange -= new AfterBoundsChangeEventHandler(Document_AfterBoundsChange);
            ctl.Document.AfterDeleteObject -= new VisualObjectEventHandler(Document_AfterDeleteObject);
            ctl.Document.AfterDetachConnector -= new AfterAttachConnectorEventHandler(Document_AfterDetachConnector);
            ctl.Document.BeforeAttachConnector -= new BeforeAttachConnectorEventHandler(Document_BeforeAttachConnector);
            ctl.Document.BeforeBoundsChange -= new BeforeBoundsChangeEventHandler(Document_BeforeBoundsChange);
            ctl.Document.BeforeDetachConnector -= new BeforeAttachConnectorEventHandler(Document_BeforeDetachConnector);
            ctl.Document.DragResizeNode -= new NodeChangeEventHandler(Document_DragResizeNode);
            ctl.Document.DragTranslateNode -= new NodeChangeEventHandler(Document_DragTranslateNode);
            ctl.Document.EndResizeNode -= new NodeChangeEventHandler(Document_EndResizeNode);
            ctl.Document.EndTrackingConnector -= new ConnectorChangeEventHandler(Document_EndTrackingConnector);
            ctl.Document.EndTranslateNode -= new NodeChangeEventHandler(Document_EndTranslateNode);
            ctl.Document.StartResizeNode -= new NodeChangeEventHandler(Document_StartResizeNode);
            ctl.Document.StartTrackingConnector -= new ConnectorChangeEventHandler(Document_StartTrackingConnector);
            ctl.Document.StartTranslateNode -= new NodeChangeEventHandler(Document_StartTranslateNode);
            ctl.Document.TrackingConnector -= new ConnectorChangeEventHandler(Document_TrackingConnector);
            ctl.Document.TransformationChanged -= new EventHandler(Document_TransformationChanged);
            ctl.Document.UpdateViewComponents -= new EventHandler(Document_UpdateViewComponents);
        }

        /// <summary>
        /// Each delegate type here is fixed by the event it is added to, so a handler's signature
        /// can change only together with the event's delegate type.
        /// </summary>
        public void SubscribeDocumentEvents()
        {
            ctl.Document.AfterAddObject += new VisualObjectEventHandler(Document_AfterAddObject);
            ctl.Document.AfterAttachConnector += new AfterAttachConnectorEventHandler(Document_AfterAttachConnector);
            ctl.Document.AfterBoundsChange += new AfterBoundsChangeEventHandler(Document_AfterBoundsChange);
            ctl.Document.AfterDeleteObject += new VisualObjectEventHandler(Document_AfterDeleteObject);
            ctl.Document.AfterDetachConnector += new AfterAttachConnectorEventHandler(Document_AfterDetachConnector);
            ctl.Document.BeforeAttachConnector += new BeforeAttachConnectorEventHandler(Document_BeforeAttachConnector);
            ctl.Document.BeforeBoundsChange += new BeforeBoundsChangeEventHandler(Document_BeforeBoundsChange);
            ctl.Document.BeforeDetachConnector += new BeforeAttachConnectorEventHandler(Document_BeforeDetachConnector);
            ctl.Document.DragResizeNode += new NodeChangeEventHandler(Document_DragResizeNode);
            ctl.Document.DragTranslateNode += new NodeChangeEventHandler(Document_DragTranslateNode);
            ctl.Document.EndResizeNode += new NodeChangeEventHandler(Document_EndResizeNode);
            ctl.Document.EndTrackingConnector += new ConnectorChangeEventHandler(Document_EndTrackingConnector);
            ctl.Document.EndTranslateNode += new NodeChangeEventHandler(Document_EndTranslateNode);
            ctl.Document.StartResizeNode += new NodeChangeEventHandler(Document_StartResizeNode);
            ctl.Document.StartTrackingConnector += new ConnectorChangeEventHandler(Document_StartTrackingConnector);
            ctl.Document.StartTranslateNode += new NodeChangeEventHandler(Document_StartTranslateNode);
            ctl.Document.TrackingConnector += new ConnectorChangeEventHandler(Document_TrackingConnector);
            ctl.Document.TransformationChanged += new EventHandler(Document_TransformationChanged);
            ctl.Document.UpdateViewComponents += new EventHandler(Document_UpdateViewComponents);
        }

        /// <summary>
        /// This event and TransformationChanged are plain EventHandler events; the other document
        /// events pass the raising NDocument and a typed argument object instead.
        /// </summary>
        void Document_UpdateViewComponents(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "Document_UpdateViewComponents");
        }

        void Document_TransformationChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "Document_TransformationChanged");
        }

        /// <summary>
        /// The NDocument and change arguments are available here but not logged; adding details to
        /// the trace means reading args in these handlers.
        /// </summary>
        void Document_TrackingConnector(NDocument document, NConnectorChangeEventArgs args)
        {
            Trace.WriteLine(prefix + "Document_TrackingConnector");
        }

        void Document_StartTranslateNode(NDocument document, NNodeChangeEventArgs args)
        {
            Trace.WriteLine(prefix + "Document_StartTranslateNode");
        }

        void Document_StartTrackingConnector(NDocument document, NConnectorChangeEventArgs args)
        {
            Trace.WriteLine(prefix + "Document_StartTrackingConnector");
        }

        void Document_StartResizeNode(NDocument document, NNodeChangeEventArgs args)
        {
            Trace.WriteLine(prefix + "Document_StartResizeNode");
        }

        void Document_EndTranslateNode(NDocument document, NNodeChangeEventArgs args)
        {
            Trace.WriteLine(prefix + "Document_EndTranslateNode");
        }

        void Document_EndTrackingConnector(NDocument document, NConnectorChangeEventArgs args)
        {
            Trace.WriteLine(prefix + "Document_EndTrackingConnector");
        }

        void Document_EndResizeNode(NDocument document, NNodeChangeEventArgs args)
        {
            Trace.WriteLine(prefix + "Document_EndResizeNode");
        }

        void Document_DragTranslateNode(NDocument document, NNodeChangeEventArgs args)
        {
            Trace.WriteLine(prefix + "Document_DragTranslateNode");
        }

        void Document_DragResizeNode(NDocument document, NNodeChangeEventArgs args)
        {
            Trace.WriteLine(prefix + "Document_DragResizeNode");
        }

        /// <summary>
        /// BeforeDetachConnector is subscribed with BeforeAttachConnectorEventHandler, so its
        /// handler receives NBeforeAttachConnectorEventArgs, the same argument type as the attach
        /// event.
        /// </summary>
        void Document_BeforeDetachConnector(NDocument document, NBeforeAttachConnectorEventArgs args)
        {
            Trace.WriteLine(prefix + "Document_BeforeDetachConnector");
        }

        void Document_BeforeBoundsChange(NDocument document, NBeforeBoundsChangeEventArgs args)
        {
            Trace.WriteLine(prefix + "Document_BeforeBoundsChange");
        }

        void Document_BeforeAttachConnector(NDocument document, NBeforeAttachConnectorEventArgs args)
        {
            Trace.WriteLine(prefix + "Document_BeforeAttachConnector");
        }

        /// <summary>
        /// The detach event likewise shares NAfterAttachConnectorEventArgs with
        /// AfterAttachConnector; the two can only be told apart by the handler that fired.
        /// </summary>
        void Document_AfterDetachConnector(NDocument document, NAfterAttachConnectorEventArgs args)
        {
            Trace.WriteLine(prefix + "Document_AfterDetachConnector");
        }

        void Document_AfterDeleteObject(NDocument document, NVisualObjectEventArgs args)
        {
            Trace.WriteLine(prefix + "Document_AfterDeleteObject");
        }

        void Document_AfterBoundsChange(NDocument document, NAfterBoundsChangeEventArgs args)
        {
            Trace.WriteLine(prefix + "Document_AfterBoundsChange");
        }

        void Document_AfterAttachConnector(NDocument document, NAfterAttachConnectorEventArgs args)
        {
            Trace.WriteLine(prefix + "Document_AfterAttachConnector");
        }

        void Document_AfterAddObject(NDocument document, NVisualObjectEventArgs args)
        {
            Trace.WriteLine(prefix + "Document_AfterAddObject");
        }

        #endregion

        #region Selektionsevents

        /// <summary>
        /// Reaches the selection object through ctl.Document.Selection at the time of the call, so
        /// if the control's document or selection has been replaced since subscribing, this
        /// detaches from the current object and not from the one first subscribed.
        /// </summary>
        public void UnSubscribeSelectionEvents()
        {
            ctl.Document.Selection.BatchSelectionEnd -= new EventHandler(Selection_BatchSelectionEnd);
            ctl.Document.Selection.BatchSelectionStart -= new EventHandler(Selection_BatchSelectionStart);
            ctl.Document.Selection.ObjectDeselected -= new VisualObjectEventHandler(Selection_ObjectDeselected);
            ctl.Document.Selection.ObjectSelected -= new VisualObjectEventHandler(Selection_ObjectSelected);
        }

        /// <summary>
        /// Independent of SubscribeDocumentEvents: selection changes can be traced without the many
        /// document events, or together with them.
        /// </summary>
        public void SubscribeSelectionEvents()
        {
            ctl.Document.Selection.BatchSelectionEnd += new EventHandler(Selection_BatchSelectionEnd);
            ctl.Document.Selection.BatchSelectionStart += new EventHandler(Selection_BatchSelectionStart);
            ctl.Document.Selection.ObjectDeselected += new VisualObjectEventHandler(Selection_ObjectDeselected);
            ctl.Document.Selection.ObjectSelected += new VisualObjectEventHandler(Selection_ObjectSelected);
        }
        
        /// <summary>
        /// Select and deselect handlers receive the NDocument like the document events, while the
        /// batch start and end handlers below take plain object and EventArgs.
        /// </summary>
        void Selection_ObjectSelected(NDocument document, NVisualObjectEventArgs args)
        {
            Trace.WriteLine(prefix + "Selection_ObjectSelected");
        }

        void Selection_ObjectDeselected(NDocument document, NVisualObjectEventArgs args)
        {
            Trace.WriteLine(prefix + "Selection_ObjectDeselected");
        }
        
        void Selection_BatchSelectionStart(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "Selection_BatchSelectionStart");
        }

        void Selection_BatchSelectionEnd(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "Selection_BatchSelectionEnd");
        }

        #endregion

        #region HistoryEvents

        /// <summary>
        /// Like the selection methods, this follows ctl.Document.History at call time, so it
        /// reaches whatever history object the document holds at that moment.
        /// </summary>
        public void UnSubscribeHistoryEvents()
        {
            ctl.Document.History.HistoryCleared -= new EventHandler(History_HistoryCleared);
            ctl.Document.History.OperationRecorded -= new EventHandler(History_OperationRecorded);
            ctl.Document.History.RedoExecuted -= new EventHandler(History_RedoExecuted);
            ctl.Document.History.UndoExecuted -= new EventHandler(History_UndoExecuted);
        }

        /// <summary>
        /// Attaches the four history handlers; it can be combined with any of the other groups or
        /// used alone.
        /// </summary>
        public void SubscribeHistoryEvents()
        {
            ctl.Document.History.HistoryCleared += new EventHandler(History_HistoryCleared);
            ctl.Document.History.OperationRecorded += new EventHandler(History_OperationRecorded);
            ctl.Document.History.RedoExecuted += new EventHandler(History_RedoExecuted);
            ctl.Document.History.UndoExecuted += new EventHandler(History_UndoExecuted);
        }

        /// <summary>
        /// Each history handler writes one line per event, so an undo that raises several events
        /// leaves one line per event in the trace.
        /// </summary>
        void History_UndoExecuted(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "History_UndoExecuted");
        }

        void History_RedoExecuted(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "History_RedoExecuted");
        }

        void History_OperationRecorded(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "History_OperationRecorded");
        }

        void History_HistoryCleared(object sender, EventArgs e)
        {
            Trace.WriteLine(prefix + "History_HistoryCleared");
        }

        #endregion
    }
}
