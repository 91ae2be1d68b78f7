using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.DataAccess;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Facade.Diagram;
using Melleren.Framework;
using Melleren.Panels;
using Melleren.Properties;
using ZenlaRen.Diagram;
using Xunit;
using static Melleren.Tests.TestUtil;

namespace Melleren.Tests
{
	/// <summary>
	/// The panels beside the plant schema: the property panel's page of the selected symbol (its
	/// properties and figures edited in the grids and their editors) and the symbol panel with the
	/// standard library the program ships (bin/Symbols/Standard.xml), behind a logon on permission
	/// data the test builds, on a plant in a database file the test creates.
	/// </summary>
	public class PanelTests : IDisposable
	{
		private readonly string dir;
		private readonly MellerenApplication app;
		private readonly MainForm mainForm;
		private UiPlantDocument doc;
		private readonly PlantSchemaControl schema;

		/// <summary>A pump with a property of each kind the property grid has an editor for.</summary>
		private static readonly SymbolLibrary.Symbol Pump = new SymbolLibrary.Symbol
		{
			BaseType = typeof(EnergySymbol).FullName, KeyPrefix = "P", Name = "Pumpe", DefaultSize = new SizeF(20, 20),
			Properties = new[]
			{
				new SymbolLibrary.Property { PropertyKey = "Name", Name = "Bezeichnung", PropValue = "Pumpe", PropType = "System.String" },
				new SymbolLibrary.Property { PropertyKey = "Power", Name = "Leistung", PropValue = "1.5", PropType = "System.Double", PropUnit = "kW" },
				new SymbolLibrary.Property { PropertyKey = "Count", Name = "Anzahl", PropValue = "1", PropType = "System.Int32", PropMinValue = "0", PropMaxValue = "10" },
				new SymbolLibrary.Property { PropertyKey = "Kind", Name = "Bauart", PropValue = "0", PropType = "System.Int32", IsSelection = true, SelectionList = "Kreisel|Kolben|Schnecke" },
				new SymbolLibrary.Property { PropertyKey = "Color", Name = "Farbe", PropType = "System.Drawing.Color" },
			},
		};

		public PanelTests()
		{
			dir = Path.Combine(Path.GetTempPath(), "melleren-panel-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			DataSourcePath path = new DataSourcePath(DataSourceType.SqlServerCe, "Data Source=" + Path.Combine(dir, "plants.sdf"));
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();
			Settings.Default.DefDataSourceType = DataSourceType.SqlServerCe;
			Settings.Default.ConnectionString = path.Connection;
			Settings.Default.IsAutoImportEnabled = false;
			Settings.Default.Diagram_Interactivity = DiagramInteractivity.Standard;
			string bin = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
			Settings.Default.SimpleFormConfig = File.ReadAllText(Path.Combine(bin, "SimpleView.cfg"));

			Permissions perms = BuildPermissions("editSchema", "editFigures");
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
			mainForm.Show();
			// The resource check's warning (no demo template with the standard reports) is closed.
			Drive(() => doc = (UiPlantDocument)app.Documents.OpenDbDocument(DocumentType.UiPlant, plant));
			doc.ShowPlantSchemaView(true);
			Application.DoEvents();
			schema = ((PlantShemaPage)app.Panels.ContentPanel.SelectedDocumentPage).PlantSchema;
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
		/// Runs the action while a modal window is acted on by the given handler (else closed);
		/// returns the names of the windows shown.
		/// </summary>
		private static List<string> Drive(Action run, Action<Form> act = null)
		{
			List<string> shown = new List<string>();
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
					{
						shown.Add(f is MellerenMessageBox ? ((MellerenMessageBox)f).Message : f.GetType().Name);
						if (act != null && !(f is MellerenMessageBox)) act(f);
						else f.Close();
					}
				};
				timer.Start();
				run();
				for (int i = 0; i < 5; i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(20);
				}
			}
			return shown;
		}

		/// <summary>Adds the symbol to the schema and selects it; the property panel's page shows it.</summary>
		private PlantSymbolPage Select(SymbolLibrary.Symbol symbol)
		{
			NShapeNode node = schema.Diagram.Symbols.AddPlantSymbol(symbol, new PointF(40, 40));
			schema.Document.Selection.Select(node, false);
			Application.DoEvents();
			PlantSymbolPage page = app.Panels.PropertyPanel.Controls.OfType<PlantSymbolPage>().Single();
			Assert.True(page.Visible);
			return page;
		}


		/// <summary>Opens the cell's editor as a click on the value does.</summary>
		private static Control BeginEdit(GridEX grid, string name, string column)
		{
			DataGridView view = View(grid);
			int index = Enumerable.Range(0, view.RowCount).First(i => (string)grid.GetRow(i).Cells["Name"].Value == name);
			view.Focus();
			view.CurrentCell = view.Rows[index].Cells[column];
			view.BeginEdit(true);
			return Field<Control>(grid, "customEditor");
		}

		/// <summary>A click of the left mouse button into the cell, at its right edge (where a column's button sits).</summary>
		private static void ClickCell(GridEX grid, int row, string column)
		{
			DataGridView view = View(grid);
			DataGridViewCell cell = view.Rows[row].Cells[column];
			view.CurrentCell = cell;
			int x = view.GetCellDisplayRectangle(cell.ColumnIndex, row, false).Width - 5;
			Call(view, "OnCellMouseClick", new DataGridViewCellMouseEventArgs(cell.ColumnIndex, row, x, 5, new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0)));
		}

		private PlantDocumentData.PropertyRow Property(int componentId, string key)
		{
			return doc.Property.GetByComponentKey(componentId, key);
		}

		[Fact]
		public void ASymbolOfTheStandardLibraryDraggedFromTheSymbolPanelIntoTheSchemaIsAdded()
		{
			// The panel shows the shipped library's tank while the schema page is open.
			SymbolPanel panel = Field<Control>(mainForm, "symbolPanelContainer").Controls.OfType<SymbolPanel>().Single();
			PictureBox pict = panel.Controls.OfType<PictureBox>().Single();
			SymbolLibrary.Symbol tank = app.Symbols.Values.Single().Symbols.Single();
			Assert.True(panel.Visible);
			Assert.Equal("Becken", pict.Name);
			Assert.Equal(tank, pict.Tag);

			// Pressed on the tank; the drag's data as DoDragDrop wraps the box's symbol (Mono's
			// drag loop waits for the X pointer, which a test cannot move), entered, moved over and
			// dropped at a point of the schema.
			Call(pict, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
			DataObject data = new DataObject(Field<PictureBox>(panel, "dragSymbol").Tag);
			Point at = schema.DiagramPanel.PointToScreen(new Point(120, 90));
			foreach (string e in new[] { "OnDragEnter", "OnDragOver", "OnDragDrop" })
				Call(schema.DiagramPanel, e, new DragEventArgs(data, 1, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.None));
			Application.DoEvents();

			// The tank is added where it was dropped (its middle under the pointer) and selected.
			PlantSymbolBase added = schema.Diagram.Symbols.Values.OfType<Tank>().Single();
			Assert.Same(added, schema.GetSelected());
			RectangleF bounds = added.ShapeNode.Bounds;
			PointF model = schema.Document.Mapper.View2Model(new PointF(120, 90));
			Assert.True(bounds.Contains(model), bounds + " / " + model);
			// The preview node of the drag is gone.
			Assert.Null(Field<object>(schema, "m_TempDragNode"));
		}

		[Fact]
		public void AFigureOfTheSymbolEditedInTheGridAndItsFormulaInTheSourceEditorIsStored()
		{
			PlantSymbolPage page = Select(Pump);
			int id = ((PlantSymbolBase)schema.GetSelected()).ComponentId;
			PlantDocumentData.FigureRow figure = doc.Figure.NewFigureRow();
			figure.FigureKey = "F1"; figure.ComponentId = id; figure.LayerKey = "L1"; figure.IsCurrent = false; figure.Name = "Kennzahl"; figure.SourceCode = "return 1;";
			doc.Figure.AddFigureRow(figure);
			GridEX grid = Field<GridEX>(Field<FigureEditControl>(page, "figureControl"), "figureGrid");
			DataGridView view = View(grid);
			Assert.Equal(1, grid.RowCount);

			// The name typed into its cell.
			view.Focus();
			view.CurrentCell = view.Rows[0].Cells["Name"];
			Assert.True(view.BeginEdit(true));
			view.EditingControl.Text = "Förderleistung";
			view.EndEdit();
			Assert.True(((IPanel)app.Panels.PropertyPanel).UpdateData());
			Assert.Equal("Förderleistung", figure.Name);

			// The formula column's button opens the source editor; its text is taken with OK.
			Assert.Equal(new[] { "EditSourceCodeForm" }, Drive(() => ClickCell(grid, 0, "SourceCode"), f =>
			{
				Assert.Equal("return 1;", ((EditSourceCodeForm)f).SourceCode);
				((EditSourceCodeForm)f).SourceCode = "return 2;";
				f.DialogResult = DialogResult.OK;
			}));
			Assert.True(((IPanel)app.Panels.PropertyPanel).UpdateData());
			Assert.Equal("return 2;", figure.SourceCode);
		}

		[Fact]
		public void PropertyValuesEditedInTheirEditorsAreStoredInThePlant()
		{
			PlantSymbolPage page = Select(Pump);
			int id = ((PlantSymbolBase)schema.GetSelected()).ComponentId;
			PropertyEditControl control = Field<PropertyEditControl>(page, "propertyControl");
			GridEX grid = Field<GridEX>(control, "propGrid");

			// Put into the text, number and up-down editors and taken as the panel's data.
			foreach (string[] edit in new[] { new[] { "Bezeichnung", "Pumpe 1" }, new[] { "Leistung", "2.5" }, new[] { "Anzahl", "4" } })
			{
				Control editor = BeginEdit(grid, edit[0], "PropValue");
				Assert.NotNull(editor);
				if (editor is EditPropIntUpDown) ((EditPropIntUpDown)editor).Value = int.Parse(edit[1]);
				else if (editor is EditPropDouble) ((EditPropDouble)editor).Value = decimal.Parse(edit[1], System.Globalization.CultureInfo.InvariantCulture);
				else editor.Text = edit[1];
				Assert.True(((IPanel)app.Panels.PropertyPanel).UpdateData());
			}
			Assert.Equal("Pumpe 1", Property(id, "Name").PropValue);
			Assert.Equal("2.5", Property(id, "Power").PropValue);
			Assert.Equal("4", Property(id, "Count").PropValue);

			// An option chosen, a colour chosen: taken at once.
			EditPropOptions options = (EditPropOptions)BeginEdit(grid, "Bauart", "PropValue");
			options.SelectedIndex = 2;
			Assert.Equal("2", Property(id, "Kind").PropValue);
			EditPropColor color = (EditPropColor)BeginEdit(grid, "Farbe", "PropValue");
			color.SelectedColor = Color.Red;
			Assert.Equal(Color.Red.ToArgb().ToString(), Property(id, "Color").PropValue);
			// A click on the colour editor opens the colour dialog ("Weitere Farben...").
			color = (EditPropColor)BeginEdit(grid, "Farbe", "PropValue");
			Assert.Equal(new[] { "DialogForm" }, Drive(() => color.PerformClick(), f =>
			{
				ColorDialog dialog = Field<ColorDialog>(f, "owner");
				dialog.Color = Color.Blue;
				Field<Button>(dialog, "okButton").PerformClick();
			}));
			Assert.Equal(Color.Blue.ToArgb().ToString(), Property(id, "Color").PropValue);

			// The text editor's button opens the multi-line editor.
			EditPropString text = (EditPropString)BeginEdit(grid, "Bezeichnung", "PropValue");
			Assert.Equal(new[] { "EditMultiLineForm" }, Drive(() => Call(text, "OnButtonClick", EventArgs.Empty), f =>
			{
				((EditMultiLineForm)f).textBox.Text = "Pumpe\r\nNord";
				f.DialogResult = DialogResult.OK;
			}));
			Assert.Equal("Pumpe\r\nNord", Property(id, "Name").PropValue);
		}
	}
}
