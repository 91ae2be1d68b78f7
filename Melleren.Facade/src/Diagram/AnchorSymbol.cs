using System;
using System.Collections.Generic;
using System.Drawing;
using Obrotro.Math;
using Melleren.Common.Data;
using Melleren.Common;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;

namespace Melleren.Facade.Diagram
{
	/// <summary>
	/// A symbol with anchors: small connectable shapes on its edges to which flows attach, one
	/// in the middle of each side. An anchor keeps its side (alignment) and its place along that
	/// side as a fraction of the side's length (XOffset on top/bottom, YOffset on left/right), so
	/// it follows the symbol when it is moved or resized. Anchors are stored as shapes of the
	/// diagram; their property text ("A|symbol UID|index|x|y|alignment") finds them again on load.
	/// </summary>
	public abstract class AnchorSymbol : PlantSymbolBase
	{
		#region Members
		/// <summary>Side length of an anchor shape, in the diagram's millimeters.</summary>
		protected const Single AnchorSize = 4f;

		/// <summary>The anchors of this symbol by the UID of their shape.</summary>
		internal AnchorDictionary m_Anchors = new AnchorDictionary();
		protected bool m_bAnchorsVisible = false;
		#endregion

		#region Properties
		/// <summary>
		/// Shows or hides the anchors (their border); the sub shapes are laid out again, since
		/// other sub shapes leave room for visible anchors.
		/// </summary>
		public bool AnchorsVisible
		{
			get { return m_bAnchorsVisible; }
			set
			{
				m_bAnchorsVisible = value;
				foreach (Anchor anchor in m_Anchors.Values)
				{
					anchor.Visible = value;
				}
				OnSizeChanged();
			}
		}
		#endregion

		#region object overrides
		protected override void Init()
		{
			base.Init();

			m_bAnchorsVisible = m_PlantDiagram.AnchorsVisible;
			InitAnchors();
		}

		/// <summary>
		/// The anchors are sub shapes: they are removed, locked and found with the symbol.
		/// </summary>
		internal override List<NShapeNode> GetSubShapes()
		{
			List<NShapeNode> subShapes = base.GetSubShapes();
			foreach (Anchor anchor in m_Anchors.Values)
			{
				subShapes.Add(anchor.ShapeNode);
			}
			return subShapes;
		}

		internal override void Refresh()
		{
			base.Refresh();
			RefreshAnchors();
		}

		protected override void OnSizeChanged()
		{
			base.OnSizeChanged();
			RefreshAnchors();
		}

		internal override void SubscribeEvents()
		{
			base.SubscribeEvents();
			m_DiagramDoc.EndTranslateNode += new NodeChangeEventHandler(nDoc_EndTranslateAnchor);
		}

		internal override void UnSubscribeEvents()
		{
			m_DiagramDoc.EndTranslateNode -= new NodeChangeEventHandler(nDoc_EndTranslateAnchor);
			base.UnSubscribeEvents();
		}

		/// <summary>
		/// An anchor can be moved along its side on its own.
		/// </summary>
		internal override bool IsMovableSubShape(NNode node)
		{
			return node != null && m_Anchors.ContainsKey(node.UID);
		}

		internal override void DeselectMovableSubShapes()
		{
			foreach (Anchor anchor in m_Anchors.Values)
			{
				if (anchor.ShapeNode.Selected)
					anchor.ShapeNode.Selected = false;
			}
		}
		#endregion

		#region Anchors
		/// <summary>
		/// Returns the anchor whose shape has the given UID, or null.
		/// </summary>
		internal Anchor FindAnchor(Guid shapeGuid)
		{
			Anchor anchor;
			if (m_Anchors.TryGetValue(shapeGuid, out anchor))
				return anchor;
			return null;
		}

		/// <summary>
		/// Takes the anchors of a loaded diagram again; a new symbol gets one anchor in the middle
		/// of each side.
		/// </summary>
		private void InitAnchors()
		{
			m_Anchors.Clear();

			string prefix = string.Format("{0}|{1}", Anchor.TextPrefix, m_ShapeNode.UID);
			int index = 0;
			foreach (NNode node in m_DiagramDoc.Nodes)
			{
				if (!(node is NShapeNode))
					continue;
				string propText = DiagramNode.GetShapePropertyText(node);
				if (propText.StartsWith(prefix) && Anchor.IsAnchorShapePropertyText(propText))
				{
					Anchor anchor = new Anchor(m_DiagramDoc, (NShapeNode)node, propText, index++, m_bAnchorsVisible);
					m_Anchors.Add(anchor.ShapeGuid, anchor);
				}
			}

			if (m_Anchors.Count == 0)
			{
				AddAnchor(AnchorAlignment.Top, 0.5f, 0f, 0);
				AddAnchor(AnchorAlignment.Right, 1f, 0.5f, 1);
				AddAnchor(AnchorAlignment.Bottom, 0.5f, 1f, 2);
				AddAnchor(AnchorAlignment.Left, 0f, 0.5f, 3);
			}

			RefreshAnchors();
		}

		private void AddAnchor(AnchorAlignment alignment, Single xOffset, Single yOffset, Int32 index)
		{
			Anchor anchor = new Anchor(m_DiagramDoc, m_ShapeNode.UID, GetAnchorBounds(alignment, xOffset, yOffset),
				alignment, xOffset, yOffset, index, m_bAnchorsVisible);
			m_Anchors.Add(anchor.ShapeGuid, anchor);
		}

		/// <summary>
		/// Places every anchor on its side of the symbol at its offset.
		/// </summary>
		protected void RefreshAnchors()
		{
			bool oldHistoryIsSuspend = m_DiagramDoc.History.InternalSuspend;
			try
			{
				m_DiagramDoc.History.InternalSuspend = true;

				foreach (Anchor anchor in m_Anchors.Values)
				{
					RectangleF bounds = GetAnchorBounds(anchor.Alignment, anchor.XOffset, anchor.YOffset);
					if (anchor.ShapeNode.Bounds != bounds)
						anchor.ShapeNode.Bounds = bounds;
				}
			}
			finally
			{
				m_DiagramDoc.History.InternalSuspend = oldHistoryIsSuspend;
			}
		}

		/// <summary>
		/// The bounds of an anchor centred on its point: the offsets are fractions of the symbol's
		/// width and height; an aligned anchor sits on its side whatever the offset across it.
		/// </summary>
		private RectangleF GetAnchorBounds(AnchorAlignment alignment, Single xOffset, Single yOffset)
		{
			RectangleF rc = m_ShapeNode.Bounds;
			float x = rc.X + rc.Width * xOffset;
			float y = rc.Y + rc.Height * yOffset;

			switch (alignment)
			{
				case AnchorAlignment.Top:
					y = rc.Top;
					break;
				case AnchorAlignment.Bottom:
					y = rc.Bottom;
					break;
				case AnchorAlignment.Left:
					x = rc.Left;
					break;
				case AnchorAlignment.Right:
					x = rc.Right;
					break;
			}

			return new RectangleF(x - AnchorSize / 2, y - AnchorSize / 2, AnchorSize, AnchorSize);
		}

		/// <summary>
		/// An anchor moved along its side keeps its new place: the offset is taken from its
		/// centre, limited to the side, and stored in its property text.
		/// </summary>
		private void nDoc_EndTranslateAnchor(NDocument document, NNodeChangeEventArgs args)
		{
			Anchor anchor = FindAnchor(args.Node.UID);
			if (anchor == null)
				return;

			RectangleF rc = m_ShapeNode.Bounds;
			RectangleF anchorBounds = anchor.ShapeNode.Bounds;
			float cx = anchorBounds.X + anchorBounds.Width / 2;
			float cy = anchorBounds.Y + anchorBounds.Height / 2;

			if (rc.Width > 0)
				anchor.XOffset = Math.Min(1f, Math.Max(0f, (cx - rc.X) / rc.Width));
			if (rc.Height > 0)
				anchor.YOffset = Math.Min(1f, Math.Max(0f, (cy - rc.Y) / rc.Height));

			bool oldHistoryIsSuspend = m_DiagramDoc.History.InternalSuspend;
			try
			{
				m_DiagramDoc.History.InternalSuspend = true;
				anchor.UpdateTextBox();
			}
			finally
			{
				m_DiagramDoc.History.InternalSuspend = oldHistoryIsSuspend;
			}
			RefreshAnchors();
		}
		#endregion
	}
}
