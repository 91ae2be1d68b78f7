/*
 * Removes mismatches between a plant document's data tables and its diagrams, after checking the
 * EditSchema permission. First, diagram nodes and links with no matching symbol or link entry in
 * their own diagram are deleted. Then each component whose shape and flow rows appear in none of
 * the given diagrams, and which has no figure rows, is deleted together with its property rows.
 * The order matters: the second step looks up GUIDs in the diagram documents that the first step
 * has just pruned.
 */
using System.Collections.Generic;

using ZenlaRen.Diagram;
using static Melleren.Common.PlantDocumentData;
using Melleren.Facade.Diagram;
using System.Data;
using Melleren.Framework;

namespace Melleren.Facade
{
    public class PlantDocumentCleanup
    {
        private PlantDocument m_Doc;
        private List<PlantDiagram> m_Diagrams;

        public PlantDocumentCleanup(PlantDocument doc)
        {
            m_Doc = doc;
        }

        public void Cleanup(PlantDiagram schema, PlantDiagram balance, PlantDiagram energy)
        {
            // Throws before anything is changed when the current permissions lack EditSchema.
            if (!Permissions.Current.EditSchema) throw new PermissionException("EditSchema", "Keine ausreichenden Berechtigungen für das Bereinigen von Diagrammen bzw. Anlagendokumenten.");

            // Null diagrams are skipped, so a shape or flow row shown only in an omitted diagram
            // counts as unused and gets deleted.
            m_Diagrams = new List<PlantDiagram>();
            if (schema != null) m_Diagrams.Add(schema);
            if (balance != null) m_Diagrams.Add(balance);
            if (energy != null) m_Diagrams.Add(energy);

            RemoveSymbolsWhitoutComponent();
            RemoveComponentsWithoutSymbol();
        }

        public void Cleanup()
        {
            // Builds fresh schema, balance and energy diagrams over the same document.
            Cleanup(new PlantSchemaDiagram(m_Doc), new PlantBalanceDiagram(m_Doc), new PlantEnergyDiagram(m_Doc));
        }

        private void RemoveSymbolsWhitoutComponent()
        {
            foreach (PlantDiagram diag in m_Diagrams)
            {
                // Deletions are collected first and applied after the loop, so the collection
                // being enumerated is not changed during enumeration.
                List<NNode> unusedNodes = new List<NNode>();
                foreach (NNode node in diag.DiagramDocument.Nodes)
                {
                    // A node is kept if its GUID is known to this diagram either as a symbol or as
                    // a link.
                    if ((diag.Symbols.FindByGuid(node.UID) != null) || (diag.Links.FindByGuid(node.UID) != null)) continue;
                    unusedNodes.Add(node);
                }
                foreach (NNode n in unusedNodes) n.Delete();

                List<NLink> unusedLinks = new List<NLink>();
                foreach (NLink link in diag.DiagramDocument.Links)
                {
                    if (diag.Links.FindByGuid(link.UID) != null) continue;
                    unusedLinks.Add(link);
                }
                foreach (NLink l in unusedLinks) l.Delete();
            }
        }

        private void RemoveComponentsWithoutSymbol()
        {
            // Rows with ComponentId 0 are never considered for removal.
            DataRow[] rows = m_Doc.Component.Select("ComponentId <> 0");
            foreach (ComponentRow row in rows)
            {
                // DeleteUnusedShapesAndFlows runs first and deletes unused rows even when the
                // component is kept. The component itself goes only if none of its shapes or flows
                // is used and it has no figure rows.
                if (!DeleteUnusedShapesAndFlows(row) && (row.GetFigureRows().Length == 0))
                {
                    DataRow[] props = row.GetPropertyRows();
                    foreach (PropertyRow p in props) p.Delete();
                    row.Delete();
                }
            }            
        }

        private bool DeleteUnusedShapesAndFlows(ComponentRow compRow)
        {
            bool keepRow = false;
            // There is no early exit: every unused shape and flow row is deleted, even after a
            // used one has set keepRow.
            foreach (ShapeRow shapeRow in compRow.GetShapeRows())
            {
                if (IsShapeRowUsed(shapeRow)) keepRow = true;
                else shapeRow.Delete();
            }
            foreach (FlowRow flowRow in compRow.GetFlowRows())
            {
                if (IsFlowRowUsed(flowRow)) keepRow = true;
                else flowRow.Delete();
            }
            return keepRow;
        }

        private bool IsShapeRowUsed(ShapeRow shapeRow)
        {
            // A shape row counts as used if any of the collected diagram documents contains a node
            // with its GUID; IsFlowRowUsed does the same for links.
            foreach (PlantDiagram diag in m_Diagrams)
            {
                if (diag.DiagramDocument.Nodes.GetFromID(shapeRow.ShapeGuid) != null) return true;
            }

            return false;
        }

        private bool IsFlowRowUsed(FlowRow flowRow)
        {
            foreach (PlantDiagram diag in m_Diagrams)
            {
                if (diag.DiagramDocument.Links.GetFromID(flowRow.FlowGuid) != null) return true;
            }
            return false;
        }
    }
}
