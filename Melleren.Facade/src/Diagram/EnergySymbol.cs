/*
 * A diagram symbol that watches the balance of its incoming and outgoing links and shows the
 * result in a second shape below its text. Init sets the text margins, finds or creates that
 * balance shape, places it and fills in its value, then replays every stored property through
 * OnPropertyChanged. After that, the value is recalculated whenever a link is attached, detached
 * or added, when the balance type or number format changes, and on Refresh. The value comes from
 * BalanceCalculator, fed with the links of the main shape and of all its anchors. Each visual
 * update sets History.InternalSuspend for its duration and then restores the previous flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using static Melleren.Common.PlantDocumentData;
using ZenlaRen.Diagram;
using ZenlaRen.GraphicsCore;
using Melleren.Framework;

namespace Melleren.Facade.Diagram
{
	/// <summary>
	/// Stellt ein Objekt dar, bei dem die Bilanz der ein- und Ausgehenden Leitungen überwacht wird.
	/// </summary>
	public class EnergySymbol : AnchorSymbol
	{
		#region constants
        /// <summary>
        /// Tags the balance shape with the property text "B|&lt;UID of the main shape&gt;", so
        /// FindBalanceShape can find the same shape again when the diagram is reloaded.
        /// </summary>
        private const string BalanceShapePrefix = "B";
        /// <summary>
        /// Shown in place of a number when the calculated balance is infinite or NaN.
        /// </summary>
        private const string InfinitOrNaNBalanceText = "?";
        /// <summary>
        /// Inset of the balance shape from the left and right edges of the symbol, and from its
        /// bottom edge while anchors are visible. It is also the bottom text margin percent
        /// restored when the balance shape is hidden.
        /// </summary>
        private const Single BalanceShapePadding = 2.5f;
        private const Single TextMargin = 2.5f;
        #endregion constants

        #region members
        /// <summary>
        /// Set by InitBalanceShape and returned from GetSubShapes, so position, size and lock
        /// changes made through the base class also reach it.
        /// </summary>
        protected NShapeNode balanceShape;
        #endregion members

		/// <summary>
		/// The balance shape must exist before ApplyProperties runs, because the
		/// "ShowBalanceSymbol" case of OnPropertyChanged uses balanceShape.
		/// </summary>
		protected override void Init()
		{
			base.Init();

			m_ShapeNode.TopTextMarginPercent = 2f;
			m_ShapeNode.RightTextMarginPercent = 2f;
			m_ShapeNode.BottomTextMarginPercent = 2f;
            m_ShapeNode.LeftTextMarginPercent = 2f;
            m_ShapeNode.FillEffect.Type = FillEffectType.Solid; // überschreibt den Default im DiagramFile
			
            // Besides finding or creating the shape, this positions it, computes its first value
            // and refreshes the anchors.
            InitBalanceShape();

			// Replays all stored properties, so text, alignment, border and balance visibility
			// match the saved data.
			ApplyProperties();
		}

        #region object overrides

        
        /// <summary>
        /// Liefert alle Teilshapes zurück. Alle Änderungen an Position, Größe, 
        /// ObjectFixture, Lock, Selectable usw. werden auf alle Shapes angewendet.
        /// </summary>
        internal override List<NShapeNode> GetSubShapes()
        {
            // Appends the balance shape to the base list, so it is handled together with the main
            // shape and its anchors.
            List<NShapeNode> subShapes = base.GetSubShapes();
            subShapes.Add(balanceShape);

            return subShapes;
        }

        /// <summary>
        /// Aktualisiert die gesamte Darstellung
        /// </summary>
        internal override void Refresh()
        {
            // Base refresh first, then reposition the balance shape against the current bounds,
            // then recompute its text.
            base.Refresh();
            RefreshBalanceShape();
            RefreshBalanceValue();
        }

        #endregion object overrides

        #region ward methods

        internal override void SubscribeEvents()
        {
            base.SubscribeEvents();
            // Selection events let the balance shape become selectable only while the main shape
            // is selected.
            m_DiagramDoc.Selection.ObjectSelected += new VisualObjectEventHandler(Selection_ObjectSelected);
			m_DiagramDoc.Selection.ObjectDeselected += new VisualObjectEventHandler(Selection_ObjectDeselected);
            // Attach and detach share one handler, because either can change the set of links used
            // by the balance.
            m_DiagramDoc.AfterDetachConnector += new AfterAttachConnectorEventHandler(LinkConnectionChanged);
            m_DiagramDoc.AfterAttachConnector += new AfterAttachConnectorEventHandler(LinkConnectionChanged);
            m_DiagramDoc.AfterAddObject += new VisualObjectEventHandler(nDoc_AfterAddObject);
        }

        internal override void UnSubscribeEvents()
        {
            // Unsubscribing with new delegate instances works because delegates compare equal when
            // their target and method match. The base is unsubscribed last, mirroring
            // SubscribeEvents.
            m_DiagramDoc.Selection.ObjectSelected -= new VisualObjectEventHandler(Selection_ObjectSelected);
			m_DiagramDoc.Selection.ObjectDeselected -= new VisualObjectEventHandler(Selection_ObjectDeselected);
            m_DiagramDoc.AfterDetachConnector -= new AfterAttachConnectorEventHandler(LinkConnectionChanged);
            m_DiagramDoc.AfterAttachConnector -= new AfterAttachConnectorEventHandler(LinkConnectionChanged);
            m_DiagramDoc.AfterAddObject -= new VisualObjectEventHandler(nDoc_AfterAddObject);
            base.UnSubscribeEvents();
        }

        /// <summary>
        /// Returns true if this class or the base handled the key.
        /// </summary>
        internal override bool OnPropertyChanged(PropertyRow row)
        {
            bool done = false;

            // Individuelle Behandlungen mancher Property-Typen
            switch (row.PropertyKey)
            {
                case "Text":
                    UpdateText(row);
                    done = true;
                    break;
                case "HorzAlign":
                    m_ShapeNode.TextProperties.HorzAlign = (HorzAlign)row.GetTypedValue();
                    done = true;
                    break;
                case "VertAlign":
                    m_ShapeNode.TextProperties.VertAlign = (VertAlign)row.GetTypedValue();
                    done = true;
                    break;
                case "BorderStyle":
                    // Any positive style draws a 1-wide border. Zero or a negative value hides the
                    // border.
                    int borderStyle = (int)row.GetTypedValue();
                    if (borderStyle > 0)
                        m_ShapeNode.Border.Width = 1;
                    else
                        m_ShapeNode.Border.Width = 0;
                    done = true;
                    break;
                case "ShowBalanceSymbol":
                    // Any positive stored value shows the balance shape.
                    bool showBalanceShape = ((int)row.GetTypedValue()) > 0;
                    balanceShape.Visible = showBalanceShape;
                    // wenn das Balanceshape sichtbar ist oder wird, muss der Text in den oberen Bereich der Form
                    // also bottom margin auf 50 sonst sichtbarkeit wiederherstellen (2.5)
                    if (balanceShape.Visible)
                        m_ShapeNode.BottomTextMarginPercent = 50f;
                    else
                        m_ShapeNode.BottomTextMarginPercent = BalanceShapePadding;
                    done = true;
                    break;
                case "BalanceValueType":
                    // Only recalculates, because CalcAbsoluteBalance reads the "BalanceValueType"
                    // property itself.
                    RefreshBalanceValue();
                    done = true;
                    break;
                case "TextColor":
                    // A null color falls back to black.
                    Color col = row.IsPropValueNull() ? Color.Black : (Color)row.GetTypedValue();
                    m_ShapeNode.TextProperties.FillEffect.Color = col;
                    done = true;
                    break;
            }

            // The non-short-circuit | makes sure the base handler runs even when a case here
            // already handled the key.
            return done | base.OnPropertyChanged(row); ;
        }

        internal override void OnAfterUpdateVars()
        {
            // Runs again after the text variables change, so the displayed text shows the new
            // substituted values.
            UpdateText(GetProperty("Text"));
        }

        internal override bool OnSettingChanged(PlantDocSettingItems item)
        {
            bool result = base.OnSettingChanged(item);
            // A new number format changes only how the balance is formatted, so the value is
            // rendered again and the change is reported as handled.
            if (item == PlantDocSettingItems.NumberFormat)
            {
                RefreshBalanceValue();
                result = true;
            }
            return result;
        }
        
        protected override void OnSizeChanged()
        {
            base.OnSizeChanged();
            // Keeps the balance shape aligned with the new bounds of the main shape.
            RefreshBalanceShape();
        }

		#region eventhandler

		void Selection_ObjectDeselected(ZenlaRen.Diagram.NDocument document, ZenlaRen.Diagram.NVisualObjectEventArgs args)
		{
			// falls ggf. das Balanceshape unselectable eingestellt wurde, wieder herstellen
			if (args.VisualObject == m_ShapeNode)
				SelectBalanceShape(false);
		}

		void Selection_ObjectSelected(ZenlaRen.Diagram.NDocument document, ZenlaRen.Diagram.NVisualObjectEventArgs args)
		{
			// falls ggf. das Balanceshape unselectable eingestellt wurde, wieder herstellen
			if (args.VisualObject == m_ShapeNode)
				SelectBalanceShape(true);
		}

		void LinkConnectionChanged(NDocument document, NAfterAttachConnectorEventArgs args)
		{
			// Recalculates only for this document, only when the node resolves to this symbol
			// through FindByGuid, and only when the connector has a link.
			if ((m_DiagramDoc == document) && (FindByGuid(args.Node.UID) == this) && (args.Connector.GetLink() != null))
				RefreshBalanceValue();
		}

        private void nDoc_AfterAddObject(ZenlaRen.Diagram.NDocument document, ZenlaRen.Diagram.NVisualObjectEventArgs args)
        {
            if (m_DiagramDoc == document)
            {
                if (args.VisualObject is NLineLink)
                {
                    NLineLink lineLink = args.VisualObject as NLineLink;

                    // A new line link changes the balance only if it is connected to this symbol.
                    if (this.IsLinkConnected(lineLink))
                    {
                        RefreshBalanceValue();
                    }
                }
            }
        }

        #endregion eventhandler


        #endregion ward methods

        #region virtual methods

        /// <summary>
        /// Example: a loss balance where the calculator returns 0.05 becomes 5, and with the format
        /// "0" it is shown as "5%". An absolute balance is shown without scaling and without "%".
        /// </summary>
        internal virtual void RefreshBalanceValue()
        {
            bool oldHistoryIsSuspend = m_DiagramDoc.History.InternalSuspend;
            try
            {
                m_DiagramDoc.History.InternalSuspend = true;

                List<NLink> incomingLinks = GetIncomingLinks();
                List<NLink> outgoingLinks = GetOutgoingLinks();

                // With no links at all, the text is cleared rather than showing a value.
                if (incomingLinks.Count > 0 || outgoingLinks.Count > 0)
                {
                    // Es gibt keine separate Mengen-Bilanz, hier wird die Stoff-Bilanz zurück gegeben
                    string lkey = m_PlantDiagram.UseCommonLayerFigureValue ? String.Empty : m_PlantDoc.SelcetedLayerKey;
                    BalanceCalculator bCalculator = new BalanceCalculator(m_DiagramDoc, m_PlantDoc);
                    bool absolute = CalcAbsoluteBalance();
                    double balance = bCalculator.Calculate(incomingLinks, outgoingLinks, m_PlantDoc.SelcetedPeriodId, lkey, absolute);

                    // The loss balance is shown as a percentage, so it is multiplied by 100 before
                    // formatting.
                    if (!absolute)
                        balance *= 100;

                    if (Double.IsInfinity(balance) || Double.IsNaN(balance))
                    {
                        DiagramNode.SetShapeText(balanceShape, InfinitOrNaNBalanceText);
                    }
                    else
                    {
                        string val = balance.ToString(m_PlantDoc.DocumentSettings.NumberFormat);
                        if (!absolute)
                            val += "%";
                        DiagramNode.SetShapeText(balanceShape, val);
                    }
                }
                else
                {
                    DiagramNode.SetShapeText(balanceShape, String.Empty);
                }
            }
            catch (Exception ex)
            {
                // Traces the error and rethrows it. The finally block still restores the history
                // flag.
                FWTrace.TraceError("Beim Aktualisieren des Bilanzsymbols ist ein Fehler aufgetreten");
                FWTrace.TraceError(String.Format("   -> {0}", ex.ToString()));
                throw ex;
            }
            finally
            {
                m_DiagramDoc.History.InternalSuspend = oldHistoryIsSuspend;
            }
        }

        #endregion virtual methods


        #region BalanceShape - members

        private NShapeNode FindBalanceShape()
        {
            // Scans all document nodes in order and returns the first shape whose property text
            // starts with this prefix and UID. Returns null when none is found.
            string balancePropText = string.Format("{0}|{1}", BalanceShapePrefix, this.m_ShapeNode.UID);
            foreach (NNode node in m_DiagramDoc.Nodes)
            {
                if (node is NShapeNode && DiagramNode.GetShapePropertyText(node).StartsWith(balancePropText))
                {
                    return node as NShapeNode;
                }
            }
            return null;
        }

        private void InitBalanceShape()
        {
            // Reuses a balance shape loaded with the diagram, and creates one only if none exists.
            balanceShape = FindBalanceShape();
            if (balanceShape == null)
            {
                balanceShape = CreateBalanceShape();
            }

            MoveBalanceShape();
            this.RefreshBalanceValue();
            this.RefreshAnchors();
        }

        private NShapeNode CreateBalanceShape()
        {
            // Created with empty bounds. MoveBalanceShape gives it real bounds right afterwards in
            // InitBalanceShape.
            NShapeNode newShapeNode = m_DiagramDoc.Nodes.AddShape(ShapeStyle.Rectangle, RectangleF.Empty);
            DiagramNode.SetShapePropertyText(newShapeNode, String.Format("{0}|{1}", BalanceShapePrefix, this.m_ShapeNode.UID));
            newShapeNode.Selected = false;
            // Starts locked: not selectable, movable or connectable. SelectBalanceShape can lift
            // this temporarily.
            newShapeNode.Selectable = false;
            newShapeNode.XMoveable = false;
            newShapeNode.YMoveable = false;
            newShapeNode.Connectable = false;
            return newShapeNode;
        }

        private void RefreshBalanceShape()
        {
            bool oldHistoryIsSuspend = m_DiagramDoc.History.InternalSuspend;
            try
            {
                m_DiagramDoc.History.InternalSuspend = true;
                MoveBalanceShape();
            }
            catch (Exception ex)
            {
                FWTrace.TraceError("Beim Aktualisieren des Bilanzsymbols ist ein Fehler aufgetreten");
                FWTrace.TraceError(String.Format("   -> {0}", ex.ToString()));
                throw ex;
            }
            finally
            {
                m_DiagramDoc.History.InternalSuspend = oldHistoryIsSuspend;
            }
        }

        private void MoveBalanceShape()
        {
            float x, y, w, h;

            // Height is half the symbol height, capped at 10. Example: a 100x60 symbol at (0,0)
            // with anchors visible gives h = min(30,10) - 2.5 = 7.5, w = 100 - 5 = 95, x = 2.5, y
            // = 60 - 7.5 - 2.5 = 50.
            h = Math.Min(m_ShapeNode.Bounds.Height / 2, 10);
            if (m_bAnchorsVisible)
                h -= BalanceShapePadding;
            w = m_ShapeNode.Bounds.Width - (2 * BalanceShapePadding);

            x = m_ShapeNode.Bounds.X + BalanceShapePadding;
            y = m_ShapeNode.Bounds.Y + m_ShapeNode.Bounds.Height - h;
            if (m_bAnchorsVisible)
                y -= BalanceShapePadding;

            this.balanceShape.Bounds = new RectangleF(x, y, w, h);
            // Disables the hover highlight on the balance shape.
            this.balanceShape.InteractiveAppearance.HoverAppearanceChange = ObjectAppearanceChange.None;

        }

        #endregion BalanceShape - members

        #region BalanceShape - event handler

		void SelectBalanceShape(bool selected)
		{
			bool oldHistoryIsSuspend = m_DiagramDoc.History.InternalSuspend;
			try
			{
				m_DiagramDoc.History.InternalSuspend = true;

				// Only a balance shape that has links of its own is unlocked when the main shape
				// is selected and locked again when it is deselected. Otherwise it stays
				// unselectable.
				if (this.balanceShape.GetLinks().Count > 0)
				{
					this.balanceShape.Selectable = selected;
					this.balanceShape.Selected = selected;
					this.balanceShape.XMoveable = selected;
					this.balanceShape.YMoveable = selected;
				}
			}
			finally
			{
				m_DiagramDoc.History.InternalSuspend = oldHistoryIsSuspend;
			}
		}

        #endregion BalanceShape - event handler

        #region BalanceShape - methods

        /// <summary>
        /// Liefert True falls die absolute Balance oder False die Verlustbalance berechnet
        /// </summary>
        private bool CalcAbsoluteBalance()
        {
            PropertyRow row = GetProperty("BalanceValueType");
            // A missing or null property means loss balance. Only the value 1 selects the absolute
            // balance, and any other integer selects loss.
            if (row == null || row.IsPropValueNull())
                return false;

            return ((int)row.GetTypedValue()) == 1;
        }

        /// <summary>
        /// Liefert alle eingehenden Leitungen dieses Symbols und der Anchors
        /// </summary>
        private List<NLink> GetIncomingLinks()
        {
            // Collects the links entering the main shape and the links entering each anchor shape
            // held in m_Anchors.
            List<NLink> links = new List<NLink>();

            // symbol links
            foreach (NLink link in m_ShapeNode.GetIncomingLinks())
            {
                links.Add(link);
            }

            // anchor links
            foreach (Anchor anchor in m_Anchors.Values)
            {
                foreach (NLink link in anchor.ShapeNode.GetIncomingLinks())
                {
                    links.Add(link);
                }
            }

            return links;
        }

        /// <summary>
        /// Liefert alle ausgehenden Leitungen dieses Symbols und der Anchors
        /// </summary>
        private List<NLink> GetOutgoingLinks()
        {
            // The same as GetIncomingLinks, but for outgoing links.
            List<NLink> links = new List<NLink>();

            // symbol links
            foreach (NLink link in m_ShapeNode.GetOutgoingLinks())
            {
                links.Add(link);
            }

            // anchor links
            foreach (Anchor anchor in m_Anchors.Values)
            {
                foreach (NLink link in anchor.ShapeNode.GetOutgoingLinks())
                {
                    links.Add(link);
                }
            }

            return links;
        }

        private void ApplyProperties()
        {
            // Each stored row goes through OnPropertyChanged, so keys not handled here reach the
            // base class.
            foreach (PropertyRow row in GetProperties())
                OnPropertyChanged(row);
        }

        /// <summary>
        /// Aktualisiert den angezeigten Text auf Grundlage des Property BeschreibungText
        /// </summary>
        private void UpdateText(PropertyRow row)
        {
            string text;
            // A missing row or null value gives empty text, which is still passed through the
            // text-variable substitution.
            if ((row != null) && (!row.IsPropValueNull()))
                text = row.PropValue;
            else
                text = string.Empty;

            m_ShapeNode.Text = m_PlantDiagram.m_TextVars.Substitute(text);
        }

        #endregion BalanceShape - methods
    }
}
