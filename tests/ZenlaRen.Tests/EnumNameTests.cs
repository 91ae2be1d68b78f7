using System.Linq;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.Format;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.Utility;
using ZenlaRen.UIControls.CommandBars;
using ZenlaRen.UIControls.StatusBars;
using Xunit;

namespace ZenlaRen.Tests {
	/// <summary>Enums with alias names: what the control shows and runs under a value's name.</summary>
	public class EnumNameTests {
		[Fact]
		public void StatusBarMenusAndOptionsNameEachValueByItsOwnName() {
			using (ZenlaRenControl control = new ZenlaRenControl("8E2A3F07-DF23-494f-B19D-BCDF6C723003")) {
				// a zoom changes the transformation: the status bar shows the document's unit
				Assert.Equal(MeasurementUnit.Millimeters, control.Document.MeasurementUnit);
				Assert.True(control.CommandManager.GetCommandByID(CommandID.ZoomPlus).Execute(null));
				NStatusBar bar = control.Controls.OfType<NStatusBar>().Single();
				Assert.Equal("Millimeters", bar.Panels[1].Text);

				// the force-directed layout drop-down: each entry's parameter is the layout it names
				NPopupWindow menu = control.CommandManager.GetCommandByID(CommandID.ID_DIRECT_LAYOUT).GetDropMenu();
				Assert.Equal(new object[] { ForceDirectedLayoutRealization.GEM, ForceDirectedLayoutRealization.Logarithmic,
						ForceDirectedLayoutRealization.KamadaKawai, ForceDirectedLayoutRealization.FR },
					menu.MenuItems.Cast<NPopupItem>().Select(i => i.Param).ToArray());
				Assert.Equal(new[] { "Graph Embedder", "Logarithmic", "KamadaKawai", "FruchtermanReingold" },
					menu.MenuItems.Cast<NPopupItem>().Select(i => i.Text).ToArray());

				// the link drop-down and the options dialog name each value by its own name, not an alias
				NPopupWindow links = control.CommandManager.GetCommandByID(CommandID.ID_CREATE_LINK).GetDropMenu();
				Assert.Equal(new[] { "Line", "Bezier", "Spline", "Polyline", "V H", "H V", "V H V", "H V H", "V H V H", "H V H V" },
					links.MenuItems.Cast<NPopupItem>().Take(10).Select(i => i.Description.Substring("Link Style: ".Length)).ToArray());
				System.Windows.Forms.ComboBox combo = new System.Windows.Forms.ComboBox();
				NSystem.FillComboFromEnum(combo, null, typeof(InteractivityOperation), true);
				Assert.Equal(new[] { "None", "Selector", "Pointer", "Create Shapes", "Create Links", "Create Flow Diagram", "Create Flow" },
					combo.Items.Cast<string>().ToArray());
			}
		}
	}
}
