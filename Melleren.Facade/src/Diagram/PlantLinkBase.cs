/*
 * Wraps one diagram link (an NLink) together with the plant document records that describe it: a
 * component row, a flow row and the property rows that belong to that component. A link is bound
 * once, either by CreateNewLink for a new link built from a library template, or by Create when
 * existing records are loaded; both fill the shared fields, mark the object initialized and then
 * call Init so subclasses can finish their setup. Property changes rebuild the tooltip text, and
 * diagram events are forwarded to virtual hooks that subclasses override. FindByGuid maps the UID
 * of the link, its connectors or its sub-shapes back to this object.
 */
using System;
using System.Collections.Generic;

using static Melleren.Common.Data.SymbolLibrary;
using static Melleren.Common.PlantDocumentData;

using ZenlaRen.Diagram;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.GraphicsCore;
using System.Text;

namespace Melleren.Facade.Diagram
{
    public abstract class PlantLinkBase : DiagramNode
    {
        internal PlantDocument UiDocument
        {
            get { return m_PlantDoc; }
        }

        internal ComponentRow ComponentRow
        {
            get { return m_ComponentRow; }
        }

        public int ComponentId
        {
            get { return m_ComponentRow.ComponentId; }
        }

        /// <summary>
        /// Returns the name of the link
        /// </summary>
        public virtual string Name
        {
            get
            {
                PropertyRow row = null;
                string nameString = null;
                // GetProperty reads ComponentId, which dereferences m_ComponentRow, so before
                // Create or CreateNewLink has run the row stays null and the name is the empty
                // string.
                if (null != m_ComponentRow)
                {
                    row = GetProperty("Name");
                }

                // The name is also empty when there is no Name property or its value is null.
                if ((null != row) && (!row.IsPropValueNull()))
                {
                    nameString = row.GetTypedValue().ToString();
                    if (nameString != null)
                        return nameString;
                }

                return string.Empty;
            }
        }
        /// <summary>
        /// Returns the NLink node
        /// </summary>
        internal NLink LinkNode
        {
            get { return m_LinkNode; }
        }

        public string Tooltip
        {
            get
            {
                return m_sTooltip;
            }
        }

        /// <summary>
        /// Apply a new line style for the link
        /// </summary>
        public virtual void ApplyStyle(LineLinkStyle style)
        {
            NLineLink link = m_LinkNode as NLineLink;

            // Only NLineLink links take a line style; any other link kind ignores the call.
            if (link != null)
            {
                link.Style = style;
                // The route is recomputed so the new style shows at once.
                link.Reroute();
            }
        }

        public void CreateNewLink(PlantDiagram diagram, NLink linkNode, Link template)
        {
            // A second call throws, so each object is bound to exactly one link for its lifetime.
            if (m_bIsInitialized)
            {
                throw new System.ApplicationException("Der Link wurde bereits initialisiert!");
            }

            m_PlantDiagram = diagram;
            m_DiagramDoc = m_PlantDiagram.m_DiagramDoc;
            m_PlantDoc = m_PlantDiagram.m_PlantDoc;
            m_LinkNode = linkNode;

            // create the component
            m_ComponentRow = m_PlantDoc.Component.NewComponentRow();
            // The component row is added before the flow row and the property rows because both
            // are tied to it, the property rows through ComponentId.
            m_PlantDoc.Component.AddComponentRow(m_ComponentRow);
            // create the flow
            m_FlowRow = m_PlantDoc.Flow.AddFlowRow(linkNode.UID, m_ComponentRow, GetType().ToString(), null);

            // This turns the template's properties into rows with default values, starting with
            // the generated Key row.
            CreatePropertyRows(template);
            m_bIsInitialized = true;

            // Alle Eigenschaften werden nun mit Defaultwerten erzeugt und
            // der Link kann anschließend erzeugt werden. Dazu dient die INIT-Methode
            Init();
        }

        /// <summary>
        /// Creates this object from plant document (used in load)
        /// </summary>
        public virtual void Create(PlantDiagram diagram, NLink linkNode,
                                   ComponentRow componentRow, FlowRow flowRow)
        {
            if (m_bIsInitialized)
            {
                throw new System.ApplicationException("Der Link wurde bereits initialisiert!");
            }

            m_ComponentRow = componentRow;
            m_FlowRow = flowRow;
            m_PlantDiagram = diagram;
            m_DiagramDoc = m_PlantDiagram.m_DiagramDoc;
            m_PlantDoc = m_PlantDiagram.m_PlantDoc;
            m_LinkNode = linkNode;

            // A loaded link creates no property rows; the tooltip is built from the rows already
            // in the document.
            m_sTooltip = BuildDescription();
            m_bIsInitialized = true;

            Init();
        }

        protected virtual void CreatePropertyRows(Link link)
        {
            CreateKeyProperty(link);

            foreach (Melleren.Common.Data.SymbolLibrary.Property widgetProperty in link.Properties)
            {
                PropertyRow row = m_PlantDoc.Property.NewPropertyRow();
                row.PropertyKey = widgetProperty.PropertyKey;
                row.ComponentId = this.ComponentId;
                row.IsSystem = widgetProperty.IsSystem;
                row.IsReadOnly = widgetProperty.IsReadOnly;
                row.IsHidden = widgetProperty.IsHidden;
                row.Name = widgetProperty.Name;
                row.Description = widgetProperty.Description;
                // Optional text fields are copied only when non-empty; otherwise the column is
                // left unset, so checks such as IsPropUnitNull and IsSelectionListNull in
                // BuildDescription treat it as missing.
                if (!String.IsNullOrEmpty(widgetProperty.PropValue))
                {
                    row.PropValue = widgetProperty.PropValue.ToString();
                }
                row.PropType = widgetProperty.PropType;
                if (!String.IsNullOrEmpty(widgetProperty.PropUnit))
                {
                    row.PropUnit = widgetProperty.PropUnit;
                }

                row.IsMandatory = widgetProperty.IsMandatory;
                row.IsSelection = widgetProperty.IsSelection;

                if (!String.IsNullOrEmpty(widgetProperty.SelectionList))
                {
                    row.SelectionList = widgetProperty.SelectionList;
                }
                if (!String.IsNullOrEmpty(widgetProperty.PropMinValue))
                {
                    row.MinValue = widgetProperty.PropMinValue;
                }
                if (!String.IsNullOrEmpty(widgetProperty.PropMaxValue))
                {
                    row.MaxValue = widgetProperty.PropMaxValue;
                }
                if (!String.IsNullOrEmpty(widgetProperty.Description))
                {
                    row.Description = widgetProperty.Description;
                }

                m_PlantDoc.Property.AddPropertyRow(row);
            }
            // The tooltip is built only once every property row exists.
            m_sTooltip = BuildDescription();
        }

        private void CreateKeyProperty(Link link)
        {
            PropertyRow row = m_PlantDoc.Property.NewPropertyRow();
            row.PropertyKey = "Key";
            row.ComponentId = this.ComponentId;
            row.IsSystem = true;
            row.IsReadOnly = false;
            row.IsHidden = false;
            row.Name = "Kurzzeichen";
            row.Description = "Das Kurzzeichen dient als Schlüssel für den Zugriff auf die Anlagenkomponente.";
            // The key value must not already be used by any Key property in the document.
            row.PropValue = GetNextUniqueKey(link);
            row.PropType = "System.String";
            row.IsMandatory = true;
            row.IsSelection = false;

            m_PlantDoc.Property.AddPropertyRow(row);
        }

        private string GetNextUniqueKey(Link link)
        {
            // Numbering tries KeyPrefix1, KeyPrefix2 and so on, and the first value that no Key
            // row in the whole property table uses wins. Keys are unique across all components,
            // not per component. With prefix "P" and keys P1 and P3 taken, P1 matches, P2 is free
            // and is returned.
            int i = 1;
            string sFilter, sNextKey;
            do
            {
                sNextKey = link.KeyPrefix + i;
                // Single quotes are doubled so the value stays one string literal in the DataTable
                // filter expression.
                sFilter = String.Format("PropertyKey = 'Key' AND PropValue='{0}'", sNextKey.Replace("'", "''"));
                i++;
            } while (1 <= m_PlantDoc.Property.Select(sFilter).Length);
            return sNextKey;
        }

        /// <summary>
        /// Helper method used by sub-classes to initialize themselves
        /// </summary>
        protected virtual void Init()
        {
        }

        /// <summary>
        /// Helper method to return a property row for a specified key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        internal virtual PropertyRow GetProperty(string key)
        {
            return m_PlantDoc.Property.GetByComponentKey(ComponentId, key);
        }

        internal virtual PropertyRow[] GetProperties()
        {
            return m_ComponentRow.GetPropertyRows();
        }

        /// <summary>
        /// The base rebuilds the tooltip and returns false; overrides return true when their
        /// display changed, and the collection combines these results over all links of the
        /// component.
        /// </summary>
        internal virtual bool OnPropertyChanged(PropertyRow row)
        {
            m_sTooltip = BuildDescription();
            return false;
        }

        /// <summary>
        /// Builds a descriptive text from its properties
        /// </summary>
        internal virtual string BuildDescription()
        {
            StringBuilder builder = new StringBuilder();
            foreach (PropertyRow prop in GetProperties())
            {
                // For a selection property the stored value is an index into the '|'-separated
                // list, so with list "Off|On" and value 1 the line reads "Name: On". The value is
                // cast to int and must lie within the list, or this throws.
                if (prop.IsSelection && !prop.IsSelectionListNull())
                {
                    builder.AppendFormat("{0}: {1}", prop.Name,
                        prop.SelectionList.Split('|')[(int)prop.GetTypedValue()]);

                    builder.AppendLine();
                }
                else
                {
                    // Other properties render as "Name: value", followed by the unit when one is
                    // set.
                    builder.AppendFormat("{0}: {1}", prop.Name, prop.GetTypedValue());
                    if (!prop.IsPropUnitNull())
                    {
                        builder.Append(" " + prop.PropUnit);
                    }
                    builder.AppendLine();
                }
            }
            return builder.ToString();
        }

        internal virtual void SubscribeEvents()
        {
            // These handlers are attached to the diagram document, so UnSubscribeEvents has to run
            // before the link is dropped, otherwise the handlers keep firing for it. The
            // collection subscribes in Add and unsubscribes in Remove.
            m_DiagramDoc.LineLinkUpdated += nDoc_LineLinkUpdated;
            m_DiagramDoc.History.UndoExecuted += History_UndoRedoExecuted;
            m_DiagramDoc.History.RedoExecuted += History_UndoRedoExecuted;
        }

        internal virtual void UnSubscribeEvents()
        {
            m_DiagramDoc.LineLinkUpdated -= nDoc_LineLinkUpdated;
            m_DiagramDoc.History.UndoExecuted -= History_UndoRedoExecuted;
            m_DiagramDoc.History.RedoExecuted -= History_UndoRedoExecuted;
        }

        /// <summary>
        /// Special Link Event
        /// </summary>
        internal virtual void OnLineLinkUpdated()
        {
        }

        /// <summary>
        /// Called after the values of the document (recorded values, figure values) were updated.
        /// </summary>
        internal virtual void OnAfterUpdateVars()
        {
        }

        /// <summary>
        /// Called when a setting of the document changed; true when the link changed its display.
        /// </summary>
        internal virtual bool OnSettingChanged(PlantDocSettingItems item)
        {
            // The base reports no change to its display.
            return false;
        }

        internal virtual void Refresh()
        {
        }

        internal virtual List<NShapeNode> GetSubShapes()
        {
            // The base has no sub-shapes; overrides list their extra shapes so that
            // RemoveFromDiagram and FindByGuid cover them too.
            return new List<NShapeNode>();
        }

        internal virtual void OnHistoryUndoRedo()
        {
            // After undo or redo, the base simply redraws through Refresh.
            Refresh();
        }

        internal virtual void RemoveFromDiagram()
        {
            // Only diagram objects are removed here; the component, flow and property rows in the
            // plant document are not touched.
            m_DiagramDoc.Links.Remove(m_LinkNode);

            foreach (NShapeNode node in GetSubShapes())
            {
                m_DiagramDoc.Nodes.Remove(node);
            }
        }

        void nDoc_LineLinkUpdated(NDocument document, NLineLinkChangeEventArgs args)
        {
            // Re-entrancy guard: if OnLineLinkUpdated changes the link and the document raises
            // LineLinkUpdated again, the nested call returns at once.
            if (m_bInLineLinkUpdated)
                return;

            try
            {
                m_bInLineLinkUpdated = true;
                // The event is raised for every link of the document, so only updates to this link
                // in this document are passed on.
                if ((document == m_DiagramDoc) && (args.Link == m_LinkNode))
                {
                    OnLineLinkUpdated();
                }
            }
            finally
            {
                m_bInLineLinkUpdated = false;
            }
        }

        void History_UndoRedoExecuted(object sender, EventArgs e)
        {
            // Undo and redo are handled the same way.
            OnHistoryUndoRedo();
        }


        internal PlantLinkBase FindByGuid(System.Guid key)
        {
            // The link matches its own UID, either connector's UID or any sub-shape's UID;
            // otherwise null tells the caller to try the next link.
            if (m_LinkNode.UID == key)
            {
                return this;
            }

            NConnector fromConnector = m_LinkNode.GetFromConnector();
            if (fromConnector != null && fromConnector.UID == key)
            {
                return this;
            }

            NConnector toConnector = m_LinkNode.GetToConnector();
            if (toConnector != null && toConnector.UID == key)
            {
                return this;
            }

            foreach (NShapeNode node in GetSubShapes())
            {
                if (node.UID == key)
                {
                    return this;
                }
            }
            return null;
        }

        protected PlantDiagram m_PlantDiagram;

        protected PlantDocument m_PlantDoc;

        protected NWinFormDocument m_DiagramDoc;

        protected NLink m_LinkNode;

        /// <summary>
        /// Set once by Create or CreateNewLink and checked there to reject a second binding.
        /// </summary>
        protected bool m_bIsInitialized;

        protected ComponentRow m_ComponentRow;

        protected FlowRow m_FlowRow;

        protected string m_sName = string.Empty;

        /// <summary>
        /// Rebuilt on load, after property rows are created and on every property change.
        /// </summary>
        protected string m_sTooltip = string.Empty;

        //Avoid events to invoke twice
        private bool m_bInLineLinkUpdated;
    }
}
