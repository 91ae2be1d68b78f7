using System;
using System.Collections.Generic;

using static Melleren.Common.Data.SymbolLibrary;
using static Melleren.Common.PlantDocumentData;

using ZenlaRen.Diagram;
using ZenlaRen.Diagram.WinForm;
using Melleren.Framework;
using ZenlaRen.History;

namespace Melleren.Facade.Diagram
{
    /// <summary>
    /// All plant links of one diagram, keyed by the UID of their diagram link. Add and Remove are
    /// hidden with new, so calls through a Dictionary reference bypass event wiring and history
    /// handling.
    /// </summary>
    public sealed class PlantLinks : Dictionary<Guid, PlantLinkBase>
    {
        internal PlantLinks(PlantDiagram diagram)
        {
            m_PlantDiagram = diagram;
            m_DiagramDoc = diagram.m_DiagramDoc;
            m_PlantDoc = diagram.m_PlantDoc;
        }

        /// <summary>
        /// Create a link by template
        /// </summary>
        public NLink AddPlantLink(Link template, NLink link)
        {
            // Template.BaseType must be an assembly-qualified or resolvable type name with a
            // parameterless constructor; otherwise Type.GetType returns null and this throws.
            PlantLinkBase result = (PlantLinkBase)Activator.CreateInstance(Type.GetType(template.BaseType));
            result.CreateNewLink(m_PlantDiagram, link, template);

            Add(result.LinkNode.UID, result);

            return result.LinkNode;
        }

        public PlantLinkBase FindByGuid(Guid key)
        {
            PlantLinkBase node;
            foreach (PlantLinkBase it in Values)
            {
                node = it.FindByGuid(key);
                if (node != null)
                {
                    return node;
                }
            }
            return null;
        }

        public void UpdateFromFigureValue()
        {
            // The largest flow is found once, so every flow link scales its width against the same
            // maximum.
            float maxFlow = GetMaxFlow();
            float minFlowWidth = 10;

            // The previous suspend state is saved and restored rather than cleared, so calls
            // nested inside another suspended operation keep it suspended.
            bool bInternalSuspend = m_DiagramDoc.History.InternalSuspend;
            m_DiagramDoc.History.InternalSuspend = true;
            try
            {
                foreach (PlantLinkBase link in Values)
                {
                    if (link is FlowLink)
                    {
                        ((FlowLink)link).UpdateFromFigureValue(m_bShowSankey, maxFlow, minFlowWidth);
                    }
                }
            }
            finally
            {
                m_DiagramDoc.History.InternalSuspend = bInternalSuspend;
            }
        }

        /// <summary>
        /// Wether the links should be shown with their arrows (curved)
        /// or showing a Sankey (arrow only at the end) diagram
        /// </summary>
        public bool ShowSankey
        {
            get { return m_bShowSankey; }
            set
            {
                m_bShowSankey = value;
            }
        }

        /// <summary>
        /// Synchronizes the diagram with the records of the design document
        /// </summary>
        internal void SyncDiagramWithModel()
        {
            bool bInternalSuspend = m_DiagramDoc.History.InternalSuspend;

            try
            {
                m_DiagramDoc.History.InternalSuspend = true;
                BuildLinkList();
                // This turns off Suspend, a different flag from InternalSuspend.
                m_DiagramDoc.History.Suspend = false;
            }
            catch (Exception ex)
            {
                // On failure the error is only traced; links built before the error stay in the
                // collection.
                m_DiagramDoc.History.Clear();
                FWTrace.TraceError("Error synchronizing diagram and records");
                FWTrace.TraceException(ex);
            }
            finally
            {
                m_DiagramDoc.History.InternalSuspend = bInternalSuspend;
                // This makes sense: The sync must not go on in the history. When you click undo,
                // the last working action would be undone
                m_DiagramDoc.History.Clear();
            }
        }


        internal new void Remove(Guid key)
        {
            bool bInternalSuspend = m_DiagramDoc.History.InternalSuspend;
            try
            {
                m_DiagramDoc.History.InternalSuspend = true;

                // Throws KeyNotFoundException for an unknown key before anything is changed; the
                // finally block still clears the history.
                PlantLinkBase link = this[key];
                link.UnSubscribeEvents();
                link.RemoveFromDiagram();

                base.Remove(key);
            }
            finally
            {
                m_DiagramDoc.History.InternalSuspend = bInternalSuspend;
                // This makes sense: The sync must not go on in the history. When you click undo,
                // the last working action would be undone
                m_DiagramDoc.History.Clear();
            }
        }

        internal new void Add(Guid key, PlantLinkBase link)
        {
            bool bInternalSuspend = m_DiagramDoc.History.InternalSuspend;
            try
            {
                m_DiagramDoc.History.InternalSuspend = true;
                link.SubscribeEvents();
                // Events are subscribed before the add, so if the key already exists the link
                // stays subscribed although base.Add throws.
                base.Add(key, link);
            }
            finally
            {
                m_DiagramDoc.History.InternalSuspend = bInternalSuspend;
                // This makes sense: The sync must not go on in the history. When you click undo,
                // the last working action would be undone
                m_DiagramDoc.History.Clear();
            }
        }

        internal void Refresh(PropertyRow row)
        {
            foreach (PlantLinkBase link in base.Values)
            {
                link.OnPropertyChanged(row);
            }
        }

        /// <summary>
        /// Refresh settings and check status of properties 
        /// </summary>
        internal void Refresh()
        {
            bool bInternalSuspend = m_DiagramDoc.History.InternalSuspend;
            m_DiagramDoc.History.InternalSuspend = true;
            try
            {
                foreach (PlantLinkBase link in Values)
                {
                    link.Refresh();
                }

                // Flow widths are rescaled after every link refresh, because the maximum flow may
                // have changed.
                UpdateFromFigureValue();
            }
            finally
            {
                m_DiagramDoc.History.InternalSuspend = bInternalSuspend;
            }
        }

        /// <summary>
        /// Whether a sub shape is a movable subshape
        /// (e.g. the chart of a time control)
        /// </summary>
        /// <remarks>
        /// call-seq:IsMoveableSubShape(controller) -> bool
        /// </remarks>
        internal bool IsMoveableSubShape(NNode node)
        {
            foreach (PlantLinkBase link in base.Values)
            {
                if (link.IsMovableSubShape(node))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Special handling on ozenlaRen close 
        /// </summary>
        internal void OzenlaRenClose()
        {
            foreach (PlantLinkBase Value in base.Values)
            {
                Value.UnSubscribeEvents();
            }
        }

        /// <summary>
        /// Deselects all movable shapes (i.e. charts) of all controllers in the diagram 
        /// </summary>
        internal void DeselectMovableShapes()
        {
            foreach (PlantLinkBase Value in base.Values)
            {
                Value.DeselectMovableSubShapes();
            }
        }

        /// <summary>
        /// Override handling of event OnPropertyChanged
        /// </summary>
        internal bool OnPropertyChanged(PropertyRow row)
        {
            bool bInternalSuspend = m_DiagramDoc.History.InternalSuspend;
            try
            {
                m_DiagramDoc.History.InternalSuspend = true;

                bool bUpdated = false;
                // Every matching link is notified, even after one has already reported a change.
                foreach (PlantLinkBase link in Values)
                {
                    if (row.ComponentRow == link.ComponentRow)
                    {
                        // Verarbeit erstmal alle Links, auch wenn einer bereits auf true gesetzt war
                        if (link.OnPropertyChanged(row))
                            bUpdated = true;
                    }
                }
                return bUpdated;
            }
            finally
            {
                m_DiagramDoc.History.InternalSuspend = bInternalSuspend;
            }
        }

        /// <summary>
        /// Handles change of settings
        /// </summary>
        internal bool OnSettingChanged(PlantDocSettingItems item)
        {
            bool bInternalSuspend = m_DiagramDoc.History.InternalSuspend;
            try
            {
                m_DiagramDoc.History.InternalSuspend = true;
                bool bChanged = false;

                foreach (PlantLinkBase link in Values)
                    bChanged |= link.OnSettingChanged(item);

                return bChanged;
            }
            finally
            {
                m_DiagramDoc.History.InternalSuspend = bInternalSuspend;
            }
        }

        internal void OnAfterUpdateVars()
        {
            bool bInternalSuspend = m_DiagramDoc.History.InternalSuspend;
            try
            {
                m_DiagramDoc.History.InternalSuspend = true;
                foreach (PlantLinkBase link in Values)
                {
                    link.OnAfterUpdateVars();
                }
            }
            finally
            {
                m_DiagramDoc.History.InternalSuspend = bInternalSuspend;
            }
        }

        /// <summary>
        /// Builds a list of diagram links from flow records
        /// </summary>
        private void BuildLinkList()
        {
            foreach (ComponentRow component in m_PlantDoc.Component.Select())
            {
                string filter = string.Format("ComponentId={0}", component.ComponentId);
                // Flows are read component by component. A flow whose diagram link no longer
                // exists, or is not an NLink, is skipped without error.
                foreach (FlowRow flow in m_PlantDoc.Flow.Select(filter))
                {
                    NVisualObject link = m_DiagramDoc.Links.GetFromID(flow.FlowGuid);

                    if (link != null && link is NLink)
                    {
                        PlantLinkBase link2 =
                            (PlantLinkBase)Activator.CreateInstance(Type.GetType(flow.FlowType));
                        link2.Create(m_PlantDiagram, (NLink)link, component, flow);
                        Add(link.UID, link2);
                    }
                }
            }
        }

        private float GetMaxFlow()
        {
            // Starts at 0, so with no flows or only negative or NaN values the maximum is 0, and
            // flow links must handle a zero maximum.
            float flowValue = 0;

            foreach (PlantLinkBase link in Values)
            {
                if (link is FlowLink)
                {
                    FigureValueRow valueRow = ((FlowLink)link).GetFigureValueRow();
                    if (valueRow != null)
                    {
                        if (!valueRow.IsCalcValueNull())
                        {
                            // NaN values are skipped because Math.Max would return NaN and spoil
                            // the scale for every link.
                            float fValue = (float)valueRow.CalcValue;
                            if (!Single.IsNaN(fValue))
                                flowValue = Math.Max(flowValue, fValue);
                        }
                    }
                }
            }

            return flowValue;
        }

        private float GetFlowValue(FigureValueRow row)
        {
            if (row != null)
                return (float)(row.CalcValue);
            return 0;
        }

        private NWinFormDocument m_DiagramDoc;

        private PlantDocument m_PlantDoc;

        /// <summary>
        /// Wether the links are showing with their arrows (curved)
        /// or showing a Sankey (arrow only at the end) diagram
        /// </summary>
        private bool m_bShowSankey;

        private PlantDiagram m_PlantDiagram;
    }
}
