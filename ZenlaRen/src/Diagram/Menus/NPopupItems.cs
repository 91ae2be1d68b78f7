using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ZenlaRen.UIControls.CommandBars;
using ZenlaRen.Utility;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;
using ZenlaRen.Graphics2D.Shapes;
using ZenlaRen.Diagram.Links;

namespace ZenlaRen.Diagram.Commands
{
	/// <summary>
	/// Item of the Create Shapes drop-down: shows a preview of its shape style. The style is the
	/// Param that the command receives when the item is clicked. The preview is drawn with the
	/// device kept in the popup's Tag (NInteractivityCommand.GetShapesMenu).
	/// </summary>
	internal class NShapePopupItem : NPopupItem
	{
		internal NShapePopupItem(ShapeStyle style)
		{
			Param = style;
			Description = "Shape Style: " + NSystem.InsertSpacesBeforeUppers(style.ToString());
		}

		protected override void MeasureItem(Graphics g)
		{
			// a square twice the check-mark width, as the shape menu items
			int size = 2 * SystemInformation.MenuCheckSize.Width + 4;
			m_Bounds.Size = new Size(size, size);
		}

		protected override void DrawItem(Graphics g)
		{
			NPopupItemPainter.DrawBackground(this, g, m_Bounds);

			ZenlaRenGraphicsDeviceGDI device = Parent.Tag as ZenlaRenGraphicsDeviceGDI;
			if (device == null)
				return;

			NRotatableShape shape = device.GetShapeFromStyle((ShapeStyle)Param);
			Rectangle r = m_Bounds;
			r.Inflate(-4, -4);
			r.Width -= 1;
			r.Height -= 1;

			NPathArray paths = new NPathArray();
			shape.GeneratePaths(paths, r);

			g.SmoothingMode = SmoothingMode.AntiAlias;
			for (int i = 0; i < paths.Count; i++)
				g.DrawPath(SystemPens.MenuText, (GraphicsPath)paths[i]);
			g.SmoothingMode = SmoothingMode.Default;
			paths.Dispose();
		}
	}

	/// <summary>
	/// Item of the Create Links drop-down: shows a sample route of its link style, which is the
	/// Param the command receives.
	/// </summary>
	internal class NLinkPopupItem : NPopupItem
	{
		internal NLinkPopupItem(LineLinkStyle style)
		{
			Param = style;
			Description = "Link Style: " + NSystem.InsertSpacesBeforeUppers(style.ToString());
		}

		protected override void MeasureItem(Graphics g)
		{
			// the size of the link menu items: 60 wide, 29 high
			m_Bounds.Size = new Size(60, 2 * 10 + 9);
		}

		protected override void DrawItem(Graphics g)
		{
			NPopupItemPainter.DrawBackground(this, g, m_Bounds);

			Rectangle r = m_Bounds;
			r.Inflate(-4, -4);
			NLinkBase.PreviewPaint(g, r, (LineLinkStyle)Param, null);
		}
	}

	/// <summary>
	/// Background of the preview items: the hot item is tinted with a highlight border, a checked
	/// item gets the highlight border only.
	/// </summary>
	internal class NPopupItemPainter
	{
		internal static void DrawBackground(NPopupItem item, Graphics g, Rectangle bounds)
		{
			Rectangle border = bounds;
			border.Width--;
			border.Height--;

			using (SolidBrush br = new SolidBrush(item.Parent.BackColor))
				g.FillRectangle(br, bounds);

			if (item == item.Parent.SelectedItem)
			{
				Color selectedColor = ZenlaRen.UIControls.NDrawHelper.CalculateColor(SystemColors.Highlight, SystemColors.ControlLightLight, 70);
				using (SolidBrush br = new SolidBrush(selectedColor))
					g.FillRectangle(br, bounds);
				g.DrawRectangle(SystemPens.Highlight, border);
			}
			else if (item.Checked)
			{
				g.DrawRectangle(SystemPens.Highlight, border);
			}
		}
	}
}
