namespace ZenlaRen.Diagram.WinForm
{
    using System;
    using System.Windows.Forms;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;

    using ZenlaRen.Utility;
    using ZenlaRen.Diagram.Interactivity;

    /// <summary>Encapsulates user interface settings for a WinForm ZenlaRen.</summary>
    /// <remarks>User interface input operations are handled using of a command system. Settings like 
    /// <see cref="ZenlaRen.Diagram.NInteractivity.ActiveOperation"/> refer to one of the input
    /// operations that the user interface should perform when the mouse moves in the diagram
    /// surface. Operations like <see cref="ZenlaRen.Diagram.InteractivityOperation.CreateFlow"/>
    /// cause the user interface to display new visual objects in response to input events.
    ///</remarks>
    [Editor(typeof(NWinFormInteractivityEditor), typeof(UITypeEditor))]
    [Serializable]
    public class NWinFormInteractivity : NInteractivity, INArrayListCallback
    {
        /// <summary>Default constructor for NWinFormInteractivity.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NWinFormInteractivity()
        {
            // The operations collection is not serialized, so it is built here and again in
            // CreateNonSerializedObjects after deserialization.
            m_arrOperations = new NInteractivityOperationCollection();
            // Cursor slots are fixed by load order; GetCursor reads them by index, so keep this
            // order in step with InitCursors.
            InitCursors();
        }

        #region INArrayListCallback interface

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void OnChange()
        {
            // Called back when the operation list changes; before a control is attached there are
            // no hit requirements or trackers to refresh.
            if (m_Control != null)
            {
                // update hit info requirements
                m_Control.m_MouseProcessor.UpdateHitInfoRequirements();
                // Trackers depend on whether any operation requires them, so they are recreated or
                // destroyed after the list changes.
                m_Control.m_Manager.m_Document.m_Selection.UpdateSlaveObjects();
                m_Control.SmartRefresh();
            }
        }

        #endregion

        #region INRebindableParent interface

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void UpdateBackpointers(INRebindableParent parent)
        {
            // The base backpointers are set first so operations rebound below can reach the
            // document through this object.
            base.UpdateBackpointers(parent);

            if (m_arrOperations != null)
            {
                m_arrOperations.UpdateBackpointers(this);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void CreateNonSerializedObjects()
        {
            // Non-serialized state is lost on deserialization, so the list, the current operation
            // and the cursors are rebuilt here; the list stays empty until ActiveOperation is set
            // again.
            m_arrOperations = new NInteractivityOperationCollection();
            m_CurrentOperation = null;
            InitCursors();

            base.CreateNonSerializedObjects();
        }

        #endregion

        #region Public properties

        /// <summary>Gets / sets a flag that enables - disables the user interface context menues.</summary>
        /// <remarks>When the flag is true, the user interface shows a context menu
        /// whenever the user right clicks on visual objects.</remarks>
        [Category("Features")]
        [Description("Enables - disables the context menues displayed on right mouse click")]
        [DefaultValue(true)]
        public bool EnableContextMenues
        {
            get { return m_bEnableContextMenues; }
            set 
            { 
                // Right mouse up needs object hit info only while context menus are enabled, so
                // the requirements are recomputed on change.
                m_bEnableContextMenues = value;
                if (m_Control != null)
                {
                    m_Control.m_MouseProcessor.UpdateHitInfoRequirements();
                }
            }
        }

        /// <summary>Gets / sets a flag that enables - disables the keyboard input for editing</summary>
        /// <remarks>When the flag is true, the user interface will react to keyboard events
        /// to perform operations on the diagram model.</remarks>
        [Category("Features")]
        [Description("Enables - disables the ablity to edit the document with the keyboard")]
        [DefaultValue(true)]
        public bool EnableKeyboard
        {
            get { return m_bEnableKeyboard; }
            set 
            { 
                m_bEnableKeyboard = value;
                if (m_Control != null)
                {
                    m_Control.m_MouseProcessor.UpdateHitInfoRequirements();
                }
            }
        }

        /// <summary>Gets / sets a flag that enables - disables in place text editing</summary>
        /// <remarks>When the flag is true, the user will gain access to a simple yet usefull ability
        /// to edit object text directly on the painting surface with a text editor. Set to false should 
        /// the standard text editor be unable to fullfill the application needs in which case you should
        /// use the forms mecanism to create a descendant form. Don't forget to override
        /// NDocument.OnTextEditBoxShow().</remarks>
        [Category("Features")]
        [Description("Enables - disables inplace text editing on left mouse button double click")]
        [DefaultValue(true)]
        public bool EnableTextEditing
        {
            get { return m_bEnableTextEditing; }
            // Unlike the other flags, this one does not recompute hit requirements, although
            // UpdateHitInfoRequirements reads it for double clicks.
            set { m_bEnableTextEditing = value; }
        }

        /// <summary>Gets / sets the current active operation.</summary>
        /// <remarks>Operations like <see cref="ZenlaRen.Diagram.InteractivityOperation.CreateFlow"/>
        /// are performed in response to mouse drags i.e. creating geometric shapes and links.
        /// Other operations like <see cref="ZenlaRen.Diagram.InteractivityOperation.Selector"/>
        /// or <see cref="ZenlaRen.Diagram.InteractivityOperation.Pointer"/> are performed on 
        /// mouse off and/or mouse diagonal dragging.</remarks>
        [Category("General")]
        [Description("Controls the current active operation")]
        [DefaultValue(InteractivityOperation.None)]
        public InteractivityOperation ActiveOperation
        {
            get { return m_ActiveOperation; }
            set
            {
                // Setting the value rebuilds the operation list from scratch, even when the same
                // value is assigned again, and drops any operation in progress without calling
                // End.
                m_ActiveOperation = value;
                m_arrOperations.Clear();
                m_CurrentOperation = null;

                switch (m_ActiveOperation)
                {
                    case InteractivityOperation.Selector:
                    {
                        // Order in the list is priority: UpdateCurrentOperation picks the first
                        // operation whose CanActivate accepts the hit.
                        m_arrOperations.Add(new NSelectorInteractivityOperation());
                        break;
                    }
                    case InteractivityOperation.CreateShapes:
                    {
                        m_arrOperations.Add(new NCreateShapeInteractivityOperation());
                        break;
                    }
                    case InteractivityOperation.CreateLinks:
                    {
                        // Connected link creation is listed first so it wins when the drag starts
                        // over an object; otherwise the disconnected variant can take over.
                        m_arrOperations.Add(new NCreateConnectedLinkInteractivityOperation());
                        m_arrOperations.Add(new NCreateDisconnectedLinkInteractivityOperation());
                        break;
                    }
                    case InteractivityOperation.CreateFlow:
                    {
                        m_arrOperations.Add(new NCreateFlowInteractivityOperation());
                        break;
                    }
                    case InteractivityOperation.CreateFlowDiagram:
                    {
                        m_arrOperations.Add(new NCreateShapeInteractivityOperation());
                        m_arrOperations.Add(new NCreateConnectedLinkInteractivityOperation());
                        break;
                    }
                    case InteractivityOperation.Pointer:
                    {
                        // Move/resize precedes the selector so a drag on a selected object moves
                        // it instead of starting a rubber-band selection.
                        m_arrOperations.Add(new NMoveResizeInteractivityOperation());
                        m_arrOperations.Add(new NSelectorInteractivityOperation());
                        break;
                    }
                    // None and unknown values leave the list empty, so no operation can activate.
                    case InteractivityOperation.None:
                    default:
                    {
                        break;
                    }
                }

                if (m_Control != null)
                {
                    m_Control.m_MouseProcessor.UpdateHitInfoRequirements();
                }
            }
        }

        /// <summary>Gets a flag that indicates an operation type is active.</summary>
        public bool IsOperationActive
        {
            get { return m_CurrentOperation != null; }
        }

        /// <summary>Resets the object to its factory state.</summary>
        /// <remarks>Call method Reset if you want to reset an object to its factory state.</remarks>
        public override void Reset()
        {
            // Reset does not call ActiveOperation's setter, so the list is cleared directly here.
            m_CurrentOperation = null;
            m_ActiveOperation = InteractivityOperation.None;
            m_arrOperations.Clear();
            m_bEnableContextMenues = true;
            m_bEnableKeyboard = true;
            m_bEnableTextEditing = true;

            // This dereferences m_Document and its manager, so Reset needs the backpointers to be
            // bound.
            if (m_Document.m_Manager.m_DiagramPanel != null)
            {
                m_Document.m_Manager.m_DiagramPanel.m_MouseProcessor.UpdateHitInfoRequirements();
            }
        }

        #endregion

        internal bool            m_bEnableContextMenues;
        internal bool			 m_bEnableKeyboard;
        internal bool			 m_bEnableTextEditing;

        internal InteractivityOperation m_ActiveOperation;

        [NonSerialized]
        internal ArrayList	m_arrCustomCursors;
        [NonSerialized]
        internal NInteractivityOperationCollection m_arrOperations;
        [NonSerialized]
        internal NInteractivityOperation m_CurrentOperation;

        #region Internal methods

        internal void InitCursors()
        {
            // Resulting indices: 0 CreateLink, 1 CreateShape, 2 Move, 3 MoveHover, 4
            // CreateDiagram.
            m_arrCustomCursors = new ArrayList();

            // load from assembly
            Cursor cursor;
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(GetType());
            cursor = new Cursor(assembly.GetManifestResourceStream("ZenlaRen.Diagram.Cursors.CreateLink.cur"));
            m_arrCustomCursors.Add(cursor);
            cursor = new Cursor(assembly.GetManifestResourceStream("ZenlaRen.Diagram.Cursors.CreateShape.cur"));
            m_arrCustomCursors.Add(cursor);
            cursor = new Cursor(assembly.GetManifestResourceStream("ZenlaRen.Diagram.Cursors.Move.cur"));
            m_arrCustomCursors.Add(cursor);
            cursor = new Cursor(assembly.GetManifestResourceStream("ZenlaRen.Diagram.Cursors.MoveHover.cur"));
            m_arrCustomCursors.Add(cursor);
            cursor = new Cursor(assembly.GetManifestResourceStream("ZenlaRen.Diagram.Cursors.CreateDiagram.cur"));
            m_arrCustomCursors.Add(cursor);
        }

        /// <summary>
        /// Any running operation is ended first, so at most one operation is current at a time.
        /// </summary>
        internal bool UpdateCurrentOperation(NMouseHitInfo info)
        {
            // end current operation
            EndCurrentOperation(info);

            // get most fitting operation
            foreach (NInteractivityOperation operation in m_arrOperations)
            {
                // First match wins; the list order set by ActiveOperation decides precedence.
                if (operation.CanActivate(info))
                {
                    m_CurrentOperation = operation;
                    // The chosen operation can request different hit info while active, so
                    // requirements are recomputed.
                    m_Control.m_MouseProcessor.UpdateHitInfoRequirements();
                    return true;
                }
            }

            // No operation accepted the hit; the caller gets false and the mouse falls back to
            // default handling.
            m_CurrentOperation = null;
            return false;
        }

        /// <summary>
        /// Returns false when UpdateCurrentOperation found no operation to run.
        /// </summary>
        internal bool StartCurrentOperation(NMouseHitInfo info)
        {
            if (m_CurrentOperation == null)
            {
                return false;
            }

            return m_CurrentOperation.Start(info);
        }

        internal bool EndCurrentOperation(NMouseHitInfo info)
        {
            if (m_CurrentOperation == null)
            {
                return false;
            }

            // The current operation is cleared even when End reports failure.
            bool retVal = m_CurrentOperation.End(info);
            m_CurrentOperation = null;
            m_Control.m_MouseProcessor.UpdateHitInfoRequirements();
            return retVal;
        }

        /// <summary>
        /// True if any configured operation, not only the current one, needs trackers; selection
        /// uses this to keep or destroy trackers.
        /// </summary>
        internal bool RequiresTrackers()
        {
            bool retVal = false;

            foreach (NInteractivityOperation operation in m_arrOperations)
            {
                if (operation.RequiresTrackers())
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        internal void PaintOperations(Graphics g)
        {
            foreach (NInteractivityOperation operation in m_arrOperations)
            {
                // Every configured operation paints in the appearance pass, whether or not it is
                // current.
                operation.Paint(RenderPass.Appearance, g);
            }
        }

        internal bool GetCursor(ref Cursor cursor)
        {
            if (m_ActiveOperation == InteractivityOperation.CreateLinks ||
                m_ActiveOperation == InteractivityOperation.CreateFlow)
            {
                // The mode cursor is only a default; an operation below may replace it. For other
                // modes the caller's cursor is passed on unchanged.
                cursor = (Cursor)m_arrCustomCursors[0];
            }
            else if (m_ActiveOperation == InteractivityOperation.CreateShapes)
            {
                cursor = (Cursor)m_arrCustomCursors[1];
            }
            else if (m_ActiveOperation == InteractivityOperation.CreateFlowDiagram)
            {
                cursor = (Cursor)m_arrCustomCursors[4];
            }

            foreach(NInteractivityOperation operation in m_arrOperations)
            {
                // Returns true on the first operation that supplies a cursor; false means none
                // did, though the mode default may still have been written.
                if (operation.GetCursor(ref cursor))
                {
                    return true;
                }
            }

            return false;
        }

        internal void UpdateHitInfoRequirements(ref NHitInfoRequirements request)
        {
            // update hit info requirements as defined by operations
            foreach (NInteractivityOperation operation in m_arrOperations)
            {
                // Every operation adds what it needs to decide activation, so each can be tested
                // on the next mouse event.
                operation.UpdateActivationRequirements(ref request);
            }

            // update hit info requirements as defined by active operation
            if (m_CurrentOperation != null)
            {
                m_CurrentOperation.UpdateActiveRequirements(ref request);
            }
            else
            {
                // With no operation running, drags still need tracker and object hits so one can
                // be activated.
                request.m_MouseDragRequirements |= HitInfoRequirements.Tracker;
                request.m_MouseDragRequirements |= HitInfoRequirements.Object;
            }

            // update hit info requirements depending on interactivity settings
            if (m_bEnableContextMenues)
            {
                request.m_RightMouseUpRequirements |= HitInfoRequirements.Object;
            }
            if (m_bEnableTextEditing)
            {
                request.m_LeftMouseDoubleClickRequirements |= HitInfoRequirements.Object;
            }
        }
        #endregion
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class NWinFormInteractivityEditor : UITypeEditor 
    {
        public NWinFormInteractivityEditor() : base()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object inObj)
        {
            // Edits go through NObjectForm; Cancel returns the original instance and OK returns
            // whatever the form put in m_ObjectOut.
            NObjectForm objFormEditor = new NObjectForm(true);

            objFormEditor.Text = "Interactivity Editor";
            objFormEditor.m_ObjectIn = inObj;

            DialogResult dr = objFormEditor.ShowDialog();

            if (dr == DialogResult.Cancel)
            {
                return inObj;
            }
            else
            {
                return objFormEditor.m_ObjectOut;
            }
        }
    }
}
