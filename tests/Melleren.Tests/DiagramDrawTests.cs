using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melleren.Command;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.DataAccess;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Facade.Diagram;
using Melleren.Panels;
using Melleren.Properties;
using ZenlaRen.Diagram;
using Xunit;
using static Melleren.Tests.TestUtil;

namespace Melleren.Tests
{
	/// <summary>
	/// Drawing in the plant schema as a user does, with the mouse on the diagram panel, with the
	/// standard symbol library the program ships (bin/Symbols/Standard.xml), behind a logon on
	/// permission data the test builds, on a plant in a database file the test creates.
	/// </summary>
	public class DiagramDrawTests : IDisposable
	{
		private readonly string dir;
		private readonly MellerenApplication app;
		private readonly MainForm mainForm;
		private readonly PlantSchemaControl schema;
		private readonly PlantDiagram diagram;
		private readonly SymbolLibrary.Symbol tank;
		private readonly UiPlantDocument doc;

		public DiagramDrawTests()
		{
			dir = Path.Combine(Path.GetTempPath(), "melleren-draw-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			DataSourcePath path = new DataSourcePath(DataSourceType.SqlServerCe, "Data Source=" + Path.Combine(dir, "plants.sdf"));
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();
			Settings.Default.DefDataSourceType = DataSourceType.SqlServerCe;
			Settings.Default.ConnectionString = path.Connection;
			Settings.Default.IsAutoImportEnabled = false;
			Settings.Default.Diagram_Interactivity = DiagramInteractivity.Standard;
			// The program folder (the test runner starts elsewhere).
			string bin = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
			Settings.Default.SimpleFormConfig = File.ReadAllText(Path.Combine(bin, "SimpleView.cfg"));

			Permissions perms = BuildPermissions("editSchema");
			Assert.True(perms.Logon("meier", "geheim"));
			Permissions.Current = perms;

			Guid plant = Guid.NewGuid();
			PlantDocument p = new PlantDocument();
			p.SourcePath = path.Clone();
			p.SourcePath.PlantGuid = plant;
			p.Period.AddPeriodRow(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), null);
			PlantDocumentData.LayerRow layer = p.Layer.NewLayerRow();
			layer.LayerKey = "L1"; layer.Name = "Wasser"; layer.LayerColor = 255;
			p.Layer.AddLayerRow(layer);
			PlantDocumentData.PlantRow row = p.Plant.NewPlantRow();
			row.PlantGuid = plant; row.SelectedPeriod = p.Period[0].PeriodId; row.SelectedLayer = "L1";
			p.Plant.AddPlantRow(row);
			PlantDocumentData.ComponentRow component = p.Component.NewComponentRow();
			component.ComponentId = 0;
			p.Component.AddComponentRow(component);
			p.Save(false);

			// The application object as Main builds it; the symbol libraries as LoadSymbolLibs
			// loads them (%LIBPATH% = the program folder).
			app = (MellerenApplication)Activator.CreateInstance(typeof(MellerenApplication),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new string[0] }, null);
			SetField(null, "current", app);
			SetField(app, "panels", new PanelManager());
			SetField(app, "documents", new DocumentManager());
			SetField(app, "symbols", new SymbolLibManager());
			mainForm = new MainForm(false);
			typeof(ApplicationContext).GetProperty("MainForm").SetValue(app, mainForm);
			app.Symbols.LoadInstalledLibraries(bin, Settings.Default.InstalledSymbolLibs.Split(';'));
			tank = app.Symbols.Values.Single().Symbols[0];
			mainForm.Show();
			// The resource check's warning (no demo template with the standard reports) is closed.
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += delegate
				{
					foreach (MellerenMessageBox box in Application.OpenForms.OfType<MellerenMessageBox>().Where(f => f.Visible).ToList())
						box.Close();
				};
				timer.Start();
				doc = (UiPlantDocument)app.Documents.OpenDbDocument(DocumentType.UiPlant, plant);
			}
			doc.ShowPlantSchemaView(true);
			Application.DoEvents();
			schema = ((PlantShemaPage)app.Panels.ContentPanel.SelectedDocumentPage).PlantSchema;
			diagram = schema.Diagram;
		}

		public void Dispose()
		{
			Application.Idle -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), mainForm, "Application_Idle");
			Settings.Default.PropertyChanged -= (System.ComponentModel.PropertyChangedEventHandler)Delegate.CreateDelegate(typeof(System.ComponentModel.PropertyChangedEventHandler), mainForm, "SettingPropertyChanged");
			mainForm.Dispose();
			SetField(null, "current", null);
			Permissions.Current = null;
			try { Directory.Delete(dir, true); } catch (IOException) { }
		}


		/// <summary>
		/// The left mouse button pressed at one model point of the diagram, moved and let go at
		/// another, as the diagram panel gets it.
		/// </summary>
		private void Drag(PointF from, PointF to)
		{
			Point a = Point.Round(schema.Document.Mapper.Model2View(from)), b = Point.Round(schema.Document.Mapper.Model2View(to));
			foreach (object[] e in new[] { new object[] { "OnMouseDown", a, 1 }, new object[] { "OnMouseMove", b, 0 }, new object[] { "OnMouseUp", b, 1 } })
				typeof(Control).GetMethod((string)e[0], BindingFlags.Instance | BindingFlags.NonPublic).Invoke(schema.DiagramPanel,
					new object[] { new MouseEventArgs(MouseButtons.Left, (int)e[2], ((Point)e[1]).X, ((Point)e[1]).Y, 0) });
			Application.DoEvents();
		}

		private static PointF Center(RectangleF r)
		{
			return new PointF(r.X + r.Width / 2, r.Y + r.Height / 2);
		}

		[Fact]
		public void LinkStyleGoesToTheLinkClicked()
		{
			NShapeNode b = diagram.Symbols.AddPlantSymbol(tank, new PointF(10, 10));
			NShapeNode b2 = diagram.Symbols.AddPlantSymbol(tank, new PointF(100, 10));
			NLineLink link = (NLineLink)diagram.DiagramDocument.Links.AddLine(b, b2);
			diagram.DiagramDocument.Selection.DeselectAll(VisualObjectMask.All);

			// A click on the link a quarter of the way along it.
			PointF on = new PointF(link.Bounds.X + link.Bounds.Width / 4, link.Bounds.Y + link.Bounds.Height / 2);
			Drag(on, on);
			Assert.True(link.Selected);
			Assert.True(CmdBase.CanExecuteFromKey("ApplyFlowStyle", LineLinkStyle.VH));
			CmdBase.ExecuteFromKey("ApplyFlowStyle", LineLinkStyle.VH);
			Assert.Equal(LineLinkStyle.VH, link.Style);
		}

		[Fact]
		public void FlowToolDrawsAFlowBetweenTwoSymbols()
		{
			NShapeNode b = diagram.Symbols.AddPlantSymbol(tank, new PointF(10, 10));
			NShapeNode b2 = diagram.Symbols.AddPlantSymbol(tank, new PointF(100, 10));

			CmdBase.ExecuteFromKey("DiagramFlow", null);
			Drag(Center(b.Bounds), Center(b2.Bounds));
			CmdBase.ExecuteFromKey("DiagramPointer", null);

			// The drawn link became a flow of the plant with the standard library's flow link,
			// from the one symbol to the other.
			NLink drawn = diagram.DiagramDocument.GetObjects(VisualObjectMask.Link).Cast<NLink>().Single();
			Assert.Equal("Melleren.Facade.Diagram.FlowLink", diagram.Links[drawn.UID].GetType().FullName);
			Assert.Same(diagram.Symbols.FindByGuid(b.UID), diagram.Symbols.FindByGuid(drawn.GetFromNode().UID));
			Assert.Same(diagram.Symbols.FindByGuid(b2.UID), diagram.Symbols.FindByGuid(drawn.GetToNode().UID));
			// Its arrow is the 2 x 2 mm the flow has after reopening (not ZenlaRen's 2 x 2 inches).
			Assert.Equal(new SizeF(2, 2), drawn.GetToConnector().Size);
		}

		[Fact]
		public void ASymbolDraggedDownMovesAsFarAsDragged()
		{
			NShapeNode b = diagram.Symbols.AddPlantSymbol(tank, new PointF(10, 10));
			diagram.Symbols.AddPlantSymbol(tank, new PointF(100, 10));
			diagram.DiagramDocument.Selection.DeselectAll(VisualObjectMask.All);

			// Along the row of symbols, then below it (on the grid of 10 mm).
			Drag(new PointF(20, 14), new PointF(60, 14));
			Drag(new PointF(60, 14), new PointF(60, 54));
			Assert.Equal(new Point(50, 50), Point.Round(b.Bounds.Location));
		}

		[Fact]
		public void TheBalancePageDrawsItsTextsInTheirOwnSizeAt100Percent()
		{
			doc.ShowBalanceView(true);
			PlantSchemaControl balance = ((PlantShemaPage)app.Panels.ContentPanel.SelectedDocumentPage).PlantSchema;
			NShapeNode b = balance.Diagram.Symbols.AddPlantSymbol(tank, new PointF(10, 10));
			Assert.Equal(100f, balance.Document.View.Zoom);
			Assert.Equal(1f, b.Device.Scale2DObjects);
		}
	}
}
