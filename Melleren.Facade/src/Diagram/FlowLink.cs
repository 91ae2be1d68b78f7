/*
 * Keeps a flow link in a plant diagram in step with its figure data. A separate transparent
 * rectangle shape serves as the link's label; it is placed at the link's text origin plus a stored
 * offset, while the link's box text, line width, color and pattern come from figure value and
 * property rows. Init finds or creates that label, and later property, setting, variable and
 * undo/redo notifications update text, color, pattern or offset. The field m_fLabelOffset is
 * shared state: it is recomputed from the label's current position when a selected label is
 * dragged or resized, and reapplied whenever the line is updated. Label changes run with the
 * diagram history suspended, and the previous suspend flag is restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using ZenlaRen.Diagram;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;
using Melleren.Framework;
using static Melleren.Common.PlantDocumentData;
using Melleren.Facade.Properties;

namespace Melleren.Facade.Diagram
{
    /// <summary>
    /// Most members dereference m_LabelShape, so they rely on Init having found or created the
    /// label shape first.
    /// </summary>
    internal class FlowLink : PlantLinkBase
    {
        #region Private Members

        //Link-Shape-Präfix für Beschriftung
        private const string LabelShapePrefix = "L";

        //Beschriftungssymbol
        private NShapeNode m_LabelShape = null;

        //Offset der Beschriftung zur der tatsächlichen Mitte des Links
        private PointF m_fLabelOffset = new PointF();

        //Beschriftung sichtbar?
        private bool m_bLabelVisible;

        #endregion

        #region protected/internal Members

        protected override void Init()
        {
            base.Init();

            // The visibility flag must be read before InitLabelShape, because InitLabelShape ends
            // in UpdateLabelText, which applies m_bLabelVisible.
            UpdateLabelProperties();
            UpdateLinkColor();

            //init extra label shape for flow
            InitLabelShape();
        }

        internal override List<NShapeNode> GetSubShapes()
        {
            // Adding the label to the base list makes it travel with the link's own sub shapes;
            // this relies on Init having set m_LabelShape.
            List<NShapeNode> subShapes = base.GetSubShapes();

            // !dependent item!
            subShapes.Add(m_LabelShape);
            return subShapes;
        }

        internal override void OnLineLinkUpdated()
        {
            base.OnLineLinkUpdated();

            // After the base has updated the line, the label is repositioned so it keeps its
            // stored offset from the new text origin.
            MoveLabelShape();
        }

        internal override void SubscribeEvents()
        {
            base.SubscribeEvents();

            // All four drag and end events for translate and resize go to one handler, which only
            // records the offset of a selected label.
            m_DiagramDoc.DragTranslateNode += nDoc_NodeSizeChanged;
            m_DiagramDoc.EndTranslateNode += nDoc_NodeSizeChanged;
            m_DiagramDoc.DragResizeNode += nDoc_NodeSizeChanged;
            m_DiagramDoc.EndResizeNode += nDoc_NodeSizeChanged;
        }

        internal override void UnSubscribeEvents()
        {
            // Handlers are removed before the base unsubscribes, the reverse of the order used in
            // SubscribeEvents.
            m_DiagramDoc.DragTranslateNode -= nDoc_NodeSizeChanged;
            m_DiagramDoc.EndTranslateNode -= nDoc_NodeSizeChanged;
            m_DiagramDoc.DragResizeNode -= nDoc_NodeSizeChanged;
            m_DiagramDoc.EndResizeNode -= nDoc_NodeSizeChanged;

            base.UnSubscribeEvents();
        }

        internal override void OnHistoryUndoRedo()
        {
            //Offset der Beschriftung neu berechnen
            UpdateLabelOffset();

            base.OnHistoryUndoRedo();
        }

        internal override void Refresh()
        {
            base.Refresh();

            UpdateLabelText();
        }

        internal override bool OnPropertyChanged(PropertyRow row)
        {
            // The result says whether a redraw is needed: each recognized key forces true, and any
            // other key keeps the base result.
            bool bNeedRefresh = base.OnPropertyChanged(row);

            if (row.PropertyKey == "Key" || row.PropertyKey == "Name" || row.PropertyKey == "ShowLabel")
            {
                // The visibility flag is reread before the text update, because UpdateLabelText
                // decides visibility from m_bLabelVisible.
                UpdateLabelProperties();

                UpdateLabelText();

                bNeedRefresh = true;
            }
            else if (row.PropertyKey == "LabelHorzAlign")
            {
                try
                {
                    // A null value resets the alignment to Left; a failing cast is only traced,
                    // and a refresh is still requested.
                    if (!row.IsPropValueNull())
                        m_LabelShape.TextProperties.HorzAlign = (HorzAlign)row.GetTypedValue();
                    else
                        m_LabelShape.TextProperties.HorzAlign = HorzAlign.Left;
                }
                catch (Exception ex)
                {
                    FWTrace.TraceException(ex, "Fehler beim Setzen der 'LabelHorzAlign' Eigenschaft");
                }

                bNeedRefresh = true;
            }
            else if (row.PropertyKey == "FlowColor" || row.PropertyKey == "FlowColorSource")
            {
                UpdateLinkColor();

                bNeedRefresh = true;
            }
            else if (row.PropertyKey == "LinePattern" || row.PropertyKey == "LinePatternFactor")
            {
                UpdateLinePattern();

                bNeedRefresh = true;
            }

            return bNeedRefresh;
        }

        internal override void DeselectMovableSubShapes()
        {
            if (m_LabelShape.Selected)
                m_LabelShape.Selected = false;
        }

        internal override bool IsMovableSubShape(NNode node)
        {
            // The label is the only sub shape this link reports as movable.
            return (node == m_LabelShape);
        }

        internal override void OnAfterUpdateVars()
        {
            base.OnAfterUpdateVars();

            UpdateLabelText();
        }

        internal override bool OnSettingChanged(PlantDocSettingItems item)
        {
            bool bRet = base.OnSettingChanged(item);

            switch (item)
            {
                case PlantDocSettingItems.NumberFormat:
                    {
                        // The number format changes the box text, because UpdateOval formats
                        // CalcValue with it.
                        UpdateOval();

                        bRet = true;

                        break;
                    }
                case PlantDocSettingItems.FlowLabelFormat:
                    {
                        // The label format flags decide whether the key, the name or both appear
                        // in the label.
                        UpdateLabelText();

                        bRet = true;

                        break;
                    }
            }

            return bRet;
        }

        internal override string BuildDescription()
        {
            return BuildDescription(GetFigureRow());
        }

        #endregion

        #region Private Eventhandlers

        private void nDoc_NodeSizeChanged(NDocument document, NNodeChangeEventArgs args)
        {
            // Events from other documents are ignored. Only a selected label updates the offset,
            // which is how a user's drag of the label is captured. Example: label center (55,32)
            // and text origin (50,30) give offset (5,2).
            if (document != this.m_DiagramDoc)
                return;

            if (m_LabelShape.Selected)
                UpdateLabelOffset();
        }

        #endregion

        #region Private Methods

        private string BuildDescription(FigureRow figureRow)
        {
            // A null figure row gives an empty description. Otherwise the text has a Key line and
            // a Name line, and a Remarks line only when the description is non-null and not blank
            // after trimming.
            if (figureRow == null)
                return string.Empty;

            StringBuilder sb = new StringBuilder();

            sb.Append(Resources.Key).Append(": ").AppendLine(figureRow.FigureKey);
            sb.Append(Resources.Name).Append(": ").AppendLine(figureRow.Name);

            if (!figureRow.IsDescriptionNull())
            {
                string sRemarks = figureRow.Description.Trim();
                if (sRemarks.Length > 0)
                    sb.Append(Resources.Remarks).Append(": ").AppendLine(sRemarks);
            }

            return sb.ToString();
        }

        #endregion

        #region Beschriftung

        private void InitLabelShape()
        {
            m_LabelShape = FindLabelShape();

            // A label found in the diagram keeps its saved position, because its offset is derived
            // from where it lies. A new label starts with offset (0,5).
            if (m_LabelShape != null)
                UpdateLabelOffset();
            else
                m_LabelShape = CreateLabelShape();

            // The label is made non-connectable so links cannot attach to it.
            m_LabelShape.Connectable = false;

            RefreshLabelShape();

            UpdateLabelText();
        }

        private NShapeNode FindLabelShape()
        {
            // The label is recognized by shape property text beginning with the prefix, a bar and
            // the link UID, the same format CreateLabelShape writes; the first matching shape node
            // is returned.
            string searchPattern = LabelShapePrefix + "|" +
                m_LinkNode.UID.ToString();

            foreach (NNode node in m_DiagramDoc.Nodes)
            {
                if (!(node is NShapeNode))
                    continue;

                if (DiagramNode.GetShapePropertyText(node).StartsWith(searchPattern))
                    return (node as NShapeNode);
            }

            return null;
        }

        private NShapeNode CreateLabelShape()
        {
            // add new shape
            NShapeNode node = m_DiagramDoc.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(0, 0, 20, 5));

            // This tag lets FindLabelShape find the label again when the diagram is loaded.
            DiagramNode.SetShapePropertyText(node, string.Format("{0}|{1}", LabelShapePrefix, m_LinkNode.UID));

            ApplyLabelDefaults(node);

            m_fLabelOffset = new PointF(0, 5);

            return node;
        }

        private void ApplyLabelDefaults(NShapeNode node)
        {
            // transparent
            node.FillEffect.SetTransparencyPercent(100);

            // no highlighting
            node.InteractiveAppearance.HoverAppearanceChange = ZenlaRen.Diagram.ObjectAppearanceChange.None;

            // no border
            node.Border.Width = 0;
        }

        private void RefreshLabelShape()
        {
            bool bPrevSuspend = m_DiagramDoc.History.InternalSuspend;
            try
            {
                //suspend history
                m_DiagramDoc.History.InternalSuspend = true;
                MoveLabelShape();
            }
            catch (Exception ex)
            {
                FWTrace.TraceError("Beim Aktualisieren des Beschriftungssymbols ist ein Fehler aufgetreten");
                FWTrace.TraceError("   -> " + ex.ToString());
                throw ex;
            }
            finally
            {
                m_DiagramDoc.History.InternalSuspend = bPrevSuspend;
            }
        }

        private void MoveLabelShape()
        {
            bool bPrevSuspend = m_DiagramDoc.History.InternalSuspend;
            try
            {
                NLineLink lineLink = (NLineLink)m_LinkNode;

                m_DiagramDoc.History.InternalSuspend = true;

                // Calculate a shifted version of link's the first Text element position.
                float fX = lineLink.TextOrigin.X - m_LabelShape.Bounds.Width / 2;
                float fY = lineLink.TextOrigin.Y - m_LabelShape.Bounds.Height / 2;
                fX += m_fLabelOffset.X;
                fY += m_fLabelOffset.Y;

                m_LabelShape.SetLocation(new PointF(fX, fY));
            }
            finally
            {
                m_DiagramDoc.History.InternalSuspend = bPrevSuspend;
            }
        }

        /// <summary>
        /// Aktualisieren des Offsets vom Links
        /// </summary>
        private void UpdateLabelOffset()
        {
            float fXOffset, fYOffset;

            NLineLink lineLink = (NLineLink)m_LinkNode;

            // This is the inverse of MoveLabelShape: the label center minus the text origin.
            // Example: location (40,32.5) and size 20x5 give center (50,35), and minus origin
            // (50,30) that is offset (0,5).
            fXOffset = m_LabelShape.Bounds.X + m_LabelShape.Bounds.Width / 2 -
                lineLink.TextOrigin.X;
            fYOffset = m_LabelShape.Bounds.Y + m_LabelShape.Bounds.Height / 2 -
                lineLink.TextOrigin.Y;

            m_fLabelOffset = new PointF(fXOffset, fYOffset);
        }

        private void UpdateLabelText()
        {
            // The figure row is fetched once and used for both the label text and the tooltip.
            FigureRow figureRow = GetFigureRow();

            UpdateLabelText(figureRow);

            m_sTooltip = BuildDescription(figureRow);
        }

        /// <summary>
        /// aktualisieren des Labeltextes
        /// </summary>
        private void UpdateLabelText(FigureRow figureRow)
        {
            bool bPrevSuspend = m_DiagramDoc.History.InternalSuspend;
            try
            {
                m_DiagramDoc.History.InternalSuspend = true;

                // build Label
                string text = string.Empty;
                bool bVisible = m_bLabelVisible;

                // With both flags the parts are joined by a comma without a space, such as key and
                // name as "K1,Pump". With neither flag the text is empty, but the visibility rules
                // still apply.
                FlowLabelText txt = m_PlantDoc.DocumentSettings.FlowLabelFormat;

                if ((txt & FlowLabelText.Key) == FlowLabelText.Key)
                    text += Key;

                if ((txt & FlowLabelText.Name) == FlowLabelText.Name)
                {
                    if (text.Length > 0)
                        text += ",";

                    text += Name;
                }

                //hide label for basic figures
                if (figureRow != null)
                {
                    // Basic figures hide the label even when ShowLabel allows it; a null figure
                    // row leaves the flag unchanged.
                    if (m_bLabelVisible && figureRow.FigureType == (Byte) FigureType.Basic)
                        bVisible = false;
                }

                DiagramNode.SetShapeText(m_LabelShape, text);

                m_LabelShape.Visible = bVisible;
            }
            finally
            {
                m_DiagramDoc.History.InternalSuspend = bPrevSuspend;
            }
        }

        #endregion

        #region Strom/Ovale

        /// <summary>
        /// Massbezogene Linkdarstellung aktualisieren
        /// </summary>
        internal void UpdateFromFigureValue(bool sankey, float maxFlowValue, float maxWidth)
        {
            NLineLink lineLink = (NLineLink)m_LinkNode;

            //Color
            UpdateLinkColor(lineLink);

            FigureValueRow row = GetFigureValueRow();

            //Ovale aktualisieren
            UpdateOval(row, lineLink);

            // Sankey width applies only when a calculated value exists, is not NaN and the maximum
            // is positive. Width is CalcValue / maxFlowValue * maxWidth; for example 50 / 200 * 8
            // gives 2 model units.
            if (sankey && row != null && !row.IsCalcValueNull() &&
                !double.IsNaN(row.CalcValue) && maxFlowValue > 0)
            {
                //enter calculated width as point size
                float flowWidth = (float)row.CalcValue / maxFlowValue * maxWidth;
                // The end connector is at least 2 units across, which also covers zero or negative
                // values.
                float pointSize = Math.Max(flowWidth, 2);
                m_LinkNode.GetToConnector().Size = new SizeF(pointSize, pointSize);

                // convert flow value to logical unit.
                flowWidth = m_DiagramDoc.Mapper.Model2ViewY(flowWidth);

                // The view-unit width is truncated to an int and kept at least 1.
                lineLink.LineProps.Width = Math.Max((int)flowWidth, 1);
            }
            else
            {
                // Without Sankey data the link falls back to width 1 and a 2 by 2 end connector.
                lineLink.LineProps.Width = 1;
                m_LinkNode.GetToConnector().Size = new SizeF(2, 2);
            }
        }

        /// <summary>
        /// erzeuge je nach Berechnungswertart ein normales Oval oder
        /// ein abgeflachtes Oval
        /// und nur für BerechnungsWert.Berechnet einen *
        /// </summary>
        private void UpdateOval(FigureValueRow row, NLineLink line)
        {
            // With no calculated value the box text is cleared and the line stays visible whatever
            // the figure type.
            if (row == null || row.IsCalcValueNull())
            {
                line.BoxText = string.Empty;
                line.Visible = true;
                return;
            }

            // Ausgabe
            FigureRow figureRow = row.FigureRow;
            line.BoxText = row.CalcValue.ToString(m_PlantDoc.DocumentSettings.NumberFormat);

            // Calculated figures get a rectangular backplane and a trailing asterisk; other types
            // use the standard backplane.
            if (figureRow.FigureType == (Byte) FigureType.Calculated)
            {
                line.TextProperties.Backplane.Style = BackplaneStyle.TextRectangle;
                line.BoxText += "*";
            }
            else
                line.TextProperties.Backplane.Style = BackplaneStyle.Standard;

            // Lines of basic figures are hidden while they have a calculated value.
            line.Visible = (figureRow.FigureType != (Byte) FigureType.Basic);
        }

        private void UpdateOval()
        {
            UpdateOval(GetFigureValueRow(), (NLineLink)m_LinkNode);
        }

        #endregion

        #region Farbe

        private void UpdateLinkColor(NLineLink link)
        {
            //Link-Färbung
            Color colLink;

            // A null or Layer color source uses the selected layer's color with alpha forced to
            // 255, so a stored RGB-only integer becomes opaque. Black is used when no layer is
            // selected.
            if (UseLayerColor())
            {
                if (m_PlantDoc.SelectedLayerRow != null)
                    colLink = Color.FromArgb(m_PlantDoc.SelectedLayerRow.LayerColor | unchecked((int)0xff000000));
                else
                    colLink = Color.Black;
            }
            else
                colLink = GetFlowColor(link.LineProps.Color);

            // The connectors are recolored only when the line color actually changes, using the
            // same color so ends and line match.
            if (link.LineProps.Color != colLink)
            {
                link.LineProps.Color = colLink;

                NConnector connector = link.GetFromConnector();
                if (connector != null)
                {
                    connector.FillEffect.Color = colLink;
                    connector.Border.Color = colLink;
                }

                connector = link.GetToConnector();
                if (connector != null)
                {
                    connector.FillEffect.Color = colLink;
                    connector.Border.Color = colLink;
                }
            }
        }

        /// <summary>
        /// Aktualisiert das Muster des Links bei Veränderung des Datenbanksatzes.
        /// </summary>
        private void UpdateLinePattern(NLineLink link)
        {
            link.LineProps.Pattern = GetLinePattern();
            link.LineProps.Factor = GetLinePatternFactor();
        }

        private void UpdateLabelProperties()
        {
            PropertyRow row = GetProperty("ShowLabel");

            // A stored value of 0 means visible and any other integer hides the label; a missing
            // or null property shows it.
            if (row != null && !row.IsPropValueNull())
                m_bLabelVisible = ((int)row.GetTypedValue() == 0);
            else
                m_bLabelVisible = true;
        }
        #endregion

        #region Properties

        internal string Key
        {
            get
            {
                PropertyRow property = null;
                string key = null;

                // Key is empty when there is no component row, no Key property or a null value.
                if (m_ComponentRow != null)
                    property = GetProperty("Key");

                if (property != null && !property.IsPropValueNull())
                {
                    key = property.GetTypedValue().ToString();

                    if (key != null)
                        return key;
                }

                return string.Empty;
            }
        }

        #endregion

        #region Datenbank

        internal FigureValueRow GetFigureValueRow()
        {
            // With a common layer figure value the empty layer key is used; otherwise the selected
            // layer's key is used, always together with the selected period.
            string sLayerKey = m_PlantDiagram.UseCommonLayerFigureValue ?
                string.Empty : m_PlantDoc.SelcetedLayerKey;

            return m_PlantDoc.FindFigureValueRow(m_FlowRow,
                m_PlantDoc.SelcetedPeriodId, sLayerKey);
        }

        internal FigureRow GetFigureRow()
        {
            return m_PlantDoc.FindFigureRow(m_FlowRow);
        }

        #endregion

        #region private helper methods

        private Color GetFlowColor(Color defColor)
        {
            PropertyRow flowColorRow = GetProperty("FlowColor");

            // A missing, null or non-Color value returns the caller's default, which
            // UpdateLinkColor passes as the current line color, leaving the color unchanged.
            if (flowColorRow == null || flowColorRow.IsPropValueNull())
                return defColor;

            object propVal = flowColorRow.GetTypedValue();

            if (!(propVal is Color))
                return defColor;

            return (Color)propVal;
        }

        /// <summary>
        /// Gibt zurück, ort die Linienfarbe aus der Ebenenfarbe übernommen werden soll
        /// </summary>
        private bool UseLayerColor()
        {
            PropertyRow row = GetProperty("FlowColorSource");

            // A missing or null source defaults to the layer color.
            if (row == null || row.IsPropValueNull())
                return true;

            return ((int)row.GetTypedValue() == (int)FlowColorSource.Layer);
        }

        /// <summary>
        /// Methode zum Aktualisieren der Linkfarbe.
        /// </summary>
        private void UpdateLinkColor()
        {
            // Links that are not line links are left untouched.
            if (m_LinkNode is NLineLink)
                UpdateLinkColor((NLineLink)m_LinkNode);
        }

        /// <summary>
        /// Methode zum Aktualisieren des Linkmusters.
        /// </summary>
        private void UpdateLinePattern()
        {
            if (m_LinkNode is NLineLink)
                UpdateLinePattern((NLineLink)m_LinkNode);
        }

        private LinePattern GetLinePattern()
        {
            PropertyRow row = GetProperty("LinePattern");

            if (row == null || row.IsPropValueNull())
                return LinePattern.Solid;

            // Values 1 to 4 map to Dot, Dash, DashDot and DashDotDot; any other value, including
            // 0, gives Solid.
            int item = (int)row.GetTypedValue();

            if (item == 1)
                return LinePattern.Dot;
            if (item == 2)
                return LinePattern.Dash;
            if (item == 3)
                return LinePattern.DashDot;
            else if (item == 4)
                return LinePattern.DashDotDot;
            else
                return LinePattern.Solid;
        }

        private int GetLinePatternFactor()
        {
            PropertyRow row = GetProperty("LinePatternFactor");

            if (row == null || row.IsPropValueNull())
                return 1;

            // The factor is clamped to the range 1 to 5; for example 7 becomes 5 and 0 becomes 1.
            return Math.Max(Math.Min((int)row.GetTypedValue(), 5), 1);
        }

        #endregion
    }
}
