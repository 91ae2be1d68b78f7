using System.Drawing;
using System.Windows.Forms;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.UIControls.PanelBar;
using Xunit;

namespace ZenlaRen.Tests {
	/// <summary>The diagram control with the library's panel bar on a form (as the example shows it), painted on screen and into bitmaps.</summary>
	public class ControlPaintTests {
		// pixels of the given colour (or, with none, of another colour than the top left one) in the control drawn into a bitmap
		static int Pixels(Control control, Color? color) {
			using (Bitmap bitmap = new Bitmap(control.Width, control.Height)) {
				control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
				int argb = (color ?? bitmap.GetPixel(0, 0)).ToArgb(), count = 0;
				for (int y = 0; y < bitmap.Height; y++)
					for (int x = 0; x < bitmap.Width; x++)
						if ((bitmap.GetPixel(x, y).ToArgb() == argb) == color.HasValue)
							count++;
				return count;
			}
		}

		[Fact]
		public void ControlAndPanelBarPaintAgainAndIntoABitmap() {
			using (Form form = new Form())
			using (ZenlaRenControl control = new ZenlaRenControl())
			using (ZenlaRenPanelBar panelBar = new ZenlaRenPanelBar()) {
				form.Size = new Size(800, 600);
				control.Dock = DockStyle.Fill;
				panelBar.Dock = DockStyle.Left;
				form.Controls.Add(control);
				form.Controls.Add(panelBar);
				panelBar.DiagramControl = control;
				form.Show();
				Application.DoEvents();
				int empty = Pixels(control.DiagramPanel, Color.Black);

				control.Document.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(20, 20, 40, 20));
				control.Refresh();
				Application.DoEvents();
				Assert.True(Pixels(control.DiagramPanel, Color.Black) > empty + 100);
				// the shapes band paints again, on another Graphics than on screen
				int bands = 0;
				void DrawBands(Control parent) {
					foreach (Control child in parent.Controls) {
						if (child is NBandItemSelector && child.Width > 0 && child.Height > 0) {
							Assert.True(Pixels(child, null) > 0);
							bands++;
						}
						DrawBands(child);
					}
				}
				DrawBands(panelBar);
				Assert.Equal(2, bands);
				form.Controls.Remove(control);
				form.Controls.Remove(panelBar);
			}
		}
	}
}
