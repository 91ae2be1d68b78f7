using System;
using System.Drawing;
using System.Windows.Forms;

using ZenlaRen.UIControls.PanelBar;
using ZenlaRen.Utility;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;
using ZenlaRen.Graphics2D.Shapes;
using ZenlaRen.Standard;
using ZenlaRen.Diagram.Links;

namespace ZenlaRen.Diagram.WinForm
{
	/// <summary>
	/// Panel bar band listing every shape style. Picking an item sets the style of the next
	/// inserted shape (ZenlaRenPanelBar.ShapeSelector_SelectedItemChanged).
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	internal class NShapesBand : NBand
	{
		internal NBandItemSelector m_ImageSelector;

		public NShapesBand()
		{
			this.Caption = "Shapes";
			m_ImageSelector = new NBandItemSelector(new Size(40, 40), new Size(4, 4), ZenlaRen.UIControls.PanelBar.LayoutStrategy.HorizontalOverflow);
			foreach (ShapeStyle style in Enum.GetValues(typeof(ShapeStyle)))
				m_ImageSelector.Panels.Add(new NShapeItem(m_ImageSelector, style));
			this.Controls.Add(m_ImageSelector);
		}
	}

	/// <summary>
	/// Panel bar band listing every link style once (the style names that stand for the same
	/// route share one item). Picking an item sets the style of the next inserted link.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	internal class NLinksBand : NBand
	{
		internal NBandItemSelector m_ImageSelector;

		public NLinksBand()
		{
			this.Caption = "Links";
			m_ImageSelector = new NBandItemSelector(new Size(40, 40), new Size(4, 4), ZenlaRen.UIControls.PanelBar.LayoutStrategy.HorizontalOverflow);
			int nLast = -1;
			foreach (LineLinkStyle style in Enum.GetValues(typeof(LineLinkStyle)))
			{
				if ((int)style == nLast)
					continue;
				nLast = (int)style;
				m_ImageSelector.Panels.Add(new NLinkItem(m_ImageSelector, style));
			}
			this.Controls.Add(m_ImageSelector);
		}
	}

	/// <summary>
	/// Shape item of the shapes band: draws its shape with the fill, line and shadow of the
	/// panel bar that matches the item state (normal, hover, selected).
	/// </summary>
	internal class NShapeItem : NBandItem
	{
		internal ShapeStyle m_Style;

		internal NShapeItem(NBandItemSelector selector, ShapeStyle style) : base(selector, 3)
		{
			m_Style = style;
			Text = NSystem.InsertSpacesBeforeUppers(style.ToString());
		}

		public override void OnPanelPaintContents(Graphics g)
		{
			ZenlaRenPanelBar bar = NBandItemPainter.GetPanelBar(m_imageSelector);
			if (bar == null)
				return;

			Rectangle rect = GetPaintRectangle();
			rect.Inflate(-3, -3);
			// leave room for the shadow
			rect.Width -= 3;
			rect.Height -= 3;

			ZenlaRenGraphicsDeviceGDI device = bar.m_Device;
			device.SetGraphics(g);

			NRotatableShape shape = device.GetShapeFromStyle(m_Style);
			shape.m_Rect = rect;
			shape.m_Orientation = ShapeOrientation.Deg0;

			NPathArray paths = new NPathArray();
			shape.GetTransformedPaths(paths);

			device.ActivateShadow(bar.m_Shadow);
			shape.RenderShadow(paths);
			// the shadow projection holds a saved state of this Graphics: end it here (as the
			// document's paint does), or the next item's paint restores it on another Graphics
			device.ActivateShadow((NShadowBase)null);

			device.ActivateFillEffect(NBandItemPainter.GetFillEffect(bar, m_nItemState));
			device.ActivateLineProperties(NBandItemPainter.GetLineProperties(bar, m_nItemState), 1);
			shape.Render(paths);

			paths.Dispose();
		}
	}

	/// <summary>
	/// Link item of the links band: draws a sample route of its style with the line properties
	/// of the panel bar that match the item state.
	/// </summary>
	internal class NLinkItem : NBandItem
	{
		internal LineLinkStyle m_Style;

		internal NLinkItem(NBandItemSelector selector, LineLinkStyle style) : base(selector, 3)
		{
			m_Style = style;
			Text = NSystem.InsertSpacesBeforeUppers(style.ToString());
		}

		public LineLinkStyle Style
		{
			get { return m_Style; }
		}

		public override void OnPanelPaintContents(Graphics g)
		{
			ZenlaRenPanelBar bar = NBandItemPainter.GetPanelBar(m_imageSelector);
			if (bar == null)
				return;

			Rectangle rect = GetPaintRectangle();
			rect.Inflate(-4, -4);

			ZenlaRenGraphicsDeviceGDI device = bar.m_Device;
			device.SetGraphics(g);
			device.ActivateLineProperties(NBandItemPainter.GetLineProperties(bar, m_nItemState), 1);
			NLinkBase.PreviewPaint(g, rect, m_Style, device);
		}
	}

	/// <summary>
	/// Picks the panel bar styles for an item state; hover wins over selection, as in the diagram.
	/// </summary>
	internal class NBandItemPainter
	{
		internal static ZenlaRenPanelBar GetPanelBar(NBandItemSelector selector)
		{
			// selector -> band container panel -> band -> panel bar
			Control c = selector;
			while (c != null && !(c is ZenlaRenPanelBar))
				c = c.Parent;
			return c as ZenlaRenPanelBar;
		}

		internal static NFillEffect GetFillEffect(ZenlaRenPanelBar bar, ItemState state)
		{
			switch (state)
			{
				case ItemState.Track:
				case ItemState.TrackSelected:
					return bar.m_HoverFillEffect;
				case ItemState.Selected:
					return bar.m_SelectFillEffect;
			}
			return bar.m_FillEffect;
		}

		internal static NLineProperties GetLineProperties(ZenlaRenPanelBar bar, ItemState state)
		{
			switch (state)
			{
				case ItemState.Track:
				case ItemState.TrackSelected:
					return bar.m_HoverLineProperties;
				case ItemState.Selected:
					return bar.m_SelectLineProperties;
			}
			return bar.m_LineProperties;
		}
	}

	/// <summary>Designer of ZenlaRenToolBar.</summary>
	internal class ZenlaRenToolBarDesigner : System.Windows.Forms.Design.ControlDesigner
	{
	}

	/// <summary>Designer of ZenlaRenPanelBar.</summary>
	internal class ZenlaRenPanelBarDesigner : System.Windows.Forms.Design.ControlDesigner
	{
	}
}
