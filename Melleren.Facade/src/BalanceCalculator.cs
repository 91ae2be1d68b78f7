/*
 * Computes a flow balance for one plant component on a diagram. The component key is resolved
 * through the property table to a component id, then to its single shape row, and then to the
 * diagram node with that GUID. Links entering and leaving that node and its anchor nodes are
 * gathered, and each link's calculated figure value for one period and layer is summed. The result
 * is either the relative loss 1 − out/in or the absolute difference in − out, and it is NaN
 * whenever any value is missing.
 */
using System;
using System.Collections.Generic;

using ZenlaRen.Diagram;
using Melleren.Facade.Diagram;
using static Melleren.Common.PlantDocumentData;
using System.Data;
using Melleren.Framework;
using Melleren.Facade.Properties;

namespace Melleren.Facade
{
    public class BalanceCalculator
    {
        private NDocument _nDoc;
        private PlantDocument _pDoc;

        public BalanceCalculator(NDocument nDoc, PlantDocument pDoc)
        {
            _nDoc = nDoc;
            _pDoc = pDoc;
        }

        /// <summary>
        /// Sums CalcValue from each link's figure row for the given period and layer. A single
        /// missing row, null value or NaN makes the whole result NaN, so a partial sum is never
        /// returned. Example: incoming links of 60 and 40 with one outgoing link of 80 give 1 −
        /// 80/100 = 0.2, or 100 − 80 = 20 with calcAbsolute.
        /// </summary>
        public double Calculate(List<NLink> incoming, List<NLink> outgoing, int periodId, string layerKey, bool calcAbsolute = false)
        {
            double incSum = 0.0, outSum = 0.0;
            FigureValueRow row;
            foreach (NLink l in incoming)
            {
                row = _pDoc.FindFlowFigureValueRow(l.UID, periodId, layerKey);
                if ((row == null) || row.IsCalcValueNull() || double.IsNaN(row.CalcValue)) return Double.NaN;
                incSum += row.CalcValue;
            }

            foreach (NLink l in outgoing)
            {
                row = _pDoc.FindFlowFigureValueRow(l.UID, periodId, layerKey);
                if ((row == null) || row.IsCalcValueNull() || double.IsNaN(row.CalcValue)) return Double.NaN;
                outSum += row.CalcValue;
            }

            if (calcAbsolute) return (incSum - outSum);
            return (1 - (outSum / incSum));
        }

        public double Calculate(List<NLink> incoming, List<NLink> outgoing, bool calcAbsolute = false)
        {
            // Uses the period and layer currently selected in the plant document.
            return Calculate(incoming, outgoing, _pDoc.SelcetedPeriodId, _pDoc.SelcetedLayerKey, calcAbsolute);
        }

        /// <summary>
        /// Returns NaN when the key does not resolve to exactly one shape node, or when neither the
        /// shape nor any of its anchors has a link.
        /// </summary>
        public double Calculate(string compKey, int periodId, string layerKey, bool calcAbsolute = false)
        {
            NShapeNode shape = FindShape(compKey);
            if (shape == null) return Double.NaN;

            List<NShapeNode> anchors = FindAnchorShapes(shape);

            List<NLink> incoming = GetIncomingLinks(shape, anchors);
            List<NLink> outgoing = GetOutgoingLinks(shape, anchors);

            if ((incoming.Count > 0) || (outgoing.Count > 0))
            {
                return Calculate(incoming, outgoing, periodId, layerKey, calcAbsolute);
            }

            return Double.NaN;
        }

        private int GetComponentId(string compKey)
        {
            // Single quotes are doubled so the key stays a valid string literal inside the
            // DataTable.Select filter expression.
            string escapedKey = (compKey == null) ? null : compKey.Replace("'", "''");
            string q = string.Format("(PropertyKey = 'Key') AND (NOT (ComponentId IS NULL)) AND (PropValue = '{0}')", escapedKey);
            DataRow[] rows = _pDoc.Property.Select(q);
            if (rows.Length > 1) FWTrace.TraceWarning(string.Format(Resources.PlantPropKeyNotUnique, compKey));
            // When keys are duplicated, the first matching row wins after the warning; -1 tells
            // FindShape that nothing matched.
            if (rows.Length > 0)
                return ((PropertyRow)rows[0]).ComponentId;
            return -1;
        }

        private NShapeNode FindShape(string compKey)
        {
            int iComponentId = GetComponentId(compKey);
            if (iComponentId < 0)
            {
                FWTrace.TraceWarning(string.Format(Resources.NoComponentWithKey, compKey));
                return null;
            }

            // A component must map to exactly one shape row; none and several both yield null, and
            // several also log a warning.
            DataRow[] rows = _pDoc.Shape.Select("ComponentId=" + iComponentId);
            if (rows.Length == 0) return null;
            if (rows.Length > 1)
            {
                FWTrace.TraceWarning(string.Format("Für die Komponente '{0}' gibt es mehr als ein Symbol!", compKey));
                return null;
            }

            ShapeRow row = rows[0] as ShapeRow;
            return _nDoc.Nodes.GetFromID(row.ShapeGuid) as NShapeNode;
        }

        private List<NShapeNode> FindAnchorShapes(NShapeNode shape)
        {
            List<NShapeNode> anchors = new List<NShapeNode>();

            // Anchor nodes are found by scanning every node in the diagram for a shape property
            // text that starts with this prefix built from the shape's UID and that Anchor also
            // accepts as anchor text.
            string sId = "A|" + shape.UID.ToString();

            foreach (NNode node in _nDoc.Nodes)
            {
                string shapeProp = DiagramNode.GetShapePropertyText(node);
                if (node is NShapeNode && shapeProp.StartsWith(sId) && Anchor.IsAnchorShapePropertyText(shapeProp))
                    anchors.Add(node as NShapeNode);                
            }

            return anchors;
        }

        /// <summary>
        /// Links of the shape itself come first, then those of each anchor in list order, with no
        /// deduplication; GetOutgoingLinks merges in the same way.
        /// </summary>
        private List<NLink> GetIncomingLinks(NShapeNode node, List<NShapeNode> anchors)
        {
            List<NLink> links = new List<NLink>();

            foreach (NLink l in node.GetIncomingLinks()) links.Add(l);

            foreach (NShapeNode s in anchors)
            {
                foreach (NLink l in s.GetIncomingLinks()) links.Add(l);
            }

            return links;
        }

        private List<NLink> GetOutgoingLinks(NShapeNode node, List<NShapeNode> anchors)
        {
            List<NLink> links = new List<NLink>();

            foreach (NLink l in node.GetOutgoingLinks()) links.Add(l);

            foreach (NShapeNode s in anchors)
            {
                foreach (NLink l in s.GetOutgoingLinks()) links.Add(l);
            }

            return links;
        }
    }
}
