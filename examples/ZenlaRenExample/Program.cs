using System;
using System.Drawing;
using System.Windows.Forms;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.WinForm;

namespace ZenlaRenExample
{
	/// <summary>
	/// A diagram control with the library's main menu, toolbar and panel bar, showing a small
	/// document; the library's own screens (wizard, layouts, image export, print preview,
	/// options, property pages) are reached through its menu.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();

			Form form = new Form();
			form.Text = "ZenlaRen";
			form.Size = new Size(1000, 700);

			ZenlaRenControl control = new ZenlaRenControl();
			control.Dock = DockStyle.Fill;
			ZenlaRenPanelBar panelBar = new ZenlaRenPanelBar();
			panelBar.Dock = DockStyle.Left;
			ZenlaRenToolBar toolBar = new ZenlaRenToolBar();
			toolBar.Dock = DockStyle.Top;

			form.Controls.Add(control);
			form.Controls.Add(panelBar);
			form.Controls.Add(toolBar);

			panelBar.DiagramControl = control;
			toolBar.DiagramControl = control;
			ZenlaRenMainMenu menu = new ZenlaRenMainMenu();
			menu.DiagramControl = control;
			form.Menu = menu;

			NWinFormDocument doc = control.Document;
			NShapeNode pump = doc.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(20, 20, 40, 20));
			NShapeNode tank = doc.Nodes.AddShape(ShapeStyle.Ellipse, new RectangleF(120, 80, 40, 30));
			doc.Links.AddLine(LineLinkStyle.HorizontalVertical, pump, tank);

			Application.Run(form);
		}
	}
}
