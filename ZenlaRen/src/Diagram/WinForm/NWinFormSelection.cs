namespace ZenlaRen.Diagram.WinForm
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing.Design;

    using ZenlaRen.Utility;
    using System.Runtime.Serialization;

    /// <summary>Implements an ZenlaRen(R) selection concerning windows forms implementation
    /// (NWinFormDocument).</summary>
    [Editor(typeof(NWinFormSelectionEditor), typeof(UITypeEditor))]
    [Serializable]
    public class NWinFormSelection : NSelection
    {
        /// <summary>Default constructor for NWinFormSelection.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NWinFormSelection()
        {
        }

        /// <summary>
        /// Deserialization constructor; m_WinDocument is non-serialized and is set again by
        /// UpdateBackpointers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NWinFormSelection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #region Internal members

        [NonSerialized]
        internal NWinFormDocument m_WinDocument;

        #endregion

        #region INRebindableParent

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void UpdateBackpointers(INRebindableParent parent)
        {
            base.UpdateBackpointers(parent);

            // The cast throws if the selection belongs to a document that is not an
            // NWinFormDocument.
            m_WinDocument = (NWinFormDocument)m_Document;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void ClearBackpointers()
        {
            base.ClearBackpointers();

            // Cleared together with the base backpointers so the selection holds no reference to a
            // detached document.
            m_WinDocument = null;
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Keeps the tracker collections in line with the selection and the current operation set.
        /// </summary>
        internal override void UpdateSlaveObjects()
        {
            // slave objects creation control on filter level
            if (!m_bUpdateSlaveObjects)
            {
                // The flag lets batch changes skip tracker rebuilds until updating is enabled
                // again.
                return;
            }

            if (m_WinDocument.Interactivity.RequiresTrackers())
            {
                // Obsolete trackers are deleted before missing ones are created, for connectors,
                // links and nodes alike.
                m_WinDocument.m_arrConnectorTrackers.DeleteObsoleteTrackers();
                m_WinDocument.m_arrConnectorTrackers.CreateMissingTrackers();
                m_WinDocument.m_arrLinkTrackers.DeleteObsoleteTrackers();
                m_WinDocument.m_arrLinkTrackers.CreateMissingTrackers();
                m_WinDocument.m_arrNodeTrackers.DeleteObsoleteTrackers();
                m_WinDocument.m_arrNodeTrackers.CreateMissingTrackers();
            }
            else
            {
                // No operation uses trackers, so they are all removed rather than left stale.
                m_WinDocument.m_arrConnectorTrackers.DestroyTrackers();
                m_WinDocument.m_arrLinkTrackers.DestroyTrackers();
                m_WinDocument.m_arrNodeTrackers.DestroyTrackers();
            }
        }

        /// <summary>Updates the current selection with respect to hit info.</summary>
        /// <remarks>
        /// The essential method which defines the selection concerns of the application. Main user
        /// interface mouse left click and mouse drag operations are done according to the information
        /// provided by hit info. When the user hits an object the following knowledge are meant to
        /// the selection method :
        /// • Was the operation intended to simple select an object ?
        /// • Was the operation intended to directly drag an object in order to move it around ?
        /// • Was the operation intended to carry a multiple selection using the control key ?
        /// • Was the operation intended to carry a multiple selection using the shift key ?
        /// • Was the hit done onto a selected object which participates to a multiple selection ?
        /// • ...
        /// The method UpdateSelection is called whenever an operation should cause a selection change.
        ///</remarks>
        internal virtual void UpdateSelection(NMouseHitInfo info)
        {
            // handle control select, shift select and single select
            if (Control.ModifierKeys == Keys.Control)
            {
                // The modifiers must be exactly Ctrl or exactly Shift; Ctrl+Shift or any other
                // combination falls through to a single select.
                ProcessCTRLSelect(info);
            }
            else if (Control.ModifierKeys == Keys.Shift)
            {
                ProcessSHIFTSelect(info);
            }
            else
            {
                ProcessSingleSelect(info);
            }
        }

        /// <summary>
        /// Selection always needs the object under a left mouse down.
        /// </summary>
        internal virtual void UpdateHitInfoRequiremetns(ref NHitInfoRequirements request)
        {
            request.m_LeftMouseDownRequirements |= HitInfoRequirements.Object;
        }

        internal virtual void ProcessCTRLSelect(NMouseHitInfo info)
        {
            // Ctrl toggles a single object, preferring node, then link, then connector; hitting
            // nothing changes nothing.
            if (info.m_HitNode != null)
            {
                ToggleObjectSelection(info.m_HitNode);
            }
            else if (info.m_HitLink != null)
            {
                ToggleObjectSelection(info.m_HitLink);
            }
            else if (info.m_HitConnector != null)
            {
                ToggleObjectSelection(info.m_HitConnector);
            }
        }

        internal virtual void ProcessSHIFTSelect(NMouseHitInfo info)
        {
            // Shift adds to the selection, preferring connector, then link, then node, the reverse
            // of the Ctrl order.
            if (info.m_HitConnector != null)
            {
                Select(info.m_HitConnector, true);
            }
            else if (info.m_HitLink != null)
            {
                Select(info.m_HitLink, true);
            }
            else if (info.m_HitNode != null)
            {
                Select(info.m_HitNode, true);
            }
        }

        internal virtual void ProcessSingleSelect(NMouseHitInfo info)
        {
            // An active operation may override single-select, for example keeping a multiple
            // selection when dragging a selected object.
            if (m_WinDocument.Interactivity.m_CurrentOperation != null)
            {
                m_WinDocument.Interactivity.m_CurrentOperation.ProcessSingleSelect(info);
            }
            else
            {
                DefaultSingleSelect(info);
            }
        }

        internal virtual void DefaultSingleSelect(NMouseHitInfo info)
        {
            // Deselects every kind of object that was not hit; a kind that was hit keeps its
            // selection until Select below. With nothing hit, all three kinds are deselected.
            VisualObjectMask deselectMask = VisualObjectMask.None;
            if (info.m_HitConnector == null)
            {
                deselectMask = VisualObjectMask.Connector;
            }
            if (info.m_HitLink == null)
            {
                // The None check only decides between assign and or; both give the same flags.
                if (deselectMask != VisualObjectMask.None)
                {
                    deselectMask |= VisualObjectMask.Link;
                }
                else
                {
                    deselectMask = VisualObjectMask.Link;
                }
            }
            if (info.m_HitNode == null)
            {
                if (deselectMask != VisualObjectMask.None)
                {
                    deselectMask |= VisualObjectMask.Node;
                }
                else
                {
                    deselectMask = VisualObjectMask.Node;
                }
            }

            DeselectAll(deselectMask);

            // Only one object is selected, preferring connector, then link, then node; false means
            // it is not added to the current selection.
            if (info.m_HitConnector != null)
            {
                Select(info.m_HitConnector, false);
            }
            else if (info.m_HitLink != null)
            {
                Select(info.m_HitLink, false);
            }
            else if (info.m_HitNode != null)
            {
                Select(info.m_HitNode, false);
            }
        }

        internal override void InvalidateLastShape()
        {
            // The cast assumes GetLastSelected with the Node mask returns only NNode objects.
            NNode lastSelectedObject = (NNode)GetLastSelected(VisualObjectMask.Node);
            if (lastSelectedObject == null)
            {
                return;
            }

            // A tracked node is invalidated by its tracker bounds, which cover its handles;
            // otherwise its dirty rectangle is used.
            if (lastSelectedObject.GetTracker() != null)
            {
                m_Manager.AccumulateInvalidRect(lastSelectedObject.GetTracker().GetTrackerBounds());
            }
            else
            {
                m_Manager.AccumulateInvalidRect(lastSelectedObject.m_DirtyRect);
            }
        }

        #endregion
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class NWinFormSelectionEditor : UITypeEditor 
    {
        public NWinFormSelectionEditor() : base()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object inObj)
        {
            NObjectForm objFormEditor = new NObjectForm(true);

            objFormEditor.Text = "Selection Editor";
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
